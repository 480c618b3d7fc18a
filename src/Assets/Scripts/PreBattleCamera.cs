/*
 * Circles the camera around the player before battle. Start places it 30 units along the player's
 * forward and 20 above, and Update turns the main camera about the player at 20 degrees per second
 * while looking at it. During the new-player guide, Update instead disables this script on the
 * main camera and makes sure BattleCameraControlByFinger is attached, handing over control.
 */
using UnityEngine;

public class PreBattleCamera : MonoBehaviour {
	private Vector3 shouldBePos;
	private GameObject player;
	private float len = 30f;
	private float rotationVel = 20f;
	
	
	private float nearVel = 0.3f;
	// Use this for initialization
	void Start () {
		if(NewPlayerGuide.isOnGuide){
			return;
		}
		player = AssembleCenter.player;
        shouldBePos = player.transform.forward*len;
        shouldBePos.y = 20;
        shouldBePos = player.transform.position+shouldBePos;
		transform.position = shouldBePos;
	}
	
	// Update is called once per frame
	void Update () {
		if (NewPlayerGuide.isOnGuide) {
			Camera.main.GetComponent<PreBattleCamera>().enabled = false;
			if(Camera.main.GetComponent<BattleCameraControlByFinger>() == null){
				Camera.main.gameObject.AddComponent<BattleCameraControlByFinger>();
			}
			return;
		}
		Camera.main.transform.RotateAround(player.transform.position,Vector3.up,rotationVel*Time.deltaTime);
		Vector3 temp = transform.position-player.transform.position;
		
		Camera.main.transform.LookAt(player.transform);
	}
}
