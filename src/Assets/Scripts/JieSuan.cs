/*
 * Shows the end-of-battle result panel once, pays and saves the rewards, and arms the tap that
 * leaves the battle. Update polls BattleControlCenter.myGameState every frame until it reads win
 * or lose, then branches on MyGameData.currentScreen (challenge, quick or test). Each branch opens
 * the dialogs, computes gold, diamond, cup and chest rewards from level data or random ranges,
 * writes player and level info and plays the result sound. Setting shown ends the polling, so a
 * result is handled only once per component. showADS hooks closeGame onto the collider after a
 * delay, and closeGame returns to the screen that matches the mode.
 */
using UnityEngine;

public class JieSuan : MonoBehaviour {
	
	/// <summary>
	/// Becomes true once a result is handled; while it is false, Update re-checks the game state
	/// every frame.
	/// </summary>
	bool shown = false;
	public Transform shuzhiDialog;
	public Transform winDialog;
	public Transform loseDialog;
	public Transform uiFight;
	public Transform jieSuanCollider;
	public UILabel cupNum;
	public UILabel goldNum;
	public UILabel diamondNum;
	public UISprite boxSprite;
	public Transform cup;
	public Transform gold;
	public Transform diamond;
	public Transform pause;
	public UI_rate ui_rate;
	

	// Use this for initialization
	void Start () {
		shown = false;
		
		// These lookups overwrite any values set in the inspector: child 1 is used as the gold
		// slot, child 2 as the diamond slot and child 3 as the cup slot, and each has a Label
		// child for its count.
		gold = transform.FindChild( "UI_zhanDou_jieShuHouTanChu/1" );
		diamond = transform.FindChild( "UI_zhanDou_jieShuHouTanChu/2" );
		cup = transform.FindChild( "UI_zhanDou_jieShuHouTanChu/3" );
		
		goldNum = transform.FindChild("UI_zhanDou_jieShuHouTanChu/1/Label").GetComponent<UILabel> ();
		diamondNum = transform.FindChild("UI_zhanDou_jieShuHouTanChu/2/Label").GetComponent<UILabel> ();
		cupNum = transform.FindChild("UI_zhanDou_jieShuHouTanChu/3/Label").GetComponent<UILabel> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Rewards start at 0 on each polled frame, so when no branch fires the labels at the end
		// are rewritten with zeros.
		if (!shown) {
			int goldReward = 0;
			int diamondReward = 0;
			int cupReward = 0;
			if (MyGameData.currentScreen == MyScreen.challenge) {
				if (BattleControlCenter.myGameState == BattleControlCenter.GameState.lose) {
					startAssembleGuide();
					showADS();
					Platform.Flurry_Levellose (MyGameData.currentChallengeLevel);
					shown = true;
					
					UI_control.showUIfromHide (ref uiFight);
					UI_control.showUIfromHide (ref pause);
					
					
					shuzhiDialog.gameObject.SetActiveRecursively (true);
					loseDialog.gameObject.SetActiveRecursively (true);
					jieSuanCollider.gameObject.SetActiveRecursively (true);
					
					
					// A challenge loss pays only gold, so the other two slots are hidden and gold
					// is moved to x = -25.
					diamond.gameObject.SetActiveRecursively( false );
					cup.gameObject.SetActiveRecursively( false );
					gold.transform.localPosition = new Vector3( -25, -14, 0 );
					
					// Column 9 of the level's row in totalLevelData holds the gold for a loss; the
					// same column pays repeat wins below.
					goldReward = int.Parse( MyGameData.totalLevelData[MyGameData.currentChallengeLevel][9] );
					diamondReward = 0;
					MyGameData.addMoney( goldReward);
					
					UI_control.hideUI( ref uiFight);
					
					MyPrefsControl.writePlayerInfo();
					MyPrefsControl.writelevelInfo();
					
					//播放音效
					AudioController.instance.stopAll();
					AudioController.instance.play (AudioType.m_lose);
				} else if (BattleControlCenter.myGameState == BattleControlCenter.GameState.win) {
					Debug.Log("!$! JieSuan ------------------11111111111111111111111-------------------------------");
					showADS();
					Platform.Flurry_LevelWin (MyGameData.currentChallengeLevel);
					
					// level_win_times is read before addLevelWinTimes increments it further down,
					// so 0 here means this is the level's first win.
					if (MyGameData.level_win_times[MyGameData.currentChallengeLevel] == 0) {
						Platform.Flurry_LevelFirstWin (MyGameData.currentChallengeLevel);
					}
					
					Debug.Log("！！！！！！");
					shown = true;
					
					UI_control.showUIfromHide (ref uiFight);
					UI_control.showUIfromHide (ref pause);
					
					shuzhiDialog.gameObject.SetActiveRecursively (true);
					winDialog.gameObject.SetActiveRecursively (true);
					jieSuanCollider.gameObject.SetActiveRecursively (true);
					
					if(MyGameData.level_win_times[MyGameData.currentChallengeLevel]==0){
						cup.gameObject.SetActiveRecursively (true);
						diamond.gameObject.SetActiveRecursively( true );
		
			
						// A first win shows three slots: gold at -152, diamond at -25 and the cup
						// slot at 107. The cup slot's count label is hidden because that slot
						// shows a chest icon instead of a number.
						diamond.transform.localPosition = new Vector3( -25, -14, 0 );
						gold.transform.localPosition = new Vector3( -152, -14, 0 );
						cup.transform.localPosition = new Vector3( 107, -14, 0 );
						cupNum.gameObject.active = false;
						
						cup.GetComponent<UISprite>().spriteName = "UI_baoXiang_1";
			
						// First-win rewards come from columns 5 (gold) and 7 (diamond) of the
						// level row.
						goldReward = int.Parse( MyGameData.totalLevelData[MyGameData.currentChallengeLevel][5] );
						diamondReward = int.Parse( MyGameData.totalLevelData[MyGameData.currentChallengeLevel][7] );
						
						// unlockLevel keeps one counter per block of 20 levels, indexed by level /
						// 20. For example, level 23 uses entry 1; if that entry is 23, then 24 >
						// 23 and it rises to 24. Winning a level below the counter leaves it
						// unchanged.
						if( MyGameData.currentChallengeLevel+1 > MyGameData.unlockLevel[MyGameData.currentChallengeLevel/20]	 ){
							MyGameData.unlockLevel[MyGameData.currentChallengeLevel/20]++;
							
							MyPrefsControl.writeUnLock();
						}
						
						MyGameData.isNewBoxReaward = true;
						// Column 10 of the level row gives the chest id, and the chest is created
						// in the canBeOpened state.
						MyGameData.newChest = new Chest( int.Parse( MyGameData.totalLevelData[MyGameData.currentChallengeLevel][10] ),0, BoxState.canBeOpened );
						
						// Chest sprites repeat every 7 ids, and this replaces the sprite set
						// above. For example, chest id 9 gives 9 % 7 = 2 and sprite UI_baoXiang_2.
						cup.GetComponent<UISprite>().spriteName = "UI_baoXiang_" + ( int.Parse( MyGameData.totalLevelData[MyGameData.currentChallengeLevel][10] ) %7 );
						
					}else{
						diamond.gameObject.SetActiveRecursively( false );
						cup.gameObject.SetActiveRecursively( false );
						gold.transform.localPosition = new Vector3( -25, -14, 0 );
						
						goldReward = int.Parse( MyGameData.totalLevelData[MyGameData.currentChallengeLevel][9] );
						diamondReward = 0;
					}
					
					
					// This must stay after both first-win checks above; otherwise this win would
					// already be counted as a repeat.
					MyGameData.addLevelWinTimes (MyGameData.currentChallengeLevel);
					
					// cupReward is still 0 in challenge mode, so only gold and diamonds change.
					MyGameData.addCup( cupReward);
					MyGameData.addMoney( goldReward);
					MyGameData.addDiamond( diamondReward);
					
					MyPrefsControl.writePlayerInfo();
					MyPrefsControl.writelevelInfo();
					
					//播放音效
					AudioController.instance.stopAll();
					AudioController.instance.play (AudioType.m_win);
					
					
					// Integer Random.Range excludes its upper bound, so values 0..9 are drawn and
					// 0..4 lead to the static Java call mediaLoadInter, a 50% chance. The handle
					// is disposed straight afterwards.
					if (Random.Range(0,10)<5) {
						AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge"); 
						jc.CallStatic("mediaLoadInter");  
						jc.Dispose();
					}
					
				}
			} else if (MyGameData.currentScreen == MyScreen.quick) {
		
				// Runs on every polled frame in quick mode, even before a result; no branch below
				// turns the cup slot back on.
				cup.gameObject.SetActiveRecursively( false );
				
				if (BattleControlCenter.myGameState == BattleControlCenter.GameState.lose) {
					startAssembleGuide();
					showADS();
					Platform.Flurry_Quick_Game_Lose( MyGameData.stage);
					shown = true;
					
					UI_control.showUIfromHide (ref uiFight);
					UI_control.showUIfromHide (ref pause);
					
					
					shuzhiDialog.gameObject.SetActiveRecursively (true);
					loseDialog.gameObject.SetActiveRecursively (true);
					jieSuanCollider.gameObject.SetActiveRecursively (true);
					
					diamond.gameObject.SetActiveRecursively( false );
					gold.transform.localPosition = new Vector3( -122, -14, 0 );
					cup.transform.localPosition = new Vector3( 77, -14, 0 );
					
					
					// Random.Range(15,21) yields 15..20, so a quick loss removes 15 to 20 cups,
					// and the gold reward is a flat 20.
					cupReward = -1 * Random.Range(15,21);
					MyGameData.addCup( cupReward);
					
					goldReward = 20;
					
					MyGameData.addMoney( goldReward);
					
					MyPrefsControl.writePlayerInfo();
					MyPrefsControl.writelevelInfo();
					
					//播放音效
					AudioController.instance.stopAll();
					AudioController.instance.play (AudioType.m_lose);
					
				} else if (BattleControlCenter.myGameState == BattleControlCenter.GameState.win) {
					Debug.Log("!$! JieSuan -----------------22222222222222222222222222222222222------------------------------");
					// The rating prompt appears at most once, because its flag is saved through
					// writeNewPlayerGuide; the panel opens after a 1 second delay.
					if(!NewPlayerGuide.isRateShown){
						Debug.Log("Rate");
						 NewPlayerGuide.isRateShown = true;
						 NewPlayerGuide.lastTimePoint = 1;
	    				MyPrefsControl.writeNewPlayerGuide();
						StartCoroutine( DelayToInvoke.DelayToInvokeDo( ()=>	{	
							ui_rate.gameObject.SetActiveRecursively( true );
							ui_rate.openScale();
						}
							, 1f ) );
					}
					
					showADS();
					
					Platform.Flurry_Quick_Game_Win( MyGameData.stage);
					
					
					shown = true;
					
					
					UI_control.showUIfromHide (ref uiFight);
					UI_control.showUIfromHide (ref pause);
					
					
					shuzhiDialog.gameObject.SetActiveRecursively (true);
					winDialog.gameObject.SetActiveRecursively (true);
					jieSuanCollider.gameObject.SetActiveRecursively (true);
					
					UI_control.showUIfromHide( ref uiFight );
					
					diamond.gameObject.SetActiveRecursively( false );
					gold.transform.localPosition = new Vector3( -100, -14, 0 );
					cup.transform.localPosition = new Vector3( 75, -14, 0 );
					// The diamond slot is reused below as the chest icon, so its number label is
					// hidden.
					diamondNum.gameObject.active = false;
					
					// A quick win gives 20..25 cups (the upper bound is excluded) and 100 gold.
					cupReward = Random.Range(20,26);
					goldReward = 100;

					MyGameData.addCup( cupReward);
					MyGameData.addMoney( goldReward);
					
					MyPrefsControl.writePlayerInfo();
					MyPrefsControl.writelevelInfo();
					
					
					MyGameData.isNewLockedBoxReaward = true;
					
					// Chest type is drawn from 2051 equally likely values, 0..2050. Type 1 gets
					// 1000 of them, type 2 gets 600, type 3 gets 300, type 4 gets 100, type 5 gets
					// 50, and type 6 gets only the value 2050.
					int tempRand = Random.Range(0, 2051);
					int tempType = 1;
					if( tempRand < 1000 ){
						tempType = 1;
					}else if( tempRand < 1600 ){
						tempType = 2;
					}else if( tempRand < 1900 ){
						tempType = 3;
					}else if( tempRand < 2000 ){
						tempType = 4;
					}else if( tempRand < 2050 ){
						tempType = 5;
					}else if( tempRand == 2050 ){
						tempType = 6;
					}
					
					Debug.Log( "randNum: " + tempRand );
					Debug.Log( "type: " + tempType );
					
					// While the new-player guide is running, the chest type is fixed at 3.
					if (NewPlayerGuide.isOnGuide) {
						tempType = 3;
					}
					
					// Each stage owns 7 chest ids, so stage 2 with type 3 gives id 17. Column 2 of
					// that chest's row is multiplied by 3600 (a value of 4 gives 14400). The
					// sprite is 17 % 7 = 3, which selects UI_baoXiang_3.
					int _chestId = MyGameData.stage*7 + tempType;
					MyGameData.newLockedChest = new Chest( _chestId, 3600 *int.Parse( MyGameData.totalChestData[ _chestId ][2] ), BoxState.locked );
					
					diamond.GetComponent<UISprite>().spriteName = "UI_baoXiang_" + ( _chestId %7 );
					
					//播放音效
					AudioController.instance.stopAll();
					AudioController.instance.play (AudioType.m_win);
					
					
					if (Random.Range(0,10)<5) {
						AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge"); 
						jc.CallStatic("mediaLoadInter");  
						jc.Dispose();
					}
				}
			    
				
	
			} else if (MyGameData.currentScreen == MyScreen.test) {
				// Test mode pays nothing and skips the statistics dialog, so the labels stay at 0.
				if (BattleControlCenter.myGameState == BattleControlCenter.GameState.lose) {
					showADS();
					
					shown = true;
					
					UI_control.showUIfromHide (ref uiFight);
					UI_control.showUIfromHide (ref pause);
					
					loseDialog.gameObject.SetActiveRecursively (true);
					jieSuanCollider.gameObject.SetActiveRecursively (true);
					
					//播放音效
					AudioController.instance.stopAll();
					AudioController.instance.play (AudioType.m_lose);
				} else if (BattleControlCenter.myGameState == BattleControlCenter.GameState.win) {
					showADS();
					Debug.Log("！！！！！！");
					shown = true;
					
					UI_control.showUIfromHide (ref uiFight);
					UI_control.showUIfromHide (ref pause);
					
					
					winDialog.gameObject.SetActiveRecursively (true);
					jieSuanCollider.gameObject.SetActiveRecursively (true);
					
					//播放音效
					AudioController.instance.stopAll();
					AudioController.instance.play (AudioType.m_win);
				}
			}
			// On the frame a result is handled, these labels show that result's rewards; after
			// that, shown stops any further writes.
			goldNum.text = goldReward.ToString();
			diamondNum.text = diamondReward.ToString ();
			cupNum.text = cupReward.ToString();
		}
	}
	
	/// <summary>
	/// A loss switches on the assembly guide at its first step only when the guide is at step 14
	/// and assembly guidance has not begun; any other state is left as it is.
	/// </summary>
	private void startAssembleGuide() {
		Debug.Log( "NewPlayerGuide.currentStep == " + NewPlayerGuide.currentStep );
		if( NewPlayerGuide.currentStep == 14 && NewPlayerGuide.currentAssembleStep == 0 ){
			NewPlayerGuide.isOnAssembleGuide = true;
			NewPlayerGuide.currentAssembleStep = 1;
		}
	}
	
	/// <summary>
	/// Press handler for the full-screen collider; a release (isPressed false) does nothing.
	/// </summary>
	private void closeGame( GameObject gob, bool isPressed ){
		
		if (isPressed) {
			Debug.Log("closeGame");
			
			// Presses that arrive before gameEndTime + 2 on the battle clock are ignored.
			if( BattleControlCenter.totalTime < BattleControlCenter.gameEndTime + 2 ){
				return;
			}
			
			// Destroys the assembled player, then picks the next screen by mode: challenge goes to
			// level choice, test to edit and quick to main.
			Destroy( AssembleCenter.player );
			if (MyGameData.currentScreen == MyScreen.challenge) {
				MyGameData.setScreen(MyScreen.challengeChoose);
				
			} else if (MyGameData.currentScreen == MyScreen.test) {
				MyGameData.setScreen(MyScreen.edit);
				
			} else if (MyGameData.currentScreen == MyScreen.quick) {
				MyGameData.setScreen(MyScreen.main);
			}
			
			// Platform.Instance is kept through the scene load, while the whole hierarchy holding
			// this component is destroyed.
			DontDestroyOnLoad(Platform.Instance);
			Destroy(transform.root.gameObject);
			
			
			// platform
			Platform.HideFeatureView();
			
			MyGameData.nextScene = MyGameData.NextScene.main;
			Application.LoadLevel("scene_loading");
		}
	}
	
	void showADS() {
		
		// The handler is armed only after 1.5 seconds, so the collider cannot close the panel
		// before then. Assigning onPress replaces any earlier handler rather than adding another.
		StartCoroutine( DelayToInvoke.DelayToInvokeDo( ()=>	{
			
			UIEventListener.Get( jieSuanCollider.gameObject ).onPress = closeGame;
			
			
			// During the guide the close handler is still armed, but the Platform full-screen and
			// feature views are skipped.
			if (NewPlayerGuide.isOnGuide) {
				return;
			}
			
			//platform
			Platform.ShowFullScreenSmall();
			Platform.ShowFeatureView();
		}
			, 1.5f ) );
	}
}
