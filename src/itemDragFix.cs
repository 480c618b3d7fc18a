using UnityEngine;

public class itemDragFix : MonoBehaviour {
	UIPanel panel;
	// Use this for initialization
	void Start () {
		panel = GetComponent<UIPanel>();
	}
	
	// Update is called once per frame
	void Update () {
		panel.clipOffset=new Vector2(-transform.localPosition.x*NuiCamera.ratio,0);
	}
}
