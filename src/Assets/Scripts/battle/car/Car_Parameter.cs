/*
 * Lowers the attached Rigidbody's center of mass one unit below its local origin at start.
 */
using UnityEngine;

public class Car_Parameter : MonoBehaviour {
	void Start () {
		rigidbody.centerOfMass = new Vector3 (0, -1, 0);
	}
	

	void Update () {
	
	}
}
