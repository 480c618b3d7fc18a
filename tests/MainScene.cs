using System;
using UnityEngine;

// The hub of scene_main as the scene holds it (Unity's .unity file is not here): the objects UI_main's Start,
// Update and FixedUpdate look up, its inspector-wired fields, and the scripts beside it (UI_up and the dialogs).
// Build() starts from example's Scenes.SceneMain() (AssembleCenter wakes: data loaded, car built) and returns UI_main
// before its Start: call Host.Step() to run the Starts. Dialogs start inactive as in the scene (opened by SetActiveRecursively).
// Not built here: NewPlayerGuide (its step objects), MyStoreManager (the store page), UI_newBox's reveal cards, the dialogs'
// inner layouts beyond their buttons: a test that needs them adds them to the returned objects.
public static class MainScene
{
	public static UI_main Build()
	{
		// AssembleCenter wakes here, before any hub object exists, so the data and car are in
		// place when UI_main's Start runs.
		Scenes.SceneMain();
		Transform root = Node(null, "UI Root");                                       // NGUI root
		Camera uiCamera = Add<Camera>(root, "Camera");                               // UI camera: moved to switch panels
		GameObject go = new GameObject("UI_main");
		go.transform.parent = uiCamera.transform;                                    // UI_main looks two parents up for the challenge scroll view
		UI_main ui = go.AddComponent<UI_main>();
		Transform t = go.transform;
		ui.uiCamera = uiCamera;

		// main screen: buttons (start, top-left icons, back) and the colliders over the 3-D car and shelf
		ui.quickButton = Node(t, "quick"); ui.challengeButton = Node(t, "challenge"); ui.testButton = Node(t, "test");
		ui.moreButton = Node(t, "more"); ui.moreButtonRedPoint = Node(ui.moreButton, "redPoint");
		ui.backButton = Node(t, "back"); ui.bonusButton = Node(t, "bonus"); ui.optionButton = Node(t, "option"); ui.sailButton = Node(t, "sale");
		ui.carCollider = Node(t, "carCollider"); ui.shelvesCollider = Node(t, "shelvesCollider");
		ui.mainCameraDetect = Node(t, "cameraDetect"); ui.ColliderCoverAll = Node(t, "ColliderCoverAll");

		// blueprint slots: UI_main finds bluePrintChoose/bp_0..2 (UISprite) under itself
		Transform bps = Node(t, "bluePrintChoose");
		// One sprite per blueprint slot. The tests click slots 0 and 1 and read all three.
		for (int i = 0; i < 3; i++) Add<UISprite>(bps, "bp_" + i);

		// garage: kind tabs ass_tr/typeChoose/ui_0..3 (UISprite, icon UISprite, Label UILabel), side panels, stat labels
		ui.ass_tr = Node(t, "assemble");
		ui.typeChoose = Node(ui.ass_tr, "typeChoose");
		// Four kinds. The tab index is the same index used by itemScroll, itemGrid and itemList.
		for (int i = 0; i < 4; i++)
		{
			Transform tab = Add<UISprite>(ui.typeChoose, "ui_" + i).transform;
			Add<UISprite>(tab, "icon"); Add<UILabel>(tab, "Label");
		}
		ui.UI_shuXingLan = Node(ui.ass_tr, "shuXingLan"); ui.UI_zhuangBeiShuXingLan = Node(ui.ass_tr, "zhuangBeiShuXingLan");
		ui.UI_zhuangBeiXuanZeLan = Node(ui.ass_tr, "zhuangBeiXuanZeLan");
		ui.total_hp = Add<UILabel>(ui.UI_shuXingLan, "hp"); ui.total_atk = Add<UILabel>(ui.UI_shuXingLan, "atk"); ui.total_power = Add<UILabel>(ui.UI_shuXingLan, "power");

		// item card (left): labels, exp bars, icons, lock
		Transform card = ui.UI_zhuangBeiShuXingLan;
		ui.item_name = Add<UILabel>(card, "name"); ui.item_level = Add<UILabel>(card, "level");
		ui.item_hp = Add<UILabel>(card, "hp"); ui.item_hp_add = Add<UILabel>(card, "hp_add");
		ui.item_atk = Add<UILabel>(card, "atk"); ui.item_atk_add = Add<UILabel>(card, "atk_add");
		ui.item_power = Add<UILabel>(card, "power"); ui.item_money = Add<UILabel>(card, "money");
		ui.expSpirite_lan = Add<UISprite>(card, "exp"); ui.expSpirite_green = Add<UISprite>(card, "exp_add");
		ui.itemIcon1 = Add<UISprite>(card, "icon_hp"); ui.itemIcon2 = Add<UISprite>(card, "icon_atk"); ui.powerIcon = Add<UISprite>(card, "icon_power");
		ui.itemLock = Add<UISprite>(card, "lock");

		// inventory (bottom): per kind a scroll view (UIScrollView, UIPanel) whose first child is the UIGrid of item icons
		Transform bar = ui.UI_zhuangBeiXuanZeLan;
		ui.chooseItemLeft = Add<UISprite>(bar, "left"); ui.chooseItemRight = Add<UISprite>(bar, "right");
		ui.itemLight = Add<UISprite>(bar, "itemLight").transform;
		for (int k = 0; k < 4; k++)
		{
			ui.itemScroll[k] = Add<UIScrollView>(bar, "scroll_" + k).transform;
			// The scroll view and its UIPanel share one object, as in the scene.
			ui.itemScroll[k].gameObject.AddComponent<UIPanel>();
			// The grid is the scroll view's only child, so it is also its first child.
			ui.itemGrid[k] = Add<UIGrid>(ui.itemScroll[k], "grid");
		}

		// chest shelf: boxN (N 0..4) with UI_0..UI_3 state labels (empty/locked/unlocking/ready), and the 3-D chest holders
		for (int i = 0; i < 5; i++)
		{
			// The five chest slots. UI_0..UI_3 must keep this order, one child per box state.
			Transform b = Node(t, "box" + i);
			ui.boxLabels[i] = b;
			Transform empty = Node(b, "UI_0"), locked = Node(b, "UI_1"), unlocking = Node(b, "UI_2");
			// The ready state has no label here.
			Node(b, "UI_3");
			Add<UILabel>(empty, "label_xiangZi_kongWeiLan");
			Add<UILabel>(locked, "label_xiangZi_jieSuoShiJian");
			Add<UILabel>(unlocking, "label_xiangZi_jieSuoZhong_shiJian");
			Add<UILabel>(Node(unlocking, "UI_xiangZi_jieSuoZhong_lv"), "label_zuanShi");
			// Chest holders sit at the scene root with no parent, apart from the UI.
			ui.box[i] = Node(null, "chestHolder_" + i);
		}

		// challenge map: stageN (UISprite, collider, lock, button), small_N panels holding the level grids, level "0" the template
		ui.challengeRedPoint = Node(ui.challengeButton, "redPoint");
		ui.array_left = Node(t, "left"); ui.array_right = Node(t, "right");
		// Sixty entries, but only entry 0 is filled here: the level template in grid 0.
		ui.smallSamllChoose = new Transform[60];
		for (int s = 0; s < 3; s++)
		{
			ui.stage_tr[s] = Add<UISprite>(t, "stage" + s).transform;
			ui.stage_tr[s].gameObject.AddComponent<BoxCollider>();
			ui.stage_lock[s] = Node(ui.stage_tr[s], "lock"); ui.stage_button[s] = Node(ui.stage_tr[s], "button");
			ui.stage_small_tr[s] = Add<UIPanel>(t, "small_" + s).transform;
			// The inner panel repeats the outer name, so the path small_N/small_N reaches the
			// scroll view.
			Transform view = Add<UIPanel>(ui.stage_small_tr[s], "small_" + s).transform;
			view.gameObject.AddComponent<UIScrollView>();
			ui.smallGrid[s] = Add<UIGrid>(view, "grid");
		}
		// The template named "0" exists only in grid 0.
		Transform level = Add<UISprite>(ui.smallGrid[0].transform, "0").transform;
		level.gameObject.AddComponent<UIDragScrollView>();
		Add<UILabel>(level, "Label"); Node(level, "lock"); Add<UISprite>(level, "box");
		Add<UILabel>(Node(level, "gem"), "Label"); Add<UILabel>(Node(level, "gold"), "Label");
		ui.smallSamllChoose[0] = level;

		// chest reveal (UI_newBox): its backdrop and chest dialog
		UI_newBox newBox = Add<UI_newBox>(root, "UI_newBox");
		newBox.boxDiban = Node(newBox.transform, "boxDiban");
		newBox.boxUI = Add<DialogBox>(newBox.transform, "boxUI");
		ui.ui_newBox = newBox;

		// chest unlock dialog: active in the scene (its Start scales it to 0), UI_boxUnlock.instcance set on waking
		Add<UI_boxUnlock>(root, "UI_boxUnlock");

		// top bar (UI_up): cups, gold, diamonds, screen title; gold/diamond icons open the store page
		UI_up up = Add<UI_up>(root, "UI_up");
		up.uiCamera = uiCamera;
		up.cupNum = Add<UILabel>(up.transform, "cupNum"); up.goldNum = Add<UILabel>(up.transform, "goldNum");
		up.diamondNum = Add<UILabel>(up.transform, "diamondNum"); up.upLebal = Add<UILabel>(up.transform, "title");
		up.gold = Node(up.transform, "gold"); up.diamond = Node(up.transform, "diamond"); up.cup = Node(up.transform, "cup");
		// The store page hangs from the root, not from UI_up.
		up.store = Node(root, "store");
		ui.ui_up = up;

		// dialogs, inactive until opened: exit (UI_exit), options (UI_option), sale offer (UI_sales), new stage (UI_unLockLevel)
		UI_exit exit = Dialog<UI_exit>(root, "UI_exit");
		exit.Title = Add<UILabel>(exit.transform, "Title"); exit.Yes = Add<UISprite>(exit.transform, "Yes");
		exit.No = Add<UISprite>(exit.transform, "No"); exit.MoreGames = Add<UISprite>(exit.transform, "MoreGames");
		exit.RedPoint = Add<UISprite>(exit.transform, "RedPoint");
		ui.ui_exit = exit;
		UI_option option = Dialog<UI_option>(root, "UI_option");
		option.soundButton = Node(option.transform, "sound"); option.musicButton = Node(option.transform, "music");
		option.sound_on_off = Add<UILabel>(option.soundButton, "Label"); option.music_on_off = Add<UILabel>(option.musicButton, "Label");
		option.sound_icon = Add<UISprite>(option.soundButton, "icon"); option.music_icon = Add<UISprite>(option.musicButton, "icon");
		option.exit = Node(option.transform, "exit");
		ui.ui_option = option;
		UI_sales sales = Dialog<UI_sales>(root, "UI_sales");
		sales.daojishi = Add<UILabel>(sales.transform, "daojishi"); sales.exit = Node(sales.transform, "exit"); sales.buy = Node(sales.transform, "buy");
		ui.ui_sales = sales;
		UI_unLockLevel unlock = Dialog<UI_unLockLevel>(root, "UI_unLockLevel");
		unlock.exit = Node(unlock.transform, "exit");
		ui.ui_unLockLevel = unlock;

		// daily bonus screen (MyDailyBonusManager): close button and day buttons UI_DAY_0..6 (UIButton, label, background, tick, rewards)
		GameObject daily = new GameObject("UI_dailyBonus");
		// The object is inactive while MyDailyBonusManager is added, so the manager does not wake
		// before buttonClose is assigned. The SetActive(true) below wakes it with the field set.
		daily.SetActive(false);
		daily.transform.parent = root;
		Transform close = Node(daily.transform, "buttonClose");
		close.gameObject.AddComponent<ButtonClickListener>(); Add<UILabel>(close, "Label");
		for (int i = 0; i < 7; i++)
		{
			Transform day = Add<UIButton>(daily.transform, "UI_DAY_" + i).transform;
			// The day's UIButton, UISprite and listener share one object.
			day.gameObject.AddComponent<UISprite>(); day.gameObject.AddComponent<ButtonClickListener>();
			Add<UILabel>(day, "Label"); Node(day, "UI_kaiShiJieMian_DAY_1"); Node(day, "UI_duiHao");
			Add<UILabel>(Add<UISprite>(day, "UI_kaiShiJieMian_DAY_jiangLi").transform, "Label_shuLiang");
			// Only the seventh day carries a second reward.
			if (i == 6) Add<UILabel>(Add<UISprite>(day, "UI_kaiShiJieMian_DAY_jiangLi_2").transform, "Label_shuLiang");
		}
		MyDailyBonusManager bonus = daily.AddComponent<MyDailyBonusManager>();
		bonus.buttonClose = close.gameObject;
		daily.SetActive(true);
		ui.myDailyBonusManager = bonus;
		return ui;
	}

	// an empty object under parent (a scene root when parent is null)
	static Transform Node(Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the scene root.
		if (parent != null) go.transform.parent = parent;
		return go.transform;
	}

	// an object under parent carrying component T
	static T Add<T>(Transform parent, string name) where T : Component
	{
		return Node(parent, name).gameObject.AddComponent<T>();
	}

	// a dialog object, inactive as in the scene: it wakes when first opened
	static T Dialog<T>(Transform parent, string name) where T : Component
	{
		Transform d = Node(parent, name);
		// Deactivated before the component is added, so T does not wake until the dialog is first
		// activated.
		d.gameObject.SetActive(false);
		return d.gameObject.AddComponent<T>();
	}
}
