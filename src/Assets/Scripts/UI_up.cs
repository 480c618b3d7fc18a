/*
 * Top bar that refreshes the cup, gold and diamond counts and the screen title every frame. It
 * also opens and closes the store by moving the UI camera. Opening saves the camera's position in
 * static lastPos, moves it to the store panel's position and selects a goods tab: 0 for gold, 1
 * for diamonds. closeStore moves the camera back to lastPos, and the static isOnStore flag tracks
 * which state is showing.
 */
using UnityEngine;
public class UI_up : MonoBehaviour
{

    public UILabel cupNum;
    public UILabel goldNum;
    public UILabel diamondNum;
	public UILabel upLebal;
    public Transform gold;
    public Transform diamond;
	public Transform cup;
	
	public Transform store;
	/// <summary>
	/// The store panel and the camera are both placed at (0, 5000, 0), so the camera sees only the
	/// store.
	/// </summary>
	private  Vector3 stoerPos = new Vector3 (0, 5000, 0);
	public static Vector3 lastPos = new Vector3(0,0,0);
	
	public Camera uiCamera;
	public static bool isOnStore = false;

    public static UI_up instance;

	public Font mFont;
	// Use this for initialization
	void Start ()
	{
	    Debug.Log ("!$! UI_up Start ===============================");
	    // instance is set in Start, so other code can't reach it through instance before this
	    // runs.
	    instance = this;

		
		store.localPosition = stoerPos;
        
        UIEventListener.Get(gold.gameObject).onClick = openStore;
        UIEventListener.Get(diamond.gameObject).onClick = openStore2;
        diamond.gameObject.AddComponent<UI_ButtonPress>();
        gold.gameObject.AddComponent<UI_ButtonPress>();

	}
	
	public void openStore(GameObject go)
	{
		Debug.Log ("!$! UI_up openStore ========================");
		// The guard stops lastPos from being overwritten with the store position; otherwise
		// closing would leave the camera on the store.
		if(uiCamera.transform.localPosition != stoerPos){
		
			UI_main.instance.backButton.gameObject.SetActiveRecursively (true);
			
			lastPos = uiCamera.transform.localPosition;
			Debug.Log ("lastPos: "+lastPos);
			uiCamera.transform.localPosition = stoerPos;
			isOnStore = true;
			MyStoreManager.instance.onTypeChooseClick (MyStoreManager.instance.buttonGoodsType [0].gameObject);
			
			//隐藏游戏里的记录板
			Platform.HideFeatureView();
		

		}
        // Random.Range(0, 10) returns 0 to 9, so there is a 3 in 10 chance of calling the static
        // method mediaLoadInter on an Android Java class. This check runs even when the store was
        // already open.
        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            AndroidJavaClass jc = new AndroidJavaClass("org.roid.sharp.ILBridge");

            jc.CallStatic("mediaLoadInter");
            return;
        }
		
	}
	
	public void openStore2(GameObject go)
	{
		Debug.Log ("!$! UI_up openStore2 ======================");
        // Same steps as openStore but with tab 1 and without the random Java call.
        if (uiCamera.transform.localPosition != stoerPos)
        {

            UI_main.instance.backButton.gameObject.SetActiveRecursively(true);

            lastPos = uiCamera.transform.localPosition;
            Debug.Log("lastPos: " + lastPos);
            uiCamera.transform.localPosition = stoerPos;
            isOnStore = true;
            MyStoreManager.instance.onTypeChooseClick(MyStoreManager.instance.buttonGoodsType[1].gameObject);

            //隐藏游戏里的记录板
            Platform.HideFeatureView();
			
        }
	}
	public void closeStore ()
	{
		Debug.Log ("!$! UI_up closeStore =======================");
		UI_main.instance.setBackButton();
		Debug.Log ("lastPos: "+lastPos);
        // If the store was never opened, lastPos is still its initial zero vector or the last
        // saved value.
        uiCamera.transform.localPosition = lastPos;
		isOnStore = false;
		
		// The record board is shown again only when returning to the challenge choice screen.
		if(MyGameData.currentScreen == MyScreen.challengeChoose){
			//显示游戏里的记录板
			Platform.ShowFeatureView ();
		}
	}
	void Update ()
	{
		cupNum.text = MyGameData.cup.ToString ();
		goldNum.text = MyGameData.money.ToString ();
		diamondNum.text = MyGameData.diamond.ToString ();
		// Both challenge screens share one title; any other screen keeps whatever title was last
		// set.
		switch(MyGameData.currentScreen){
		case MyScreen.main:
			upLebal.text = "工厂";
			break;
		
		case MyScreen.box:
			upLebal.text = "宝箱";
			break;
		case MyScreen.edit:
			upLebal.text = "组装";
			break;
		case MyScreen.test:
			upLebal.text = "测试";
			break;
		case MyScreen.challengeChoose:
			upLebal.text = "挑战";
			break;
		case MyScreen.challenge:
			upLebal.text = "挑战";
			break;
		default:
			break;
		}
		
		
		

	}
	
	void FixedUpdate() {
		
	}
}
