/*
 * Hides the button in Start, then binds it to one accessory from the current blueprint. It claims
 * the first weapon hole whose ID is 7 to 11 and whose name from MyGameData.totalCompData is not
 * yet a key in GameLogicControl's button dictionary. When it claims one, it shows the object,
 * renames it, sets the icon and cooldown, and registers a MybuttonControl, so several such buttons
 * each end up with a different accessory. A press during onGame starts a cooldown, and FixedUpdate
 * drains the cooldown overlay until the button can be used again. The static buttonIsPressed flag
 * is shared by every instance.
 */
using UnityEngine;

public class UI_battleButton : UI_myButton {

	public Transform cdTr;
	public UISprite cdSprite;
	public UISprite iconSprite;
	/// <summary>
	/// Awake resets this on each instance, so it starts false whenever a scene with these buttons
	/// loads.
	/// </summary>
	public static bool buttonIsPressed;

	private BluePrint currentBluePrint;
	private int peijianID;
	private const int peiJian_chanZi_ID = 7;
	private const int peiJian_tuiJinQi_ID = 8;
	private const int peiJian_jiXieZhua = 9;
	private const int peiJian_qiZhongQi = 10;
	private const int peiJian_tanSheQi = 11;
	
	private Transform thisButton;
	private UISprite peijian_button_sprite;
	
	public float cdTime = 3f;
	public float cdCurrentTime = 3f;
	public bool buttonCanBeUsed = true;
	
	
	void Awake(){
		buttonIsPressed = false;
	}
	
	// Use this for initialization
	void Start () {
		thisButton = transform;
		peijian_button_sprite = thisButton.GetComponent<UISprite> ();
		// If no hole yields an unclaimed accessory, the button stays inactive.
		gameObject.SetActiveRecursively (false);
		
		currentBluePrint = AssembleCenter.currentBluePrint;
		
		
		int weaponHoleNum = currentBluePrint.getHoleNum();
		
		Debug.Log ("peijian_button_sprite");
		
		for (int i = 0; i < weaponHoleNum; i++) {
			int weaponID = currentBluePrint.getWeaponTypeID (i);

			// This chain only filters out IDs other than 7 to 11; the switch below sets them up.
			if(weaponID == peiJian_chanZi_ID){
				
			}
			else if(weaponID == peiJian_tuiJinQi_ID){
				
			}
			else if(weaponID == peiJian_jiXieZhua){
				
			}
			else if(weaponID == peiJian_qiZhongQi){
				
			}
			else if(weaponID == peiJian_tanSheQi){
				
			}
			else{
				continue;
			}
			
			peijianID = weaponID;
			

			// Column 1 of the component row serves as the object name and the dictionary key.
			string peijianName = MyGameData.totalCompData [weaponID] [1].ToString();


			switch(weaponID) { 
				
				case peiJian_chanZi_ID:
					
					iconSprite.spriteName = "UI_zhanDou_anNiu_chanZi_1";
					cdTime =1f;
					break;
				case peiJian_jiXieZhua:
					

					iconSprite.spriteName = "UI_zhanDou_anNiu_jiXieZhua_1";
					cdTime =3f;
					break;
				case peiJian_qiZhongQi:

					iconSprite.spriteName = "UI_zhanDou_anNiu_huDun_1";
					cdTime =6f;
					break;
				case peiJian_tanSheQi:

					iconSprite.spriteName = "UI_zhanDou_anNiu_tanSheQi_1";
					cdTime =1f;
					break;
				case peiJian_tuiJinQi_ID:

					iconSprite.spriteName = "UI_zhanDou_anNiu_tuiJinQi_1";
					cdTime = 3f;
					break;
			}

			if(!GameLogicControl.getInstance().getbuttonDictionary().ContainsKey(peijianName)){
				thisButton.gameObject.SetActiveRecursively (true);
				name = peijianName;
				GameLogicControl.getInstance().getbuttonDictionary().Add (peijianName, new MybuttonControl (weaponID, peijianName));
				// Stop at the first claim so one button maps to exactly one accessory.
				break;
			}
			
		}
		

		UIEventListener.Get (gameObject).onClick = ClickPeijian;
		UIEventListener.Get(gameObject).onPress = PeijianPress;
		cdSprite.fillAmount = 0f;
		
		
	}
	
	
	public void PeijianPress (GameObject button, bool isPressed)
	{
		if(BattleControlCenter.myGameState != BattleControlCenter.GameState.onGame){
			return;
		}
		if (isPressed) {
			
			// While cooling down, the press is ignored, but the release branch still clears
			// buttonIsPressed.
			if(!buttonCanBeUsed){
				
				return;
			}
			buttonIsPressed = true;
			
			TypeChooseIconScale (button.transform, 0.1f, new Vector3 (0.9f, 0.9f, 0.9f));
			buttonCanBeUsed = false;
			cdCurrentTime = cdTime;
			cdSprite.fillAmount = 1;
		} else {
			buttonIsPressed = false;
			TypeChooseIconScale (button.transform, 0.1f, Vector3.one);
		}
	}
	
	
	
	void ClickPeijian (GameObject gob)
	{
		
		
		
		

	}
	
	
	void FixedUpdate ()
	{
	
		updateCD();
	}
	
	void updateCD(){
		if(!buttonCanBeUsed){
			cdCurrentTime -= Time.fixedDeltaTime;
			// Example: with cdTime 3 and a fixed step of 0.02, the fill drops about 0.0067 per
			// step, so it needs roughly 150 steps to empty. cdCurrentTime is decremented but never
			// checked here.
			cdSprite.fillAmount -= Time.fixedDeltaTime/cdTime;
			if(cdSprite.fillAmount <=0f){
				buttonCanBeUsed = true;
			}
			
			
			
		}

	}
	
	
	

}
