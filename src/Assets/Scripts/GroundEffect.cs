/*
 * Animates four ground words and four triangles during the pre-start intro. Start records each
 * word's local position, and Update swings the words sideways and spins the triangles until
 * BattleControlCenter.isGameStarted turns true.
 */
using UnityEngine;

public class GroundEffect : MonoBehaviour
{
	
	public Transform[] battleCarWord = new Transform[4];
	public Transform[] sanjiao = new Transform[4];
	public Vector3[] word_pos = new Vector3[4];
	public Vector3[] sanjiao_pos = new Vector3[4];
	// Use this for initialization
	void Start ()
	{
		// Assumes all four slots of both arrays are assigned.
		for (int i=0; i<4; i++)
		{
			word_pos [i] = battleCarWord [i].localPosition;
			sanjiao_pos [i] = sanjiao [i].localPosition;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!BattleControlCenter.isGameStarted) {
			moveWordByTime ();
		} 
		
	}
	
	void moveWordByTime ()
	{
		for (int i=0; i<4; i++)
		{
			int side = 1;
			if (i % 2 == 0)
			{
				side = -1;
			}
			else
			{
				side = 1;
			}
			// Even-indexed words move opposite to odd ones: x = ±10·sin(3·totalTime), keeping the
			// recorded y and z.
			Vector3 dis_vec = new Vector3 (side * 10.0f * Mathf.Sin (BattleControlCenter.totalTime * 3.0f), word_pos [i].y, word_pos [i].z);
			battleCarWord [i].localPosition = dis_vec;
			sanjiao [i].RotateAround (Vector3.zero, Vector3.up, 2.0f);
		}
	}
	
	
}
