using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs 11, 12, 13, 14: chest shelf and timers, chest unlock dialog, chest opening and reveal, challenge map and cups.
public class ChestTests : GameTest
{
	/// <summary>
	/// Statics outlive a test. Each test therefore starts with the tutorial chest off, the
	/// large-phone item roll, and no chest reveal in progress.
	/// </summary>
	public ChestTests()
	{
		NewPlayerGuide.guideChest = false;
		MyGameData.isSmallPhone = false;
		MyGameData.isGoodPhone = true;
		UI_newBox.isOpeningBox = false;
	}

	/// <summary>
	/// Each slot has one label per state, indexed by state. Index 0 is checked for an empty slot
	/// and index 3 for a ready one.
	/// </summary>
	static bool Shown(Transform[] slotLabels, int state) { return slotLabels[state].gameObject.activeSelf; }

	static int Owned()
	{
		int n = 0;
		// The four item kinds 0..3 are the lists a chest can add to.
		for (int kind = 0; kind < 4; kind++) n += MyGameData.playerItemManager.getDataListByType(kind).Count;
		return n;
	}

	// Job 11 (issue 11): a chest set unlocking counts down while the game runs, is ready after its time, and opens from the shelf.
	[Fact]
	public void UnlockingChestCountsDownToReadyThenOpensFromTheShelf()
	{
		UI_main ui = ChestScene.Shelf();
		Chest chest = ChestScene.Deliver(1, 3f);
		Assert.Same(chest, MyGameData.playerChests[0]);
		int owned = Owned();

		// Tapping the slot opens the dialog, the open button starts the unlock, and exit closes
		// the dialog.
		ChestScene.Click(ui.boxLabels[0]);
		ChestScene.Click(UI_boxUnlock.instcance.openSprite);
		ChestScene.Click(UI_boxUnlock.instcance.exit);
		Assert.Equal(BoxState.unlocking, chest.boxState);
		Assert.Same(chest, MyGameData.unLockingBox);

		// Of the 3 s, 1.5 s have run, leaving 1.5 s, which the label shows truncated as 00:00:01.
		Host.RunFor(1.5f);
		Assert.Equal(BoxState.unlocking, chest.boxState);
		Assert.Equal("00:00:01", ui.TimeLabels_unlocking[0].text);
		// Another 1.6 s makes 3.1 s in all, which is past the chest's 3 s.
		Host.RunFor(1.6f);
		Assert.Equal(BoxState.canBeOpened, chest.boxState);
		Assert.Null(MyGameData.unLockingBox);
		Assert.True(Shown(ui.myBoxLabels[0], 3));

		ChestScene.Click(ui.boxLabels[0]);
		Assert.Equal(BoxState.empty, chest.boxState);
		Assert.True(Shown(ui.myBoxLabels[0], 0));
		Assert.NotEmpty(MyGameData.currentBoxItemList);
		// Every rolled item is added to the player's lists, so the owned count grows by the roll's
		// size.
		Assert.Equal(owned + MyGameData.currentBoxItemList.Count, Owned());
		NoScriptErrors();
	}

	// Job 11 (issue 11): the unlocking time is saved when the game is left and the time away is taken off at the next start.
	[Fact]
	public void UnlockingTimeKeepsRunningWhileTheGameIsAway()
	{
		UI_main ui = ChestScene.Shelf();
		Chest chest = ChestScene.Deliver(2, 3600f);
		ChestScene.Click(ui.boxLabels[0]);
		ChestScene.Click(UI_boxUnlock.instcance.openSprite);
		Host.RunFor(1f);
		Host.Pause(true);
		// Read after the pause, so it is the time saved when the game was left.
		float left = chest.currentTime;

		Host.Reset(); // the game is left, paused, and its process ends

		const int away = 600;
		// Moves the saved log-out time 600 s back, so the next start counts 600 s away. AddSeconds
		// carries into minutes, hours and days, so all six fields are written back.
		System.DateTime logOut = new System.DateTime(PlayerPrefs.GetInt("logOutTime_Year"), PlayerPrefs.GetInt("logOutTime_Month"),
			PlayerPrefs.GetInt("logOutTime_Day"), PlayerPrefs.GetInt("logOutTime_Hour"), PlayerPrefs.GetInt("logOutTime_Minite"),
			PlayerPrefs.GetInt("logOutTime_Second")).AddSeconds(-away);
		PlayerPrefs.SetInt("logOutTime_Year", logOut.Year); PlayerPrefs.SetInt("logOutTime_Month", logOut.Month);
		PlayerPrefs.SetInt("logOutTime_Day", logOut.Day); PlayerPrefs.SetInt("logOutTime_Hour", logOut.Hour);
		PlayerPrefs.SetInt("logOutTime_Minite", logOut.Minute); PlayerPrefs.SetInt("logOutTime_Second", logOut.Second);
		Restart();
		StartGarage();

		Chest again = MyGameData.playerChests[0];
		Assert.Equal(BoxState.unlocking, again.boxState);
		Assert.Same(again, MyGameData.unLockingBox);
		// Up to 3 s of slack covers the frames the restart runs before this check.
		Assert.InRange(again.currentTime, left - away - 3, left - away);
		NoScriptErrors();
	}

	// Job 11, rule: the free chest opens at once, a tap on its empty slot does nothing, and a new one comes 12 hours later.
	[Fact]
	public void FreeChestOpensThenComesBackTwelveHoursLater()
	{
		UI_main ui = ChestScene.Shelf();
		Assert.Equal(1, MyGameData.freeChestNum);
		// Slot 4 is the free chest.
		ChestScene.Click(ui.boxLabels[4]);
		Assert.Equal(0, MyGameData.freeChestNum);
		Assert.NotEmpty(MyGameData.currentBoxItemList);
		// With the list cleared, the second tap would leave items here if it rolled anything.
		MyGameData.currentBoxItemList.Clear();
		ChestScene.Click(ui.boxLabels[4]);
		Assert.Empty(MyGameData.currentBoxItemList);
		Host.RunFor(1f);
		// 12 h less the second just run starts 11:59:5.
		Assert.StartsWith("11:59:5", ui.free_box_unlocking.text);

		float frame = Host.FrameSeconds;
		// 60 s frames run the 43200 s (12 h) in 720 frames. The frame length is static, so it is
		// restored even if the run throws.
		Host.FrameSeconds = 60f;
		try { Host.RunFor(43200f); }
		finally { Host.FrameSeconds = frame; }
		Host.Step(); // the shelf takes the new chest in the next frame
		Assert.Equal(1, MyGameData.freeChestNum);
		Assert.Equal(BoxState.canBeOpened, MyGameData.playerChests[4].boxState);
		Assert.True(Shown(ui.myBoxLabels[4], 3));

		ChestScene.Click(ui.boxLabels[4]);
		Host.RunFor(1f);
		Assert.Equal(0, MyGameData.freeChestNum);
		Assert.StartsWith("11:59:5", ui.free_box_unlocking.text);
		NoScriptErrors();
	}

	// Job 12: the dialog of a locked chest starts its unlocking; while it unlocks, diamonds open it at once;
	// too few diamonds open the store's diamond page instead.
	[Fact]
	public void UnlockDialogStartsUnlockingThenOpensForDiamonds()
	{
		UI_main ui = ChestScene.Shelf();
		UI_boxUnlock dialog = UI_boxUnlock.instcance;
		Chest chest = ChestScene.Deliver(3, 7200f);
		ChestScene.Click(ui.boxLabels[0]);
		// A 7200 s chest shows as 02:00:00.
		Assert.Equal("02:00:00", dialog.time_2.text);
		ChestScene.Click(dialog.openSprite);
		Assert.Equal(BoxState.unlocking, chest.boxState);
		// Once the chest is unlocking, the second open button carries the diamond price, 10 here.
		Assert.Equal("10", dialog.open_2.text);

		MyGameData.diamond = 5;
		ChestScene.Click(dialog.openSprite);
		// The UI camera at y 5000 is the store page.
		Assert.Equal(new Vector3(0, 5000, 0), ui.uiCamera.transform.localPosition);
		Assert.Equal(MyStoreManager.GoodsType.diamond, MyStoreManager.instance.currentGoodsType);
		Assert.Equal(BoxState.unlocking, chest.boxState);
		// A short purse takes no diamonds and leaves the chest unlocking.
		Assert.Equal(5, MyGameData.diamond);

		MyGameData.diamond = 50;
		ChestScene.Click(dialog.openSprite);
		Assert.Equal(BoxState.empty, chest.boxState);
		// 10 diamonds are paid, then the chest's own diamonds are added when it opens: 50 - 10 +
		// chest.diamond.
		Assert.Equal(50 - 10 + chest.diamond, MyGameData.diamond);
		Assert.Null(MyGameData.unLockingBox);
		// The reveal runs from here on. Half a second lets it start without errors.
		Assert.True(UI_newBox.isOpeningBox);
		Host.RunFor(0.5f);
		NoScriptErrors();
	}

	// Job 11, rule: while one chest unlocks another can only be opened for diamonds, and the first keeps unlocking.
	[Fact]
	public void OnlyOneChestUnlocksAtATime()
	{
		UI_main ui = ChestScene.Shelf();
		UI_boxUnlock dialog = UI_boxUnlock.instcance;
		Chest first = ChestScene.Deliver(1, 600f);
		Chest second = ChestScene.Deliver(2, 3600f);
		ChestScene.Click(ui.boxLabels[0]);
		ChestScene.Click(dialog.openSprite);
		ChestScene.Click(dialog.exit);

		ChestScene.Click(ui.boxLabels[1]);
		// For a second chest while another unlocks, the dialog shows the notice in place of the
		// unlock time.
		Assert.True(dialog.anotherUnlocking.gameObject.activeSelf);
		Assert.False(dialog.time_2.gameObject.activeSelf);
		MyGameData.diamond = 50;
		ChestScene.Click(dialog.openSprite);
		Assert.Equal(BoxState.empty, second.boxState);
		Assert.Equal(BoxState.unlocking, first.boxState);
		Assert.Same(first, MyGameData.unLockingBox);
		Host.RunFor(0.5f);
		NoScriptErrors();
	}

	// Job 13: a reward chest won in battle is opened back in the hub: items, gold and diamonds are added and saved,
	// shown one item card at a time, then summed up with the gold and diamond cards.
	[Fact]
	public void RewardChestIsOpenedThenRevealedCardByCard()
	{
		UI_main ui = ChestScene.Shelf();
		UI_newBox reveal = ui.ui_newBox;
		int money = MyGameData.money, diamonds = MyGameData.diamond;
		// Key 6 with 0 s left is ready to open.
		Chest chest = new Chest(6, 0, BoxState.canBeOpened);
		MyGameData.newChest = chest;
		MyGameData.isNewBoxReaward = true;
		// One step takes the reward, opens the chest, rolls it, and pays out.
		Host.Step();
		// Copied, so the rolled items stay checkable whatever later happens to the shared list.
		List<PlayerItemData> won = new List<PlayerItemData>(MyGameData.currentBoxItemList);
		// The ranges below are what a key-6 chest rolls.
		Assert.InRange(won.Count, 6, 8);
		Assert.All(won, item => Assert.InRange(item.stage, 3, 4));
		Assert.InRange(chest.gold, 1200, 2000);
		Assert.InRange(chest.diamond, 20, 40);
		Assert.Equal(money + chest.gold, MyGameData.money);
		Assert.Equal(diamonds + chest.diamond, MyGameData.diamond);
		// Money is saved to PlayerPrefs at once, not only on leaving.
		Assert.Equal(MyGameData.money, PlayerPrefs.GetInt("money", -1));

		ChestScene.Click(reveal.boxDiban);
		// 2.7 s covers the opening before the first card shows.
		Host.RunFor(2.7f);
		for (int i = 0; i < won.Count; i++)
		{
			Assert.Equal(MyGameData.getShowNameByTyoeId(won[i].typeId), reveal.itemUI.itemName.text);
			ChestScene.Click(reveal.itemDiban);
			Host.RunFor(0.5f);
		}
		// After the last card, 1.5 s lets the summary lay out every card plus the gold and diamond
		// cards.
		Host.RunFor(1.5f);
		Assert.Equal(won.Count, reveal.totalItemUI.GetComponentsInChildren<DialogItemShow>().Length);
		Assert.Equal("" + chest.gold, reveal.dialogGoldShow.gold_num.text);
		Assert.Equal("" + chest.diamond, reveal.dialogDiamondShow.gold_num.text);
		// The final tap closes the reveal and clears the opening flag.
		ChestScene.Click(reveal.itemDiban);
		Assert.False(UI_newBox.isOpeningBox);
		NoScriptErrors();
	}

	// Job 13, rules: the tutorial chest gives 4 items, the first a chassis with its own body info;
	// on small phones the heavy weapons 22 and 14 are swapped for 17 and 27.
	[Fact]
	public void TutorialChestAndSmallPhoneSwapsShapeTheRoll()
	{
		StartGarage();
		PlayerItemManager items = MyGameData.playerItemManager;
		int bodies = items.playerCarBodyInfoList.Count;

		NewPlayerGuide.guideChest = true;
		// With the tutorial flag on, openBox gives the fixed tutorial roll and clears the flag.
		new Chest(3, 0, BoxState.canBeOpened).openBox();
		Assert.Equal(4, MyGameData.currentBoxItemList.Count);
		Assert.Equal(1, MyGameData.currentBoxItemList[0].typeId);
		Assert.False(NewPlayerGuide.guideChest);
		Assert.True(items.playerCarBodyInfoList.Count > bodies);

		MyGameData.isSmallPhone = true;
		// A fixed seed makes the 30 rolls (180 to 240 items) repeat, so whether 17 and 27 appear
		// does not depend on luck.
		Random.seed = 11;
		List<int> rolled = new List<int>();
		for (int i = 0; i < 30; i++)
		{
			new Chest(6, 0, BoxState.canBeOpened).openBox();
			foreach (PlayerItemData item in MyGameData.currentBoxItemList) rolled.Add(item.typeId);
		}
		MyGameData.isSmallPhone = false;
		Assert.DoesNotContain(22, rolled);
		Assert.DoesNotContain(14, rolled);
		Assert.Contains(17, rolled);
		Assert.Contains(27, rolled);
	}

	// Job 14, rules: cups never fall below 0; the stage and the free chest's key follow the cups.
	[Fact]
	public void CupsSetTheStageAndTheFreeChestAndStopAtZero()
	{
		MyGameData.cup = 10;
		// 10 - 20 would be -10; cups stop at 0.
		MyGameData.addCup(-20);
		Assert.Equal(0, MyGameData.cup);
		Assert.Equal(0, MyGameData.stage);
		Assert.Equal(0, MyGameData.getBoxStageByCups());

		// 299 cups: still stage 0, free chest key 5. One more cup makes 300 and stage 1, key 6.
		MyGameData.addCup(299);
		Assert.Equal(0, MyGameData.stage);
		Assert.Equal(5, MyGameData.getBoxStageByCups());
		MyGameData.addCup(1);
		Assert.Equal(1, MyGameData.stage);
		Assert.Equal(6, MyGameData.getBoxStageByCups());
		// 900 cups give stage 2.
		MyGameData.addCup(600);
		Assert.Equal(2, MyGameData.stage);
		// 5900 cups give key 20.
		MyGameData.addCup(5000);
		Assert.Equal(20, MyGameData.getBoxStageByCups());
	}

	// Job 14: the map opens levels by progress and a new stage by cups (with its notice); a locked level does not start.
	[Fact]
	public void ChallengeMapOpensLevelsByProgressAndStagesByCups()
	{
		UI_main ui = MainScene.Build();
		// Stage 0 has levels up to index 2 open. 300 cups earn stage 1, which is not yet unlocked,
		// so its notice is due.
		MyGameData.unlockLevel = new int[] { 2, 0, 0 };
		MyGameData.level_win_times[0] = 1;
		MyGameData.cup = 300;
		MyGameData.unlockStage = 0;
		MyGameData.isMoto = false;
		// Two frames run Start and the first Update, where the map and the notice are set.
		Host.Step(2);

		Transform[] levels = ui.smallSamllChoose;
		Assert.False(levels[2].FindChild("lock").gameObject.activeSelf);
		Assert.True(levels[3].FindChild("lock").gameObject.activeSelf);
		Assert.False(levels[20].FindChild("lock").gameObject.activeSelf);
		Assert.True(levels[21].FindChild("lock").gameObject.activeSelf);
		Assert.Equal(MyGameData.totalLevelData[0][9].Trim(), levels[0].FindChild("gold/Label").GetComponent<UILabel>().text);
		Assert.Equal("" + (int)float.Parse(MyGameData.totalLevelData[1][5]), levels[1].FindChild("gold/Label").GetComponent<UILabel>().text);

		// The newly reached stage is saved at once.
		Assert.Equal(1, PlayerPrefs.GetInt("unlockStage", 0));
		Assert.True(ui.ui_unLockLevel.gameObject.activeSelf);
		Assert.False(ui.stage_lock[1].gameObject.activeSelf);
		Assert.True(ui.stage_lock[2].gameObject.activeSelf);
		ChestScene.Click(ui.ui_unLockLevel.exit);
		Host.RunFor(0.5f);
		Assert.False(ui.ui_unLockLevel.gameObject.activeSelf);

		ChestScene.Click(levels[3]);
		// A locked level requests no scene.
		Assert.Null(Host.RequestedLevel);
		ChestScene.Click(levels[2]);
		// The loading scene is requested one frame after the tap.
		Host.Step();
		Assert.Equal("scene_loading", Host.RequestedLevel);
		NoScriptErrors();
	}
}
