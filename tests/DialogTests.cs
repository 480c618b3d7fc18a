/*
 * Tests that drive the game's dialogs, store, daily bonus, shadows, screen fitting, debug key and
 * utility classes on a simulated host. Each test builds only the scene objects a script looks up,
 * either with the Child helpers below or with MainScene.Build, and steps the host so Awake and
 * Start run before any button is clicked. Clicks invoke the onClick delegate that the script
 * registered. The assertions then check game statics, the values saved in PlayerPrefs and the
 * windows the UI manager shows. GameTest gives each test fresh prefs and reset statics, and most
 * tests end by asserting that the host logged no script errors.
 */
using System;
using System.IO;
using Doodle;
using UnityEngine;
using Xunit;

// Jobs 25-28, 32-35: rate dialog, daily bonus, options and sound, store and sale offer,
// Doodle harness and window framework, shadows and screen fitting, debug key, utilities.
public class DialogTests : GameTest
{
	// ---------- scene builders (the scene objects these scripts look up, named as the code finds them) ----------

	// a child at a path of names below parent, made where missing
	static GameObject Child(GameObject parent, string path)
	{
		// Walks the path one name at a time from parent and creates and parents each missing
		// segment. Later calls therefore share the objects they have in common:
		// "musicButton/Label" reuses the musicButton made just before.
		Transform t = parent.transform;
		foreach (string name in path.Split('/'))
		{
			Transform next = t.FindChild(name);
			if (next == null)
			{
				next = new GameObject(name).transform;
				next.parent = t;
			}
			t = next;
		}
		return t.gameObject;
	}

	/// <summary>
	/// Always adds a new T, so calling this twice on one path leaves two components on the same
	/// object.
	/// </summary>
	static T Child<T>(GameObject parent, string path) where T : Component
	{
		return Child(parent, path).AddComponent<T>();
	}

	static void Click(GameObject go)
	{
		// Calls the delegate that a script registered in its Awake or Start, which is why tests
		// step the host before the first click.
		UIEventListener.Get(go).onClick(go);
	}

	static void Click(Component c, string path)
	{
		// The path is relative to c, for example "UI_DAY_0" under the bonus panel. A child that is
		// not found gives null, and reading its gameObject then throws.
		Click(c.transform.FindChild(path).gameObject);
	}

	// the options dialog of scene_main: two toggle buttons with their label and icon, and a close button
	static UI_option OptionDialog()
	{
		// Wires the fields the way the inspector would, with each label and icon made as children
		// of its own button.
		GameObject root = new GameObject("UI_option");
		UI_option option = root.AddComponent<UI_option>();
		option.musicButton = Child(root, "musicButton").transform;
		option.soundButton = Child(root, "soundButton").transform;
		option.exit = Child(root, "exit").transform;
		option.music_on_off = Child<UILabel>(root, "musicButton/Label");
		option.sound_on_off = Child<UILabel>(root, "soundButton/Label");
		option.music_icon = Child<UISprite>(root, "musicButton/icon");
		option.sound_icon = Child<UISprite>(root, "soundButton/icon");
		return option;
	}

	// the store panel: three tabs (type_0..2 with their icon "Sprite") and six goods with the children Awake finds
	static MyStoreManager Store()
	{
		GameObject root = new GameObject("UI_store");
		// The tabs are numbered 0..2, but the goods are numbered 1..6, matching the names that
		// Goods builds.
		for (int i = 0; i < 3; i++)
			Child<UISprite>(root, "type_" + i + "/Sprite");
		for (int i = 1; i <= 6; i++)
		{
			string goods = "UI_gouMaiJieMian_diBan_da/UI_gouMaiJieMian_diBan_" + i;
			Child<UISprite>(root, goods + "/UI_gouMaiJieMian_diBan_qian_1");
			Child<UILabel>(root, goods + "/UI_gouMaiJieMian_anNiu_1/Label_shuLiang");
			Child<UILabel>(root, goods + "/UI_gouMaiJieMian_anNiu_1/Label_qian");
			Child(root, goods + "/UI_gouMaiJieMian_anNiu_1/icon_qian");
			Child(root, goods + "/Sprite/Sprite");
		}
		// The component is added last so that its Awake already finds every child built above.
		return root.AddComponent<MyStoreManager>();
	}

	static GameObject Goods(MyStoreManager store, int number)
	{
		return store.transform.FindChild("UI_gouMaiJieMian_diBan_da/UI_gouMaiJieMian_diBan_" + number).gameObject;
	}

	// the main screen's daily bonus panel (the project's prefab of it), started
	static MyDailyBonusManager DailyBonusPanel()
	{
		// One Step after instantiating runs the panel's Start, so its day buttons are set up
		// before a test clicks them.
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("DoodleHelper/myDailyBonus"));
		Host.Step();
		return go.GetComponent<MyDailyBonusManager>();
	}

	static int ItemCount()
	{
		PlayerItemManager m = MyGameData.playerItemManager;
		// Sums the four kinds of owned items, so a before-and-after difference counts exactly what
		// a chest added.
		return m.playerBodyInfoList.Count + m.playerWheelInfoList.Count + m.playerFittingInfoList.Count + m.playerWeaponInfoList.Count;
	}

	static int IconCount(UI_main ui)
	{
		int n = 0;
		// Totals the icon lists, one per list in itemList, to compare with ItemCount.
		foreach (var list in ui.itemList) n += list.Count;
		return n;
	}

	/// <summary>
	/// A default of -1 tells a value that was never saved apart from a saved 0.
	/// </summary>
	static int SavedMoney() { return PlayerPrefs.GetInt("money", -1); }
	static int SavedDiamonds() { return PlayerPrefs.GetInt("diamond", -1); }

	// ---------- 25 Rate dialog ----------

	[Fact]
	public void DoodleRateCloseButtonDismissesTheWindowAndRunsItsDestroyAction()
	{
		// ShowStatic loads the prefab at this resource path and shows it. The manager then reports
		// it as its window 8.
		DialogRate rate = (DialogRate)UIWindowBase.ShowStatic("DoodleHelper/dialogRate");
		bool destroyed = false;
		rate.SetOnDestroyAction(() => destroyed = true);
		Assert.Same(rate, Singleton<UIManagerBase>.Instance.GetShownWindow(8));

		Click(rate.buttonClose.gameObject);
		// Half a second lets the close run to the end before the checks. rate == null uses Unity's
		// equality, which is true for a destroyed object.
		Host.RunFor(0.5f);

		Assert.True(destroyed);
		Assert.Null(Singleton<UIManagerBase>.Instance.GetShownWindow(8));
		Assert.True(rate == null);
		NoScriptErrors();
	}

	[Fact]
	public void RateDialogShownAfterABattleClosesOnRate()
	{
		GameObject root = new GameObject("UI_rate");
		UI_rate rate = root.AddComponent<UI_rate>();
		rate.exit = Child(root, "exit").transform;
		rate.rateButton = Child(root, "rateButton").transform;
		// Running before openScale checks that the scene's copy hides itself on start.
		Host.RunFor(0.5f);
		Assert.False(root.activeSelf); // the scene's copy hides itself when the battle scene starts

		// Reactivates the root and its children before opening, the same order used after a
		// battle.
		root.SetActiveRecursively(true); // as JieSuan opens it after the first quick win
		rate.openScale();
		Host.RunFor(0.5f);
		Assert.True(root.activeSelf);
		Assert.True(rate.IsOpen());

		Click(rate.rateButton.gameObject);
		Host.RunFor(0.5f);
		Assert.False(rate.IsOpen());
		Assert.False(root.activeSelf);
		NoScriptErrors();
	}

	// ---------- 27 Options and sound ----------

	[Fact]
	public void MusicToggleStopsTheMusicAndRestartsTheScenesMusicSaved()
	{
		StartGarage();
		UI_option option = OptionDialog();
		Host.Step();
		AudioController audio = AudioController.instance;
		audio.play(AudioType.m_main);
		// The label reads "开" while music is on and "关" once it is switched off.
		Assert.Equal("开", option.music_on_off.text);

		Click(option.musicButton.gameObject);
		Assert.False(MyGameData.MusicOn);
		Assert.Equal("关", option.music_on_off.text);
		Assert.False(audio.IsMusicPlaying);
		// Playing again while the music is off must stay silent, which shows the saved flag gates
		// every play and not just the one stop.
		audio.play(AudioType.m_main);
		Assert.False(audio.IsMusicPlaying);
		// The flag is saved as the string "False".
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));

		Click(option.musicButton.gameObject);
		Assert.True(MyGameData.MusicOn);
		Assert.Equal("开", option.music_on_off.text);
		Assert.Equal(AudioType.m_main, audio.currentMusic);

		// in a battle scene its arena's music comes back
		Click(option.musicButton.gameObject);
		// The third click turns music off again, so the fourth, made with a battle screen current,
		// turns it back on in battle. Any of the three arena tracks is accepted because this test
		// does not fix the arena.
		MyGameData.currentScreen = MyScreen.quick;
		Click(option.musicButton.gameObject);
		Assert.Contains(audio.currentMusic, new[] { AudioType.m_arena, AudioType.m_ship, AudioType.m_rome });
		NoScriptErrors();
	}

	[Fact]
	public void SoundOffSilencesUiAndCarSoundsAndIsKeptAfterRestart()
	{
		StartGarage();
		UI_option option = OptionDialog();
		Host.Step();
		// The car's audio object is made after the option is set, yet it must still obey the sound
		// flag.
		CarAudioController car = new GameObject("carAudioController").AddComponent<CarAudioController>();

		Click(option.soundButton.gameObject);
		Assert.Equal("关", option.sound_on_off.text);
		AudioController.instance.play(AudioType.s_coin);
		car.play(AudioType.s_saw);
		// lastSound must not become the coin sound, so the UI play call was dropped.
		Assert.NotEqual(AudioType.s_coin, AudioController.instance.lastSound);
		Assert.False(car.IsAudioPlaying(AudioType.s_saw));

		// Restart drops the scene and statics but keeps the saves, so after StartGarage reloads,
		// SoundOn is false only because it was saved. Music, never touched, stays on.
		Restart();
		StartGarage();
		Assert.False(MyGameData.SoundOn);
		Assert.True(MyGameData.MusicOn);
		NoScriptErrors();
	}

	// ---------- 28 Store and sale offer ----------

	[Fact]
	public void StoreVideoGivesGoldOnlyWhenWatched()
	{
		StartGarage();
		MyStoreManager store = Store();
		Host.Step();
		int money = MyGameData.money;

		// GameTest sets NextVideoWatched to false, so the first click pays nothing. After it is
		// set to true, the same goods give 100 gold, which is saved at once.
		Click(Goods(store, 1));
		Assert.Equal(money, MyGameData.money);

		Platform.NextVideoWatched = true;
		Click(Goods(store, 1));
		Assert.Equal(money + 100, MyGameData.money);
		Assert.Equal(money + 100, SavedMoney());
		NoScriptErrors();
	}

	[Fact]
	public void ChestBoughtWithDiamondsIsOpenedIntoTheInventory()
	{
		UI_main ui = MainScene.Build();
		Host.Step();
		MyStoreManager store = Store();
		Host.Step();
		// Adding the difference sets the balance to exactly 100 whatever a new player starts with:
		// from 20, it adds 80.
		MyGameData.addDiamond(100 - MyGameData.diamond);
		int items = ItemCount();

		// Choosing tab type_2 shows the chests, and goods 1 is the first chest, so its price and
		// contents are at index 0.
		store.onTypeChooseClick(store.transform.FindChild("type_2").gameObject);
		Click(Goods(store, 1));

		// The balance is 100 minus the price plus the diamonds in the chest. For example, a price
		// of 60 and 5 diamonds inside would leave 45.
		int left = 100 - MyStoreManager.priceChest[0] + MyGameData.newChest.diamond; // the chest holds a few diamonds too
		Assert.Equal(left, MyGameData.diamond);
		Assert.Equal(left, SavedDiamonds());
		// The opened chest's key grows with the stage: 7 per stage plus the goods' base key, so at
		// stage 0 it is goodsChest[0] alone.
		Assert.Equal(7 * MyGameData.stage + MyStoreManager.goodsChest[0], MyGameData.newChest.key);
		Assert.True(MyGameData.currentBoxItemList.Count > 0);
		Assert.Equal(items + MyGameData.currentBoxItemList.Count, ItemCount());
		NoScriptErrors();
	}

	[Fact]
	public void ChestWithoutEnoughDiamondsCostsNothingAndShowsTheDiamondTab()
	{
		StartGarage();
		MyStoreManager store = Store();
		Host.Step();
		int diamonds = MyGameData.diamond;
		// This test assumes a new player cannot afford the first chest, and it stops here if the
		// starting balance changes.
		Assert.True(diamonds < MyStoreManager.priceChest[0]);

		store.onTypeChooseClick(store.transform.FindChild("type_2").gameObject);
		Click(Goods(store, 1));

		Assert.Equal(diamonds, MyGameData.diamond);
		// Instead of charging, the store switches to the diamond tab.
		Assert.Equal(MyStoreManager.GoodsType.diamond, store.currentGoodsType);
		NoScriptErrors();
	}

	[Fact]
	public void SalePurchaseStaysUnpaidAndClosesTheOffer()
	{
		StartGarage();
		GameObject root = new GameObject("UI_sales");
		UI_sales sales = root.AddComponent<UI_sales>();
		sales.daojishi = Child<UILabel>(root, "daojishi");
		sales.exit = Child(root, "exit").transform;
		sales.buy = Child(root, "buy").transform;
		// openScale and then half a second, so the opening has finished before buy is clicked.
		sales.openScale();
		Host.RunFor(0.5f);
		int money = MyGameData.money, diamonds = MyGameData.diamond;

		// Buying closes the offer, but money and diamonds must stay as they were.
		Click(sales.buy.gameObject);
		Host.RunFor(0.5f);

		Assert.Equal(money, MyGameData.money);
		Assert.Equal(diamonds, MyGameData.diamond);
		Assert.False(sales.IsOpen());
		Assert.False(root.activeSelf);
		NoScriptErrors();
	}

	// ---------- 32 Doodle harness and window framework ----------

	[Fact]
	public void HarnessKeysShowAndHideTheDoodleDialogs()
	{
		// Marks today's bonus as taken. Otherwise the harness would open the daily bonus by itself
		// and hold window 8.
		Platform.SetBonusCount(); // today's bonus taken: the harness does not open it by itself
		new GameObject("TestTest").AddComponent<TestTest>();
		Host.Step();
		UIManagerBase windows = Singleton<UIManagerBase>.Instance;

		// R opens the rate dialog, D the daily bonus, and Escape closes whichever is open. Each
		// key is followed by a step so the harness's Update sees it.
		Host.PressKey(KeyCode.R);
		Host.Step();
		Assert.NotNull(windows.GetShownWindow(8) as DialogRate);
		Host.PressKey(KeyCode.Escape);
		Host.RunFor(0.5f);
		Assert.Null(windows.GetShownWindow(8));

		Host.PressKey(KeyCode.D);
		Host.Step();
		Assert.NotNull(windows.GetShownWindow(8) as DialogDailyBonus);
		Host.PressKey(KeyCode.Escape);
		Host.RunFor(0.5f);
		Assert.Null(windows.GetShownWindow(8));

		// Escape with no dialog open asks whether to quit
		Host.PressKey(KeyCode.Escape);
		// With nothing at window 8, Escape opens the exit dialog as window 9, and Cancel must
		// close it without asking the host to quit.
		Host.Step();
		DialogExit exit = windows.GetShownWindow(9) as DialogExit;
		Assert.NotNull(exit);
		Click(exit.buttonCancel);
		Host.RunFor(0.5f);
		Assert.Null(windows.GetShownWindow(9));
		Assert.False(Host.QuitRequested);
		NoScriptErrors();
	}

	// ---------- 26 Daily bonus ----------

	[Fact]
	public void DoodleDailyBonusGivesTodaysCoinsOnce()
	{
		int coins = DoodlePref.Instance.GetUserCoins();
		DialogDailyBonus dialog = (DialogDailyBonus)UIWindowBase.ShowStatic("DoodleHelper/dialogDailyBonus");
		Assert.Equal(7, dialog.buttonBonus.Length);
		Click(dialog.buttonBonus[0].gameObject);
		Host.RunFor(0.5f);
		Assert.Equal(coins + DialogDailyBonus.dailyReward[0], DoodlePref.Instance.GetUserCoins());
		// After a claim the bonus count reads -1, the same value the later-round test expects
		// after its claim.
		Assert.Equal(-1, Platform.GetBonusCount());

		// A second dialog on the same day must not pay again.
		dialog = (DialogDailyBonus)UIWindowBase.ShowStatic("DoodleHelper/dialogDailyBonus");
		Click(dialog.buttonBonus[0].gameObject);
		Host.RunFor(0.5f);
		Assert.Equal(coins + DialogDailyBonus.dailyReward[0], DoodlePref.Instance.GetUserCoins());

		// a dialog whose seven day buttons are already set in the inspector: it keeps them and shows the days
		GameObject go = new GameObject("dialogDailyBonus");
		// The object is inactive while the component is added, so the dialog does not wake before
		// buttonBonus is assigned.
		go.SetActive(false);
		dialog = go.AddComponent<DialogDailyBonus>();
		Transform[] days = new Transform[7];
		for (int i = 0; i < 7; i++)
		{
			days[i] = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("DoodleHelper/bonusItemPrefab"))).transform;
			days[i].parent = go.transform;
		}
		dialog.buttonBonus = days;
		Singleton<UIManagerBase>.Instance.ShowWindow(dialog);
		// ShowWindow keeps the assigned buttons instead of building new ones, and it fills each
		// day's count label from dailyReward.
		Assert.Same(days[6], dialog.buttonBonus[6]);
		Assert.Equal("" + DialogDailyBonus.dailyReward[6], days[6].Find("count").GetComponent<UILabel>().text);
		// The first half of this test already claimed today, so no day is lit.
		Assert.False(days[0].Find("light").gameObject.activeSelf);   // today's bonus is taken: no day lit
		NoScriptErrors();
	}

	[Fact]
	public void DailyBonusGivesTodaysGoldOnceADay()
	{
		UI_main ui = MainScene.Build();
		Host.Step();
		MyDailyBonusManager panel = ui.myDailyBonusManager;
		int money = MyGameData.money, diamonds = MyGameData.diamond;

		// Day 0 pays 100 gold and no diamonds, and the gold is saved at once.
		Click(panel, "UI_DAY_0");
		Assert.Equal(money + 100, MyGameData.money);
		Assert.Equal(money + 100, SavedMoney());
		Assert.Equal(diamonds, MyGameData.diamond);

		Click(panel, "UI_DAY_0"); // the same day again, on the still open panel
		Assert.Equal(money + 100, MyGameData.money);
		Assert.Equal(money + 100, SavedMoney());
		NoScriptErrors();
	}

	[Fact]
	public void DailyBonusOfTheSecondDayOpensAChestIntoTheGarage()
	{
		// One earlier claim makes today day index 1, whose reward is the chest dailyRewardChest[1]
		// and not coins.
		PlayerPrefs.SetInt(Platform.BonusClaimsKey, 1); // day 1 claimed on an earlier day
		UI_main ui = MainScene.Build();
		Host.Step();
		int items = ItemCount(), icons = IconCount(ui);

		Click(ui.myDailyBonusManager, "UI_DAY_1");

		Assert.Equal(MyDailyBonusManager.dailyRewardChest[1], UI_newBox.instance.currentChest.key);
		int got = MyGameData.currentBoxItemList.Count;
		Assert.True(got > 0);
		Assert.Equal(items + got, ItemCount());
		// The garage shows one new icon for each item the chest added.
		Assert.Equal(icons + got, IconCount(ui));
		Assert.Equal(MyGameData.money, SavedMoney());
		NoScriptErrors();
	}

	[Fact]
	public void DailyBonusOfALaterRoundGivesTheRoundReward()
	{
		StartGarage();
		// 13 claims are 7 for the first week plus 6, so today is index 6 of the next week, which
		// pays 500 gold and 20 diamonds.
		PlayerPrefs.SetInt(Platform.BonusClaimsKey, 13); // first week done, today is day 7 of the second week
		MyDailyBonusManager panel = DailyBonusPanel();
		int money = MyGameData.money, diamonds = MyGameData.diamond;

		Click(panel, "UI_DAY_6");

		Assert.Equal(money + 500, MyGameData.money);
		Assert.Equal(diamonds + 20, MyGameData.diamond);
		Assert.Equal(diamonds + 20, SavedDiamonds());
		Assert.Equal(-1, Platform.GetBonusCount());
		NoScriptErrors();
	}

	// ---------- 33 Shadows and screen fitting ----------

	[Fact]
	public void ShadowFollowsItsCarOnTheGroundAndHidesWhenAsked()
	{
		GameObject car = new GameObject("player");
		GameObject shadow = new GameObject("shadow");
		MyShadowControl control = shadow.AddComponent<MyShadowControl>();
		shadow.transform.parent = car.transform;
		// The shadow is parented to the car first, and the step runs its Start before the car
		// moves.
		Host.Step();

		car.transform.position = new Vector3(3, 5, -2);
		car.transform.eulerAngles = new Vector3(10, 90, 0);
		Host.Step();
		// The shadow sits under the car at y 0.2 and keeps the car's yaw of 90 but drops its
		// 10-degree pitch.
		Assert.True(Vector3.Distance(new Vector3(3, 0.2f, -2), shadow.transform.position) < 1e-4f);
		Assert.Equal(90f, shadow.transform.eulerAngles.y, 3);
		Assert.Equal(0f, shadow.transform.eulerAngles.x, 3);

		control.setHide(true);
		Host.Step();
		// Once hidden, the shadow is parked far below the scene at y -100.
		Assert.True(Vector3.Distance(new Vector3(0, -100, 0), shadow.transform.position) < 1e-3f);
		NoScriptErrors();
	}

	[Fact]
	public void UiContainerIsStretchedToTheScreensAspect()
	{
		try
		{
			// The host reads the screen size from these variables. The expected 1.28 equals
			// (1280/600)/(800/480), and at 800×480 the scale is 1.
			Environment.SetEnvironmentVariable("UNITY_SCREEN_WIDTH", "1280");
			Environment.SetEnvironmentVariable("UNITY_SCREEN_HEIGHT", "600");
			GameObject root = new GameObject("UI Root");
			GameObject container = Child(root, "Container");
			GameObject camera = Child(root, "Camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<NuiCamera>();
			Host.Step();
			Assert.Equal(1.28f, container.transform.localScale.x, 3);
			Assert.Equal(1f, container.transform.localScale.y);

			Environment.SetEnvironmentVariable("UNITY_SCREEN_WIDTH", "800");
			Environment.SetEnvironmentVariable("UNITY_SCREEN_HEIGHT", "480");
			Host.Step();
			Assert.Equal(1f, container.transform.localScale.x, 3);
			NoScriptErrors();
		}
		finally
		{
			// Clears the size so later tests see the host's default screen.
			Environment.SetEnvironmentVariable("UNITY_SCREEN_WIDTH", null);
			Environment.SetEnvironmentVariable("UNITY_SCREEN_HEIGHT", null);
		}
	}

	// ---------- 34 Debug tools ----------

	[Fact]
	public void GodModeKeyKeepsThePlayerAliveUntilPressedAgain()
	{
		StartGarage();
		// GameTest does not reset these statics, so the test sets them itself before entering the
		// battle.
		NewPlayerGuide.isOnGuide = false;
		BattleControlCenter.wudiMethod = false;
		BattleScene.Enter(MyScreen.challenge, 0);
		Host.Step();
		CarFightData player = AssembleCenter.player.GetComponent<CarFightData>();

		Host.PressKey(KeyCode.A);
		Host.Step();
		Assert.True(BattleControlCenter.wudiMethod);
		// With god mode on, zero hp for three steps must not lose the battle.
		player.hp = 0;
		Host.Step(3);
		Assert.NotEqual(BattleControlCenter.GameState.lose, BattleControlCenter.myGameState);

		// Pressing A again turns god mode off, and the same zero hp then ends in a loss.
		Host.PressKey(KeyCode.A);
		Host.Step(3);
		Assert.False(BattleControlCenter.wudiMethod);
		Assert.Equal(BattleControlCenter.GameState.lose, BattleControlCenter.myGameState);
		NoScriptErrors();
	}

	// ---------- 35 Utilities ----------

	[Fact]
	public void DoodleUtilsParseAndFormatAndTolerateBadStrings()
	{
		// Input that cannot be parsed, null included, gives 0. StringToIntArray maps only the bad
		// part to 0 and keeps the others.
		Assert.Equal(0, DoodleUtils.parseInt("12a"));
		Assert.Equal(0, DoodleUtils.parseInt(null));
		Assert.Equal(0f, DoodleUtils.parseFloat("x"));
		Assert.Equal(new[] { 3, 0, 7 }, DoodleUtils.StringToIntArray("3#bad#7"));
		Assert.Equal("3#0#7", DoodleUtils.IntArrayToString(new[] { 3, 0, 7 }));
		// 3665 s is 1 h 1 min 5 s. The minute format leaves out the hour and shows only "01:05".
		Assert.Equal("01:01:05", DoodleUtils.FormatTimeWithHour(3665));
		Assert.Equal("01:05", DoodleUtils.FormatTimeWithMinute(3665));
		Assert.Equal(Color.black, DoodleUtils.StringToColor(""));
		// Colours saved as 0–255 components survive a round trip unchanged.
		Assert.Equal("255#0#51#255", DoodleUtils.ColorToString(DoodleUtils.StringToColor("255#0#51#255")));
		Assert.Equal(Vector2.zero, DoodleUtils.StringToVector2(null));
		// The expected 4 equals -3 + 7.
		Assert.Equal(4, DoodleUtils.GetNext(0, -3, 7));
	}

	[Fact]
	public void DoodlePrefKeepsCoinsAndRepairsABadSaleTime()
	{
		// Two instances over the same prefs stand for two launches of the game.
		DoodlePref first = new DoodlePref();
		first.init();
		Assert.True(first.isFirstOpen);
		first.AddCoins(150);

		// A sale time that cannot be parsed is replaced, and the check below allows up to 60 s for
		// the test to run.
		PlayerPrefs.SetString("timeOnSale", "not a time");
		DoodlePref next = new DoodlePref();
		next.init();
		Assert.False(next.isFirstOpen);
		Assert.Equal(150, next.GetUserCoins());
		long left = next.GetTimeOnSaleLeft();
		// The repaired time leaves about two days, 2 × 86400 s, and is saved back as a number.
		Assert.InRange(left, 2 * 86400 - 60, 2 * 86400);
		long saved;
		Assert.True(long.TryParse(PlayerPrefs.GetString("timeOnSale"), out saved));
	}

	[Fact]
	public void FileUtilsCopyMoveAndDeleteReadOnlyFiles()
	{
		// A temporary folder of its own, removed in finally even when an assertion fails.
		string dir = Path.Combine(Path.GetTempPath(), "battlecar-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		try
		{
			string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt"), c = Path.Combine(dir, "c.txt");
			FileUtils.SaveFile(a, new byte[] { 1, 2, 3 });
			File.WriteAllText(b, "old");
			// The target is read-only, yet CopyFile must still overwrite it.
			File.SetAttributes(b, FileAttributes.ReadOnly);

			FileUtils.CopyFile(a, b);
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(b));
			FileUtils.MoveFile(b, c);
			Assert.False(FileUtils.CheckFileExist(b));
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(c));
			// DeleteFile must also remove a read-only file.
			File.SetAttributes(c, FileAttributes.ReadOnly);
			FileUtils.DeleteFile(c);
			Assert.False(File.Exists(c));

			// b was moved away above, so it stays missing when the source does not exist.
			FileUtils.CopyFile(Path.Combine(dir, "missing.txt"), b); // nothing to copy: nothing made
			Assert.False(File.Exists(b));
		}
		finally
		{
			Directory.Delete(dir, true);
		}
	}
}
