/*
 * Each frame, moves this object onto effe's position and copies effe's world rotation as local
 * angles.
 */
using UnityEngine;

public class DianCiPaoControl : MonoBehaviour {
	public Transform effe;
	public Transform tr;
	void Start () {
		tr = transform;
	}
	

	void Update () {
		tr.position = new Vector3(effe.position.x,effe.position.y,effe.position.z);
		tr.localEulerAngles = effe.eulerAngles;
	}
}
