/*
 * Handles pausing and resuming the battle from a UI button press and from the Escape/back key. A
 * press pauses the battle and opens the pause dialog. If the battle is already paused, a press
 * first closes the options panel if it is open, and otherwise resumes the battle and hides the
 * dialog. Presses are ignored once the game state is win or lose.
 */
using UnityEngine;

/*
 * 用于战斗界面key事件
 */
public class UI_Battle_back : MonoBehaviour {
	
	public DialogPause dialogPause;
	public Transform pauseDi;
	public UIEventListener areaBtn = new UIEventListener();
	
	public UI_option ui_option;
	
	void Awake() {
		areaBtn.onPress += OnBtnPress;
	}
	
	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3 (-363.42f, 207, 0);
		
		if (NewPlayerGuide.isOnGuide) {
			// Deactivating the object while the new-player guide runs also stops Update, so the
			// back key is not read during the guide.
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		checkButtons ();
	}
	
	public void checkButtons() {
		if (Input.GetKeyDown(KeyCode.Escape) ) {
			Debug.Log("点击了返回键");
			back();
		}
	}
	
	public void OnBtnPress(GameObject obj, bool isPress) {
		Debug.Log("!$! UI_Battle_back OnBtnPress ============================");
		if (isPress) {
			
			//如果死了 就不能点击
			if (BattleControlCenter.myGameState == BattleControlCenter.GameState.lose) {
				return;
			}
			
			if (BattleControlCenter.myGameState == BattleControlCenter.GameState.win) {
				return;
			}
			
			//战斗还未暂停 则开始有暂停界面
			if (!BattleControlCenter.isPaused) {
				Debug.Log ("paused");
				BattleControlCenter.pueseGame();
				dialogPause.gameObject.SetActiveRecursively(true);
				pauseDi.gameObject.active = true;
				dialogPause.openScale();
				
				// The integer Random.Range excludes 10, so 0 to 4 of the values 0 to 9 pass, a 50%
				// chance of the static Java call.
				if (Random.Range(0,10)<5) {
					AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge"); 
					jc.CallStatic("mediaLoadInter");  
				}
			} else {//战斗已经暂停
				// With the options panel open, a press only closes it and the battle stays paused.
				if (UI_option.instance != null && UI_option.instance.IsOpen()) {
					UI_option.instance.closeScale(0.3f);
				} else {
					Debug.Log ("restart");
					BattleControlCenter.restartGame();
					dialogPause.closeScale(0.1f);
					pauseDi.gameObject.active = false;
					
					Platform.HideFeatureView();
				}
			}
			
			
		}
	}
	
	/**
	 * 返回键按下
	 */
	public void back() {
		
		// The back key first closes a showing full-screen small view and consumes the press
		// without changing the pause state.
		if (Platform.IsFullScreenSmallShowing()) {
			Platform.HideFullScreenSmall();
			return;
		}
		
		OnBtnPress( gameObject, true );
	}
}
