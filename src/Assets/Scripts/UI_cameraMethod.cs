/*
 * Toggles BattleCameraControlByFinger.followMethod when this sprite is clicked, and switches the
 * sprite image to match the new mode.
 */
using UnityEngine;

public class UI_cameraMethod : MonoBehaviour {
	
	UISprite uISprite;
	
	
	// Use this for initialization
	void Start () {
		uISprite = GetComponent<UISprite>();
		// Assigning replaces any other onClick handler on this object.
		UIEventListener.Get(gameObject).onClick = changeCameraMethod;
		
	}
	
	
	void changeCameraMethod( GameObject gob ){
		Debug.Log( "changeCameraMethod" );
		if( BattleCameraControlByFinger.followMethod ){
			BattleCameraControlByFinger.followMethod = false;
			uISprite.spriteName = "UI_zhanDou_sheXiangJi";
		}else{
			BattleCameraControlByFinger.followMethod = true;
			uISprite.spriteName = "UI_zhanDou_sheXiangJi_1";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
