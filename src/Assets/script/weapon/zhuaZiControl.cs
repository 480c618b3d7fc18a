using UnityEngine;

public class zhuaZiControl : MonoBehaviour {
	
	public bool catchSth;
	
	public Transform enemy;
	
	public Vector3 targetPos;
	
	//抓住时间
	public float catchTime;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
