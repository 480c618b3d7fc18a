/*
 * Runs the main menu scene's NGUI interface. A single UI camera jumps between fixed offsets to
 * switch between the main, edit, chest, daily-bonus and challenge views, while FixedUpdate moves
 * the 3D main camera between stored poses. Start wires each button through UIEventListener and
 * builds the item icon grids, the chest slots and the 60 level buttons; after that, most state
 * lives in static MyGameData and AssembleCenter fields that this class reads and writes. Item
 * icons are named "index_typeId" and kept in per-kind lists that line up position by position with
 * the player's item data lists, so the click and drag handlers find an item's data by parsing the
 * icon name. Each view change sets MyGameData.currentScreen and mainCameraState; while a camera
 * move runs, ColliderCoverAll swallows input and back() ignores presses until FixedUpdate returns
 * the state to idle.
 */
using UnityEngine;
using System.Collections.Generic;

// ui位置偏移，文字变化，图片变化
public class UI_main : MonoBehaviour
{


    /// <summary>
    /// tr is reassigned to this object's transform in Start; ass_tr is the root under which
    /// initchooseTypeButton looks up typeChoose/ui_0 to ui_3.
    /// </summary>
    public Transform tr,ass_tr, box_tr, challenge_tr;
    public static bool isFakeLoadingShowed=false;

    /// <summary>
    /// The UI camera's local position selects which view is visible, because each view sits at its
    /// own vertical offset: main at the origin, edit 1000 below, daily bonus 2000 below, chests
    /// 3000 below and challenge 3000 above.
    /// </summary>
    public Camera uiCamera;
    Vector3 cameraPosStart = new Vector3(0, -2000, 0);
    Vector3 cameraPosMain = Vector3.zero;
    Vector3 cameraPosAss = new Vector3(0, -1000, 0);
    Vector3 cameraPosBox = new Vector3(0, -3000, 0);
    Vector3 cameraPosChallenge = new Vector3(0, 3000, 0);

    /// <summary>
    /// Set in Start and read back through UI_main.instance after a chest is opened.
    /// </summary>
    public static UI_main instance;

    // OnClick

    public Transform bluePrintChooseTotal;
    /// <summary>
    /// Parallel arrays for the three blueprint buttons bp_0 to bp_2; initblueprintButtons replaces
    /// any inspector values with new arrays.
    /// </summary>
    public Transform[] bluePrintChoose;
    public UISprite[] bluePrintChooseUISprite;

    /// <summary>
    /// 3D colliders on the main screen: the shelves open the chest view and the car opens the edit
    /// view.
    /// </summary>
    public Transform shelvesCollider, carCollider;


    /// <summary>
    /// Totals for the current car, rewritten on every FixedUpdate by updateTotalPropertyLabels.
    /// </summary>
    public UILabel total_hp,total_atk,total_power;

    // left
    public UILabel item_name,item_level,item_hp, item_hp_add,item_atk, item_atk_add, item_power, item_money;

    /// <summary>
    /// Filled sprites whose fillAmount shows the chosen item's experience; the green one is always
    /// reset to 0 here.
    /// </summary>
    public UISprite expSpirite_lan, expSpirite_green;

    public UISprite itemIcon1, itemIcon2, powerIcon;
    public UISprite itemLock;


    // right
    public PlayerItemData choosenItemData;

    /// <summary>
    /// Index of the last clicked icon within its kind's list; it stays -1 until OnItemClick runs
    /// for the first time.
    /// </summary>
    public int choosenItemData_item_id = -1;

    public Transform quickButton, challengeButton, moreButton, testButton, backButton;

    public Transform typeChoose;
    public Transform UI_shuXingLan;
    public Transform UI_zhuangBeiShuXingLan;
    public Transform UI_zhuangBeiXuanZeLan;
    /// <summary>
    /// Number of kind tabs, used to size the four tab arrays in initchooseTypeButton.
    /// </summary>
    int chooseButtonNum = 4;
    public Transform[] chooseTypeButton;
    public Transform[] chooseTypeIcon;
    public UISprite[] chooseTypeButtonUISprite;
    public UISprite[] chooseTypeIconUISprite;

    int currentChooseTypeNum;
    /// <summary>
    /// Depth layer and sprite prefix of the tab being returned to its unselected look;
    /// GetInfoByItemName writes both through ref parameters.
    /// </summary>
    int currentChooseTypeLayer;
    /// <summary>
    /// Kind currently shown, 0 to 3, matching the body, wheel, fitting and weapon lists of
    /// playerItemManager in that order.
    /// </summary>
    int currentChooseType;
    string currentChooseIconName = string.Empty;

    public UISprite chooseItemLeft, chooseItemRight;

    /// <summary>
    /// One icon list per kind. Position j matches position j of the matching playerItemManager
    /// list, and eaten items hold a null so later positions keep lining up.
    /// </summary>
    public List<Transform>[] itemList;
    /// <summary>
    /// Highlight sprite that is re-parented under whichever icon was clicked.
    /// </summary>
    public Transform itemLight;
    /// <summary>
    /// Scroll view of the visible kind, shared by the paging, press and drag handlers.
    /// </summary>
    public static UIScrollView currentScrool;
    public Transform[] itemScroll = new Transform[4];
    public UIGrid[] itemGrid = new UIGrid[4];

    /// <summary>
    /// Pointer position from the last press or drag event; OnItemDrag measures movement from it.
    /// </summary>
    private Vector2 itemMovingOrigin = Vector2.zero;

    public Transform mainCameraDetect;

    /// <summary>
    /// Main camera poses: 1 is the main view, 2 the chest view and 3 the edit view. editorToMain
    /// overwrites 4 with the camera's current pose so that the Edit2Main move starts from wherever
    /// the player rotated the car.
    /// </summary>
    Vector3 cameraEuler1 = new Vector3(10, 150, 0);
    Vector3 cameraPos1 = new Vector3(-8.0f, 5f, 6.5f);
    Vector3 cameraEuler2 = new Vector3(0, 180, 0);
    Vector3 cameraPos2 = new Vector3(-8.68f, 2.99f, -3.24f);
    Vector3 cameraEuler3 = new Vector3(10, 225, 0);
    Vector3 cameraPos3 = new Vector3(8, 4.16f, 8);
    Vector3 cameraEuler4 = new Vector3(10, 225, 0);
    Vector3 cameraPos4 = new Vector3(8, 5f, 8f);
    /// <summary>
    /// Transition lengths in seconds; FixedUpdate divides each pose difference by these to get a
    /// per-step movement.
    /// </summary>
    float edit2MainTime = 1.0f;
    float main2EditTime = 1.0f;


    float main2BoxTime = 1.0f;
    float box2MainTime = 0.8f;

    /// <summary>
    /// boxLabels holds one label root per chest slot (0 to 3 regular, 4 free). myBoxLabels[i][j] is
    /// child UI_j of that root, and which j is shown depends on the slot's state.
    /// </summary>
    public Transform[] boxLabels = new Transform[5];
    public Transform[][] myBoxLabels = new Transform[5][];

    /// <summary>
    ///  右下角时间
    /// </summary>
    public UILabel[] TimeLabels_locked = new UILabel[5];
    /// <summary>
    /// Per-slot countdown and price labels, looked up by child path in initBoxUI.
    /// </summary>
    public UILabel[] TimeLabels_unlocking = new UILabel[5];
    public UILabel[] unlocking_price = new UILabel[5];
    public Transform[] box = new Transform[5];

    public Transform rewardBox;

    public UI_newBox ui_newBox;

    /// <summary>
    /// Huge start value. Nothing moves until initBoxModel2 sets boxFalling and resets the timer to
    /// 0 for the drop animation in FixedUpdate.
    /// </summary>
    float fallingTime = 100000000f;
    GameObject fallingBox;
    bool boxFalling = false;

    /// <summary>
    /// Countdown label of the free slot, shown while no free chest is waiting.
    /// </summary>
    public UILabel free_box_unlocking;
    /// <summary>
    /// Same drop mechanism as above, for the model in the free chest slot.
    /// </summary>
    float freeFallingTime = 100000000f;
    GameObject fallingFreeBox;
    bool freeBoxFalling = false;

    /// <summary>
    /// Per stage: the big stage button, its button child, the lock overlay and the panel holding
    /// that stage's 20 level buttons.
    /// </summary>
    public Transform[] stage_tr = new Transform[3];
    public Transform[] stage_button = new Transform[3];
    public Transform[] stage_lock = new Transform[3];
    public Transform[] stage_small_tr = new Transform[3];
    /// <summary>
    /// Level buttons. Element 0 is the scene template that initChallengeUI clones into elements 1
    /// to 59, so the array must hold at least 60 entries.
    /// </summary>
    public Transform[] smallSamllChoose;
    /// <summary>
    /// Stage whose level panel is open; -1 means none, and updateArray then hides both arrows.
    /// </summary>
    int currentSamllChallengeNum = -1;
    public int levelCount = 60;
    public int perSceneLevelCount = 20;
	/// <summary>
	/// One grid per stage; level i goes into grid i / perSceneLevelCount, for example level 45 into
	/// grid 2.
	/// </summary>
	public UIGrid[] smallGrid = new UIGrid[3];

	/// <summary>
	/// Rest positions of the three stage buttons and their level panels, restored by
	/// rePositionChallenge.
	/// </summary>
	Vector3 stagePo_0 = new Vector3(-220, -8, 0);
	Vector3 stagePo_1 = new Vector3(1, -8, 0);
	Vector3 stagePo_2 = new Vector3(220, -8, 0);

    Vector3 stageSmallPo_0 = new Vector3(-200, -18, 0);
	Vector3 stageSmallPo_1 = new Vector3(-1200, -18, 0);
	Vector3 stageSmallPo_2 = new Vector3(-1700, -18, 0);

    /// <summary>
    /// Positions used by changeSmallChallenge: the shown stage and its panel sit here, and the hide
    /// positions move them to a y of 10000, out of view.
    /// </summary>
    Vector3 stagePos = new Vector3(-220, -8, 0);
    Vector3 samallStagePos = new Vector3(115, -18, 0);

    Vector3 samallStageHidePos = new Vector3(115, 10000, 0);
    Vector3 stageHidePos = new Vector3(-220, 10000, 0);

    /// <summary>
    /// Arrow positions; both hide positions share the same off-screen point.
    /// </summary>
    Vector3 leftPos = new Vector3(-370, 0.08f, 0);
    Vector3 rightPos = new Vector3(366.6f, 0.08f, 0);
    Vector3 leftHidePos = new Vector3(-220, 10000, 0);
    Vector3 rightHidePos = new Vector3(-220, 10000, 0);

    public UI_unLockLevel ui_unLockLevel;

    public UILabel name1;


    /// <summary>
    /// Timer of the clip-region reveal that upDateStagePanel plays on the first stage's level
    /// panel.
    /// </summary>
    float movingStageTime = 0.0f;
	float movingStageTotalTime = 0.0f;
	bool movingStageUI = false;
    UIPanel stage_uiPanel;

	bool rewardUICouldBeClosed = false;


    public UI_up ui_up;

    public UI_exit ui_exit;
    public bool backActive = false; // 防止开头众多界面出现时同事按回退键
    bool isAndroidButtonDown;

	public Transform bonusButton,optionButton,sailButton,moreButtonRedPoint,challengeRedPoint,challengeRoot;
    public Transform array_left,array_right;

    public UI_option ui_option;
    public UI_sales ui_sales;
    public MyDailyBonusManager myDailyBonusManager;


    /// <summary>
    /// Static so that the clip region and scroll position saved before a level loads are still
    /// there when this scene is built again.
    /// </summary>
    public static Vector4 challengeOffSet = Vector4.zero;
    public static Vector3 challengePos = Vector3.zero;

    /// <summary>
    /// Full-screen collider switched on during transitions so that no taps reach the UI until
    /// FixedUpdate turns it off.
    /// </summary>
    public Transform ColliderCoverAll;

    /// <summary>
    /// Static flags, so the daily bonus, the full-screen call and the fake-loading hide happen at
    /// most once per run, not once per scene load.
    /// </summary>
    static bool isDailyBonusShowed=false;
    static bool isFullScreeShowed =false;
    static bool isFakeLoadingHided = false;
    bool dailyShown = false;

    void Awake()
    {
    }

    void Start()
    {
        Debug.Log("sasa--UI_main Start");
        // Calls the static mediaHideBanner method on a Java bridge class through Unity's Android
        // interop.
        AndroidJavaClass ILB = new AndroidJavaClass("org.roid.sharp.ILBridge");
        ILB.CallStatic("mediaHideBanner");
        instance = this;
	
        // Setup order matters: initchooseTypeButton must fill chooseTypeButton before
        // GetInfoByItemName reads chooseTypeButton[0] below, and the item lists are built after
        // currentScrool is known.
        tr = transform;
       initStartScreen();
        initblueprintButtons();
        initTestButton();
        initUPUI();
        initBoxButton();
        initEditorButton();
        initchooseTypeButton();
        initMainCameraControl();
        // Returns 0 for ui_0 and also resets currentChooseIconName and currentChooseTypeLayer to
        // that tab's prefix and layer 8.
        currentChooseType = GetInfoByItemName(chooseTypeButton[0].name ,ref currentChooseIconName, ref currentChooseTypeLayer);
        currentScrool = itemScroll[currentChooseType].GetComponent<UIScrollView>();
        initchooseItemButton();
        initBoxUI();
        initChallengeUI();
        initZhuangBeiShuXing();

        // Lays the UI out for whichever screen MyGameData.currentScreen names, so returning from a
        // level lands on the screen it was left from.
        showFirstScreen();


        AudioController.instance.play(AudioType.m_main);
        
        // Blocks input and the back key for 0.02 s while the first frame of the menu settles.
        ColliderCoverAll.gameObject.SetActiveRecursively(true);
        backActive = false;
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
	    {
	        ColliderCoverAll.gameObject.SetActiveRecursively(false);
	        backActive = true;
	    }, 0.02f));

        // In isMoto mode the challenge button is hidden and the more button is shifted up by 63
        // units.
        if (MyGameData.isMoto)
        {
            challengeButton.gameObject.SetActiveRecursively(false);
            moreButton.localPosition = new  Vector3(moreButton.localPosition.x,moreButton.localPosition.y + 63,moreButton.localPosition.z);


        }

        // The more button is then hidden in every mode.
        moreButton.gameObject.SetActive(false);
    }

	void showFirstScreen()
	{
        Debug.Log("!$! MyGame.instance.currentScreen~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~: " + MyGameData.currentScreen);
		// Bonus and main both place the UI camera at the main offset; only main also updates the
		// back button.
		if(MyGameData.currentScreen == MyScreen.bonus)
		{
			uiCamera.transform.localPosition = cameraPosMain;
		}
		else if(MyGameData.currentScreen == MyScreen.main)
		{
			uiCamera.transform.localPosition = cameraPosMain;
            setBackButton();

		}
		else if(MyGameData.currentScreen == MyScreen.edit)
		{
			// Puts the edit layout in place with no animation, matching main2EditUIChange: drop
			// the blueprint strip by 1000, then a zero-length tween adds (+175, +128), for a net
			// shift of (+175, -872).
			bluePrintChooseTotal.localPosition = new Vector3(bluePrintChooseTotal.localPosition.x, bluePrintChooseTotal.localPosition.y - 1000, bluePrintChooseTotal.localPosition.z);
			TweenPosition.Begin(bluePrintChooseTotal.gameObject, 0, new Vector3(bluePrintChooseTotal.localPosition.x + 175, bluePrintChooseTotal.localPosition.y + 128, 0));

			uiCamera.transform.localPosition = cameraPosAss;
            // Snaps the main camera straight to the edit pose instead of animating.
            Camera.main.transform.localPosition = cameraPos3;
            Camera.main.transform.localEulerAngles = cameraEuler3;



            // Moves the item detail panel 300 to the left, its hidden spot, until an icon is
            // clicked.
            UI_zhuangBeiShuXingLan.localPosition = new Vector3(UI_zhuangBeiShuXingLan.localPosition.x - 300, UI_zhuangBeiShuXingLan.localPosition.y, UI_zhuangBeiShuXingLan.localPosition.z);
            AssembleCenter.upDataBluePrintProperty();

		}
        else if (MyGameData.currentScreen == MyScreen.challengeChoose && !NewPlayerGuide.isOnAssembleGuide)
        {
            main2ChallengeUIChange();

            	// The scroll position saved by writeChallengePos is restored 0.04 s later, and
            	// only when isGoodPhone is set.
            	if(MyGameData.isGoodPhone)
                	Invoke("readChallengePos",0.04f);
            // The stage is the level number divided by 20, for example level 45 opens stage 2.
            showSamllChallenge(stage_tr[MyGameData.currentChallengeLevel/20].gameObject);
            stage_uiPanel = stage_small_tr[0].GetComponent<UIPanel>();
            // Setting the timer equal to the total makes upDateStagePanel skip the reveal, and the
            // clip region is set to its full 480 × ratio by 480 at once.
            movingStageTime = movingStageTotalTime;
            stage_uiPanel.baseClipRegion = new Vector4(0, 0, 480 * NuiCamera.ratio, 480);
        }
		// On every screen but edit, the edit-only panels are pushed to the offsets that
		// main2EditUIChange later tweens them back from.
		if(MyGameData.currentScreen != MyScreen.edit)
		{
			typeChoose.localPosition = new Vector3(typeChoose.localPosition.x, typeChoose.localPosition.y - 150, typeChoose.localPosition.z);
			UI_zhuangBeiXuanZeLan.localPosition = new Vector3(UI_zhuangBeiXuanZeLan.localPosition.x, UI_zhuangBeiXuanZeLan.localPosition.y - 160, UI_zhuangBeiXuanZeLan.localPosition.z);
            UI_zhuangBeiShuXingLan.localPosition = new Vector3(UI_zhuangBeiShuXingLan.localPosition.x - 300, UI_zhuangBeiShuXingLan.localPosition.y, UI_zhuangBeiShuXingLan.localPosition.z);
            UI_shuXingLan.localPosition = new Vector3(UI_shuXingLan.localPosition.x - 300, UI_shuXingLan.localPosition.y, UI_shuXingLan.localPosition.z);
		}
	}




    void initBoxUI()
    {
        Debug.Log("!$! UI_main initBoxUI ===================================================");
        //显示GUI上面的宝箱
        //初始化
        if (NewPlayerGuide.currentStep == 7)
        {
            Debug.Log("!$! UI_main initBoxUI 77777777777777777");
            MyGameData.playerChests[0].setBoxState(BoxState.locked);
            MyGameData.playerChests[0].setBoxTime(7200);
            MyGameData.unLockingBox = null;
        }
        // For each of the five slots, caches the four state children, the locked and unlocking
        // time labels and the price label, and routes clicks to boxOnClick.
        for (int i = 0; i < 5; i++)
        {
            myBoxLabels[i] = new Transform[4];
            for (int j = 0; j < 4; j++)
            {
                myBoxLabels[i][j] = boxLabels[i].Find("UI_" + j);
            }
            Debug.Log("i: " + i);
            TimeLabels_locked[i] = myBoxLabels[i][1].FindChild("label_xiangZi_jieSuoShiJian").GetComponent<UILabel>();
            TimeLabels_unlocking[i] = myBoxLabels[i][2].FindChild("label_xiangZi_jieSuoZhong_shiJian").GetComponent<UILabel>();
            unlocking_price[i] = myBoxLabels[i][2].FindChild("UI_xiangZi_jieSuoZhong_lv/label_zuanShi").GetComponent<UILabel>();

            UIEventListener.Get(boxLabels[i].gameObject).onClick = boxOnClick;
        }
        free_box_unlocking = myBoxLabels[4][0].FindChild("label_xiangZi_kongWeiLan").GetComponent<UILabel>();
        //初始化
        for (int i = 0; i < 4; i++)
        {
            BoxState b = MyGameData.playerChests[i].boxState;
            if (b != BoxState.empty)
            {
                int key = MyGameData.playerChests[i].key;
                int boxType = key % 7;
                initBoxModel(boxType, i, key);
                int gold = int.Parse(MyGameData.totalChestData[key][3]);
                unlocking_price[i].text = "" + gold;
            }
        }
        //初始化
        if ((MyGameData.freeChestNum == 2 || MyGameData.freeChestNum == 1))
        {
            MyGameData.isNewFreeBoxReaward = false;
            MyGameData.playerChests[4] = new Chest(MyGameData.getBoxStageByCups() , 0 , BoxState.canBeOpened);
            initBoxModelFree(0, 4, MyGameData.playerChests[4].key);
        }
        // Starts with every chest label hidden and the UI camera on the main view.
        showBoxLabels(false);
    }
    public void boxOnClick(GameObject ob)
    {
        // The slot number is whatever follows the first three characters of the slot object's
        // name; slots 0 to 3 are regular and 4 is the free slot.
        int boxNum = int.Parse(ob.name.Substring(3));
        MyGameData.currentChestNum = boxNum;
        MyGameData.currentChest = MyGameData.playerChests[boxNum];
        BoxState b = MyGameData.currentChest.boxState;
        if (b != BoxState.empty)
        {
            if (boxNum<4)
            {
                // A chest that cannot be opened yet opens the unlock dialog, which receives the
                // current chest by reference.
                if (MyGameData.currentChest.boxState != BoxState.canBeOpened)
                {
                    UI_boxUnlock.instcance.gameObject.SetActiveRecursively(true);
                    UI_boxUnlock.instcance.setChestAndState(ref MyGameData.currentChest);
                    UI_boxUnlock.instcance.initThisDialog();
                    UI_boxUnlock.instcance.openScale();
                }
                else
                {
                    Debug.Log("canBeOpened");
                    // Opening a chest shows the reward over the slot model and resets the slot's
                    // labels to child 0.
                    MyGameData.currentChest.openBox();
                    ui_newBox.gameObject.active = true;
                    ui_newBox.showRewardChest(ref MyGameData.currentChest, box[boxNum]);
                    myBoxLabels[boxNum][3].gameObject.SetActiveRecursively(false);
                    myBoxLabels[boxNum][2].gameObject.SetActiveRecursively(false);
                    myBoxLabels[boxNum][1].gameObject.SetActiveRecursively(false);
                    myBoxLabels[boxNum][0].gameObject.SetActiveRecursively(true);


                    // Each item the chest gave is appended to its kind's icon list, using the
                    // list's current length as the new index.
                    int count = MyGameData.currentBoxItemList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        PlayerItemData playerItemData = MyGameData.currentBoxItemList[i];
                        int kind = int.Parse(MyGameData.getKindByTyoeId(playerItemData.typeId));
                        addItemToUI(itemList[kind].Count, playerItemData, ref itemList[kind], ref itemGrid[kind]);
                    }
                    // instance is this object once Start has run; refreshing the visible kind
                    // shows the new icons.
                    if (instance != null)
                    {
                        instance.updateChooseType();
                    }
                }
            }
            // free box
            else if (MyGameData.freeChestNum > 0)
            {
                AudioController.instance.play(AudioType.s_openchest);
                MyGameData.currentChest.boxState = BoxState.canBeOpened;
            }
        }

        // Opening path for the free slot only.
        if (MyGameData.currentChest.boxState == BoxState.canBeOpened && boxNum ==4)
        {
            Debug.Log("canBeOpened");
            MyGameData.currentChest.openBox();
            ui_newBox.gameObject.active = true;
            ui_newBox.showRewardChest(ref MyGameData.currentChest, box[boxNum]);
            myBoxLabels[boxNum][3].gameObject.SetActiveRecursively(false);
            myBoxLabels[boxNum][0].gameObject.SetActiveRecursively(true);

            int count = MyGameData.currentBoxItemList.Count;
            for (int i = 0; i < count; i++)
            {
                PlayerItemData playerItemData = MyGameData.currentBoxItemList[i];
                int kind = int.Parse(MyGameData.getKindByTyoeId(playerItemData.typeId));
                addItemToUI(itemList[kind].Count, playerItemData, ref itemList[kind], ref itemGrid[kind]);
            }
            if (instance != null)
            {
                instance.updateChooseType();
            }
           

            // Using a free chest lowers the count. With 1 left, a 43200-second timer starts and
            // the flag is raised for FixedUpdate to rebuild slot 4; with 0 left, the empty label
            // is shown.
            if (boxNum == 4)
            {
                MyGameData.freeChestNum--;
                if (MyGameData.freeChestNum == 1)
                {
                    MyGameData.freeChestTime = 43200;
                    MyGameData.isNewFreeBoxReaward = true;
                }
                else if (MyGameData.freeChestNum == 0)
                {
                    myBoxLabels[4][0].gameObject.SetActiveRecursively(true);
                    myBoxLabels[4][3].gameObject.SetActiveRecursively(false);
                }
            }
        }

    }
    /// <summary>
    /// true moves the UI camera to the chest view and shows the labels; false returns to the main
    /// view and hides them all.
    /// </summary>
    void showBoxLabels(bool b)
    {
        if (b ==true)
        {
            uiCamera.transform.localPosition = cameraPosBox;
        }
        else
        {
            uiCamera.transform.localPosition = cameraPosMain;
        }

        // For slots 0 to 3, only the child whose index equals the integer value of the slot's
        // boxState follows b; the others are always hidden.
        for (int i = 0; i < 4; i++)
        {
            boxLabels[i].gameObject.SetActiveRecursively(b);
            int status = (int)MyGameData.playerChests[i].boxState;
            for (int j = 0; j < 4; j++)
            {
                if (j == status)
                {
                    myBoxLabels[i][j].gameObject.SetActiveRecursively(b);
                }
                else
                {
                    myBoxLabels[i][j].gameObject.SetActiveRecursively(false);
                }
            }
        }
        // In the free slot, child 0 shows when no free chest is left and child 3 otherwise;
        // children 1 and 2 are never shown there.
        boxLabels[4].gameObject.SetActiveRecursively(b);
        if (MyGameData.freeChestNum == 0)
        {
            myBoxLabels[4][0].gameObject.SetActiveRecursively(b);
            myBoxLabels[4][3].gameObject.SetActiveRecursively(false);
        }
        else
        {
            myBoxLabels[4][0].gameObject.SetActiveRecursively(false);
            myBoxLabels[4][3].gameObject.SetActiveRecursively(b);
        }
        myBoxLabels[4][1].gameObject.SetActiveRecursively(false);
        myBoxLabels[4][2].gameObject.SetActiveRecursively(false);
    }
    /// <summary>
    /// Called on every FixedUpdate to refresh countdowns and to move slots whose timers ran out to
    /// the openable state.
    /// </summary>
    void updateBoxLabels()
    {
        for (int i = 0; i < 4; i++)
        {
            Chest tempChest = MyGameData.playerChests[i];
            BoxState status = MyGameData.playerChests[i].boxState;
            if (tempChest.boxState == BoxState.locked)
            {
                // Whole hours, truncated: 7199 seconds shows as 1.
                int hours =(int) tempChest.currentTime / 3600;
                TimeLabels_locked[i].text = "" + hours + " 小时";
            }
            if (status == BoxState.unlocking && tempChest.boxState == BoxState.unlocking)
            {
                
                // Formats as hh:mm:ss, for example 3725 seconds gives 1, 2 and 5, shown as
                // 01:02:05.
                if (tempChest.currentTime > 0)
                {
                    int times = (int)tempChest.currentTime;
                    int hour = times / 3600;
                    int minute = (times - hour * 3600) / 60;
                    int second=times - hour*3600 - minute *60 ;
                    TimeLabels_unlocking[i].text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
                }
                else
                {
                    // At zero or below, the chest becomes openable and its unlocking label is
                    // swapped for the open label.
                    tempChest.boxState = BoxState.canBeOpened;
                    myBoxLabels[i][2].gameObject.SetActiveRecursively(false);
                    myBoxLabels[i][3].gameObject.SetActiveRecursively(true);
                }
            }
            // Also covers chests made openable elsewhere, by showing child 3 once it is found
            // inactive.
            if (status == BoxState.canBeOpened)
            {
                if (myBoxLabels[i][3].gameObject.active == false)
                {
                    myBoxLabels[i][2].gameObject.SetActiveRecursively(false);
                    myBoxLabels[i][3].gameObject.SetActiveRecursively(true);
                }
            }

        }

        // With no free chest left, the free slot shows the countdown in the same hh:mm:ss form.
        if (MyGameData.freeChestNum == 0)
        {
            int times = (int)MyGameData.freeChestTime;
            int hour = times / 3600;
            int minute = (times - hour * 3600) / 60;
            int second = times - hour * 3600 - minute * 60;
            free_box_unlocking.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
        }
    }



    #region box
    Transform initBoxModel(int boxType , int posKey , int key)
    {
        // Loads the prefab box/UI_baoXiang_<boxType> from Resources, names it chest_type_<key> and
        // parents it at the slot anchor.
        GameObject box_model = (GameObject)GameObject.Instantiate(Resources.Load("box/UI_baoXiang_" + boxType));
        box_model.name = "chest_type_" + key;
        box_model.transform.parent = box[posKey];
        box_model.transform.localPosition = Vector3.zero;
        box_model.transform.localScale = Vector3.one;
        box_model.transform.localEulerAngles = Vector3.one;
        Animation animation = box_model.GetComponent<Animation>();
        return box_model.transform;
    }

    Transform initBoxModel2(int boxType, int posKey, int key)
    {
        // Like initBoxModel, but the model starts raised and drops in FixedUpdate, from a local y
        // of 20 down toward 0 over one second.
        GameObject box_model = (GameObject)GameObject.Instantiate(Resources.Load("box/UI_baoXiang_" + boxType));
        box_model.name = "chest_type_" + key;
        box_model.transform.parent = box[posKey];
        box_model.transform.localPosition = new Vector3(0 , 3, 0);
        box_model.transform.localScale =Vector3.one;
        box_model.transform.localEulerAngles = Vector3.one;
        fallingBox = box_model;
        boxFalling = true;
        fallingTime = 0;
        Animation animation = box_model.GetComponent<Animation>();
        return box_model.transform;
    }

    Transform initBoxModelFree(int boxType, int posKey, int key)
    {
        // Free-slot variant of the drop; it uses its own timer and flag so it can run at the same
        // time as a regular chest drop.
        GameObject box_model = (GameObject)GameObject.Instantiate(Resources.Load("box/UI_baoXiang_" + boxType));
        box_model.name = "chest_type_" + key;
        box_model.transform.parent = box[posKey];
        box_model.transform.localPosition = new Vector3(0, 3, 0);
        box_model.transform.localScale = Vector3.one;
        box_model.transform.localEulerAngles = Vector3.one;
        fallingFreeBox = box_model;
        freeBoxFalling = true;
        freeFallingTime = 0;
        Animation animation = box_model.GetComponent<Animation>();
        return box_model.transform;
    }
    #endregion

    #region startScreen



    void initStartScreen()
    {
        // Binds the bonus, option and sale buttons and adds the press effect component to each;
        // the sale button is then hidden in both sale states.
        UIEventListener.Get(bonusButton.gameObject).onClick = bonusButtonOnClick;
        UIEventListener.Get(optionButton.gameObject).onClick = optionButtonOnClick;
        UIEventListener.Get(sailButton.gameObject).onClick = sailButtonOnClick;
        bonusButton.gameObject.AddComponent<UI_ButtonPress>();
        optionButton.gameObject.AddComponent<UI_ButtonPress>();
        sailButton.gameObject.AddComponent<UI_ButtonPress>();

        if (MyGameData.saleState == MyGameData.SaleState.viable)
        {
            sailButton.gameObject.SetActiveRecursively(false);

        }
        else
        {
            sailButton.gameObject.SetActiveRecursively(false);
        }
	}
	void sailButtonOnClick(GameObject gob)
	{
        ui_sales.gameObject.SetActiveRecursively(true);
        ui_sales.openScale();
	}
	void optionButtonOnClick(GameObject gob)
	{
        ui_option.gameObject.SetActiveRecursively(true);
        ui_option.openScale();
	}
	/// <summary>
	/// Opens the daily view only when Platform.GetServerTime() is positive or exactly -1; any other
	/// value shows a network toast.
	/// </summary>
	public void bonusButtonOnClick(GameObject gob)
	{
        Debug.Log("!! bonusButtonOnClick ======");
        if (Platform.GetServerTime() > 0 || Platform.GetServerTime() == -1)
        {
            main2dailyUIChange();
        }
        else
        {
            Platform.ToastLong("Network failure, please check the network!");
        }

        // Random.Range with int arguments excludes the maximum, so r is 0 to 9 and mediaLoadInter
        // is called for 5 of the 10 values.
        int r = Random.Range(0, 10);
        if (r < 5)
        {
            AndroidJavaClass ILB = new AndroidJavaClass("org.roid.sharp.ILBridge");
            ILB.CallStatic("mediaLoadInter");
        }
	}
	void playGameButonOnClick(GameObject gob)
	{
	}
	/// <summary>
	/// Records the click both in MyGameData and in saved prefs, so the red point stays hidden in
	/// later runs.
	/// </summary>
	void moreGameBuutonOnClick(GameObject gob)
	{
        Platform.ShowMoreGames();
        MyGameData.moreGameClicked = true;
		moreButtonRedPoint.gameObject.SetActiveRecursively(false);
		MyPrefsControl.writeMoreGame();
	}
    #endregion

    void initBoxButton()
    {
        Debug.Log("!$! UI_main initBoxButton =======");
        UIEventListener.Get(shelvesCollider.gameObject).onClick = shelvesOnClick;
    }
    void initEditorButton()
    {
        UIEventListener.Get(carCollider.gameObject).onClick = carOnClick;
    }
    /// <summary>
    /// Refreshes the totals before the edit view that shows them slides in.
    /// </summary>
    void carOnClick(GameObject button)
    {
        Debug.Log("!$! UI_main carOnClick ==========================");
        updateTotalPropertyLabels();
     
        mainToEditor();
    }
    void shelvesOnClick(GameObject button)
    {
        mainToBox();
    }
    /// <summary>
    /// Blocks input, starts the main2Edit camera move that FixedUpdate counts down from
    /// main2EditTime, slides the edit panels in, then refreshes the icons of the visible kind.
    /// </summary>
    public void mainToEditor()
    {
        ColliderCoverAll.gameObject.SetActiveRecursively(true);
        MyGameData.setMainCameraState(MainScreenCameraState.main2Edit);
        MyGameData.cameraMovingTime = main2EditTime;
        main2EditUIChange(main2EditTime);
        MyGameData.setScreen(MyScreen.edit);
        updateChooseType();
    }
    void editorToMain()
    {
        Debug.Log("!$! UI_main editorToMain =============================");
        ColliderCoverAll.gameObject.SetActiveRecursively(true);
        // Captures the camera's current pose as the start of the return move, since the player may
        // have rotated it in edit mode.
        cameraEuler4 = Camera.main.transform.eulerAngles;
        cameraPos4 = Camera.main.transform.position;

        // Resets the rotation axis to -X turned 225 degrees about Y, which gives about (0.707, 0,
        // -0.707).
        AssembleCenter.vertical_axis = -Vector3.right;
        AssembleCenter.vertical_axis = Quaternion.Euler(0, 225, 0) * AssembleCenter.vertical_axis;

        MyGameData.setMainCameraState(MainScreenCameraState.Edit2Main);
        MyGameData.cameraMovingTime = edit2MainTime;
        edit2MainUIChange(main2EditTime);
        MyGameData.setScreen(MyScreen.main);
    }
    /// <summary>
    /// Input stays blocked until FixedUpdate finishes the main2Box move and shows the chest labels.
    /// </summary>
    public void mainToBox()
    {
        ColliderCoverAll.gameObject.SetActiveRecursively(true);

        MyGameData.setMainCameraState(MainScreenCameraState.main2Box);
        MyGameData.cameraMovingTime = main2BoxTime;
        hideMainUI();
        MyGameData.setScreen(MyScreen.box);
    }
    void boxBackToMain()
    {
        ColliderCoverAll.gameObject.SetActiveRecursively(true);
        MyGameData.setMainCameraState(MainScreenCameraState.box2Main);
        MyGameData.cameraMovingTime = box2MainTime;
        // showMainUI reverses the offsets added by hideMainUI in mainToBox.
        showMainUI();
        MyGameData.setScreen(MyScreen.main);
        showBoxLabels(false);

        // If guide step 11 is pending, it is shown once the view is back on main.
        if (NewPlayerGuide.isPreStep11)
        {
            NewPlayerGuide.instance.showStep11(null);
        }
    }
    /// <summary>
    /// Slides the edit panels in: the blueprint strip is dropped by 1000 and tweened (+175, +128)
    /// from there, the type tabs and the item bar rise 160, and the attribute panel moves 300
    /// right. edit2MainUIChange must apply the exact opposite offsets.
    /// </summary>
    void main2EditUIChange(float time)
    {
        bluePrintChooseTotal.localPosition = new Vector3(bluePrintChooseTotal.localPosition.x, bluePrintChooseTotal.localPosition.y - 1000, bluePrintChooseTotal.localPosition.z);
       
        uiCamera.transform.localPosition = cameraPosAss;
        TweenPosition.Begin(bluePrintChooseTotal.gameObject, time, new Vector3(bluePrintChooseTotal.localPosition.x + 175, bluePrintChooseTotal.localPosition.y + 128, 0));
        TweenPosition.Begin(typeChoose.gameObject, time, new Vector3(typeChoose.localPosition.x, typeChoose.localPosition.y + 160, 0));
        TweenPosition.Begin(UI_zhuangBeiXuanZeLan.gameObject, time, new Vector3(UI_zhuangBeiXuanZeLan.localPosition.x, UI_zhuangBeiXuanZeLan.localPosition.y + 160, 0));
        TweenPosition.Begin(UI_shuXingLan.gameObject, time, new Vector3(UI_shuXingLan.localPosition.x + 300, UI_shuXingLan.localPosition.y, 0)); 
    }
    /// <summary>
    /// Mirror of main2EditUIChange. The item detail panel is slid out only if it is showing (x at
    /// or above -593), and that slide takes 1 s.
    /// </summary>
    void edit2MainUIChange(float time)
    {

        bluePrintChooseTotal.localPosition = new Vector3(bluePrintChooseTotal.localPosition.x, bluePrintChooseTotal.localPosition.y + 1000, bluePrintChooseTotal.localPosition.z);

        uiCamera.transform.localPosition = cameraPosMain;
        TweenPosition.Begin(bluePrintChooseTotal.gameObject, time, new Vector3(bluePrintChooseTotal.localPosition.x - 175, bluePrintChooseTotal.localPosition.y - 128, 0));
        TweenPosition.Begin(typeChoose.gameObject, time, new Vector3(typeChoose.localPosition.x, typeChoose.localPosition.y - 160, 0));
        TweenPosition.Begin(UI_zhuangBeiXuanZeLan.gameObject, time, new Vector3(UI_zhuangBeiXuanZeLan.localPosition.x, UI_zhuangBeiXuanZeLan.localPosition.y - 160, 0));
        if (UI_zhuangBeiShuXingLan.localPosition.x >= -593)
        {
            TweenPosition.Begin(UI_zhuangBeiShuXingLan.gameObject,1 ,new Vector3(UI_zhuangBeiShuXingLan.localPosition.x - 300, UI_zhuangBeiShuXingLan.localPosition.y, 0)); 

        }
        TweenPosition.Begin(UI_shuXingLan.gameObject, time, new Vector3(UI_shuXingLan.localPosition.x - 300, UI_shuXingLan.localPosition.y, 0));


    }

    public void daily2MainUIChange()
    {
        uiCamera.transform.localPosition = cameraPosMain;
        MyGameData.setScreen(MyScreen.main);
        setBackButton();

        // UI_sales.preOpen is raised by Update when the daily bonus opens by itself, so the sales
        // dialog follows once the player leaves the bonus view.
        if (UI_sales.preOpen)
        {
            Debug.Log("自动显示抽查");
            UI_sales.preOpen = false ;
            ui_sales.gameObject.SetActiveRecursively(true);
            ui_sales.openScale();
        }


    }
    public void main2dailyUIChange()
    {
        uiCamera.transform.localPosition = cameraPosStart;
        MyGameData.setScreen(MyScreen.bonus);
    }
    /// <summary>
    /// Slides the main buttons 200 right and the blueprint strip 120 down. Moves are relative to
    /// the current position, so hideMainUI and showMainUI must alternate or the offsets add up.
    /// </summary>
    void hideMainUI()
    {
        float move_way = 200;
        TweenPosition.Begin(moreButton.gameObject, 0.3f, new Vector3(moreButton.localPosition.x + move_way, moreButton.localPosition.y, 0));
        TweenPosition.Begin(quickButton.gameObject, 0.3f, new Vector3(quickButton.localPosition.x + move_way, quickButton.localPosition.y, 0));
        TweenPosition.Begin(challengeButton.gameObject, 0.3f, new Vector3(challengeButton.localPosition.x + move_way, challengeButton.localPosition.y, 0));
        TweenPosition.Begin(testButton.gameObject, 0.3f, new Vector3(testButton.localPosition.x + move_way, testButton.localPosition.y, 0));
        TweenPosition.Begin(bluePrintChooseTotal.gameObject, 0.3f, new Vector3(bluePrintChooseTotal.localPosition.x, bluePrintChooseTotal.localPosition.y - 120, 0));
    }
    void showMainUI()
    {
        float move_way = 200;
        TweenPosition.Begin(moreButton.gameObject, 0.3f, new Vector3(moreButton.localPosition.x - move_way, moreButton.localPosition.y, 0));
        TweenPosition.Begin(quickButton.gameObject, 0.3f, new Vector3(quickButton.localPosition.x - move_way, quickButton.localPosition.y, 0));
        TweenPosition.Begin(challengeButton.gameObject, 0.3f, new Vector3(challengeButton.localPosition.x - move_way, challengeButton.localPosition.y, 0));
        TweenPosition.Begin(testButton.gameObject, 0.3f, new Vector3(testButton.localPosition.x - move_way, testButton.localPosition.y, 0));
        TweenPosition.Begin(bluePrintChooseTotal.gameObject, 0.3f, new Vector3(bluePrintChooseTotal.localPosition.x, bluePrintChooseTotal.localPosition.y + 120, 0));
    }

	#region startScreen
	void initMainCameraControl()
	{
       UIEventListener.Get(mainCameraDetect.gameObject).onPress=onCameraPress;
       UIEventListener.Get(mainCameraDetect.gameObject).onDrag=onCameraDrag;
    }
    public void onCameraPress(GameObject obj, bool isPress)
    {
    }
    /// <summary>
    /// Rotates the car camera only in the edit screen, with the camera idle and no car part
    /// selected or touched; first and second carry the running drag position between calls.
    /// </summary>
    public void onCameraDrag(GameObject obj, Vector2 delta)
    {
        Debug.Log("!$! UI_main onCameraDrag ==================================");
        Vector3 mousePos = Input.mousePosition;
        if (AssembleCenter.itemSelected == false  && TouchControl.carItemTouched == false)
        {

            if (MyGameData.currentScreen != MyScreen.edit)
            {
                return;
            }
            if (MyGameData.mainCameraState != MainScreenCameraState.idle )
            {
                return;
            }
            AssembleCenter.second = AssembleCenter.first + delta;
            AssembleCenter.newRotateCamera(AssembleCenter.first, AssembleCenter.second,AssembleCenter.horizontalSpeed,AssembleCenter.verticalSpeed);
            AssembleCenter.first = AssembleCenter.second;

        }
	}
	#endregion
    #region chooseItemButton
    /// <summary>
    /// Builds one icon list per kind from playerItemManager's four lists, hides the highlight and
    /// shows the current kind.
    /// </summary>
    void initchooseItemButton()
    {
        Debug.Log("!$! UI_main initchooseItemButton =============================================");
        UIEventListener.Get(chooseItemLeft.gameObject).onClick = jumpLeft;
        UIEventListener.Get(chooseItemRight.gameObject).onClick = jumpRight;
        chooseItemLeft.gameObject.AddComponent<UI_ButtonPress>();
        chooseItemRight.gameObject.AddComponent<UI_ButtonPress>();

        itemList = new List<Transform>[4];
        itemList[0] = new List<Transform>();
        itemList[1] = new List<Transform>();
        itemList[2] = new List<Transform>();
        itemList[3] = new List<Transform>();

        initUIList(ref itemList[0], ref itemGrid[0], MyGameData.playerItemManager.playerBodyInfoList, 0);
        initUIList(ref itemList[1], ref itemGrid[1], MyGameData.playerItemManager.playerWheelInfoList, 1);
        initUIList(ref itemList[2], ref itemGrid[2], MyGameData.playerItemManager.playerFittingInfoList, 2);
        initUIList(ref itemList[3], ref itemGrid[3], MyGameData.playerItemManager.playerWeaponInfoList, 3);
        itemLight.gameObject.active = false;
        updateChooseType();
    }
    /// <summary>
    /// Shows only the current kind's grid and scroll view. Each of its icons gets stars and a lock
    /// overlay from the data entry at the same position; icons of other kinds are deactivated.
    /// Blueprint check marks are recomputed at the end.
    /// </summary>
    public void updateChooseType()
    {
        int currentType = currentChooseType;
        for (int i = 0; i < 4; i++)
        {
            if (i == currentType)
            {
                itemGrid[i].gameObject.active = true;
                itemScroll[i].gameObject.active = true;
                int count = itemList[i].Count;
                Debug.Log("count： " + count);
                for (int j = 0; j < count; j++)
                {
                    Transform icon = itemList[i][j];
                    // Null entries stand for eaten items and have no icon.
                    if (icon == null)
                    {
                        continue;
                    }
                    Transform icon_copy = icon;
                    icon_copy.gameObject.active = true;
                    PlayerItemData playerItemData;
                    switch (currentType)
                    {
                        case 0:
                            playerItemData = MyGameData.playerItemManager.playerBodyInfoList[j];
                            break;
                        case 1:
                            playerItemData = MyGameData.playerItemManager.playerWheelInfoList[j];
                            break;
                        case 2:
                            playerItemData = MyGameData.playerItemManager.playerFittingInfoList[j];
                            break;
                        case 3:
                            playerItemData = MyGameData.playerItemManager.playerWeaponInfoList[j];
                            break;
                        default:
                            playerItemData = MyGameData.playerItemManager.playerWeaponInfoList[j];
                            break;
                    }
                    if (playerItemData != null)
                    {
                        // Stars are stage % 5 + 1, so stage 7 shows 3 stars; setLock also saves
                        // the item's lock flag again.
                        setStarsByStarNum(ref icon_copy, playerItemData.stage % 5 + 1);
                        setLock(ref playerItemData, playerItemData.isLocked);
                    }
                    setlevelActive(ref icon_copy, true);
                }
            }
            else
            {
                itemGrid[i].gameObject.active = false;
                itemScroll[i].gameObject.active = false;
                foreach (Transform icon in itemList[i])
                {
                    if (icon != null)
                    {
                        icon.gameObject.SetActiveRecursively(false);
                    }
                }
            }
        }
        setUsedByBluePrint(currentType);
    }
    /// <summary>
    /// Icon index i is the item's position in id_list, which keeps itemList aligned with the data
    /// list.
    /// </summary>
    void initUIList(ref List<Transform> ui_list, ref UIGrid grid, List<PlayerItemData> id_list, int type)
    {
        int len = id_list.Count;

        for (int i = 0; i < len; i++)
        {
            addItemToUI(i, id_list[i], ref ui_list, ref grid);
        }
    }
    /// <summary>
    /// Pages the list 700 units toward its start, stopping at 0; lists of 7 icons or fewer never
    /// page. From -1200, for example, the target is -500.
    /// </summary>
    void jumpLeft(GameObject go)
    {
        Debug.Log("!$! jumpLeft");
        Debug.Log("!$! currentScrool: " + currentScrool.name);
        UIPanel uiPanel = currentScrool.GetComponent<UIPanel>();
        Vector4 s = uiPanel.finalClipRegion;
        Vector3 targetPos = new Vector3(uiPanel.transform.localPosition.x + 700, 0, 0);
        if (currentScrool.transform.GetChild(0).GetChildCount() <= 7)
        {
            return;
        }
        if (targetPos.x >= 0)
        {
            targetPos.x = 0;
        }

        Debug.Log("targetPos: " + targetPos);
        SpringPanel.Begin(currentScrool.gameObject, targetPos, 20);
    }
    /// <summary>
    /// Pages 700 units toward the end. The list is taken as 100 units per icon, so 12 icons give
    /// 1200 and the target stops at -500; from 0 the target -700 is clamped to -500.
    /// </summary>
    void jumpRight(GameObject go)
    {
        Debug.Log("jumpRight");
        UIPanel uiPanel = currentScrool.GetComponent<UIPanel>();
        Vector4 s = uiPanel.finalClipRegion;
        Vector4 currentPos =  uiPanel.transform.localPosition;
        int itemCount = currentScrool.transform.GetChild(0).GetChildCount();
        float length = 100 * itemCount;
        if (itemCount <= 7)
        {
            return;
        }
        Vector3 targetPos = new Vector3(currentPos.x - 700, 0, 0);
        if (targetPos.x <= -length + 700)
        {
            targetPos.x = -length + 700;
        }

        Debug.Log("targetPos: " + targetPos);
        SpringPanel.Begin(currentScrool.gameObject, targetPos, 20);
        Debug.Log("jumpRight");
    }
    void sortItemUI()
    {

    }
    public void reConstructItemUI()
    {
        // the highlight hangs under the chosen icon: keep it out of the icons destroyed below
        itemLight.parent = UI_zhuangBeiXuanZeLan;
        itemLight.gameObject.active = false;
        // Children are collected before any removal, because removing while indexing by GetChild
        // would shift the indices; DestroyImmediate empties each grid before the rebuild below.
        for (int k = 0; k < 4; k++)
        {
            int count = itemGrid[k].transform.childCount;
            GameObject[] gobs = new GameObject[count];
            Debug.Log("count: " + count);
            for (int i = 0; i < count; i++)
            {
                Debug.Log("j: " + i);
                gobs[i] = itemGrid[k].transform.GetChild(i).gameObject;
            }
            for (int i = 0; i < count; i++)
            {
                itemGrid[k].RemoveChild(gobs[i].transform);
                GameObject.DestroyImmediate(gobs[i]);
            }
        }
        // Cleared so the rebuild starts every kind's indices at 0 again.
        for (int i = 0; i < 4; i++)
        {
            itemList[i].Clear();
        }
        // reinitialize ui lists
        initUIList(ref itemList[0], ref itemGrid[0], MyGameData.playerItemManager.playerBodyInfoList, 0);
        initUIList(ref itemList[1], ref itemGrid[1], MyGameData.playerItemManager.playerWheelInfoList, 1);
        initUIList(ref itemList[2], ref itemGrid[2], MyGameData.playerItemManager.playerFittingInfoList, 2);
        initUIList(ref itemList[3], ref itemGrid[3], MyGameData.playerItemManager.playerWeaponInfoList, 3);
        updateChooseType();
    }
    public void addItemToUI(int item_id, PlayerItemData playerItemData, ref List<Transform> ui_list, ref UIGrid grid)
    {
        // An eaten item gets a null entry instead of an icon, so later positions still match the
        // data list.
        if (playerItemData.isEaten == true)
        {
            Debug.Log(item_id + ": id_list[i] == null");
            Debug.Log(item_id + ": 过期道具吃掉了，不显示ui");
            ui_list.Add(null);
            return;
        }
        // Clones the itemIcon prefab into the grid inactive; updateChooseType activates it when
        // its kind is shown.
        GameObject UI_icon = (GameObject)GameObject.Instantiate(Resources.Load("itemIcon"));
        UI_icon.SetActiveRecursively(false);
        grid.AddChild(UI_icon.transform);


        Transform tr = UI_icon.transform;
        tr.localScale = Vector3.one;
        int type = playerItemData.type;
        int typeId = playerItemData.typeId;
        string icon_name = playerItemData.name;
        UISprite uiSprite = tr.GetComponent<UISprite>();
        int stage = playerItemData.stage;
        // The sprite name is the item name minus its last character plus the rank stage / 5 + 1:
        // stage 7 gives rank 2 and 3 stars.
        int rank = stage / 5 + 1;
        string setName = icon_name.Substring(0, icon_name.Length - 1) + rank;
        uiSprite.spriteName = setName;

        int starNum = stage % 5 + 1;
        setStarsByStarNum(ref tr, starNum);
        // The name "<index>_<typeId>" is what OnItemClick and OnItemDrag split on '_' to find the
        // item again.
        UI_icon.name = item_id + "_" + playerItemData.typeId;
        Transform dui_hao = tr.FindChild("duihao");
        dui_hao.GetComponent<UISprite>().gameObject.SetActiveRecursively(true);

        ui_list.Add(tr);
        // The level label is read by the item's own item_id, not by the index used in the icon
        // name.
        Updatelevel(ref tr, playerItemData.type, playerItemData.item_id);
        setlevelActive(ref tr, true);
        UIEventListener.Get(tr.gameObject).onPress = OnItemPress;
        UIEventListener.Get(tr.gameObject).onDrag = OnItemDrag;
        UIEventListener.Get(tr.gameObject).onClick = OnItemClick;

    }
    /// <summary>
    /// Shows the stored level plus one, taken from the data list that type0 selects; any other
    /// type0 leaves the label as it was.
    /// </summary>
    public void Updatelevel(ref Transform icon, int type0, int item_num)
    {
        UILabel label = icon.FindChild("level").GetComponent<UILabel>();
        switch (type0)
        {
            case 0:
                label.text = "" + (MyGameData.playerItemManager.playerBodyInfoList[item_num].level + 1);

                break;
            case 1:
                label.text = "" + (MyGameData.playerItemManager.playerWheelInfoList[item_num].level + 1);
                break;
            case 2:
                label.text = "" + (MyGameData.playerItemManager.playerFittingInfoList[item_num].level + 1);
                break;
            case 3:
                label.text = "" + (MyGameData.playerItemManager.playerWeaponInfoList[item_num].level + 1);
                break;
        }
    }
    public void setlevelActive(ref Transform icon, bool b)
    {
        UILabel label = icon.FindChild("level").GetComponent<UILabel>();
        label.gameObject.SetActiveRecursively(b);
    }
    /// <summary>
    /// Reads the icon from itemList[type] and nulls its slot in ui_list instead of removing it, so
    /// other icons keep their indices. The highlight is moved off first if it hangs under this
    /// icon, then the grid is re-laid out.
    /// </summary>
    public void deleteItemFromUI(int item_id, int type, ref List<Transform> ui_list, ref UIGrid grid)
    {
        Transform tr = itemList[type][item_id];
        ui_list[item_id] = null;
        if (itemLight.parent == tr)
        {
            itemLight.parent = UI_zhuangBeiXuanZeLan;
            itemLight.gameObject.active = false;
        }
        GameObject.Destroy(tr.gameObject);
        grid.repositionNow = true;
    }
    /// <summary>
    /// Finds the icon by the item's type and item_id. Without an icon it returns before anything is
    /// saved; otherwise it sets the lock sprite (an empty name when unlocked), copies b into the
    /// data and saves that item.
    /// </summary>
    void setLock(ref PlayerItemData playerItemData,bool b)
    {
         Transform icon = itemList[playerItemData.type][playerItemData.item_id];
         if (icon == null)
         {
             return;
         }
        Transform UI_suo =icon.FindChild("suo");
        UI_suo.gameObject.active = true;
    	UISprite uiSprite = UI_suo.GetComponent<UISprite>();

        if (b == true)
        {
            uiSprite.spriteName = "UI_zhuangBeiXuanZe_suo_1";
        }
        else
        {
            uiSprite.spriteName = string.Empty;
        }
        playerItemData.isLocked = b;
        MyPrefsControl.writeSingleItemData(ref playerItemData);
    }
    /// <summary>
    /// First hides every check mark of this kind by disabling its sprite while leaving the object
    /// active, then re-enables the marks of items used by any of the three blueprints: the body for
    /// kind 0, or holes of a matching kind otherwise.
    /// </summary>
    public void setUsedByBluePrint(int dataType)
    {
        Debug.Log("!$! UI_main setUsedByBluePrint dataType========================="+dataType);
        for (int i = 0; i < itemList[dataType].Count; i++)
        {
            Transform tr = itemList[dataType][i];
            if (tr != null)
            {
                Transform UI_duiHao = tr.transform.FindChild("duihao");
                UI_duiHao.GetComponent<UISprite>().gameObject.active = true;
                UI_duiHao.GetComponent<UISprite>().enabled= false;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            
            if (dataType == 0)
            {
                
                int item_id = AssembleCenter.bluePrint[i].getBodyItemID();
               
                setItemUsed(i, dataType, item_id, true);
            }
            else
            {
                for (int k = 0; k < AssembleCenter.bluePrint[i].getHoleNum(); k++)
                {
                    int item_id = AssembleCenter.bluePrint[i].getItemID(k);
                    if (dataType == AssembleCenter.bluePrint[i].getHoloType(k))
                    {
                        setItemUsed(i, dataType, item_id, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true at the first blueprint that uses item_id0 as its body (kind 0) or in a hole of
    /// that kind, and false after checking all three.
    /// </summary>
    public bool checkUsedByBluePrint(int dataType,int item_id0)
    {
        bool result = false;
        for (int i = 0; i < 3; i++)
        {

            if (dataType == 0)
            {

                int item_id = AssembleCenter.bluePrint[i].getBodyItemID();
                result = item_id0   == item_id;
                Debug.Log("########################" + result);
                if (result == true)
                {
                    return result;

                }
				
            }
            else
            {
                for (int k = 0; k < AssembleCenter.bluePrint[i].getHoleNum(); k++)
                {
                    int item_id = AssembleCenter.bluePrint[i].getItemID(k);
                    if (dataType == AssembleCenter.bluePrint[i].getHoloType(k))
                    {
                        result = item_id0 == item_id;
                        if (result == true)
                        {
                            return result;

                        }
                    }
                }
            }
        }
        return result;
    }
    public void setItemUsed(int bluePrintNum, int type, int item_id, bool b)
    {
        // -1 marks an empty blueprint slot, which has no icon to mark.
        if (item_id == -1)
        {
            return;
        }
        Transform tr = itemList[type][item_id];
        if (tr != null)
        {
            Transform UI_duiHao = tr.transform.FindChild("duihao");
            UI_duiHao.GetComponent<UISprite>().enabled = b;
        }

    }
    #region starSp

    /// <summary>
    /// All five stars are hidden first. Odd counts use a centred run (star 2; stars 1 to 3; all
    /// five), while counts 2 and 4 use stars from 0 and shift the parent right by 26 or 13. Counts
    /// outside 1 to 5 leave every star hidden.
    /// </summary>
    void setStarsByStarNum(ref Transform itemIcon, int starNum)
    {
        Transform UI_starPa = itemIcon.FindChild("stars");
        UI_starPa.gameObject.active = true;
        Transform[] stars = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            stars[i] = UI_starPa.FindChild("star_" + i);
            stars[i].gameObject.active = false;
        }
        switch (starNum)
        {
            case 1:
                stars[0].gameObject.active = false;
                stars[1].gameObject.active = false;
                stars[2].gameObject.active = true;
                stars[3].gameObject.active = false;
                stars[4].gameObject.active = false;
                break;

            case 2:
                stars[0].gameObject.active = true;
                stars[1].gameObject.active = true;
                stars[2].gameObject.active = false;
                stars[3].gameObject.active = false;
                stars[4].gameObject.active = false;
                UI_starPa.localPosition = new Vector3(26, 0, 0);
                break;

            case 3:
                stars[0].gameObject.active = false;
                stars[1].gameObject.active = true;
                stars[2].gameObject.active = true;
                stars[3].gameObject.active = true;
                stars[4].gameObject.active = false;
                break;
            case 4:
                stars[0].gameObject.active = true;
                stars[1].gameObject.active = true;
                stars[2].gameObject.active = true;
                stars[3].gameObject.active = true;
                stars[4].gameObject.active = false;
                UI_starPa.localPosition = new Vector3(13, 0, 0);
                break;
            case 5:
                stars[0].gameObject.active = true;
                stars[1].gameObject.active = true;
                stars[2].gameObject.active = true;
                stars[3].gameObject.active = true;
                stars[4].gameObject.active = true;
                break;
            default:
                break;
        }
    }
    #endregion
    public void OnItemClick(GameObject obj)
    {
        // Parents the highlight under the clicked icon and resets its local transform so it sits
        // exactly over it.
        itemLight.parent = obj.transform;
        itemLight.localPosition = new Vector3(0, 0, 0);
        itemLight.localScale = new Vector3(1, 1, 1);
        itemLight.localEulerAngles = Vector3.zero;
        itemLight.gameObject.active = true;
        itemLight.GetComponent<UISprite>().depth = 1;
        itemLight.GetComponent<UISprite>().MakePixelPerfect();

        char[] seperator = { '_' };
        string[] tempArray = obj.name.Split(seperator);
        // The first part of the name is the index in the kind's list; the second is the typeId,
        // whose column 2 in totalCompData gives the kind as a string.
        int num = int.Parse(tempArray[0]);
        string id = tempArray[1];
        string type = MyGameData.totalCompData[int.Parse(id)][2];

        Debug.Log("obj.name: " + obj.name);
        Debug.Log("num:" + num);
        Debug.Log("id: " + id);
        Debug.Log("type: " + type);
        AssembleCenter.itemChoosen = true;
        choosenItemData_item_id = num;
        // Weapons show attack with the second icon; other kinds show HP with the first icon.
        // Wheels, kind "1", also hide power.
        switch (type)
        {
            case "0":
                item_atk.gameObject.active = false;
                item_atk_add.gameObject.active = false;
                item_hp.gameObject.active = true;
                item_hp_add.gameObject.active = true;
                itemIcon1.gameObject.active = true;
                itemIcon2.gameObject.active = false;
                choosenItemData = MyGameData.playerItemManager.playerBodyInfoList[num];

                powerIcon.gameObject.active = true;
                item_power.gameObject.active = true;
                break;

            case "1":
                item_atk.gameObject.active = false;
                item_atk_add.gameObject.active = false;
                item_hp.gameObject.active = true;
                item_hp_add.gameObject.active = true;
                itemIcon1.gameObject.active = true;
                itemIcon2.gameObject.active = false;
                choosenItemData = MyGameData.playerItemManager.playerWheelInfoList[num];

                powerIcon.gameObject.active = false;
                item_power.gameObject.active = false;
                break;
            case "2":
                item_atk.gameObject.active = false;
                item_atk_add.gameObject.active = false;
                item_hp.gameObject.active = true;
                item_hp_add.gameObject.active = true;
                itemIcon1.gameObject.active = true;
                itemIcon2.gameObject.active = false;
                choosenItemData = MyGameData.playerItemManager.playerFittingInfoList[num];

                powerIcon.gameObject.active = true;
                item_power.gameObject.active = true;
                break;
            case "3":
                item_atk.gameObject.active = true;
                item_atk_add.gameObject.active = true;
                item_hp.gameObject.active = false;
                item_hp_add.gameObject.active = false;
                itemIcon1.gameObject.active = false;
                itemIcon2.gameObject.active = true;
                choosenItemData = MyGameData.playerItemManager.playerWeaponInfoList[num];

                powerIcon.gameObject.active = true;
                item_power.gameObject.active = true;
                break;
        }
        updateZhuangBeiShuXingLan();
        // Slides the detail panel 300 right only when it is in its hidden spot at or left of -593,
        // so repeated clicks do not push it further.
        if (UI_zhuangBeiShuXingLan.localPosition.x <= -593)
        {
            TweenPosition.Begin(UI_zhuangBeiShuXingLan.gameObject, 0.5f, new Vector3(UI_zhuangBeiShuXingLan.localPosition.x + 300, UI_zhuangBeiShuXingLan.localPosition.y, 0));

        }
    }

    void initZhuangBeiShuXing()
    {
        UIEventListener.Get(itemLock.gameObject).onClick=lockCurrentItem;
    }
    /// <summary>
    /// Toggles the chosen item's lock on the data, then setLock updates the icon overlay and saves,
    /// and the detail panel redraws its lock sprite.
    /// </summary>
    void lockCurrentItem(GameObject go)
    {
        Debug.Log("!$! UI_main lockCurrentItem =====================");

        if (choosenItemData.isLocked == false)
        {
            choosenItemData.setLock(true);

        }
        else
        {
            choosenItemData.setLock(false);

        }
        setLock(ref choosenItemData, choosenItemData.isLocked);


        updateZhuangBeiShuXingLan();

    }
    public void updateZhuangBeiShuXingLan()
    {
        // The name comes from column 3 of the item's typeId row, and the level is shown one higher
        // than stored.
        item_name.text = MyGameData.totalCompData[choosenItemData.typeId][3];
        item_atk.text = "" + (int)choosenItemData.attack;
        item_hp.text = "" + (int)choosenItemData.itemHP;
        item_power.text = "" + choosenItemData.power;
        item_level.text = ""+(choosenItemData.level+1);
        if (choosenItemData.isLocked == true)
        {
            itemLock.spriteName = "UI_zhuangBeiXuanZe_suo_3";
            itemLock.MakePixelPerfect();
        }
        else
        {
            itemLock.spriteName = "UI_zhuangBeiXuanZe_suo_2";
            itemLock.MakePixelPerfect();
        }
        item_hp_add.text = string.Empty;
        item_atk_add.text = string.Empty;
        item_money.text = string.Empty;

        Debug.Log("updateZhuangBeiShuXingLan");
        Debug.Log("choosenItemData.currentExp" + choosenItemData.currentExp);
        Debug.Log("choosenItemData.needExp" + choosenItemData.needExp);
        // Level 9 counts as the top level and shows a full bar; otherwise the bar is currentExp /
        // needExp, for example 30 / 120 gives 0.25.
        if (choosenItemData.level != 9)
        {
            expSpirite_lan.fillAmount = ((float)choosenItemData.currentExp) / ((float)choosenItemData.needExp);
            Debug.Log("expSpirite_lan.fillAmount: " + expSpirite_lan.fillAmount);
            expSpirite_green.fillAmount = 0;
        }
        else
        {
            expSpirite_lan.fillAmount =1;
            Debug.Log("用满了: ");
            expSpirite_green.fillAmount = 0;
        }


    }
    
    public void OnItemDrag(GameObject obj, Vector2 delta)
    {
        // A drag lifts a part out of the list only when the pointer moved up and steeper than a
        // 0.3 slope, about 17 degrees from horizontal. A purely vertical move divides by an x of
        // zero, which for floats gives infinity and still passes.
        bool is_move_y_axis_bigger = false;
        Vector2 mousePos = Input.mousePosition;
        Vector2 mouseMove = mousePos - itemMovingOrigin;
        itemMovingOrigin = mousePos;
        if (mouseMove.y > 0)
        {
            if (Mathf.Abs(mouseMove.y / mouseMove.x) > 0.3f)
            {
                is_move_y_axis_bigger = true;
            }
        }
        // During the assemble guide every drag lifts the part out.
        if (NewPlayerGuide.isOnAssembleGuide)
        {
            is_move_y_axis_bigger = true;
        }
        if (is_move_y_axis_bigger)
        {
            // Only one part can be moving at a time.
            if (AssembleCenter.movingItem != null)
            {
                return;
            }


            currentScrool = itemScroll[currentChooseType].GetComponent<UIScrollView>();
            // The list is frozen so it does not scroll while the part follows the finger;
            // OnItemPress enables it again on release.
            currentScrool.enabled = false;





            char[] seperator = { '_' };
            string[] tempArray = obj.name.Split(seperator);
            int item_id = int.Parse(tempArray[0]);
            int type_id = int.Parse(tempArray[1]);
            int kind = int.Parse(MyGameData.getKindByTyoeId(type_id));
            string kind_string1 = MyGameData.totalCompData[type_id][1];
            string kind_string2 = kind_string1.ToString();

            // Parts already used in any blueprint cannot be dragged out.
            if (checkUsedByBluePrint(kind,item_id) == true)
            {
                Debug.Log("return======================================= ");
                return;
            }
			

            // Tells AssembleCenter which item is moving by typeId, list index and kind, plus its
            // data and stage.
            AssembleCenter.currentTypeID = type_id;
            AssembleCenter.currentPlayerItemID = item_id;
            AssembleCenter.currentPlayerItemType = kind;

            Debug.Log("playerItemId: " + item_id);
            switch (kind)
            {
                case 0:
                    AssembleCenter.movingPlayerItemData = MyGameData.playerItemManager.playerBodyInfoList[item_id];
                    break;
                case 1:
                    AssembleCenter.movingPlayerItemData = MyGameData.playerItemManager.playerWheelInfoList[item_id];
                    break;
                case 2:
                    AssembleCenter.movingPlayerItemData = MyGameData.playerItemManager.playerFittingInfoList[item_id];
                    break;
                case 3:
                    AssembleCenter.movingPlayerItemData = MyGameData.playerItemManager.playerWeaponInfoList[item_id];
                    break;
            }
            AssembleCenter.movingItemStage = AssembleCenter.movingPlayerItemData.stage;
            Debug.Log("AssembleCenter.movingItemStage: " + AssembleCenter.movingItemStage);
            // typeIds below 5 also set up movingCarBodyInfo from the entry at the same index in
            // playerCarBodyInfoList.
            if (type_id < 5)
            {
				AssembleCenter.movingCarBodyInfo = MyGameData.playerItemManager.playerCarBodyInfoList[item_id];
                AssembleCenter.movingCarBodyInfo.setBodyItemID(item_id);
                Debug.Log(" AssembleCenter.movingCarBodyInfo.getBodyTtypeID(): " + AssembleCenter.movingCarBodyInfo.getBodyTtypeID());

            }
            AssembleCenter.createMovingItemById(type_id,  AssembleCenter.movingItemStage);
        }
    }
    public void OnItemPress(GameObject obj, bool isPress)
    {
		// Pressing records the drag origin. Releasing decides whether the list must spring back
		// into range, because restrictWithinPanel is changed case by case.
		if (isPress == true)
		{
            currentScrool.enabled = true;
            itemMovingOrigin = Input.mousePosition;
            Debug.Log("itemMovingOrigin: " + itemMovingOrigin);
			return;
		}
        currentScrool.enabled = true;
        Debug.Log("isPress: " + isPress);
		int itemCount = currentScrool.transform.GetChild(0).GetChildCount();
        Debug.Log("itemCount: " + itemCount);
		// With 7 icons or fewer the list always springs back to 0 after 0.02 s.
		if(itemCount <= 7)
		{
            currentScrool.restrictWithinPanel = false;
			Invoke("moveBack",0.02f);
		}
		else
		{
			currentScrool.restrictWithinPanel = true;
            // Dragged past the start, it springs back to 0.
            if (currentScrool.transform.localPosition.x > 0)
			{
                currentScrool.restrictWithinPanel = false;
				Invoke("moveBack",0.02f);
			}
            float length = 100 * itemCount;
			Debug.Log("700 - length: " + (700 - length));
			Debug.Log("currentScrool.transform.localPosition.x: " + currentScrool.transform.localPosition.x);
            // Dragged past the end (700 - 100 × count, for example -300 for 10 icons), it springs
            // back to that bound after 0.04 s.
            if (currentScrool.transform.localPosition.x < 700 - length)
			{
                currentScrool.restrictWithinPanel = false;
				Invoke("moveBack2",0.04f);
			}
		}
	}
	void moveBack()
	{
        Debug.Log("back~~~~~~~~~~~~~~~");
        SpringPanel.Begin(currentScrool.GetComponent<UIPanel>().gameObject, Vector3.zero, 13);
	}
	/// <summary>
	/// Recomputes the end bound from the current icon count at the moment it runs, in case the
	/// count changed.
	/// </summary>
	void moveBack2()
	{
        Debug.Log("back2~~~~~~~~~~~~~~~");
        int itemCount = currentScrool.transform.GetChild(0).GetChildCount();
        float length = 100 * itemCount;
        Debug.Log("lenth: " + length);
        SpringPanel.Begin(currentScrool.GetComponent<UIPanel>().gameObject, new Vector3(700 - length, 0, 0), 13);
	}
    #endregion

    #region chooseTypeButton
    void initchooseTypeButton()
    {
        Debug.Log("!$! UI_main initchooseTypeButton ========================================");
        // Replaces the inspector arrays with ones built from ass_tr's typeChoose/ui_0 to ui_3,
        // each with its icon child, sprites, click handler and press effect.
        chooseTypeButton = new Transform[chooseButtonNum];
        chooseTypeIcon = new Transform[chooseButtonNum];
        chooseTypeButtonUISprite =  new UISprite[chooseButtonNum];
        chooseTypeIconUISprite = new UISprite[chooseButtonNum];
        for (int i = 0; i < chooseButtonNum; i++)
        {
            chooseTypeButton[i] = ass_tr.Find("typeChoose/ui_" + i);
            chooseTypeIcon[i] = chooseTypeButton[i].transform.Find("icon");
            chooseTypeButtonUISprite[i] = chooseTypeButton[i].GetComponent<UISprite>();
            chooseTypeIconUISprite[i] = chooseTypeIcon[i].GetComponent<UISprite>();
            UIEventListener.Get(chooseTypeButton[i].gameObject).onClick=TypeChooseClick;
            chooseTypeButton[i].gameObject.AddComponent<UI_ButtonPress>();
        }
        // The starting click on ui_0 changes nothing while currentChooseType is still 0.
        chooseTypeButton[0].GetComponentInChildren<UILabel>().text = "主体";
        TypeChooseClick(chooseTypeButton[0].gameObject);
    }
    /// <summary>
    /// Does nothing when the current tab is clicked again. Otherwise the new tab gets the selected
    /// sprite at depth 10, with its icon and label at 11 and icon "&lt;prefix&gt;_1". The old tab
    /// gets the normal sprite at its own layer, with children one above and icon
    /// "&lt;prefix&gt;_2"; then the kind, the scroll view and the icons switch.
    /// </summary>
    public void TypeChooseClick(GameObject button)
    {
        Debug.Log("!$! UI_main TypeChooseClick ======================");
        string icon_name = string.Empty;
        int layer = 0;
        Debug.Log("!$! TypeChooseClick button.name ====" + button.name);
        int currentTypeBtn = GetInfoByItemName(button.name, ref icon_name,ref layer);
        if (currentChooseType != currentTypeBtn)
        {
            chooseTypeButtonUISprite[currentTypeBtn].spriteName = "UI_zhuangBeiXuanZe_2";
            chooseTypeButtonUISprite[currentTypeBtn].MakePixelPerfect();
            chooseTypeButtonUISprite[currentTypeBtn].depth = 10;
            UISprite icon = chooseTypeButtonUISprite[currentTypeBtn].transform.FindChild("icon").GetComponent<UISprite>();
            UILabel label = chooseTypeButtonUISprite[currentTypeBtn].transform.FindChild("Label").GetComponent<UILabel>();
            icon.depth = 11;
            label.depth = 11;
            chooseTypeIconUISprite[currentTypeBtn].spriteName = icon_name + "_1";

            int lastSelected = currentChooseType;
            // Called for the old tab only so that currentChooseIconName and currentChooseTypeLayer
            // describe that tab.
            lastSelected = GetInfoByItemName(chooseTypeButton[lastSelected].name,ref currentChooseIconName, ref currentChooseTypeLayer);

            chooseTypeButtonUISprite[lastSelected].spriteName = "UI_zhuangBeiXuanZe_1";
            chooseTypeButtonUISprite[lastSelected].depth = currentChooseTypeLayer;
            UISprite icon1 = chooseTypeButtonUISprite[lastSelected].transform.FindChild("icon").GetComponent<UISprite>();
            UILabel label1 = chooseTypeButtonUISprite[lastSelected].transform.FindChild("Label").GetComponent<UILabel>();
            icon1.depth = currentChooseTypeLayer+1;
            label1.depth = currentChooseTypeLayer+1;
            chooseTypeIconUISprite[lastSelected].spriteName = currentChooseIconName + "_2";
            currentChooseType = currentTypeBtn;
            currentScrool = itemScroll[currentChooseType].GetComponent<UIScrollView>();
            updateChooseType();

        }
    }
    /// <summary>
    /// Maps ui_0 to ui_3 to kind 0 to 3, icon prefix and depth layer (8, 4, 2, 6). Any other name
    /// returns 0 and leaves both ref values untouched.
    /// </summary>
    public int GetInfoByItemName(string typeButtonName , ref string iconName, ref int layer)
    {
        int type = 0;
        switch (typeButtonName)
        {
            case "ui_0":
                iconName = "UI_zhuangBeiXuanZe_cheShen";
                type = 0;
                layer = 8;
                break;
            case "ui_1":
                iconName = "UI_zhuangBeiXuanZe_lunTai";
                type = 1;
                layer = 4;
                break;
            case "ui_2":
                iconName = "UI_zhuangBeiXuanZe_peiJian";
                type = 2;
                layer = 2;
                break;
            case "ui_3":
                iconName = "UI_zhuangBeiXuanZe_wuQi";
                type = 3;
                layer = 6;
                break;

        }
        return type;
    }
    public void TypeChooseIconDown(Transform trMove)
    {
        // Moves a tab icon 6 units down over 0.3 s; TypeChooseIconUp moves it back by the same
        // amount.
        Vector3 down_vector = new Vector3(trMove.localPosition.x, trMove.localPosition.y - 6, 0);
        TweenPosition.Begin(trMove.gameObject, 0.3f, down_vector);
    }
    public void TypeChooseIconUp(Transform trMove)
    {
        Vector3 up_vector = new Vector3(trMove.localPosition.x, trMove.localPosition.y + 6, 0);
        TweenPosition.Begin(trMove.gameObject, 0.3f, up_vector);
    }

    #endregion

    #region blueprintButton
    void initblueprintButtons()
    {
		bluePrintChoose = new Transform[3];
        bluePrintChooseUISprite = new UISprite[3];
		for(int i = 0; i < 3; i ++)
		{
			bluePrintChooseTotal = tr.Find("bluePrintChoose");
			bluePrintChoose[i] = tr.Find("bluePrintChoose/bp_"+i);
			bluePrintChooseUISprite[i] = bluePrintChoose[i].GetComponent<UISprite>();		
			// The button of AssembleCenter.currentBluePrintNum gets the selected sprite and the
			// others the normal one.
			if(i == AssembleCenter.currentBluePrintNum)
			{
                bluePrintChooseUISprite[i].spriteName = "UI_zhanCheXuanZe_1";
			}
			else
			{
                bluePrintChooseUISprite[i].spriteName = "UI_zhanCheXuanZe_2";
			}
			UIEventListener.Get(bluePrintChoose[i].gameObject).onClick=BlueprintChooseClick;
            UIEventListener.Get(bluePrintChoose[i].gameObject).onPress = BlueprintChoosePress;
		}
    }
    /// <summary>
    /// True from press until 0.02 s after release, so other handlers on the same tap can still see
    /// it.
    /// </summary>
    public static bool blueprintButtonPressed = false;
    void BlueprintChoosePress(GameObject button, bool isPressed)
    {
        Vector3 scaleOrigin = Vector3.one;
        if (isPressed == true)
        {
            blueprintButtonPressed = true;
            Debug.Log(" isPressed____________1");
            
            // Shrinks the pressed button to 0.9 scale and restores 1 on release, with a button
            // sound.
            TypeChooseIconScale(button.transform, 0.3f, scaleOrigin  * 0.9f);
            return;
        }
        else
        {
            Debug.Log(" isPressed____________2");
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                blueprintButtonPressed = false;
            }, 0.02f));
            AudioController.instance.play(AudioType.s_button);
            TypeChooseIconScale(button.transform, 0.3f, scaleOrigin );
        }
    }

    public void TypeChooseIconScale(Transform trMove , float duration , Vector3 scale)
    {
        TweenScale.Begin(trMove.gameObject, 0.3f, scale);
    }
    
    /// <summary>
    /// Maps bp_0 to bp_2 to 0 to 2, and any other name to 0. It highlights that button and, only if
    /// the blueprint changed, rebuilds the displayed car from the saved blueprint and recomputes
    /// its stats.
    /// </summary>
    void BlueprintChooseClick(GameObject button)
    {
        Debug.Log(button.name + " is clicked");
        int key=0;
        if (button.name == "bp_0")
        {
            key = 0;
        }
        else if (button.name == "bp_1")
        {
            key = 1;
        }
        else if (button.name == "bp_2")
        {
            key = 2;
        }
        Debug.Log("key :"+key);
        for (int i = 0;i < 3;i ++)
        {
            if (key == i)
			{
                bluePrintChooseUISprite[i].spriteName =  "UI_zhanCheXuanZe_1";
	            bluePrintChooseUISprite[i].MakePixelPerfect();
			}
			else{
                bluePrintChooseUISprite[i].spriteName = "UI_zhanCheXuanZe_2";
	            bluePrintChooseUISprite[i].MakePixelPerfect();
			}
        }
		if (AssembleCenter.currentBluePrintNum != key)
		{
			AssembleCenter.currentBluePrintNum = key;			
			AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[key];
            AssembleCenter.destoryCurrentCar();
            AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[key]);
			AssembleCenter.upDataBluePrintProperty();
		}
    }
    public void updateTotalPropertyLabels()
    {
        total_atk.text = "" + (int)AssembleCenter.currentCarAtk;
        total_hp.text = "" + (int)AssembleCenter.currentCarHp;
        // Shown as "car power/body power".
        total_power.text = "" + AssembleCenter.currentCarPower+"/"+AssembleCenter.currentBodyPower;
    }
    #endregion

    #region testButton
    void initTestButton()
    {
        UIEventListener.Get(testButton.gameObject).onClick = startTest;
        UIEventListener.Get(challengeButton.gameObject).onClick = startChallenge;
        UIEventListener.Get(quickButton.gameObject).onClick = startQuick;
        UIEventListener.Get(moreButton.gameObject).onClick = moreGameBuutonOnClick;
        testButton.gameObject.AddComponent<UI_ButtonPress>();
        challengeButton.gameObject.AddComponent<UI_ButtonPress>();
        quickButton.gameObject.AddComponent<UI_ButtonPress>();
        moreButton.gameObject.AddComponent<UI_ButtonPress>();
        // The red point shows until the more-games button has ever been clicked.
        moreButtonRedPoint.gameObject.SetActiveRecursively(!MyGameData.moreGameClicked);
    }
    #endregion
    #region challengeUI
    void initChallengeUI()
    {
        // Cups unlock stages: 300 to 899 unlocks stage 1 and 900 or more unlocks stage 2; a
        // negative count also falls into the stage 1 branch. Each unlock opens the unlock dialog,
        // raises the challenge red point and saves, except in isMoto mode.
        MyGameData.setStageByCups();
        if (MyGameData.cup >= 300 || MyGameData.cup < 0)
        {
            if (MyGameData.cup < 900)
            {
                if (MyGameData.unlockStage < 1 && MyGameData.isMoto == false)
                {
                    MyGameData.unlockStage = 1;
                    Debug.Log("ui_unLockLevel" + MyGameData.unlockStage);
                    ui_unLockLevel.gameObject.SetActiveRecursively(true);
                    ui_unLockLevel.openScale();
                    MyPrefsControl.writelevelInfo();
                    challengeRedPoint.gameObject.SetActiveRecursively(true);
                    MyGameData.challengeRedPointShown = true;
                    MyPrefsControl.writeChallengeRedPointShown();
                    MyPrefsControl.writeUnlockStage();

                }
            }
            else
            {
                if (MyGameData.unlockStage < 2 && MyGameData.isMoto == false)
                {
                    MyGameData.unlockStage = 2;
                    ui_unLockLevel.gameObject.SetActiveRecursively(true);
                    ui_unLockLevel.openScale();
                    MyPrefsControl.writelevelInfo();
                    challengeRedPoint.gameObject.SetActiveRecursively(true);
                    MyGameData.challengeRedPointShown = true;
                    MyPrefsControl.writeChallengeRedPointShown();
                    MyPrefsControl.writeUnlockStage();

                }
            }
        }
		challengeRedPoint.gameObject.SetActiveRecursively(MyGameData.challengeRedPointShown);

		// The template's position and scale are read before cloning.
		Vector3 smallSmallFirstPos = smallSamllChoose[0].localPosition;
		Vector3 smallSmallFirstScale = smallSamllChoose[0].localScale;
        //图标的生成
        for (int i = 1; i < 60; i++)
        {
            GameObject smallSmall = (GameObject)GameObject.Instantiate(smallSamllChoose[0].gameObject);
            smallSmall.gameObject.name = "" + i;
            smallSamllChoose[i] = smallSmall.transform;
			smallGrid[i/perSceneLevelCount].AddChild(smallSmall.transform);
			
            smallSamllChoose[i].localScale = Vector3.one;
            UILabel label = smallSmall.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
            int label_num = (i + 1) % 20;
            if (label_num == 0)
            {
                label_num = 20;
            }
            label.text = label_num.ToString();
            // Each button forwards drags to the scroll view two parents above this object.
            smallSmall.GetComponent<UIDragScrollView>().scrollView = this.transform.parent.parent.GetComponent<UIScrollView>();
        }
        //注册监听器
        for (int i = 0; i < 60; i++)
        {
            UIEventListener.Get(smallSamllChoose[i].gameObject).onClick = clickSmallSmall;
            UIEventListener.Get(smallSamllChoose[i].gameObject).onPress = pressSmallSmall;
            UISprite uiSprite1 = smallSamllChoose[i].GetComponent<UISprite>().GetComponent<UISprite>();
            Transform t_lock = smallSamllChoose[i].FindChild("lock");
            // Level i is unlocked when its index within the stage, i % 20, is at most that stage's
            // unlockLevel; for example i = 25 needs unlockLevel[1] ≥ 5.
            if (i % 20 <= MyGameData.unlockLevel[i / 20])
            {
                uiSprite1.spriteName = "UI_xiaoXiaoKuang_1";
                t_lock.gameObject.active = false;
            }
            else
            {
                uiSprite1.spriteName = "UI_xiaoXiaoKuang_3";
                t_lock.gameObject.active = true;
            }

            // first time win , show gold and gem
            Transform gem = smallSamllChoose[i].FindChild("gem");
            Transform box = smallSamllChoose[i].FindChild("box");
            Transform gold = smallSamllChoose[i].FindChild("gold");
            Transform t_gem = gem.FindChild("Label");
            Transform t_gold = gold.FindChild("Label");
            UILabel label_gem = t_gem.GetComponent<UILabel>();
            UILabel label_gold = t_gold.GetComponent<UILabel>();

            // Column 10 of the level row picks the chest sprite: a value of 9 gives 8 % 7 + 1 = 2.
            int boxType = int.Parse(MyGameData.totalLevelData[i][10]);
            boxType--;
            // Before the first win, the button shows the first-win chest, gem and gold (columns 5
            // and 7). After a win, only the repeat gold from column 9 shows, moved to the centre.
            if (MyGameData.level_win_times[i] == 0)
            {
                box.gameObject.active = true;
                gem.gameObject.active = true;
                label_gold.text = "" + (int)float.Parse(MyGameData.totalLevelData[i][5]);
                label_gem.text = "" + (int)float.Parse(MyGameData.totalLevelData[i][7]);
                box.GetComponent<UISprite>().spriteName = "UI_baoXiang_"+(boxType % 7 + 1);
            }
            else if (MyGameData.level_win_times[i] != 0)
            {
                gold.localPosition = new Vector3(0 , 0 , 0);
                box.gameObject.active = false;
                gem.gameObject.active = false;
                label_gold.text = "" + int.Parse(MyGameData.totalLevelData[i][9]);
                label_gem.text = string.Empty;
            }

        }
		 rePositionChallenge();
        //隐藏stage
        array_left.transform.localPosition = leftHidePos;
        array_right.transform.localPosition = rightHidePos;
        for (int i = 0; i < 3; i++)
        {
            UISprite stage_uiSprite = stage_tr[i].GetComponent<UISprite>();
            Debug.Log("MyGameData.unlockStage: " +MyGameData.unlockStage);
            // Stages up to unlockStage get the unlocked sprite and a working collider; later
            // stages get the lock overlay and no collider.
            if (i <=MyGameData.unlockStage)
            {
                stage_lock[i].gameObject.SetActiveRecursively(false);
                stage_button[i].gameObject.SetActiveRecursively(true);
                stage_uiSprite.spriteName = "UI_tongYong_2";
                stage_tr[i].GetComponent<Collider>().enabled = true;

            }
            else
            {
                stage_lock[i].gameObject.SetActiveRecursively(true);
                stage_button[i].gameObject.SetActiveRecursively(false);
                stage_uiSprite.spriteName = "UI_tongYong_2_a";
                stage_tr[i].GetComponent<Collider>().enabled = false;
            }
            UIEventListener.Get(stage_tr[i].gameObject).onClick = showSamllChallenge;
        }
        Debug.Log("!$! currentSamllChallengeNum: " + currentSamllChallengeNum);
    }
    /// <summary>
    /// Entering the challenge view also clears the red point for good by saving its flag.
    /// </summary>
    public void startChallenge(GameObject gameObject)
    {
        main2ChallengeUIChange();
        setBackButton();
		challengeRedPoint.gameObject.SetActiveRecursively(false);
		MyGameData.challengeRedPointShown = false;
		MyPrefsControl.writeChallengeRedPointShown();

    }
    void main2ChallengeUIChange()
    {
        Debug.Log("Platform.ShowFeatureView()~~~~~~~~~~~~~~~");
        Platform.ShowFeatureView();
        Debug.Log("main2ChallengeUIChange");
        MyGameData.setScreen(MyScreen.challengeChoose);
        uiCamera.transform.localPosition = cameraPosChallenge;
    }
	void rePositionChallenge()
	{
		stage_tr[0].localPosition = stagePo_0;
		stage_tr[1].localPosition = stagePo_1;
        stage_tr[2].localPosition = stagePo_2;
		stage_small_tr[0].localPosition = stageSmallPo_0;
		stage_small_tr[1].localPosition = stageSmallPo_1;
        stage_small_tr[2].localPosition = stageSmallPo_2;
        stage_tr[0].GetComponent<Collider>().enabled = true;
        stage_tr[1].GetComponent<Collider>().enabled = true;
        stage_tr[2].GetComponent<Collider>().enabled = true;
	}
    public void startQuick(GameObject gameObject)
    {
        startQuickGame(0);
        // Advances the guide from step 3 to 4 after starting.
        if (NewPlayerGuide.currentStep == 3)
        {
            NewPlayerGuide.currentStep = 4;
        }

    }
    void startQuickGame(int quick_level)
    {
        Debug.Log("startLevel");
        AssembleCenter.cameraType = 0;
        MyGameData.setScreen(MyScreen.quick);
        AssembleCenter.destoryCurrentCar();

        // An empty current blueprint falls back to blueprint 0 before the car is built.
        if (AssembleCenter.currentBluePrint.isEmpty == true)
        {
            Debug.Log("AssembleCenter.currentBluePrintNum].isEmpty" + AssembleCenter.currentBluePrint.isEmpty);
            AssembleCenter.currentBluePrintNum = 0;
            AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[0];
        }
        AssembleCenter.upDataBluePrintProperty();
        AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum]);
        // The built car and Platform.Instance are marked DontDestroyOnLoad so they survive the
        // switch to the loading scene.
        DontDestroyOnLoad(AssembleCenter.player);
        DontDestroyOnLoad(Platform.Instance);



        MyGameData.setCurrentLevel(quick_level);
        MyGameData.setStageByCups();
        AssembleCenter.quickSceneNum = MyGameData.stage;
        Application.LoadLevel("scene_loading");
        // The battle scene comes from the cup-based stage: 0, 1 and 2 pick battle_1 to battle_3,
        // and anything else battle_1.
        switch (AssembleCenter.quickSceneNum)
        {
            case 0:
                MyGameData.nextScene = MyGameData.NextScene.battle_1;
                break;
            case 1:
                MyGameData.nextScene = MyGameData.NextScene.battle_2;
                break;
            case 2:
                MyGameData.nextScene = MyGameData.NextScene.battle_3;
                break;
            default:
                MyGameData.nextScene = MyGameData.NextScene.battle_1;
                break;

        }
    }
    /// <summary>
    /// Pressing shows the pressed frame; releasing restores the unlocked or locked frame by the
    /// same rule as initChallengeUI.
    /// </summary>
    public void pressSmallSmall(GameObject gob, bool isPressed)
    {
        int i = int.Parse(gob.name);
        UISprite uiSprite = gob.GetComponent<UISprite>();
        if (isPressed == true)
        {
            uiSprite.spriteName = "UI_xiaoXiaoKuang_2";
            return;
        }
        if (i % 20 <= MyGameData.unlockLevel[i / 20])
        {
            uiSprite.spriteName = "UI_xiaoXiaoKuang_1";
        }
        else
        {
            uiSprite.spriteName = "UI_xiaoXiaoKuang_3";
        }

    }
    public void clickSmallSmall(GameObject gob)
    {
        int i = int.Parse(gob.name);
        // Locked levels ignore clicks. The scroll position is saved after startLevel; both save
        // and restore pick the stage from MyGameData.currentChallengeLevel / 20.
        if (i % 20 <= MyGameData.unlockLevel[i / 20])
        {
            startLevel(i);
            writeChallengePos();
        }
    }
	void readChallengePos()
	{
		int currentInt = MyGameData.currentChallengeLevel/20;
        // The scrolling panel is the child that has the same name as its stage container.
        Transform smallSmallParent = stage_small_tr[currentInt].FindChild(stage_small_tr[currentInt].name);
		smallSmallParent.GetComponent<UIPanel>().baseClipRegion = challengeOffSet;

        smallSmallParent.localPosition = challengePos;

		Debug.Log("challengePos: " + challengeOffSet);
		smallSmallParent.GetComponent<UIScrollView>().UpdatePosition();

	}
	void writeChallengePos()
	{
		int currentInt = MyGameData.currentChallengeLevel/20;
        Transform smallSmallParent = stage_small_tr[currentInt].FindChild(stage_small_tr[currentInt].name);
		challengeOffSet = smallSmallParent.GetComponent<UIPanel>().finalClipRegion;
        challengePos = smallSmallParent.localPosition;

		Debug.Log("challengePos: " + challengeOffSet);
	}
    /// <summary>
    /// Same car preparation as startQuickGame, but the scene comes from the level number: level 45
    /// gives 45 / 20 = 2 and so battle_3.
    /// </summary>
    public void startLevel(int levelNum)
    {
        Debug.Log("startLevel");
        AssembleCenter.cameraType = 0;
        MyGameData.setScreen(MyScreen.challenge);
        AssembleCenter.destoryCurrentCar();

        if (AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum].isEmpty==true)
        {
            AssembleCenter.currentBluePrintNum = 0;
            AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[0];
        }
        AssembleCenter.upDataBluePrintProperty();
        AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum]);
        DontDestroyOnLoad(AssembleCenter.player);
        DontDestroyOnLoad(Platform.Instance);

        MyGameData.setCurrentLevel(levelNum);
        switch (levelNum / 20)
        {
            case 0:
                MyGameData.nextScene = MyGameData.NextScene.battle_1;
                break;
            case 1:
                MyGameData.nextScene = MyGameData.NextScene.battle_2;
                break;
            case 2:
                MyGameData.nextScene = MyGameData.NextScene.battle_3;
                break;
            default:
                MyGameData.nextScene = MyGameData.NextScene.battle_1;
                break;

        }

        Application.LoadLevel("scene_loading");
        Platform.HideFeatureView();
    }
    void challenge2MainUIChange()
    {
        uiCamera.transform.localPosition = cameraPosMain;
        MyGameData.setScreen(MyScreen.main);
    }
    /// <summary>
    /// The stage number is whatever follows the first five characters of the object name. All stage
    /// colliders are switched off so no other stage can be picked while the panels slide.
    /// </summary>
    public void showSamllChallenge(GameObject gob)
    {
        Debug.Log("gob.name: " + gob.name);
        int num = int.Parse(gob.name.Substring(5));
        currentSamllChallengeNum = num;
        float time = 0.5f;
		stage_tr[0].GetComponent<Collider>().enabled = false;
		stage_tr[1].GetComponent<Collider>().enabled = false;
        stage_tr[2].GetComponent<Collider>().enabled = false;

		// Stage 0 reveals its panel from zero width through upDateStagePanel while the other
		// stages slide 500 right. Stages 1 and 2 slide their panel in from x 640 and move the
		// stage buttons aside.
		if(num == 0)
		{

            Debug.Log(stage_small_tr[0].name);
            stage_uiPanel = stage_small_tr[0].GetComponent<UIPanel>();
			movingStageUI = true;
			movingStageTime = 0.0f;
			movingStageTotalTime = time;
			stage_uiPanel.alpha = 0.0f;
            stage_uiPanel.baseClipRegion = new Vector4(0, 0, 0, 0);
            stage_small_tr[0].localPosition = new Vector3(-370, -18, 0);
            moveUI(stage_small_tr[0], time, new Vector3(485, 0, 0));
            moveUI(stage_tr[1], time, new Vector3(500, 0, 0));
            moveUI(stage_tr[2], time, new Vector3(500, 0, 0));


            Debug.Log("MyGameData.unlockStage: " + MyGameData.unlockStage);
		}
		else if (num == 1)
		{
            stage_small_tr[1].localPosition = new Vector3(640, -18, 0);
            moveUI(stage_small_tr[1], time, new Vector3(-525, 0, 0));
            moveUI(stage_tr[0], time, new Vector3(-320, 0, 0));
            moveUI(stage_tr[1], time, new Vector3(-220, 0, 0));
            moveUI(stage_tr[2], time, new Vector3(500, 0, 0));
		}
		else if (num == 2)
		{
             stage_small_tr[2].localPosition = new Vector3(640, -18, 0);
             moveUI(stage_small_tr[2], time, new Vector3(-525, 0, 0));
             moveUI(stage_tr[0], time, new Vector3(-500, 0, 0));
             moveUI(stage_tr[1], time, new Vector3(-500, 0, 0));
             moveUI(stage_tr[2], time, new Vector3(-440, 0, 0));
		}
        // Both arrows call changeSmallChallenge, which tells them apart by object name.
        UIEventListener.Get(array_left.gameObject).onClick = changeSmallChallenge; 
        UIEventListener.Get(array_right.gameObject).onClick = changeSmallChallenge;
        array_left.gameObject.AddComponent<UI_ButtonPress>();
        array_right.gameObject.AddComponent<UI_ButtonPress>();


    }
    /// <summary>
    /// Runs every frame. At half the reveal time, the clip starts 240 × 0.5 = 120 in and is 480 ×
    /// 0.5 × ratio wide; at the end it is snapped to full width and the reveal stops.
    /// </summary>
    void upDateStagePanel()
    {
        
        if (movingStageUI == true)
        {
            if (stage_uiPanel.alpha != 1)
            {
                stage_uiPanel.alpha = 1;
            }
            if (movingStageTime < movingStageTotalTime)
            {
                movingStageTime += Time.deltaTime;
                stage_uiPanel.baseClipRegion = new Vector4(0 + 240 * (1.0f - movingStageTime / movingStageTotalTime), 0, 480 * (movingStageTime / movingStageTotalTime) * NuiCamera.ratio, 480);

            }
            else
            {
                if (movingStageTime == movingStageTotalTime)
                {
                    if (!stage_uiPanel.baseClipRegion.Equals(new Vector4(0, 0, 480 * NuiCamera.ratio, 480)))
                    {
                        stage_uiPanel.baseClipRegion = new Vector4(0, 0, 480 * NuiCamera.ratio, 480);
                    }
                }
                else
                {
                    if (movingStageTime > movingStageTotalTime)
                    {
                        movingStageTime = movingStageTotalTime;
                        stage_uiPanel.baseClipRegion = new Vector4(0, 0, 480 * NuiCamera.ratio, 480);
                    }
                    movingStageUI = false;
                }
            }
            
        }
    }
	/// <summary>
	/// Places arrows only where a neighbour stage can be reached: stage 0 shows right once
	/// unlockStage &gt; 0, stage 1 shows left and shows right once unlockStage &gt; 1, stage 2
	/// shows left only.
	/// </summary>
	void updateArray()
	{
		if(currentSamllChallengeNum == 0)
		{
			array_left.transform.localPosition = leftHidePos;
			if(MyGameData.unlockStage > 0)
			{
				array_right.transform.localPosition = rightPos;
			}
		}
		else if(currentSamllChallengeNum == 1)
		{
			array_left.transform.localPosition = leftPos;
			array_right.transform.localPosition = rightHidePos;
			if(MyGameData.unlockStage > 1)
			{
				array_right.transform.localPosition = rightPos;
			}
		}
		else if(currentSamllChallengeNum == 2)
		{
			array_left.transform.localPosition = leftPos;
			array_right.transform.localPosition = rightHidePos;
		}
		else
		{
			
			array_left.transform.localPosition = leftHidePos;
			array_right.transform.localPosition = rightHidePos;
		}
	}
    /// <summary>
    /// "left" moves to the previous stage and any other name to the next. It relies on updateArray
    /// to show only arrows that keep the index within 0 to 2, and back on stage 0 it restores that
    /// panel's full clip region.
    /// </summary>
    void changeSmallChallenge(GameObject gob)
    {
        
        if (gob.name == "left")
        {
            stage_tr[currentSamllChallengeNum].localPosition = stageHidePos;
            stage_small_tr[currentSamllChallengeNum].localPosition = samallStageHidePos;

            currentSamllChallengeNum -= 1;
            stage_tr[currentSamllChallengeNum].localPosition = stagePos;
            stage_small_tr[currentSamllChallengeNum].localPosition = samallStagePos;
            if (currentSamllChallengeNum == 0)
            {
                stage_uiPanel = stage_small_tr[0].GetComponent<UIPanel>();
                stage_uiPanel.baseClipRegion = new Vector4(0, 0, 480 * NuiCamera.ratio, 480);
                Debug.Log("" + 480 * NuiCamera.ratio);
            }
        }
        else
        {
            stage_tr[currentSamllChallengeNum].localPosition = stageHidePos;
            stage_small_tr[currentSamllChallengeNum].localPosition = samallStageHidePos;

            currentSamllChallengeNum += 1;
            stage_tr[currentSamllChallengeNum].localPosition = stagePos;
            stage_small_tr[currentSamllChallengeNum].localPosition = samallStagePos;
        }
    }
    /// <summary>
    /// Tweens trs by the offset way, relative to where it is now.
    /// </summary>
    TweenPosition moveUI(Transform trs, float time, Vector3 way)
    {
        return TweenPosition.Begin(trs.gameObject, time, new Vector3(trs.localPosition.x + way.x, trs.localPosition.y + way.y, trs.localPosition.z + way.z));
    }
    #endregion

    /// <summary>
    /// Test runs always use battle_1 with the current blueprint, or blueprint 0 if that one is
    /// empty.
    /// </summary>
    public void startTest(GameObject gameObject)
    {
        Debug.Log("test");
        AssembleCenter.cameraType = 0;
        MyGameData.setScreen(MyScreen.test);
        AssembleCenter.destoryCurrentCar();

        if (AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum].isEmpty == true)
        {
            AssembleCenter.currentBluePrintNum = 0;
            AssembleCenter.currentBluePrint = AssembleCenter.bluePrint[0];
        }
        AssembleCenter.upDataBluePrintProperty();
        AssembleCenter.createCarBySavedInfo(AssembleCenter.bluePrint[AssembleCenter.currentBluePrintNum]);
        DontDestroyOnLoad(AssembleCenter.player);
        DontDestroyOnLoad(Platform.Instance);
		MyGameData.nextScene = MyGameData.NextScene.battle_1;
        Application.LoadLevel("scene_loading");
	}

    #region backButton
    void initUPUI()
    {
        UIEventListener.Get(backButton.gameObject).onClick = back;
        backButton.gameObject.AddComponent<UI_ButtonPress>();
        setBackButton();
    }
    /// <summary>
    /// The back button is hidden only on the main screen.
    /// </summary>
    public void setBackButton()
    {
        if (MyGameData.currentScreen == MyScreen.main)
        {
            backButton.gameObject.SetActiveRecursively(false);
        }
        else
        {
            backButton.gameObject.SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// Ignored until input is ready, while a chest is opening, before the fake loading is hidden,
    /// or while the camera moves. A showing Platform full-screen view is closed first unless the
    /// exit dialog is open, and the assemble guide blocks everything after that.
    /// </summary>
    void back(GameObject gameObject)
    {
        Debug.Log("!$! UI_main back ============================");
        if (backActive == false)
        {
            return;
        }
        if (UI_newBox.isOpeningBox == true)
        {
            return;
        }
        if (isFakeLoadingHided == false)
        {
            return;
        }

		if(MyGameData.mainCameraState != MainScreenCameraState.idle)
		{
            return;
        }
        if (Platform.IsFullScreenSmallShowing() == true && ui_exit.IsOpen()==false)
        {

            Platform.HideFullScreenSmall();
            return; 
        }
        if (NewPlayerGuide.isOnAssembleGuide==true)
        {
            return;
        }
        Debug.Log("MyGameData.currentScreen: "+MyGameData.currentScreen);
  
        // Then the topmost dialog closes first: store, sales, options, exit. Only with none open
        // does the key act on the current screen.
        if (UI_up.isOnStore == true)
        {
            Debug.Log("closeStore");
            UI_up.isOnStore = false;
            ui_up.closeStore();
            setBackButton();
            return;
        }
        //到back_main
        else if (ui_sales.IsOpen() == true)
        {

            ui_sales.closeScale(0.3f);
        }
        else if (ui_option.IsOpen() == true)
        {
           ui_option.closeScale(0.3f);
        }
        else if (ui_exit.IsOpen() == true)
        {
            // With the exit dialog open, the first press closes the full-screen view if it shows,
            // the next press closes the dialog.
            if (Platform.IsFullScreenSmallShowing())
            {
                Debug.Log("closeAds");
                Platform.HideFullScreenSmall();
                ui_exit.SetToNoAdPos();
            }
            else
            {
                Debug.Log("closeExit");
                ui_exit.closeScale(0.3f);
            }
        }

        else if (MyGameData.currentScreen == MyScreen.box)
        {
            if (NewPlayerGuide.isOnGuide)
            {
                return;
            }
            if (UI_boxUnlock.instcance.IsOpen()==true)
            {
                UI_boxUnlock.instcance.closeScale(0.3f);
            }
            else
            {
                boxBackToMain();
            }
            
        }
        else if (MyGameData.currentScreen == MyScreen.edit)
        {

            editorToMain();
        }
        else if (MyGameData.currentScreen == MyScreen.challengeChoose)
        {
            if (NewPlayerGuide.isOnGuide)
            {
                return;
            }
            challenge2MainUIChange();
            
            Platform.HideFeatureView();
            setBackButton();
        }
        else if (MyGameData.currentScreen == MyScreen.main)
        {
            // On the main screen, back calls the bridge's exit method with the current Android
            // activity.
            AndroidJavaClass ILB = new AndroidJavaClass("org.roid.sharp.ILBridge");
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            ILB.CallStatic("exit", unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"));
        }
		else if(MyGameData.currentScreen == MyScreen.bonus)
		{
			daily2MainUIChange();
		}

    }
    /// <summary>
    /// Scales a screen-pixel position to the standard layout size: a point at half the screen width
    /// becomes half of STANDARD_SCREEN_WIDTH.
    /// </summary>
    void adjustScreenVector3(ref Vector3 pos)
    {
        pos.x = pos.x / Screen.width * Doodle.DConsts.STANDARD_SCREEN_WIDTH;
        pos.y = pos.y / Screen.height * Doodle.DConsts.STANDARD_SCREEN_HEIGHT;
    }
    #endregion
    public void checkButtons()
    {

        // On Android, Unity reports the hardware back button as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("back_pressed");
            back(null);
        }
    }
    #region logic

    void Update()
    {
        // Chest timers advance every frame from this scene.
        MyGameData.updateTimers(Time.deltaTime);

        // Hides the fake loading screen once Platform.GetTimeLeft() goes negative, then calls
        // ShowFullScreenSmall once on the following path.
        if (isFakeLoadingHided == false && Platform.GetTimeLeft() < 0)
        {
            Platform.HideFakeLoading();
            isFakeLoadingHided = true;
        }
        if (isFakeLoadingHided && isFullScreeShowed == false)
        {
            isFullScreeShowed = true;
            Platform.ShowFullScreenSmall();
        }
        checkButtons();
        upDateStagePanel();
        // The automatic daily bonus only opens on the idle main screen, outside the guide and
        // after the fake loading.
        if (NewPlayerGuide.isOnGuide==true || NewPlayerGuide.isPreStep11==true)
        {
            return;
        }
        if (MyGameData.currentScreen != MyScreen.main)
        {
            return;
        }
        if (isFakeLoadingHided == false)
        {
            return;
        }
        if (MyGameData.mainCameraState != MainScreenCameraState.idle)
        {
            return;
        }
        if (isDailyBonusShowed == false)
        {
            //判断时间

            if (Platform.GetServerTime() > 0)
            {
                // Opens the bonus view once per run when the server time is known and the bonus
                // count is not negative.
                if (Platform.GetBonusCount() >= 0)
                {
                    Debug.Log("main_show_daily");
                    isDailyBonusShowed = true;
                    main2dailyUIChange();
                    UI_sales.preOpen = true;
                }
            }
            else
            {
                Platform.GetServerTime();
            }
           
        }
    }
    /// <summary>
    /// Adds icons for the items of the latest chest, each appended at its kind list's current
    /// length, then refreshes the visible kind.
    /// </summary>
    public void addNewItemToUI()
	{
		int count = MyGameData.currentBoxItemList.Count;
        for (int i = 0; i < count; i++)
        {
            PlayerItemData playerItemData = MyGameData.currentBoxItemList[i];
            int kind = int.Parse(MyGameData.getKindByTyoeId(playerItemData.typeId));
            addItemToUI(itemList[kind].Count, playerItemData, ref itemList[kind], ref itemGrid[kind]);
        }
        updateChooseType();
	}
    void OnApplicationPause(bool paused)
    {
        // Timers are saved when the app pauses or quits, so chest countdowns can resume from saved
        // values.
        if (paused)
        {
            MyGameData.saveTimers();
        }
    }
    void OnApplicationQuit()
    {
        MyGameData.saveTimers();
    }
    void FixedUpdate()
    {
        // Reward flags raised elsewhere are handled here: a new chest is opened and its items
        // added at once.
        if (MyGameData.isNewBoxReaward == true)
        {
            MyGameData.isNewBoxReaward = false;
            MyGameData.newChest.openBox();
            ui_newBox.showNewRewardChest(ref MyGameData.newChest);
            addNewItemToUI();
        }
        // A new locked chest goes into the first empty slot among 0 to 3 and drops into place.
        if (MyGameData.isNewLockedBoxReaward == true)
        {
            MyGameData.isNewLockedBoxReaward = false;
            for (int i = 0; i < 4; i++)
            {
                if (MyGameData.playerChests[i].boxState == BoxState.empty)
                {
                    Debug.Log("new locked Box");
                    MyGameData.playerChests[i] = MyGameData.newLockedChest;
                    int key = MyGameData.playerChests[i].key;
                    int boxType = key % 7;
                    initBoxModel2(boxType, i, key);
                    break;
                }
            }
        }
        // Rebuilds the free slot after one free chest has been used, when boxOnClick raised the
        // flag.
        if (MyGameData.freeChestNum == 1 && MyGameData.isNewFreeBoxReaward == true)
        {
            MyGameData.isNewFreeBoxReaward = false;
            MyGameData.playerChests[4] = new Chest(MyGameData.getBoxStageByCups(), 0, BoxState.canBeOpened);
            initBoxModelFree(0, 4, MyGameData.playerChests[4].key);
            myBoxLabels[4][0].gameObject.SetActiveRecursively(false);
            myBoxLabels[4][3].gameObject.SetActiveRecursively(true);
        }
        
        //updat fallingBox
        if (boxFalling == true)
        {
            // Drops the model from a local y of 20 toward 0 over one second of physics time: at
            // 0.5 s it sits at 10.
            if (fallingTime < 1)
            {
                fallingBox.transform.localPosition=new Vector3(0,20 - fallingTime * 20,0);
                fallingTime += Time.fixedDeltaTime;
            }
            else
            {
                boxFalling = false;
            }
        }
        if (freeBoxFalling == true)
        {
            if (freeFallingTime < 1)
            {
                fallingFreeBox.transform.localPosition = new Vector3(0, 20 - freeFallingTime * 20, 0);
                freeFallingTime += Time.fixedDeltaTime;
            }
            else
            {
                freeBoxFalling = false;
            }
        }


        //updt main camera
        if (MyGameData.mainCameraState == MainScreenCameraState.main2Box)
        {
            if (MyGameData.cameraMovingTime >= Time.fixedDeltaTime * 2)
            {
                MyGameData.cameraMovingTime -= Time.fixedDeltaTime;
                Vector3 velocity = (cameraPos2 - cameraPos1) / main2BoxTime * Time.fixedDeltaTime;
                velocity = velocity * 2 * (main2BoxTime - MyGameData.cameraMovingTime) / main2BoxTime;
                Camera.main.transform.position += velocity;
                Vector3 eulerVelocity = (cameraEuler2 - cameraEuler1) / main2BoxTime * Time.fixedDeltaTime;
                eulerVelocity = eulerVelocity * 2 * (main2BoxTime - MyGameData.cameraMovingTime) / main2BoxTime;
                Camera.main.transform.eulerAngles += eulerVelocity;
            }
            else
            {
                setBackButton();
                ColliderCoverAll.gameObject.SetActiveRecursively(false);
                MyGameData.setMainCameraState(MainScreenCameraState.idle);
                Camera.main.transform.position = cameraPos2;
                Camera.main.transform.eulerAngles = cameraEuler2;
                showBoxLabels(true);
            }
        }
        else if (MyGameData.mainCameraState == MainScreenCameraState.box2Main)
        {
            // The return from chests is linear and snaps to the main pose at the end.
            if (MyGameData.cameraMovingTime >= Time.fixedDeltaTime)
            {
                MyGameData.cameraMovingTime -= Time.fixedDeltaTime;
                Vector3 velocity = (cameraPos1 - cameraPos2) / box2MainTime * Time.fixedDeltaTime;
                Camera.main.transform.position += velocity;
                Vector3 eulerVelocity = (cameraEuler1 - cameraEuler2) / box2MainTime * Time.fixedDeltaTime;
                Camera.main.transform.eulerAngles += eulerVelocity;
            }
            else
            {
                setBackButton();
                ColliderCoverAll.gameObject.SetActiveRecursively(false);
                MyGameData.setMainCameraState(MainScreenCameraState.idle);
                Camera.main.transform.position = cameraPos1;
                Camera.main.transform.eulerAngles = cameraEuler1;
            }

        }
        else if (MyGameData.mainCameraState == MainScreenCameraState.main2Edit)
        {
            // The move into edit is linear and snaps to the edit pose.
            if (MyGameData.cameraMovingTime >= Time.fixedDeltaTime)
            {

                MyGameData.cameraMovingTime -= Time.fixedDeltaTime;
                Vector3 velocity = (cameraPos3 - cameraPos1) / main2EditTime * Time.fixedDeltaTime;
                Camera.main.transform.position += velocity;
                Vector3 eulerVelocity = (cameraEuler3 - cameraEuler1) / main2EditTime * Time.fixedDeltaTime;
                Camera.main.transform.eulerAngles += eulerVelocity;
            }
            else
            {
                setBackButton();
                ColliderCoverAll.gameObject.SetActiveRecursively(false);
                MyGameData.setMainCameraState(MainScreenCameraState.idle);
                Camera.main.transform.position = cameraPos3;
                Camera.main.transform.eulerAngles = cameraEuler3;
            }
        }
        else if (MyGameData.mainCameraState == MainScreenCameraState.Edit2Main)
        {
            if (MyGameData.cameraMovingTime >= Time.fixedDeltaTime)
            {
                MyGameData.cameraMovingTime -= Time.fixedDeltaTime;
                Vector3 velocity = (cameraPos1 - cameraPos4) / edit2MainTime * Time.fixedDeltaTime;
                Camera.main.transform.position += velocity;
                Vector3 eulerVelocity = (cameraEuler1 - cameraEuler4) / edit2MainTime * Time.fixedDeltaTime;
                Camera.main.transform.eulerAngles += eulerVelocity;
            }
            else
            {
                setBackButton();
                ColliderCoverAll.gameObject.SetActiveRecursively(false);
                MyGameData.setMainCameraState(MainScreenCameraState.idle);
            }
        }
        // Labels are refreshed on every physics step, whichever view is showing.
        updateBoxLabels();
        updateTotalPropertyLabels();
        updateArray();
    }
    /// <summary>
    /// Lifts the input blocker and re-enables the back key.
    /// </summary>
    void enableInput()
    {
        ColliderCoverAll.gameObject.SetActiveRecursively(false);
        backActive = true;
    }
    #endregion
}
