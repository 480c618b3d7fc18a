/*
 * Runs the new player tutorial in two parts: a main guide through steps 2–14 and a car assembly
 * guide through steps 1–5. Progress lives in static counters, so other code and later scenes can
 * read it, and each transition updates them and then calls MyPrefsControl.writeNewPlayerGuide.
 * Start picks where to resume from currentStep. Most showStep methods hide the previous overlay,
 * show the next one, point its UIEventListener click or press at the following step, play its
 * highlight animation and report the step number through Platform. Several steps also drive
 * UI_main or UI_boxUnlock so that the screen behind the overlay matches the hint.
 */
using UnityEngine;

public class NewPlayerGuide : MonoBehaviour {
	public static int currentStep = 1;  // 当前进行的第几步
	/// <summary>
	/// 1 means the assembly guide has not run yet, 2–4 are its steps and 5 means done; Start only
	/// opens it once currentStep is 14.
	/// </summary>
	public static int currentAssembleStep = 1;  // 当前进行的第几步  
	public static int lastStep;  // 当前进行的第几步
	/// <summary>
	/// This class sets it to 2 in preStep11 and to 3 when the main guide ends.
	/// </summary>
	public static int lastTimePoint;   // 关卡限时和锁定解锁引导 1开始 2limit 3lock
	public static bool isRateShown = false;
  	public static bool isOnGuide = false;
  	public static bool isOnAssembleGuide = false;
	
	public Transform step1;
	public Transform step2;
	public Transform step3;
	public Transform step4;
	public Transform step5;
	public Transform step6;
	
	public Transform step7;
	public Transform step8;
	public Transform step9;
	public Transform step10;
	public Transform step11;
	public Transform step12;
	public Transform step13;
	public Transform step14;

	public Transform ass_step1;
	public Transform ass_step2;
	public Transform ass_step3;
	public Transform ass_step4;
	
	public Transform newGuideCoverAll;
	
	public static bool guideChest = false;
	
	/// <summary>
	/// True between preStep11 and showStep11, while the player is outside the overlay after
	/// unlocking; the motorbike path clears it at once.
	/// </summary>
	public static bool isPreStep11;
	public static string SP_NAME = "UI_xinShouYInDao_hei";
	
	public static NewPlayerGuide instance;
	// Use this for initialization
	void Start () {
		Debug.Log("!$! NewPlayerGuide Start =======================================================");
		instance = this;
		// First run: jumps straight to step 2, and showStep2 also hides the step1 overlay.
		if(currentStep == 1) { // first to start guide
			currentStep = 2;
			instance.showStep2(null);
			Platform.Flurry_NewPlayerGuide(2);
  			MyPrefsControl.writeNewPlayerGuide();
  		}else if(currentStep == 4) {
			step4.gameObject.SetActiveRecursively(true);
			newGuideCoverAll.gameObject.SetActiveRecursively(true);
			UIEventListener.Get(step4.gameObject).onClick = showStep5;
			playNewPlayerGuideAnim(4);
			Platform.Flurry_NewPlayerGuide(4);
  			MyPrefsControl.writeNewPlayerGuide();
  		}else if(currentStep == 7) { // 需要换档   引导日记 步骤8
			instance.step7.gameObject.SetActiveRecursively(true);
			newGuideCoverAll.gameObject.SetActiveRecursively(true);
			UIEventListener.Get(instance.step7.gameObject).onClick = instance.showStep8;
		}else if(currentStep == 6) { // 从关卡回来后 换档休息          升级步骤 第一步
			currentStep = 7;  //发育引导里
			step7.gameObject.SetActiveRecursively(true);
			newGuideCoverAll.gameObject.SetActiveRecursively(true);
			UIEventListener.Get(step7.gameObject).onClick = showStep8;
			playNewPlayerGuideAnim(7);
			Platform.Flurry_NewPlayerGuide(7);
  			MyPrefsControl.writeNewPlayerGuide();
  		}else if(currentStep == 11) { // 关卡完成 解锁零件引导
			showStep11(null);
		}else if(currentAssembleStep == 1 && currentStep == 14) { // 打开组装车辆界面
			currentAssembleStep = 5;
			offerTwoNewWeapons();
			ass_step1.gameObject.SetActiveRecursively(true);
			isOnAssembleGuide = true;
			// The assembly overlays use onPress, so the showAss handlers advance on press-down and
			// ignore the release.
			UIEventListener.Get(ass_step1.gameObject).onPress = showAssStep2;
			
			playNewPlayerAssGuideAnim(1);
			Platform.Flurry_NewPlayerAssembleGuide(1);
  			MyPrefsControl.writeNewPlayerGuide();
  		}
	}
  	
  	/// <summary>
  	/// Steps without a case here, such as 6 and 14, play nothing. Steps 8, 9, 10 and 13 also set
  	/// their "jiantou" arrow to move up by 10, and step 8 stretches its shrink to 1 s instead of
  	/// the default 0.5 s. Steps 4 and 5 also translate their labels.
  	/// </summary>
  	public void playNewPlayerGuideAnim(int step0) {
  		Debug.Log("!$! NewPlayerGuide playNewPlayerGuideAnim ===================="+step0);
  		if(step0 == 2) {
  			step2.FindChild("kuang").gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  		}
  		if(step0 == 3) {
  			step3.gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  		}
  		if(step0 == 4) {
  			step4.FindChild("kuang1").gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  			localizeLabels(step4);
  		}
  		if(step0 == 5) {
  			step5.FindChild("kuang1").gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  			step5.FindChild("kuang2").gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  			localizeLabels(step5);
  		}
  		
  		if(step0 == 7) {
  			step7.gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  		}
  		if(step0 == 8) {
  			NewPlayerGuideAnim tmp = step8.gameObject.GetComponent<NewPlayerGuideAnim>();
  			tmp.flagTime = 1.0f;
  			tmp.playScaleFrame();
  			step8.FindChild("jiantou").gameObject.GetComponent<NewPlayerArrayAnim>().setDirAndLen(1, 10.0f);
  		}
  		if(step0 == 9) {
  			step9.gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  			step9.FindChild("jiantou").gameObject.GetComponent<NewPlayerArrayAnim>().setDirAndLen(1, 10.0f);
  		}
  		if(step0 == 10) {
  			step10.gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  			step10.FindChild("jiantou").gameObject.GetComponent<NewPlayerArrayAnim>().setDirAndLen(1, 10.0f);
  		}
  		if(step0 == 11) {
  			step11.gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  		}
  		
  		// level main ui 
  		if(step0 == 12) {
  			step12.gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  		}
  		if(step0 == 13) {
  			step13.gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  			step13.FindChild("jiantou").gameObject.GetComponent<NewPlayerArrayAnim>().setDirAndLen(1, 10.0f);
  		}
  	}
  	
  	/// <summary>
  	/// Step 3 starts the first hand demo. Step 4 stops the first fake item before it starts the
  	/// second, so both demos never run at once.
  	/// </summary>
  	public void playNewPlayerAssGuideAnim(int step0) {
  		if(step0 == 1) {
  			ass_step1.FindChild("kuang").gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  		}
  		if(step0 == 3) {
  			ass_step3.FindChild("kuang").gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  			
  			NewPlayerGuideHand hand = ass_step3.FindChild("hand").gameObject.GetComponent<NewPlayerGuideHand>();
  			hand.moveHand1();
  			hand.moveFakeItem1(new Vector3(-150,120,0), 1.5f);
  		}
  		if(step0 == 4) {
  			ass_step4.FindChild("kuang").gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  			
  			NewPlayerGuideHand hand = ass_step4.FindChild("hand").gameObject.GetComponent<NewPlayerGuideHand>();
  			hand.stopFakeItem1();
  			hand.moveHand2();
  			hand.moveFakeItem2(new Vector3(-150,120,0), 1.5f);
  		}
  		if(step0 == 2) {
  			ass_step2.FindChild("kuang1").gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  			ass_step2.FindChild("kuang2").gameObject.GetComponent<NewPlayerGuideAnim>().playScaleFrame();
  		}
  	}
	
	/*
	 * plan step 显示界面
	 */
	public void showStep2(GameObject go) {
		Debug.Log("showStep2");
		// Takes a GameObject so that it fits a UIEventListener click delegate.
		currentStep = 2;
		
		newGuideCoverAll.gameObject.SetActiveRecursively(true);
		step1.gameObject.SetActiveRecursively(false);
		step2.gameObject.SetActiveRecursively(true);
		UIEventListener.Get(step2.gameObject).onClick = showStep3;
		playNewPlayerGuideAnim(2);
		Platform.Flurry_NewPlayerGuide(2);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	public void showStep3(GameObject go) {
		currentStep = 3;
		step2.gameObject.SetActiveRecursively(false);
		step3.gameObject.SetActiveRecursively(true);
		// Clicking the overlay starts the quick game. Pressing it forwards the press state to the
		// real quick button's UI_ButtonPress, so that button shows press feedback through the
		// cover.
		UIEventListener.Get(step3.gameObject).onClick = UI_main.instance.startQuick; 
		UIEventListener.Get(step3.gameObject).onPress = pressStep3;
		playNewPlayerGuideAnim(3);
		Platform.Flurry_NewPlayerGuide(3);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	public void pressStep3(GameObject gob, bool press) {
		UI_ButtonPress tmpBp = UI_main.instance.quickButton.GetComponent<UI_ButtonPress>();
		tmpBp.ButtonPress(tmpBp.gameObject, press);
	}
	public void showStep5(GameObject go) {
		currentStep = 5;
		step4.gameObject.SetActiveRecursively(false);
		step5.gameObject.SetActiveRecursively(true);
		UIEventListener.Get(step5.gameObject).onClick = showStep6;
		playNewPlayerGuideAnim(5);
		Platform.Flurry_NewPlayerGuide(5);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	
	public void showStep6(GameObject go) {
		currentStep = 6;
		step5.gameObject.SetActiveRecursively(false);
		step6.gameObject.SetActiveRecursively(true);
		// No click handler is assigned, so the guide pauses here until a later Start sees
		// currentStep 6.
		newGuideCoverAll.gameObject.SetActiveRecursively(false);
		
		// The step6 hint stays visible for 1.5 s, while the game state goes back to onGame after
		// 0.5 s, so play resumes with the hint still showing.
		StartCoroutine(DelayToInvoke.DelayToInvokeDo(
			delegate(){
				Debug.Log("");
				step6.gameObject.SetActiveRecursively(false);
			}
			, 1.5f));
		
		StartCoroutine(DelayToInvoke.DelayToInvokeDo(
			delegate(){
				BattleControlCenter.setGameStae(BattleControlCenter.GameState.onGame);
			}
	    , 0.5f));

		Platform.Flurry_NewPlayerGuide(6);
  		MyPrefsControl.writeNewPlayerGuide();
	}
  
	public void showStep8(GameObject go) { // 换档
		currentStep = 8;
		// Switches the main UI to the box screen before showing step8 over it.
		UI_main.instance.mainToBox();
		
		step7.gameObject.SetActiveRecursively(false);
		step8.gameObject.SetActiveRecursively(true);
		UIEventListener.Get(step8.gameObject).onClick = showStep9;
		
		playNewPlayerGuideAnim(8);
		Platform.Flurry_NewPlayerGuide(8);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	
	public void showStep9(GameObject go) {  // 换档
		currentStep = 9;
		step8.gameObject.SetActiveRecursively(false);
		step9.gameObject.SetActiveRecursively(true);

		// Selects the first box label for the player, so the next hint has a box to point at.
		UI_main.instance.boxOnClick(UI_main.instance.boxLabels[0].gameObject);
		
		UIEventListener.Get(step9.gameObject).onClick = showStep10;
		playNewPlayerGuideAnim(9);
		Platform.Flurry_NewPlayerGuide(9);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	
	public void showStep10(GameObject go) {  // 解锁零件
		currentStep = 10;
		step9.gameObject.SetActiveRecursively(false);
		step10.gameObject.SetActiveRecursively(true);
		
		UI_boxUnlock.instcance.openClicked(null);
		UIEventListener.Get(step10.gameObject).onClick = preStep11;
		playNewPlayerGuideAnim(10);
		Platform.Flurry_NewPlayerGuide(10);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	
	public void preStep11(GameObject go){
		// Closes the overlay and leaves the guide, setting lastTimePoint to 2 and guideChest to
		// true; the guide resumes at step 11 when Start runs again.
		currentStep = 11;
		
		lastTimePoint = 2;
		guideChest = true;
		
		UI_boxUnlock.instcance.openClicked(null);
		newGuideCoverAll.gameObject.SetActiveRecursively(false);
		step10.gameObject.SetActiveRecursively(false);
		isOnGuide = false;
		isPreStep11 = true;
		
		// Motorbike players skip steps 11–13: currentStep jumps to 14 and lastTimePoint to 3, so
		// Start's assembly branch becomes reachable.
		if(MyGameData.isMoto) {   // 如果是摩托车  就不进行第二个引导了
			isPreStep11 = false;
			currentStep = 14;
			lastTimePoint = 3;
			isOnGuide = false;
			MyPrefsControl.writeNewPlayerGuide();
		}else{
			MyPrefsControl.writeNewPlayerGuide();
		}
	}
	
	public void showStep11(GameObject go) { // 解锁零件成功 引导日记个换速箱
		isOnGuide = true;
		isPreStep11 = false;
		currentStep = 11;
		step11.gameObject.SetActiveRecursively(true);
		newGuideCoverAll.gameObject.SetActiveRecursively(true);
		UIEventListener.Get(step11.gameObject).onClick = showStep12;
		
		playNewPlayerGuideAnim(11);
		Platform.Flurry_NewPlayerGuide(11);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	
	public void showStep12(GameObject go) {  
		currentStep = 12;
		
		// Opens the challenge screen behind the step12 overlay.
		UI_main.instance.startChallenge(null);
		step11.gameObject.SetActiveRecursively(false);
		step12.gameObject.SetActiveRecursively(true);
		UIEventListener.Get(step12.gameObject).onClick = showStep13;
		playNewPlayerGuideAnim(12);
		Platform.Flurry_NewPlayerGuide(12);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	
	public void showStep13(GameObject go) {  
		currentStep = 13;
		
		step12.gameObject.SetActiveRecursively(false);
		step13.gameObject.SetActiveRecursively(true);
		// Opens the small challenge list for the first stage before showing step 13's arrow.
		UI_main.instance.showSamllChallenge(UI_main.instance.stage_tr[0].gameObject);
		UIEventListener.Get(step13.gameObject).onClick = endGuide1; 
		playNewPlayerGuideAnim(13);
		Platform.Flurry_NewPlayerGuide(13);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	
	public void endGuide1(GameObject go) {
		currentStep = 14; 
		lastTimePoint = 3;
		newGuideCoverAll.gameObject.SetActiveRecursively(false);
		step13.gameObject.SetActiveRecursively(false);
		isOnGuide = false;
		
		Platform.Flurry_NewPlayerGuide(14);
  		MyPrefsControl.writeNewPlayerGuide();

		// After the overlay closes, simulates a click and a press on the first smallSamllChoose
		// entry so the player lands in it.
		UI_main.instance.clickSmallSmall(UI_main.instance.smallSamllChoose[0].gameObject);
		UI_main.instance.pressSmallSmall(UI_main.instance.smallSamllChoose[0].gameObject, true);
	}
	
	// ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	// 组装引导
	public void showAssStep2(GameObject go, bool pressed) {
		Debug.Log("!$! NewPlayerGuide showAssStep2 ================================");
		// Press handlers fire on both press and release; returning on release keeps one tap from
		// advancing two steps.
		if(!pressed){
			return;
		}
		Debug.Log("showAssStep2");
		currentAssembleStep = 2;   // 2 
		// 打开车辆 到零件栏
		ass_step1.gameObject.SetActiveRecursively(false);
		ass_step2.gameObject.SetActiveRecursively(true);
		UIEventListener.Get(ass_step2.gameObject).onPress = showAssStep3;
		
		UI_main.instance.mainToEditor();
		// Index 3 is the same type that offerTwoNewWeapons fills and that changeToWeapon selects.
		// If slot 0 is empty, the first non-null item is clicked; if every slot is null, nothing
		// is selected.
		if(UI_main.instance.itemList[3][0] != null) {
			UI_main.instance.OnItemClick(UI_main.instance.itemList[3][0].gameObject);
		}else {
			 for(int i=0; i<UI_main.instance.itemList[3].Count; i++) {
			 	if(UI_main.instance.itemList[3][i] != null) {
			 		UI_main.instance.OnItemClick(UI_main.instance.itemList[3][i].gameObject);
			 		break;
			 	}
			 }
		}
		playNewPlayerAssGuideAnim(2);
		Platform.Flurry_NewPlayerAssembleGuide(2);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	
	public void showAssStep3(GameObject go, bool pressed) {
		if(!pressed){
			return;
		}
		Debug.Log("showAssStep3");
		currentAssembleStep = 3;
		ass_step2.gameObject.SetActiveRecursively(false);
		ass_step3.gameObject.SetActiveRecursively(true);
		
		Transform tap_to_continue = ass_step3.FindChild("tap_to_continue");
		tap_to_continue.gameObject.SetActiveRecursively(false);
		// No press handler is assigned to ass_step3 until 1.5 s have passed, the same time passed
		// to the hand demo, so the tap_to_continue prompt and the ability to advance appear
		// together after the demo.
		StartCoroutine(DelayToInvoke.DelayToInvokeDo(
			delegate() {
				UIEventListener.Get(ass_step3.gameObject).onPress = showAssStep4;
				tap_to_continue.gameObject.SetActiveRecursively(true);
			}
	    , 1.5f));
	    
	    playNewPlayerAssGuideAnim(3);
	    Platform.Flurry_NewPlayerAssembleGuide(3);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	
	public void showAssStep4(GameObject go, bool pressed) {
		if(!pressed){
			return;
		}
		Debug.Log("showAssStep4");
		currentAssembleStep = 4;
		ass_step3.gameObject.SetActiveRecursively(false);
		ass_step4.gameObject.SetActiveRecursively(true);
		
		Transform tap_to_continue = ass_step4.FindChild("tap_to_continue");
		tap_to_continue.gameObject.SetActiveRecursively(false);
		// Same delay as in step 3; the handler assigned after it ends the assembly guide.
		StartCoroutine(DelayToInvoke.DelayToInvokeDo(
			delegate() {
				UIEventListener.Get(ass_step4.gameObject).onPress = endGuide2;
				tap_to_continue.gameObject.SetActiveRecursively(true);
			}
	    , 1.5f));
	    
	    playNewPlayerAssGuideAnim(4);
	    Platform.Flurry_NewPlayerAssembleGuide(4);
  		MyPrefsControl.writeNewPlayerGuide();
	}
	
	public void endGuide2(GameObject go, bool pressed) {
		if(!pressed){
			return;
		}
		// Stops the fake item started in step 3, in case it is still running when the guide ends.
		ass_step4.FindChild("hand").gameObject.GetComponent<NewPlayerGuideHand>().stopFakeItem1();
		
		Debug.Log("endGuide2");
		currentAssembleStep = 5;
		ass_step4.gameObject.SetActiveRecursively(false);
		isOnAssembleGuide = false;
		MyPrefsControl.writeNewPlayerGuide();

	}
	//     ============
	
	public void offerTwoNewWeapons() {
		Debug.Log("offerTwoNewWeapons");
		int type = 3;  // defence weapon
		int id0 = 17;  // desert eagle
		int tag0 = 2; 
		MyGameData.currentBoxItemList.Clear();
		MyGameData.currentBoxItemQueue.Clear();
		for(int i=0; i<1; i++) {
			PlayerItemData newItem = new PlayerItemData (0, id0, tag0);
			// item_id is the list count read before the add; with 5 type 3 items already owned,
			// the first new item gets id 5.
			newItem.item_id = MyGameData.playerItemManager.getDataListByType(type).Count;
			MyGameData.playerItemManager.addPlayerItemDataToListFromHead(ref newItem, type);	
			MyPrefsControl.writePlayerItemData();
			
			MyGameData.currentBoxItemList.Add(newItem);
			MyGameData.currentBoxItemQueue.Enqueue(newItem);
		}
		
		type = 3;  // defence weapon
		id0 = 18;  // silence pistol 
		tag0 = 4; 
		for(int i=0; i<1; i++) {
			PlayerItemData newItem = new PlayerItemData (0, id0, tag0);
			newItem.item_id = MyGameData.playerItemManager.getDataListByType(type).Count;
			MyGameData.playerItemManager.addPlayerItemDataToListFromHead(ref newItem, type);	
			MyPrefsControl.writePlayerItemData();
			
			MyGameData.currentBoxItemList.Add(newItem);
			MyGameData.currentBoxItemQueue.Enqueue(newItem);
		}
		
		UI_main.instance.reConstructItemUI();
		changeToWeapon();
		
		Debug.Log("=======DestroyBody========");
		// Destroys every placed part, hologram and hologram UI for all holoNum slots before the
		// car itself, so no part objects are left behind when the car is replaced.
		for (int i = 0; i < AssembleCenter.holoNum; i++)
		{
			Object.Destroy(AssembleCenter.hasPutItem[i]);
			Object.Destroy(AssembleCenter.holo_ob[i]);
			Object.Destroy(AssembleCenter.holo_ui[i]);
			Object.Destroy(AssembleCenter.rePutItem [i]);
		}

		Object.Destroy(AssembleCenter.car);

		Debug.Log("=======NewBody========");
		// A fresh empty "car" is parented to the player, and currentBluePrint is set from
		// currentBluePrintNum before createCarBySavedInfo rebuilds the car from it.
		AssembleCenter.car = new GameObject();
		AssembleCenter.car.active = true;
		AssembleCenter.car.transform.name = "car";
		AssembleCenter.car.transform.parent = AssembleCenter.player.transform;
		AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum];
		AssembleCenter.createCarBySavedInfo (AssembleCenter.currentBluePrint);	
	}
	
	public void changeToWeapon() { 
		Debug.Log("changeToWeapon");
		UI_main.instance.TypeChooseClick(UI_main.instance.chooseTypeButton[3].gameObject);
	}
	
	
	
	// Update is called once per frame
	void Update () {
	}
	

  	/// <summary>
  	/// GetComponentsInChildren includes tf itself, and GetComponentInChildren returns the first
  	/// label in each node's subtree, so the same label may be checked several times; once replaced,
  	/// its text no longer matches. Only exact "MOVE" and "HP" texts are swapped for Chinese text.
  	/// </summary>
  	public void localizeLabels(Transform tf) {
  		Transform[] trs = tf.GetComponentsInChildren<Transform>();
  		foreach(Transform tr1 in trs) {
  			UILabel tmplb = tr1.GetComponentInChildren<UILabel>();
  			if(tmplb && tmplb.text == "MOVE") {
  				tmplb.text = "移动";
  			}
  			if(tmplb && tmplb.text == "HP") {
  				tmplb.text = "血量";
  			}
  			
  			Debug.Log("!$! count ==="+tr1.GetChildCount());
  		}
  	}
  	
  	private void hideStep6() {
  		Debug.Log("");
		step6.gameObject.SetActiveRecursively(false);
  	}
}
