using UnityEngine;

public class Enemy_parameter : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Needs an object named "enemy" with a rigidbody. Its centre of mass, in local space, is
		// moved 3 units down and 3 units along local z.
		GameObject enemy = GameObject.Find ("enemy");
		Vector3 centerOfMass = enemy.rigidbody.centerOfMass;
		centerOfMass.y = centerOfMass.y - 3.0f;
		centerOfMass.z = centerOfMass.z + 3.0f;
		print ("centerOfMass: " + centerOfMass.ToString ());
		enemy.rigidbody.centerOfMass = centerOfMass;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
