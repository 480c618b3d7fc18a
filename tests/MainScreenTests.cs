/*
 * Drives the main scene through its UI handlers to check the hub screens, blueprint slots,
 * inventory, drag-and-drop assembly, battle start, exit dialog and tutorial. Each test starts from
 * Hub() or a scene builder, then clicks or presses by calling the NGUI listener delegates
 * directly. Time passes only through Host.Step or Host.RunFor, so asserts placed before a wait
 * check a state the handler set at once. State is shared through static game fields and
 * PlayerPrefs, which is why helpers reset them before building. Restart() followed by a rebuild is
 * how persistence across launches is checked.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

// Jobs 3, 4, 5, 6, 15, 29, 30: main hub and top bar, blueprint slots, inventory and item card, dropping a part onto
// the car, starting a battle, the exit dialog, the new-player tutorial.
public class MainScreenTests : GameTest
{
	// The hub for a player past the tutorial whose daily bonus is already taken today (no screen opens by itself).
	static UI_main Hub()
	{
		// A guide point of 3 keeps the tutorial from opening. The tutorial test skips this helper
		// and lets the guide start at step 2.
		PlayerPrefs.SetInt("guidePoint", 3);
		// Storing today's date as the last bonus date means the bonus screen does not open on its
		// own. The invariant culture keeps the yyyy-MM-dd text the same under any locale.
		PlayerPrefs.SetString(Platform.BonusLastDateKey, DateTime.Now.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
		// These flags are static and survive between tests, so each one is cleared before the hub
		// is built.
		NewPlayerGuide.isOnAssembleGuide = false;
		NewPlayerGuide.isPreStep11 = false;
		UI_up.isOnStore = false;
		UI_newBox.isOpeningBox = false;
		AssembleCenter.currentBluePrintNum = 0;
		UI_main ui = MainScene.Build();
		return ui;
	}

	/// <summary>
	/// Calls the registered onClick delegate directly, without a frame passing. If the object has
	/// no click handler, the null delegate throws NullReferenceException.
	/// </summary>
	static void Click(Transform t) { UIEventListener.Get(t.gameObject).onClick(t.gameObject); }

	static void Back()
	{
		// The Escape press is only handled during the frame that follows, so Step must come after
		// PressKey.
		Host.PressKey(KeyCode.Escape);
		Host.Step();
	}

	// A part the player owns (as a chest gives it): the item, and for a chassis its hole layout.
	static PlayerItemData Own(int typeId, int stage)
	{
		// The kind comes back as a string and is parsed. Kind 0 takes the chassis branch below.
		int kind = int.Parse(MyGameData.getKindByTyoeId(typeId));
		PlayerItemData item = new PlayerItemData(0, typeId, stage);
		item.item_id = MyGameData.playerItemManager.getDataListByType(kind).Count;
		MyGameData.playerItemManager.addPlayerItemDataToList(ref item, kind);
		if (kind == 0)
		{
			// Only a chassis needs a body record with a hole layout. Its index is the current
			// body-info count, following the same rule as item ids.
			int[] holeID = BluePrintControl.setBodyHoleID(typeId, 2);
			CarBodyInfo body = BluePrintControl.createCarBodyInfo(MyGameData.playerItemManager.playerCarBodyInfoList.Count, typeId, stage, 5, 2, 1, 2, holeID);
			MyGameData.playerItemManager.addPlayerCarBodyInfoToList(ref body);
		}
		// Writing to prefs makes the part survive Restart() and the reads done by later steps.
		MyPrefsControl.writePlayerItemData();
		return item;
	}

	// Goes to the garage (the car collider) and waits for the camera.
	static void ToGarage(UI_main ui)
	{
		Click(ui.carCollider);
		// 1.2 s is the wait the tests use for the camera move to finish. Back is refused before
		// then, as the first test shows.
		Host.RunFor(1.2f);
	}

	[Fact]
	public void HubShowsCurrenciesAndBackKeyReturnsFromEachScreen()
	{
		UI_main ui = Hub();
		Host.Step();
		UI_up up = ui.ui_up;
		Assert.Equal("500", up.goldNum.text);
		Assert.Equal("10", up.diamondNum.text);
		Assert.Equal("10", up.cupNum.text);
		Assert.Equal("工厂", up.upLebal.text);
		Assert.False(ui.backButton.gameObject.activeSelf);

		// garage: the camera moves, back is refused until it has arrived
		Click(ui.carCollider);
		// The screen and the camera position change within the click itself. However, back is
		// refused until the move has run for its time.
		Assert.Equal(MyScreen.edit, MyGameData.currentScreen);
		Assert.Equal(new Vector3(0, -1000, 0), ui.uiCamera.transform.localPosition);
		Back();
		Assert.Equal(MyScreen.edit, MyGameData.currentScreen);
		Host.RunFor(1.2f);
		// The top-bar label changes only once the garage has been reached.
		Assert.Equal("组装", up.upLebal.text);
		Assert.True(ui.backButton.gameObject.activeSelf);
		Back();
		Assert.Equal(MyScreen.main, MyGameData.currentScreen);
		Assert.Equal(Vector3.zero, ui.uiCamera.transform.localPosition);
		Host.RunFor(1.2f);

		// chest shelf, challenge map, daily bonus screen: each reached by its button, each left with back
		var screens = new (Transform button, MyScreen screen, Vector3 camera)[]
		{
			(ui.shelvesCollider, MyScreen.box, new Vector3(0, -3000, 0)),
			(ui.challengeButton, MyScreen.challengeChoose, new Vector3(0, 3000, 0)),
			(ui.bonusButton, MyScreen.bonus, new Vector3(0, -2000, 0)),
		};
		// Each screen gets 1.2 s to arrive and 1 s to return before its camera position is
		// checked.
		foreach (var s in screens)
		{
			Click(s.button);
			Host.RunFor(1.2f);
			Assert.Equal(s.screen, MyGameData.currentScreen);
			Assert.Equal(s.camera, ui.uiCamera.transform.localPosition);
			Back();
			Host.RunFor(1f);
			Assert.Equal(MyScreen.main, MyGameData.currentScreen);
			Assert.Equal(Vector3.zero, ui.uiCamera.transform.localPosition);
		}

		// options dialog: opened over the hub, closed by back
		Click(ui.optionButton);
		// One frame is enough to open the options dialog. Closing it needs 0.5 s before the object
		// is inactive.
		Host.Step();
		Assert.True(ui.ui_option.IsOpen());
		Back();
		Host.RunFor(0.5f);
		Assert.False(ui.ui_option.IsOpen());
		Assert.False(ui.ui_option.gameObject.activeSelf);
		Assert.Equal(MyScreen.main, MyGameData.currentScreen);
		NoScriptErrors();
	}

	[Fact]
	public void BlueprintSlotRebuildsTheCarAndAnEmptySlotHasNone()
	{
		UI_main ui = Hub();
		Host.Step();
		ToGarage(ui);
		float atk = AssembleCenter.currentCarAtk;
		float hp = AssembleCenter.currentCarHp;
		Assert.True(atk > 0);

		// Slot 1 is empty in the starting save. Choosing it clears the body and shows an attack of
		// "0".
		Click(ui.bluePrintChoose[1]);
		Host.Step();
		Assert.Equal(1, AssembleCenter.currentBluePrintNum);
		Assert.True(AssembleCenter.currentBluePrint.isEmpty);
		Assert.False(AssembleCenter.bodySelected);
		Assert.Equal("0", ui.total_atk.text);
		// The chosen slot shows sprite _1 and every other slot shows _2.
		Assert.Equal("UI_zhanCheXuanZe_1", ui.bluePrintChooseUISprite[1].spriteName);
		Assert.Equal("UI_zhanCheXuanZe_2", ui.bluePrintChooseUISprite[0].spriteName);

		Click(ui.bluePrintChoose[0]);
		Host.Step();
		Assert.Equal(0, AssembleCenter.currentBluePrintNum);
		Assert.True(AssembleCenter.bodySelected);
		Assert.Equal(atk, AssembleCenter.currentCarAtk);
		Assert.Equal(hp, AssembleCenter.currentCarHp);
		// The total is shown truncated by the int cast, so an attack of 123.7 reads "123".
		Assert.Equal("" + (int)atk, ui.total_atk.text);
		NoScriptErrors();
	}

	[Fact]
	public void InventoryGridCardAndLockFollowTheItems()
	{
		UI_main ui = Hub();
		// Adds a weapon at stage 3 as a spare, plus a second item that is marked eaten right away.
		PlayerItemData spare = Own(20, 3);
		PlayerItemData eaten = Own(13, 0);
		eaten.setEaten();
		Host.Step();
		ToGarage(ui);

		PlayerItemManager items = MyGameData.playerItemManager;
		Assert.Equal(items.playerBodyInfoList.Count, ui.itemGrid[0].transform.childCount);
		Assert.Equal(items.playerWheelInfoList.Count, ui.itemGrid[1].transform.childCount);
		// The eaten item gets no icon: the weapon grid has one child fewer than the list, and its
		// itemList slot is null.
		Assert.Equal(items.playerWeaponInfoList.Count - 1, ui.itemGrid[3].transform.childCount);
		Assert.Null(ui.itemList[3][eaten.item_id]);

		// Tab 3 shows the weapon grid and hides the others.
		Click(ui.chooseTypeButton[3]);
		Assert.True(ui.itemGrid[3].gameObject.activeSelf);
		Assert.False(ui.itemGrid[0].gameObject.activeSelf);
		// The weapon in the blueprint's last hole is installed, so its check sprite is on. The
		// spare's check sprite is off.
		Transform usedIcon = ui.itemList[3][AssembleCenter.currentBluePrint.getItemID(AssembleCenter.currentBluePrint.getHoleNum() - 1)];
		Transform spareIcon = ui.itemList[3][spare.item_id];
		Assert.True(usedIcon.Find("duihao").GetComponent<UISprite>().enabled);
		Assert.False(spareIcon.Find("duihao").GetComponent<UISprite>().enabled);

		Click(spareIcon);
		Assert.Same(spare, ui.choosenItemData);
		Assert.Equal("" + (int)spare.attack, ui.item_atk.text);
		Assert.Equal("" + spare.power, ui.item_power.text);
		// Levels are shown one-based: a level of 0 reads "1".
		Assert.Equal("" + (spare.level + 1), ui.item_level.text);
		Assert.True(ui.item_atk.gameObject.activeSelf);
		// A weapon card shows attack and hides hp.
		Assert.False(ui.item_hp.gameObject.activeSelf);

		// the icons rebuilt (as the assembly guide does) while one is chosen: the highlight is not lost with them
		ui.reConstructItemUI();
		// The rebuild replaced the icons, so the spare's icon must be fetched again before
		// clicking. The highlight is then reparented onto the new icon.
		spareIcon = ui.itemList[3][spare.item_id];
		Click(spareIcon);
		Assert.Same(spareIcon, ui.itemLight.parent);
		Assert.True(ui.itemLight.gameObject.activeSelf);

		Click(ui.itemLock.transform);
		Assert.True(spare.isLocked);
		Assert.Equal("UI_zhuangBeiXuanZe_suo_3", ui.itemLock.spriteName);
		// Restarting and rebuilding reloads items from prefs, which proves the lock was saved.
		Restart();
		Hub();
		Host.Step();
		Assert.True(MyGameData.playerItemManager.playerWeaponInfoList[spare.item_id].isLocked);
		NoScriptErrors();
	}

	// Presses an inventory icon and drags it upward, as a finger does.
	static void DragUp(UI_main ui, Transform icon)
	{
		// The press and the drag share the same 50-unit upward move, from y 40 to y 90. The test
		// relies on this upward drag to lift the item into movingItem.
		Host.MousePosition = new Vector3(100, 40, 0);
		UIEventListener.Get(icon.gameObject).onPress(icon.gameObject, true);
		Host.MousePosition = new Vector3(102, 90, 0);
		UIEventListener.Get(icon.gameObject).onDrag(icon.gameObject, new Vector2(2, 50));
	}

	[Fact]
	public void DroppedWeaponOnItsHoleIsInstalledAndSaved()
	{
		UI_main ui = Hub();
		PlayerItemData strong = Own(20, 14);
		Host.Step();
		ToGarage(ui);
		BluePrint blueprint = AssembleCenter.currentBluePrint;
		int hole = blueprint.getHoleNum() - 1;
		PlayerItemData replaced = MyGameData.playerItemManager.playerWeaponInfoList[blueprint.getItemID(hole)];
		float atk = AssembleCenter.currentCarAtk;
		// Stage 14 is used so that the new weapon beats the one in the last hole.
		Assert.True(strong.attack > replaced.attack);

		Click(ui.chooseTypeButton[3]);
		DragUp(ui, ui.itemList[3][strong.item_id]);
		Assert.NotNull(AssembleCenter.movingItem);
		Host.Step();
		Vector3 target = AssembleCenter.holo_ui[hole].transform.localPosition;
		// The drop point is the hole's local position offset by the 400,240 point that the chassis
		// test uses as the centre, lowered by 50.
		TouchControl.instance.touchDrag(new Vector3(target.x + 400, target.y + 240 - 50, 0));
		Host.Step();
		// isItemRePut is true once the item hovers over a hole. Releasing at Vector3.zero then
		// installs it.
		Assert.True(AssembleCenter.isItemRePut);
		TouchControl.instance.touchUp(Vector3.zero);
		Host.Step();

		Assert.Equal(strong.item_id, AssembleCenter.currentBluePrint.getItemID(hole));
		// The new total is the old total with the replaced weapon's attack swapped for the new
		// one, checked to 2 decimal places.
		Assert.Equal(atk - replaced.attack + strong.attack, AssembleCenter.currentCarAtk, 2);
		Assert.Equal("" + (int)AssembleCenter.currentCarAtk, ui.total_atk.text);
		string saved = AssembleCenter.currentBluePrint.makeString();
		// Reading the blueprints back from prefs and comparing strings shows the install was
		// saved.
		MyPrefsControl.readBluePrint();
		Assert.Equal(saved, AssembleCenter.bluePrint[0].makeString());
		NoScriptErrors();
	}

	[Fact]
	public void DropAwayFromHolesChangesNothingAndANewChassisInTheCentreReplacesTheBody()
	{
		UI_main ui = Hub();
		PlayerItemData weapon = Own(20, 3);
		PlayerItemData chassis = Own(2, 0);
		Host.Step();
		ToGarage(ui);
		string before = AssembleCenter.currentBluePrint.makeString();
		float atk = AssembleCenter.currentCarAtk;

		Click(ui.chooseTypeButton[3]);
		DragUp(ui, ui.itemList[3][weapon.item_id]);
		Host.Step();
		// A point this far off lies outside every hole. The release changes neither the blueprint
		// nor its saved "bluePrint_0" string.
		TouchControl.instance.touchDrag(new Vector3(-10000, -1000, 0));
		Host.Step();
		TouchControl.instance.touchUp(new Vector3(-10000, -1000, 0));
		Host.Step();
		Assert.Equal(before, AssembleCenter.currentBluePrint.makeString());
		Assert.Equal(before, PlayerPrefs.GetString("bluePrint_0"));
		Assert.Equal(atk, AssembleCenter.currentCarAtk);
		// == is used because movingItem is a Unity object, whose == also treats a destroyed object
		// as null.
		Assert.True(AssembleCenter.movingItem == null);

		Click(ui.chooseTypeButton[0]);
		DragUp(ui, ui.itemList[0][chassis.item_id]);
		Host.Step();
		// A chassis dropped on the centre replaces the body of slot 0. Its blueprint starts with
		// no parts, so attack falls to 0.
		TouchControl.instance.touchUp(new Vector3(400, 240, 0));
		Host.Step();
		Assert.Equal(chassis.item_id, AssembleCenter.bluePrint[0].getBodyItemID());
		Assert.Same(AssembleCenter.bluePrint[0], AssembleCenter.currentBluePrint);
		Assert.Equal(0, AssembleCenter.currentCarAtk);
		MyPrefsControl.readBluePrint();
		Assert.Equal(chassis.item_id, AssembleCenter.bluePrint[0].getBodyItemID());
		NoScriptErrors();
	}

	[Fact]
	public void BattleStartsKeepThePlayerCarAndPickTheArenaByStage()
	{
		UI_main ui = Hub();
		Host.Step();
		// Slot 1 is empty, yet the quick battle switches back to slot 0 and builds the player car
		// from it.
		Click(ui.bluePrintChoose[1]);
		Click(ui.quickButton);
		Assert.Equal("scene_loading", Host.RequestedLevel);
		Assert.Equal(MyGameData.NextScene.battle_1, MyGameData.nextScene);
		Assert.Equal(MyScreen.quick, MyGameData.currentScreen);
		Assert.Equal(0, AssembleCenter.currentBluePrintNum);
		Assert.True(AssembleCenter.player != null);
		Host.Step();
		Assert.True(AssembleCenter.car.transform.childCount > 0);
		// The test expects the hub reference to compare equal to null one frame after the loading
		// scene is requested.
		Assert.True(ui == null);

		// more cups, a later arena; a challenge level picks its arena by its number; the test drive is always arena 1
		MyGameData.cup = 950;
		ui = Hub();
		Host.Step();
		Click(ui.quickButton);
		Assert.Equal(MyGameData.NextScene.battle_3, MyGameData.nextScene);
		ui = Hub();
		Host.Step();
		ui.startLevel(25);
		Assert.Equal(MyGameData.NextScene.battle_2, MyGameData.nextScene);
		Assert.Equal(25, MyGameData.currentChallengeLevel);
		Assert.Equal(MyScreen.challenge, MyGameData.currentScreen);
		ui = Hub();
		Host.Step();
		Click(ui.testButton);
		Assert.Equal(MyGameData.NextScene.battle_1, MyGameData.nextScene);
		Assert.Equal(MyScreen.test, MyGameData.currentScreen);
		Assert.True(AssembleCenter.player != null);
		NoScriptErrors();
	}

	[Fact]
	public void ExitDialogQuitsOnYesAndStaysOnNoOrBack()
	{
		UI_main ui = Hub();
		// Back on the hub with no dialog open neither changes screen nor asks to quit.
		Host.Step(2);
		Back();
		Assert.Equal(MyScreen.main, MyGameData.currentScreen);
		Assert.False(Host.QuitRequested);

		UI_exit exit = ui.ui_exit;
		// The exit dialog is opened by hand: its object is activated, then its open animation
		// starts.
		exit.gameObject.SetActiveRecursively(true);
		exit.openScale();
		Host.Step();
		Back();
		// After 0.5 s the close has finished and the dialog object is inactive.
		Host.RunFor(0.5f);
		Assert.False(exit.IsOpen());
		Assert.False(exit.gameObject.activeSelf);

		exit.gameObject.SetActiveRecursively(true);
		exit.openScale();
		Click(exit.No.transform);
		Host.RunFor(0.5f);
		Assert.False(exit.gameObject.activeSelf);
		Assert.False(Host.QuitRequested);

		exit.gameObject.SetActiveRecursively(true);
		exit.openScale();
		Click(exit.Yes.transform);
		// Yes requests a quit at once, with no wait.
		Assert.True(Host.QuitRequested);
		NoScriptErrors();
	}
	// The tutorial overlay of scene_main (NewPlayerGuide): steps 1..14 and assembly steps 1..4, inactive until shown, with
	// the pulsing frames (NewPlayerGuideAnim), arrows (NewPlayerArrayAnim) and hands (NewPlayerGuideHand) its steps drive.
	static NewPlayerGuide Guide()
	{
		GameObject go = new GameObject("NewPlayerGuide");
		NewPlayerGuide guide = go.AddComponent<NewPlayerGuide>();
		// The array has 15 slots so that index equals step number. Slot 0 is unused.
		Transform[] steps = new Transform[15];
		for (int i = 1; i <= 14; i++) steps[i] = Overlay(go.transform, "step" + i, "kuang", "kuang1", "kuang2");
		// Steps 8, 9, 10 and 13 carry an arrow piece.
		foreach (int i in new[] { 8, 9, 10, 13 }) Piece<NewPlayerArrayAnim>(steps[i], "jiantou");
		guide.step1 = steps[1]; guide.step2 = steps[2]; guide.step3 = steps[3]; guide.step4 = steps[4]; guide.step5 = steps[5];
		guide.step6 = steps[6]; guide.step7 = steps[7]; guide.step8 = steps[8]; guide.step9 = steps[9]; guide.step10 = steps[10];
		guide.step11 = steps[11]; guide.step12 = steps[12]; guide.step13 = steps[13]; guide.step14 = steps[14];
		guide.ass_step1 = Overlay(go.transform, "ass_step1", "kuang");
		guide.ass_step2 = Overlay(go.transform, "ass_step2", "kuang1", "kuang2");
		guide.ass_step3 = Overlay(go.transform, "ass_step3", "kuang", "tap_to_continue");
		guide.ass_step4 = Overlay(go.transform, "ass_step4", "kuang", "tap_to_continue");
		Piece<NewPlayerGuideHand>(guide.ass_step3, "hand");
		Piece<NewPlayerGuideHand>(guide.ass_step4, "hand");
		// The full-screen cover is built inactive, holding only a Transform.
		guide.newGuideCoverAll = new GameObject("newGuideCoverAll").transform;
		guide.newGuideCoverAll.parent = go.transform;
		guide.newGuideCoverAll.gameObject.SetActive(false);
		return guide;
	}

	// an inactive step (a sprite with its pulsing frame) and its framed parts
	static Transform Overlay(Transform parent, string name, params string[] parts)
	{
		// Every piece is a new GameObject with a UISprite and a component T. The whole step is
		// deactivated after its parts are attached.
		Transform step = Piece<NewPlayerGuideAnim>(parent, name);
		foreach (string part in parts) Piece<NewPlayerGuideAnim>(step, part);
		step.gameObject.SetActiveRecursively(false);
		return step;
	}

	static Transform Piece<T>(Transform parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.AddComponent<UISprite>();
		go.AddComponent<T>();
		return go.transform;
	}

	/// <summary>
	/// Sends only the press-down event; no release follows.
	/// </summary>
	static void Press(Transform t) { UIEventListener.Get(t.gameObject).onPress(t.gameObject, true); }

	[Fact]
	public void GuideStepsAdvanceAreSavedAndResumeFromTheSavedPoint()
	{
		NewPlayerGuide.isOnAssembleGuide = false;
		NewPlayerGuide.isPreStep11 = false;
		// Unlike Hub(), this build sets no guide point, so the guide opens on its own at step 2.
		UI_main ui = MainScene.Build();
		NewPlayerGuide guide = Guide();
		Host.Step();
		Assert.Equal(2, NewPlayerGuide.currentStep);
		Assert.True(guide.step2.gameObject.activeSelf);
		// Each step is saved to "currentStep" as it is shown or advanced.
		Assert.Equal(2, PlayerPrefs.GetInt("currentStep"));
		Click(guide.step2);
		Assert.Equal(3, PlayerPrefs.GetInt("currentStep"));
		Assert.False(guide.step2.gameObject.activeSelf);
		Click(guide.step3);
		Assert.Equal(4, NewPlayerGuide.currentStep);
		// Step 3 leads into the first battle by requesting the loading scene.
		Assert.Equal("scene_loading", Host.RequestedLevel);

		// the first quick win saved checkpoint 1 and shelved the guide's silver chest (JieSuan: key 3); leaving the game
		// saves the shelf: the next start resumes at step 7 (to the chest shelf)
		PlayerPrefs.SetInt("guidePoint", 1);
		// Chest key 3 is the chest the comment above ties to the guide.
		MyGameData.playerChests[0] = new Chest(3, 7200f, BoxState.locked);
		Restart();
		ui = ChestScene.Build();
		guide = Guide();
		Host.Step();
		Assert.Equal(7, NewPlayerGuide.currentStep);
		Assert.True(NewPlayerGuide.isOnGuide);
		Assert.True(guide.step7.gameObject.activeSelf);
		Click(guide.step7);
		Host.RunFor(1.2f);
		Assert.Equal(8, PlayerPrefs.GetInt("currentStep"));
		Assert.Equal(MyScreen.box, MyGameData.currentScreen);
		Back();
		// Back is refused while the guide holds the chest screen.
		Assert.Equal(MyScreen.box, MyGameData.currentScreen);

		// steps 9 and 10: the chest's dialog starts its unlocking, then it opens at once for the new player's own diamonds
		Chest chest = MyGameData.playerChests[0];
		Click(guide.step8);
		Click(guide.step9);
		Assert.Equal(BoxState.unlocking, chest.boxState);
		Click(guide.step10);
		Assert.Equal(BoxState.empty, chest.boxState);
		// Worked example: the player starts with 10 diamonds (as the hub test shows), spends 10 on
		// opening, and gains the chest's own diamonds.
		Assert.Equal(10 - 10 + chest.diamond, MyGameData.diamond);
		// The chest gives four items, and the first is added to the chassis list (kind 0).
		Assert.Equal(4, MyGameData.currentBoxItemList.Count);
		Assert.Contains(MyGameData.currentBoxItemList[0], MyGameData.playerItemManager.getDataListByType(0));
		Assert.Equal(11, NewPlayerGuide.currentStep);
		// Opening the chest advances the saved guide point from 1 to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("guidePoint"));
		Host.RunFor(0.5f);

		// steps 11 to 13 (11 as the hub shows it back from the shelf) lead to the first level; the last tap ends the guide
		// and leaves no step shown
		guide.showStep11(null);
		Assert.True(guide.step11.gameObject.activeSelf);
		Click(guide.step11);
		Click(guide.step12);
		Assert.True(guide.step13.gameObject.activeSelf);
		Click(guide.step13);
		Assert.Equal(14, NewPlayerGuide.currentStep);
		// Steps are looked up by name, so this check covers every one of steps 1 to 14.
		for (int i = 1; i <= 14; i++) Assert.False(guide.transform.Find("step" + i).gameObject.activeSelf);
		Assert.Equal("scene_loading", Host.RequestedLevel);
		NoScriptErrors();
	}

	[Fact]
	public void AssemblyGuideOffersTwoWeaponsAndItsHandDrivesTheDrag()
	{
		UI_main ui = Hub();
		NewPlayerGuide guide = Guide();
		// Assembly step 1 adds weapons with type ids 18 and 17 to the front of the list. It leaves
		// the car's attack unchanged because nothing is installed.
		NewPlayerGuide.currentAssembleStep = 1;     // as JieSuan leaves it after a lost battle
		float atk = AssembleCenter.currentCarAtk;
		Host.Step();
		PlayerItemManager items = MyGameData.playerItemManager;
		Assert.Equal(5, items.playerWeaponInfoList.Count);
		Assert.Equal(18, items.playerWeaponInfoList[0].typeId);
		Assert.Equal(17, items.playerWeaponInfoList[1].typeId);
		Assert.Equal(atk, AssembleCenter.currentCarAtk);
		Assert.True(NewPlayerGuide.isOnAssembleGuide);
		string blueprint = AssembleCenter.currentBluePrint.makeString();

		// The first step moves to the garage and preselects the first offered weapon. Back is
		// refused while this guide runs.
		Press(guide.ass_step1);
		Host.RunFor(1.2f);
		Assert.Equal(MyScreen.edit, MyGameData.currentScreen);
		Assert.Same(items.playerWeaponInfoList[0], ui.choosenItemData);
		Back();
		Assert.Equal(MyScreen.edit, MyGameData.currentScreen);

		// The hand animation drags the lifted item, so its position changes over 1.6 s with no
		// touch input.
		Press(guide.ass_step2);
		Assert.NotNull(AssembleCenter.movingItem);
		Vector3 start = AssembleCenter.movingItem.transform.position;
		Host.RunFor(1.6f);
		Assert.NotEqual(start, AssembleCenter.movingItem.transform.position);
		Press(guide.ass_step3);
		// Pressing step 3 moves straight to step 4.
		Assert.Equal(4, NewPlayerGuide.currentAssembleStep);
		Host.RunFor(1.6f);
		Press(guide.ass_step4);
		Host.Step();
		Assert.False(NewPlayerGuide.isOnAssembleGuide);
		// Finishing saves assembly step 5 and drops the moving item. The blueprint string is
		// unchanged, so the demonstration drag installed nothing.
		Assert.Equal(5, PlayerPrefs.GetInt("currentAssStep"));
		Assert.True(AssembleCenter.movingItem == null);
		Assert.Equal(blueprint, AssembleCenter.currentBluePrint.makeString());
		NoScriptErrors();
	}

	// The legacy kind tabs ui_1..ui_4 (UI_chooseItemtype) beside a plain sprite: waking keeps the chosen kind, a click moves it.
	[Fact]
	public void KindTabsWakeOnTheChosenKindAndAClickMovesIt()
	{
		// The value is set before the tabs wake, to check that waking keeps it.
		UI_data.chooseItemType = Values.ItemType.cheshen;   // ui_2
		GameObject bar = new GameObject("typeChoose");
		// The bar stays inactive until all four tabs and the plain sprite exist, so every tab
		// wakes together when it is activated.
		bar.SetActive(false);
		UISprite[] tabs = new UISprite[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject tab = new GameObject("ui_" + (i + 1));
			tab.transform.parent = bar.transform;
			tabs[i] = tab.AddComponent<UISprite>();
			tab.AddComponent<UI_chooseItemtype>();
		}
		new GameObject("bg").transform.parent = bar.transform;
		bar.SetActive(true);
		Assert.Equal(Values.ItemType.cheshen, UI_data.chooseItemType);
		// The chosen tab shows _1 and the others show _2.
		Assert.Equal("UI_zhuangBeiXuanZe_1", tabs[1].spriteName);
		Assert.Equal("UI_zhuangBeiXuanZe_2", tabs[3].spriteName);

		Click(tabs[2].transform);
		Assert.Equal(Values.ItemType.peijian, UI_data.chooseItemType);
		Assert.Equal("UI_zhuangBeiXuanZe_1", tabs[2].spriteName);
		Assert.Equal("UI_zhuangBeiXuanZe_2", tabs[1].spriteName);
		// The tab that lost the choice sits at y -48.
		Assert.Equal(-48f, tabs[1].transform.localPosition.y);
		NoScriptErrors();
	}
}
