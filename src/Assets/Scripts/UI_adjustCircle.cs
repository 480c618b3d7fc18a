using UnityEngine;

public class UI_adjustCircle : MonoBehaviour {
	
	private float ratio;
	private Vector2 screenScale;
	
	// Use this for initialization
	void Start () {
	
		float i1 = 1.6666666f;
		float i2 = (float)Screen.width / (float)Screen.height;
		ratio =  i2 / i1;
		transform.localScale = new Vector3(1,ratio,1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
