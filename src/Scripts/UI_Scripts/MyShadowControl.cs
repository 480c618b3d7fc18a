/*
 * Keeps a shadow object under its parent car. In each LateUpdate, after the car has moved that
 * frame, it copies the car's x, z and yaw at height 0.2, or parks it at y -100 while hidden.
 */
using UnityEngine;

public class MyShadowControl : MonoBehaviour
{
	public Transform car;
    public bool hide = false;
    
    public void setHide(bool hide0)
    {
        hide = hide0;
    }
	// Use this for initialization
	void Start ()
    {
        car = this.transform.parent;
	}
	void LateUpdate ()
    {
        updateShadows();
	}
    private void updateShadows()
    {
        if (hide)
        {
            transform.position = new Vector3(0, -100, 0);
        }
        else
        {
            Vector3 carPos = car.transform.position;
            Vector3 carEulerAngle = car.transform.eulerAngles;
            transform.position = new Vector3(carPos.x, 0.2f, carPos.z);
            transform.eulerAngles = new Vector3(0, carEulerAngle.y, 0);
        }
    }
}
