/*
 * Checks the game's data side from a fresh start. It covers the loading screen's scene choice, the
 * new-player seed and its reload, and building the car from its blueprint. It also covers the
 * chassis hole tables, item stats and levelling, saved inventory, device quality grades, and
 * reading and writing data under a comma-decimal culture. Tests start the garage with StartGarage,
 * change static game data, save through MyPrefsControl, then call Restart and StartGarage again to
 * see what a new session reads back. Device facts come from environment variables that are cleared
 * again in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// Jobs 1, 2, 7, 8, 9, 10, 31: start, data bootstrap, car and stats, chassis holes, items, saves, device quality.
public class DataTests : GameTest
{
	[Fact]
	public void LoadingScreenFillsItsBarThenAsksForTheNextScene()
	{
		// Each next-scene value is paired with the scene name the loading screen must request.
		var scenes = new[] {
			(MyGameData.NextScene.main, "scene_main"), (MyGameData.NextScene.battle_1, "scene_leiTai"),
			(MyGameData.NextScene.battle_2, "scene_feiChuan"), (MyGameData.NextScene.battle_3, "scene_jingJiChang") };
		foreach (var (next, scene) in scenes)
		{
			MyGameData.nextScene = next;
			UI_Loading loading = Scenes.SceneLoading();
			// After 0.5 s nothing is requested yet but the bar has width; after 1.1 s in all the
			// paired scene is requested.
			Host.RunFor(0.5f);
			Assert.Null(Host.RequestedLevel);
			Assert.True(loading.jindutiao.width > 0);
			Host.RunFor(0.6f);
			Assert.Equal(scene, Host.RequestedLevel);
		}
		NoScriptErrors();
	}

	[Fact]
	public void NewPlayerIsSeededThenRestoredOnTheNextStart()
	{
		StartGarage();
		PlayerItemManager items = MyGameData.playerItemManager;
		// A new player gets 500 money, one body, weapons of types 22, 25 and 26, five chests and
		// music on.
		Assert.Equal(29, MyGameData.totalCompData.Length);
		Assert.Equal(500, MyGameData.money);
		Assert.Single(items.playerBodyInfoList);
		Assert.Equal(new[] { 22, 25, 26 }, items.playerWeaponInfoList.ConvertAll(w => w.typeId));
		Assert.Equal(5, MyGameData.playerChests.Length);
		Assert.True(MyGameData.MusicOn);
		string blueprint = AssembleCenter.currentBluePrint.makeString();
		float hp = AssembleCenter.currentCarHp;

		MyGameData.addMoney(120);
		MyGameData.addDiamond(5);
		MyGameData.addCup(300);
		MyPrefsControl.writePlayerInfo();
		// After +120 money, +5 diamonds, +300 cups and a save, a restart reads back 620, 15 and
		// 310, so the seed held 10 diamonds and 10 cups; the blueprint and car hp also come back
		// unchanged.
		Restart();
		StartGarage();
		Assert.Equal(620, MyGameData.money);
		Assert.Equal(15, MyGameData.diamond);
		Assert.Equal(310, MyGameData.cup);
		Assert.Equal(1, MyGameData.stage);
		Assert.Equal(blueprint, AssembleCenter.currentBluePrint.makeString());
		Assert.Equal(hp, AssembleCenter.currentCarHp);

		// the chest won at the top cup range climbs one stage a hundred cups from 900 on
		MyGameData.addCup(589);
		// 310 + 589 = 899 cups gives stage 11, then 999 gives 13 and 1099 gives 14.
		Assert.Equal(11, MyGameData.getBoxStageByCups());
		MyGameData.addCup(100);
		Assert.Equal(13, MyGameData.getBoxStageByCups());
		MyGameData.addCup(100);
		Assert.Equal(14, MyGameData.getBoxStageByCups());
		NoScriptErrors();
	}

	[Fact]
	public void SmallPhoneStartsMutedWithItsOwnFirstWeapon()
	{
		// Set before StartGarage and cleared in finally, so later tests start as a normal phone.
		Environment.SetEnvironmentVariable("PLATFORM_SMALL_PHONE", "1");
		try
		{
			StartGarage();
			Assert.True(MyGameData.isSmallPhone);
			Assert.False(MyGameData.MusicOn);
			// Here the first weapon is type 17, where a normal start gives 22.
			Assert.Equal(17, MyGameData.playerItemManager.playerWeaponInfoList[0].typeId);
		}
		finally { Environment.SetEnvironmentVariable("PLATFORM_SMALL_PHONE", null); }
	}

	[Fact]
	public void CarIsBuiltFromItsBlueprintWithMirroredWheelsAndSummedStats()
	{
		StartGarage();
		BluePrint plan = AssembleCenter.currentBluePrint;
		PlayerItemManager items = MyGameData.playerItemManager;
		Transform car = AssembleCenter.car.transform;
		// Expected stats are summed by hand: hp starts from the body item and adds each wheel's
		// hp, while attack adds each weapon's.
		float atk = 0, hp = items.playerBodyInfoList[plan.getBodyItemID()].itemHP;
		for (int i = 0; i < plan.getHoleNum(); i++)
		{
			int type = plan.getWeaponTypeID(i);
			// Slot types below 5 hold no item (item id -1) and add nothing.
			if (type < 5) { Assert.Equal(-1, plan.getItemID(i)); continue; }
			Transform part = car.Find(MyGameData.totalCompData[type][1]);
			Assert.NotNull(part);
			Assert.Equal(plan.getLocalPos(i), part.localPosition);
			// Types 5, 6 and 28 count as wheels. Child 2 sits at -2 × the mount's x, so with an
			// unrotated mount at x = 1.2 it lands at 1.2 - 2.4 = -1.2, the mirror side.
			if (type == 5 || type == 6 || type == 28)
			{
				hp += items.playerWheelInfoList[plan.getItemID(i)].itemHP;
				Assert.Equal(-2 * part.localPosition.x, part.Find("2").localPosition.x, 3);
			}
			else atk += items.playerWeaponInfoList[plan.getItemID(i)].attack;
		}
		Assert.Equal(atk, AssembleCenter.currentCarAtk, 3);
		Assert.Equal(hp, AssembleCenter.currentCarHp, 3);
		Assert.Null(GameObject.Find("carAudioController(Clone)"));   // one audio controller, the car's own

		// a short saw (type 15) takes its mount from the data of type 26 but is built and kept as type 15
		PlayerItemData saw = new PlayerItemData(items.playerWeaponInfoList.Count, 15, 0);
		// List.Add appends, so the saw's item_id, taken as the count before adding, is also its
		// index.
		items.playerWeaponInfoList.Add(saw);
		int last = plan.getHoleNum() - 1;
		plan.setItemID(last, saw.item_id);
		// The last hole gets the saw and the car is rebuilt; both the component and the hole info
		// must report type 15.
		AssembleCenter.createCarBySavedInfo(plan);
		Assert.Equal(15, AssembleCenter.CarComponents[last].getTypeID());
		Assert.Equal(15, AssembleCenter.holoInfo[last].getID());

		// a chassis part gets a plain component
		GameObject chassis = new GameObject("cheShen_tanKe_1");
		chassis.transform.parent = AssembleCenter.player.transform;
		// A part with a chassis name goes through the weapon factory and comes back bound to the
		// player car.
		CarComponent body = WeaponFactory.producePlayerWeapon(AssembleCenter.player, 0, 0, 0, chassis.name, ref chassis);
		Assert.Same(AssembleCenter.player, body.car);
		NoScriptErrors();
	}

	[Fact]
	public void EachChassisGetsOneWeaponHoleFromEachGroupAsItsDataNamesThem()
	{
		string[] bodies = { "tanKe", "xieZi", "chanChe", "feiJi", "taiTan" };
		for (int body = 0; body < 5; body++)
		{
			// The body's data text is split on carriage returns; hole rows start at row 3, with
			// fields separated by @.
			string[] rows = Resources.Load<TextAsset>("data/body/" + bodies[body]).text.Split('\r');
			// Three weapon holes are asked for; ids index the hole rows.
			int[] ids = BluePrintControl.setBodyHoleID(body, 3);
			CarBodyInfo info = BluePrintControl.createCarBodyInfo(0, body, 0, 6, 2, 1, 3, ids);
			for (int k = 0; k < 3; k++)
			{
				string[] hole = rows[3 + ids[k]].Trim().Split('@');
				// Weapon slots are 3, 4 and 5 of the body info, and slot 3 + k must hold group k,
				// matching the first field of its hole row.
				Assert.Equal(k, info.getHoloKey(3 + k));
				Assert.Equal(int.Parse(hole[0]), info.getHoloKey(3 + k));
				Assert.Equal(new Vector3(float.Parse(hole[1]), float.Parse(hole[2]), float.Parse(hole[3])), info.getLocalPos(3 + k));
				Assert.Equal(new Vector3(float.Parse(hole[4]), float.Parse(hole[5]), float.Parse(hole[6])), info.getLocalRotation(3 + k));
			}
			// Equal positions in two slots would mean one hole was picked twice.
			Assert.NotEqual(info.getLocalPos(3), info.getLocalPos(4));

			// two weapon holes come from two different groups; one may be any hole of the body
			int[] pair = BluePrintControl.setBodyHoleID(body, 2);
			CarBodyInfo two = BluePrintControl.createCarBodyInfo(0, body, 0, pair[0], pair[1]);
			Assert.NotEqual(two.getHoloKey(3), two.getHoloKey(4));
			// A single hole may come from any group, so only its range is checked.
			Assert.InRange(BluePrintControl.setBodyHoleID(body, 1)[0], 0, rows.Length - 5);
		}
	}

	[Fact]
	public void ItemsComeFromTheTablesAndGrowByEatingUpToTheLevelCap()
	{
		StartGarage();
		PlayerItemData gun = new PlayerItemData(7, 14, 0);
		// The test indexes the weapon table as (typeId − 12) × 15 + stage: type 14 at stage 0 is
		// row 30, and type 12 at stage 1 is row 1.
		string[] row = MyGameData.totalWeaponItemData[(14 - 12) * 15];
		Assert.Equal(3, gun.type);
		Assert.Equal(float.Parse(row[5]), gun.attack);
		// Attack is read from column 5, and power must fall between columns 3 and 4.
		Assert.InRange(gun.power, int.Parse(row[3]), int.Parse(row[4]));

		// enough exp for several levels at once: attack grows by the factor once per level gained
		PlayerItemData food = new PlayerItemData(8, 12, 0);
		// The food gives exactly the exp in upgrade row 2 column 3, which takes the gun from level
		// 0 to 3 with no exp left, multiplying attack by levelUp_atk once per level.
		food.affordExp = int.Parse(MyGameData.totalUpgradeData[2][3]);
		float attack = gun.attack;
		gun.eatFood(food);
		Assert.Equal(3, gun.level);
		Assert.Equal(0, gun.currentExp);
		Assert.Equal(attack * Mathf.Pow(gun.levelUp_atk, 3), gun.attack, 3);

		// A huge meal stops at level 9, and eating again at 9 changes nothing.
		food.affordExp = 1000000;
		gun.eatFood(food);
		Assert.Equal(9, gun.level);
		gun.eatFood(food);
		Assert.Equal(9, gun.level);
	}

	[Fact]
	public void SavedInventoryKeepsEatenItemsAndEmptyBlueprints()
	{
		StartGarage();
		PlayerItemManager items = MyGameData.playerItemManager;
		// One weapon is marked eaten and another locked before saving; after the restart both
		// flags are back, and the eaten one is still in the list of 3.
		items.playerWeaponInfoList[1].setEaten();
		items.playerWeaponInfoList[2].setLock(true);
		MyPrefsControl.writePlayerItemData();
		Assert.True(AssembleCenter.bluePrint[1].isEmpty);
		Restart();
		StartGarage();
		items = MyGameData.playerItemManager;
		Assert.True(items.playerWeaponInfoList[1].isEaten);
		Assert.True(items.playerWeaponInfoList[2].isLocked);
		Assert.Equal(3, items.playerWeaponInfoList.Count);
		Assert.True(AssembleCenter.bluePrint[1].isEmpty);
		// An empty blueprint is stored under its key as the string "empty".
		Assert.Equal("empty", PlayerPrefs.GetString("bluePrint_1"));
	}

	[Fact]
	public void DeviceQualityFollowsMemoryScreenAndModel()
	{
		try
		{
			Environment.SetEnvironmentVariable("UNITY_SYSTEMMEMORY", "1024");
			Environment.SetEnvironmentVariable("UNITY_GRAPHICSMEMORY", "200");
			// hasInit is cleared before each read and in finally, so each case and later tests
			// meet an uninitialised QualityManager.
			QualityManager.hasInit = false;
			Assert.Equal(Quality.Medium, QualityManager.CurrentQuality);   // graphics memory a tier lower
			Environment.SetEnvironmentVariable("PLATFORM_PHONE_MODEL", "XT910");
			QualityManager.hasInit = false;
			Assert.Equal(Quality.Worst, QualityManager.CurrentQuality);    // low-end model list

			// GlobalDefine.init(true) grades the XT910 model as grade three, and GT-P3110 with API
			// level 9 as grade one.
			GlobalDefine.init(true);
			Assert.Equal(GlobalDefine.QualityGrade_THREE, GlobalDefine.QualityGrade);
			Environment.SetEnvironmentVariable("PLATFORM_PHONE_MODEL", "GT-P3110");
			Environment.SetEnvironmentVariable("PLATFORM_API_LEVEL", "9");
			GlobalDefine.init(true);
			Assert.Equal(GlobalDefine.QualityGrade_ONE, GlobalDefine.QualityGrade);
		}
		finally
		{
			foreach (string v in new[] { "UNITY_SYSTEMMEMORY", "UNITY_GRAPHICSMEMORY", "PLATFORM_PHONE_MODEL", "PLATFORM_API_LEVEL" })
				Environment.SetEnvironmentVariable(v, null);
			QualityManager.hasInit = false;
		}
	}

	[Fact]
	public void CommaDecimalLocaleReadsTheDotTablesAndKeepsItsSavesAndTheOldOnes()
	{
		StartGarage();
		// The chest time has a fraction, so the check after two comma-culture starts shows the
		// decimal survived.
		MyGameData.playerChests[0].currentTime = 12.5f;
		MyPrefsControl.writePlayerItemData();
		MyPrefsControl.writePlayerChsets();
		Func<List<string>> saved = () =>
		{
			PlayerItemManager items = MyGameData.playerItemManager;
			// The snapshot gathers the body info strings, each item's save string, each chest's
			// string and each mount's child position.
			List<string> all = new List<string>(items.playerCarBodyInfoList[0].dataInString);
			foreach (List<PlayerItemData> list in new[] { items.playerBodyInfoList, items.playerWheelInfoList, items.playerWeaponInfoList })
				all.AddRange(list.ConvertAll(item => item.makeToString()));
			foreach (Chest chest in MyGameData.playerChests) all.Add(chest.makeString());
			foreach (Transform part in AssembleCenter.car.transform)   // mounts read from the body's data
				if (part.childCount > 0)
					all.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", part.GetChild(0).localPosition.x, part.GetChild(0).localPosition.y, part.GetChild(0).localPosition.z));
			return all;
		};
		List<string> before = saved();
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		// With "." as group separator, a dot-written value parsed in this culture does not throw
		// but becomes another number ("1.5" reads as 15), so a misread shows in the values.
		comma.NumberFormat.NumberGroupSeparator = ".";
		try
		{
			CultureInfo.CurrentCulture = comma;
			for (int start = 0; start < 2; start++)   // saves from before, then its own saves
			{
				Restart();
				StartGarage();
				// Each start must rebuild the exact snapshot: the first reads saves written under
				// the old culture, the second those just written under the comma one.
				Assert.Equal(before, saved());
				MyPrefsControl.writePlayerItemData();
				MyPrefsControl.writePlayerChsets();
			}
			Assert.Equal(12.5f, MyGameData.playerChests[0].currentTime);
			string[] hole = Resources.Load<TextAsset>("data/body/tanKe").text.Split('\r')[3].Trim().Split('@');
			Vector3 pos, angles;
			int group;
			// Body 0, hole 0 is row 3 of the tanKe text, and its y must equal the invariant parse
			// of field 2.
			BluePrintControl.createHole(0, out pos, out angles, out group, 0);
			Assert.Equal(float.Parse(hole[2], CultureInfo.InvariantCulture), pos.y);
			string[] row = MyGameData.totalWeaponItemData[1];
			// Type 12 at stage 1 uses table row 1; attack and levelUp_atk must match the invariant
			// parse of columns 5 and 8.
			PlayerItemData spear = new PlayerItemData(7, 12, 1);
			Assert.Equal(float.Parse(row[5], CultureInfo.InvariantCulture), spear.attack);
			Assert.Equal(float.Parse(row[8], CultureInfo.InvariantCulture), spear.levelUp_atk);
		}
		finally { CultureInfo.CurrentCulture = culture; }
		NoScriptErrors();
	}
}
