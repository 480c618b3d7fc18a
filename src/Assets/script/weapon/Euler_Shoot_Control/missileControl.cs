/*
 * A missile removes itself after two seconds. If it first hits an object tagged enemy, it is
 * removed at once and takes 20 from the shared enemy hit points.
 */
using UnityEngine;
using System.Collections;

public class missileControl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(AutoDestory(2));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter(Collision collision)
	{
		string colliderTag = collision.collider.tag;
		if(colliderTag == "enemy")
		{
			missileExplode(collision);
		}
	}
	
	void OnCollisionExit(Collision collision)
	{
	}
	void OnCollisionStay(Collision collision)
	{
	}
	private void missileExplode(Collision collision)
	{
		GameObject enemy = GameObject.Find("enemy");
		Destroy(this.gameObject);
		// Hit points are checked before the subtraction, so 10 hp becomes -10 instead of stopping
		// at zero.
		if(MyGlobal.enemy_hp > 0)
		{
			MyGlobal.enemy_hp -= 20;
		}
		Debug.Log("MyGlobal.enemy_hp:" + MyGlobal.enemy_hp);
	}
	
	IEnumerator AutoDestory(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Destroy(this.gameObject);
	}
	
}
