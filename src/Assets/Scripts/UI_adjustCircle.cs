using UnityEngine;

public class UI_adjustCircle : MonoBehaviour {
	
	private float ratio;
	private Vector2 screenScale;
	
	// Use this for initialization
	void Start () {
	
		float designRatio = 1.6666666f;
		float screenRatio = (float)Screen.width / (float)Screen.height;
		// Stretches the y scale by the screen aspect over the 1.6667 design aspect; 16:9 gives
		// about 1.067.
		ratio =  screenRatio / designRatio;
		transform.localScale = new Vector3(1,ratio,1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
