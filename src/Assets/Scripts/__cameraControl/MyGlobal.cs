/*
 * Holds match state as static fields that other scripts read and write, such as hit points, win
 * and loss flags, fire flags and forces. Each frame it checks hit points: the first time the
 * enemy's hit points reach zero it sets the win flag once and blows the enemy apart, and whenever
 * the player's hit points reach zero it sets the loss flag.
 */
using UnityEngine;

public class MyGlobal : MonoBehaviour {
	public static bool gameStarted = false;
	public static float enemy_hp = 100;
	public static int player_hp = 100;
	
	public static bool isWin = false;
	public static bool isLost = false;
	public static bool fire_missile = false;
	public static bool fire_gatlin = false;
	public static Vector3 forwardForce=Vector3.zero;
	public static Vector3 rubForce=Vector3.zero;
	public static float max_vel = 10;
	private GameObject enemy;

	public static void setfactor()
	{
	}

	// Use this for initialization
	void Start () {
		enemy = GameObject.Find("enemy");
	}
	
	// Update is called once per frame
	void Update () {
		if(enemy_hp<=0)
		{
			if(!isWin)
			{
				isWin = true;
				print ("win~~~~~~~~~~~~~~");
				// GetComponentsInChildren also returns the enemy's own transform, so the root gets
				// a Rigidbody too. Each piece is unparented and pushed from a point 2 units above
				// the enemy's position.
				Transform[] children = enemy.GetComponentsInChildren <Transform>();
				foreach (Transform t in children)
				{
					print ("lj:"+t.name);
					GameObject g = t.gameObject;
					g.AddComponent<Rigidbody> ();
					t.parent = null;
					Vector3 boomPos = enemy.transform.position;
					boomPos.y += 2;
					g.rigidbody.AddExplosionForce (500, boomPos, 100);
				}
			
			}
			enemy_hp = 0;
		}
		if (player_hp <=0)
		{
			isLost = true;
			print ("You lost");
			return;
		}
	}
}
