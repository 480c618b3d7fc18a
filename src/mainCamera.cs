using UnityEngine;

public class mainCamera : MonoBehaviour
{
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
	}
	void Update () {
	}
}
