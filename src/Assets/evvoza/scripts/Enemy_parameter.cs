using UnityEngine;

public class Enemy_parameter : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		GameObject enemy = GameObject.Find ("enemy");
		Vector3 temp = enemy.rigidbody.centerOfMass;
		temp.y = temp.y - 3.0f;
		temp.z = temp.z + 3.0f;
		print ("centerOfMass: " + temp.ToString ());
		enemy.rigidbody.centerOfMass = temp;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
