/*
 * Sends pointer input on this object to static fields of BattleCameraControlByFinger. A press
 * stores the start position, and each drag stores the current position and rotates camera_r by the
 * horizontal movement.
 */
using UnityEngine;

public class CameraDetect : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
        UIEventListener.Get(this.gameObject).onPress = onCameraPress;
        UIEventListener.Get(this.gameObject).onDrag = onCameraDrag;
	}

    public void onCameraPress(GameObject obj, bool isPress)
    {
        Vector3 mousePos = Input.mousePosition;
        if (isPress)
        {
            BattleCameraControlByFinger.first = mousePos;
            Debug.Log("onCameraPress");
        }
    }

    public void onCameraDrag(GameObject obj, Vector2 delta)
    {
        Vector3 mousePos = Input.mousePosition;
        BattleCameraControlByFinger.second = mousePos;
        // Dragging right lowers camera_r: a 100-pixel move subtracts 1.
        BattleCameraControlByFinger.camera_r += -delta.x * 0.01f;
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// A point at half the screen width maps to half of STANDARD_SCREEN_WIDTH.
    /// </summary>
    private void adjustScreenVector3(ref Vector3 pos)
    {
        pos.x = pos.x / Screen.width * Doodle.DConsts.STANDARD_SCREEN_WIDTH;
        pos.y = pos.y / Screen.height * Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
    }
}
