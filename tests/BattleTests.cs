/*
 * Drives whole battles through the game's own code and checks what the player would see: setup
 * from the level files, countdown and wave flow, damage and HP bars, and the settlement panel.
 * Each test starts from the garage through Battle or StartGarage, then builds the battle scene
 * with BattleScene and advances time with Host.Step or Host.RunFor. Tests add only the UI pieces
 * they read, such as the clock, HUD bar or result panel, under BattleScene.UIRoot. Physics
 * contacts are fed in by hand through Host.Trigger or the reflective Collide helper. Static game
 * state, such as BattleControlCenter's lists and MyGameData, carries between calls, so each test
 * sets the flags it depends on before entering.
 */
using UnityEngine;
using Xunit;

// Jobs 16, 17, 21, 24: battle setup, battle state and result, damage and HP bars, settlement.
public class BattleTests : GameTest
{
	// A player past the tutorial (a new player is on it) starts a battle from the garage.
	static BattleControlCenter Battle(MyScreen screen, int level)
	{
		// The garage must exist first because LeaveGarage keeps AssembleCenter.player alive into
		// the battle.
		StartGarage();
		// The tutorial changes what a battle spawns (see the quick battle test), so ordinary
		// battles turn it off.
		NewPlayerGuide.isOnGuide = false;
		BattleControlCenter.wudiMethod = false;
		return BattleScene.Enter(screen, level);
	}

	static CarFightData Fight(object car) { return ((GameObject)car).GetComponent<CarFightData>(); }

	static void KillEnemies()
	{
		// Sets every current enemy's hp to zero, then steps two frames so the game's updates can
		// act on the deaths.
		foreach (object car in BattleControlCenter.ai_gameObjects.ToArray()) Fight(car).hp = 0f;
		Host.Step(2);
	}

	// ---------- 16 Battle setup ----------

	[Fact]
	public void ChallengeLevelPlacesThePlayerAndTheFirstWaveFromItsLevelFile()
	{
		// Level indexes are zero-based: 4 is leitai level_5, 19 is level_20.
		BattleControlCenter battle = Battle(MyScreen.challenge, 4);   // leitai level_5: 2 waves (1 car, then 2)
		Host.Step(10);

		GameObject player = AssembleCenter.player;
		CarFightData playerFight = player.GetComponent<CarFightData>();
		// Ten frames are enough for the player to be placed at the level's start point.
		Assert.Equal(new Vector3(0f, 1f, -22f), player.transform.position);
		Assert.NotNull(player.GetComponent<MyCarControler>());
		Assert.Equal(AssembleCenter.currentCarHp, playerFight.totalHp);
		Assert.Equal(AssembleCenter.currentCarHp, BattleControlCenter.playerHp);
		Assert.Equal(2, battle.totalWave);

		GameObject enemy = (GameObject)Assert.Single(BattleControlCenter.ai_gameObjects);
		Assert.True(enemy.activeSelf);
		Assert.Equal(new Vector3(-1.59f, 1f, 20f), enemy.transform.position);
		Assert.Equal(LayerMask.NameToLayer("enemy"), enemy.layer);
		Assert.NotNull(enemy.GetComponent<AIControler>());
		// Each wheel must carry exactly one WheelControler; a second one would also pass a NotNull
		// check, which is why Single is used.
		foreach (GameObject wheel in AssembleCenter.wheelsSelf) Assert.Single(wheel.GetComponents<WheelControler>());
		Assert.Equal(410f, Fight(enemy).totalHp);   // level table [2]
		// a floating HP bar for the enemy (the player's own is the HUD's)
		GameObject bar = null;
		// Only direct, active children of UIRoot named car_hp_ui_ count; Assert.Null inside the
		// loop fails if a second such bar shows.
		foreach (Transform t in BattleScene.UIRoot.GetComponentsInChildren<Transform>())
			if (t.parent == BattleScene.UIRoot.transform && t.name.StartsWith("car_hp_ui_") && t.gameObject.activeSelf) { Assert.Null(bar); bar = t.gameObject; }
		Assert.Equal("car_hp_ui_1", bar.name);
		// A fill of 1 means the new enemy's bar starts full.
		Assert.Equal(1f, bar.GetComponentInChildren<UISprite>().fillAmount);
		NoScriptErrors();
	}

	[Fact]
	public void QuickBattleFacesOneBossOfTheCupStageAndAWeakPhoneOneChallengeWave()
	{
		// StartGarage is called directly instead of Battle, because Battle would switch the
		// tutorial flag back off.
		StartGarage();
		NewPlayerGuide.isOnGuide = true;   // the tutorial's quick battle: boss 11 (a spear)
		BattleControlCenter battle = BattleScene.Enter(MyScreen.quick, 0);
		Host.Step(5);
		AiCar boss = (AiCar)Assert.Single(BattleControlCenter.ai_cars);
		Assert.Equal(1, battle.totalWave);
		Assert.NotNull(boss.car.transform.Find("wuQi_changMao_1"));
		Assert.Equal(300f, Fight(boss.car).totalHp);   // 10 cups: stage 0, chassis table [7]
		NoScriptErrors();

		// With a weak phone, a three-wave level of three cars is cut to one wave of one car.
		MyGameData.isGoodPhone = false;
		battle = Battle(MyScreen.challenge, 19);   // leitai level_20: 3 waves of 3
		Host.Step(5);
		Assert.Equal(1, battle.totalWave);
		Assert.Single(BattleControlCenter.ai_gameObjects);
		NoScriptErrors();
	}

	[Fact]
	public void BattleSceneWithoutTheGaragesCarGoesBackToTheGarage()
	{
		// LeaveGarage and Build are called separately so the player's car can be destroyed in
		// between; BattleControlCenter wakes inside Build, finds no car and requests scene_main.
		StartGarage();
		BattleScene.LeaveGarage(MyScreen.challenge, 0);
		Object.Destroy(AssembleCenter.player);
		AssembleCenter.player = null;
		BattleScene.Build();
		Assert.Equal("scene_main", Host.RequestedLevel);
		NoScriptErrors();
	}

	// ---------- 17 Battle state, countdown, result ----------

	static UI_gameTime AddClock()
	{
		// The clock's label and sprite fields are assigned after AddComponent, on child objects
		// the test reads back later.
		GameObject go = BattleScene.Child(BattleScene.UIRoot, "UI_gameTime");
		UI_gameTime clock = go.AddComponent<UI_gameTime>();
		clock.timeLabel = BattleScene.Child(go, "time").AddComponent<UILabel>();
		clock.daojishi = BattleScene.Child(go, "daojishi").AddComponent<UISprite>();
		return clock;
	}

	[Fact]
	public void CountdownStartsTheFightAndKillingTheLastEnemyWins()
	{
		Battle(MyScreen.challenge, 0);
		UI_gameTime clock = AddClock();
		// At 1.5 s the fight has not started: the clock shows the full two minutes and the
		// countdown sprite is still up.
		Host.RunFor(1.5f);
		Assert.Equal(BattleControlCenter.GameState.preStart, BattleControlCenter.myGameState);
		Assert.Equal("02:00", clock.timeLabel.text);
		Assert.Equal("UI_GO_2", clock.daojishi.spriteName);

		Host.RunFor(3f);   // the fight from 4 s, half a second of it gone
		Assert.Equal(BattleControlCenter.GameState.onGame, BattleControlCenter.myGameState);
		// The fight starts at 4 s, so after 4.5 s there are 119.5 s left, shown as 01:59.
		Assert.Equal("01:59", clock.timeLabel.text);
		Assert.False(clock.daojishi.enabled);

		KillEnemies();
		Assert.Equal(BattleControlCenter.GameState.win, BattleControlCenter.myGameState);
		// The last argument is a decimal precision, so the two times need to agree only to one
		// decimal place.
		Assert.Equal(BattleControlCenter.totalTime, BattleControlCenter.gameEndTime, 1);
		NoScriptErrors();
	}

	[Fact]
	public void NextWaveComesAfterTheFirstAndTheTimeRunningOutLoses()
	{
		BattleControlCenter battle = Battle(MyScreen.challenge, 4);   // 2 waves: 1 car, then 2
		// 4.1 s is just past the countdown, so the first wave is already fighting.
		Host.RunFor(4.1f);
		KillEnemies();
		Host.RunFor(0.5f);
		Assert.Equal(BattleControlCenter.GameState.onGame, BattleControlCenter.myGameState);
		// currentWave is zero-based, so 1 is the second wave; its cars come 0.5 s after the first
		// wave dies.
		Assert.Equal(1, battle.currentWave);
		Assert.Equal(2, BattleControlCenter.ai_gameObjects.Count);
		Assert.True(((GameObject)BattleControlCenter.ai_gameObjects[1]).activeSelf);

		BattleControlCenter.gameDaoJiShiTime = 0.5f;   // near the end of the 2 minutes
		Host.RunFor(0.6f);
		Assert.Equal(BattleControlCenter.GameState.lose, BattleControlCenter.myGameState);
		// Once the state is lose, a later wipe of the enemies does not turn it into a win.
		KillEnemies();   // too late: the battle stays lost
		Assert.Equal(BattleControlCenter.GameState.lose, BattleControlCenter.myGameState);
		NoScriptErrors();
	}

	// ---------- 21 Damage, buffs, death, HP bars ----------

	// feichuan level_11 (challenge 30, atk 40): its first wave's boss_20 cars carry a flamethrower.
	static Collider Flame()
	{
		// The flame is taken to be the first CapsuleCollider under the first enemy car.
		return ((GameObject)BattleControlCenter.ai_gameObjects[0]).GetComponentInChildren<CapsuleCollider>();
	}

	static UISprite BuffIcon(string sprite)
	{
		// The path is the chain BattleScene.Build creates under UIRoot; only enabled sprites with
		// the exact sprite name count, and null means no such icon shows.
		Transform bar = BattleScene.UIRoot.transform.Find("Container/UI_zhanDou/UI_zhanDou_xueTiao/UI_zhanDou_xueTiao_di");
		foreach (UISprite s in bar.GetComponentsInChildren<UISprite>())
			if (s.enabled && s.spriteName == sprite) return s;
		return null;
	}

	[Fact]
	public void FlameBurnsThePlayerWhileInItAndAfterAndTheBarsFollow()
	{
		Battle(MyScreen.challenge, 30);
		// The HUD bar is added only here, so this is the one test that checks the bar follows
		// playerHp.
		player_hpUI hud = BattleScene.Child(BattleScene.UIRoot, "player_hp").AddComponent<player_hpUI>();
		hud.blood_red = BattleScene.Child(hud.gameObject, "red").AddComponent<UISprite>();
		Host.RunFor(1f);
		GameObject player = AssembleCenter.player;
		CarFightData fight = player.GetComponent<CarFightData>();
		float hp = fight.hp;

		Host.Trigger(player, Flame().gameObject);
		Host.Step(10);   // contact 40/50 and burn 4/50 each physics step
		// Worked: 40/50 + 4/50 = 0.88 hp per physics step, so 10 steps take 8.8.
		Assert.Equal(hp - 10 * 0.88f, fight.hp, 0.01);
		Assert.True(BattleControlCenter.playerHp < hp);
		// The red bar's fill is playerHp over totalHp, compared to three decimals.
		Assert.Equal(BattleControlCenter.playerHp / fight.totalHp, hud.blood_red.fillAmount, 3);
		Assert.NotNull(BuffIcon("UI_zhanDou_zhuangTai_ranShao"));

		// an enemy's grab claw holds the burning player: both icons show
		GameObject claw = new GameObject("claw");
		claw.tag = "peiJian_jiXieZhua_1";
		claw.layer = LayerMask.NameToLayer("enemy");
		claw.AddComponent<BoxCollider>().isTrigger = true;
		Host.Trigger(player, claw);
		Host.Step();
		Assert.NotNull(BuffIcon("UI_zhanDou_zhuangTai_jinGu"));
		Assert.NotNull(BuffIcon("UI_zhanDou_zhuangTai_ranShao"));

		Host.Trigger(player, Flame().gameObject, "Exit");
		hp = fight.hp;
		Host.Step(10);   // out of the flame: the burn goes on
		// Outside the flame only the burn remains: 4/50 = 0.08 per step.
		Assert.Equal(hp - 10 * 0.08f, fight.hp, 0.01);
		Host.RunFor(3f);
		hp = fight.hp;
		Host.Step(10);
		// After 3 more seconds the burn has ended, so HP no longer drops and the burn icon is
		// gone.
		Assert.Equal(hp, fight.hp);
		Assert.Null(BuffIcon("UI_zhanDou_zhuangTai_ranShao"));
		NoScriptErrors();
	}

	[Fact]
	public void ShieldBlocksAndAWeaponCountsOnceInHalfASecond()
	{
		Battle(MyScreen.challenge, 30);
		Host.RunFor(1f);
		GameObject player = AssembleCenter.player;
		CarFightData fight = player.GetComponent<CarFightData>();
		float hp = fight.hp;

		// The flag and the buff entry are both set, and later both cleared, to match the shield's
		// state.
		fight.isOnHuDun = true;   // the shield fitting's buff, as QiZhongQi gives it
		fight.buffs.Add(CarFightData.buff.onHuDun);
		Host.Trigger(player, Flame().gameObject);
		Host.Step(10);
		Assert.Equal(hp, fight.hp);

		fight.isOnHuDun = false;
		fight.buffs.Remove(CarFightData.buff.onHuDun);
		Host.Trigger(player, Flame().gameObject, "Exit");
		// Leaving and re-entering at once is within the half second, so only the ongoing 0.08 burn
		// is taken.
		Host.Trigger(player, Flame().gameObject);   // the same flame again within 0.5 s: not counted
		hp = fight.hp;
		Host.Step(10);
		Assert.Equal(hp - 10 * 0.08f, fight.hp, 0.01);

		Host.RunFor(0.4f);
		Host.Trigger(player, Flame().gameObject, "Exit");
		Host.Trigger(player, Flame().gameObject);   // later: counted
		hp = fight.hp;
		Host.Step(10);
		// After a further 0.4 s the same flame counts again, giving the full 0.88 per step.
		Assert.Equal(hp - 10 * 0.88f, fight.hp, 0.01);
		NoScriptErrors();
	}

	[Fact]
	public void PlayerDeathLosesTheBattleAndScattersTheCar()
	{
		Battle(MyScreen.challenge, 30);
		// 4.5 s puts the battle past the countdown; 0.5 hp is less than one step's 0.88, so a
		// single flame step kills.
		Host.RunFor(4.5f);
		GameObject player = AssembleCenter.player;
		player.GetComponent<CarFightData>().hp = 0.5f;
		Host.Trigger(player, Flame().gameObject);
		Host.Step(2);
		Assert.Equal(BattleControlCenter.GameState.lose, BattleControlCenter.myGameState);
		// On death the car's body is reparented under the battle pool and the camera is detached
		// from the car.
		Assert.Equal(BattleControlCenter.pool, AssembleCenter.body.transform.parent);
		Assert.Null(Camera.main.transform.parent);
		NoScriptErrors();
	}

	// What the physics engine sends: OnCollision{phase} to a's scripts, b's collider touching a at b's position.
	static void Collide(GameObject a, GameObject b, string phase)
	{
		// Non-public instance members are included because the engine's Collision and ContactPoint
		// constructors and the scripts' OnCollision handlers need not be public.
		const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
		Collider ca = a.GetComponentInChildren<Collider>(), cb = b.GetComponent<Collider>();
		// The contact sits at b's position with an upward normal; a's collider is searched in its
		// children, b's only on b itself.
		object contact = System.Activator.CreateInstance(typeof(ContactPoint), any, null, new object[] { b.transform.position, Vector3.up, ca, cb }, null);
		ContactPoint[] contacts = { (ContactPoint)contact };
		object collision = System.Activator.CreateInstance(typeof(Collision), any, null, new object[] { b, cb, contacts, Vector3.zero }, null);
		// Every MonoBehaviour on a that has a matching handler gets the same Collision object, as
		// many scripts as the engine would call.
		foreach (MonoBehaviour mb in a.GetComponents<MonoBehaviour>())
		{
			System.Reflection.MethodInfo m = mb.GetType().GetMethod("OnCollision" + phase, any);
			if (m != null) m.Invoke(mb, new[] { collision });
		}
	}

	/// <summary>
	/// Reads a private instance field and, when value is not null, writes it first; passing null
	/// only reads.
	/// </summary>
	static object Field(object o, string name, object value = null)
	{
		System.Reflection.FieldInfo f = o.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		if (value != null) f.SetValue(o, value);
		return f.GetValue(o);
	}

	static GameObject Solid(string name, GameObject parent = null)
	{
		GameObject go = parent == null ? new GameObject(name) : BattleScene.Child(parent, name);
		go.AddComponent<BoxCollider>();
		return go;
	}

	[Fact]
	public void SawCutsUntilItsOwnContactEnds()
	{
		Battle(MyScreen.challenge, 30);
		Host.RunFor(1f);
		GameObject player = AssembleCenter.player;
		CarFightData fight = player.GetComponent<CarFightData>();
		GameObject saw = Solid("saw");
		saw.tag = "wuQi_changJu_1";
		saw.layer = LayerMask.NameToLayer("enemy");
		saw.AddComponent<weaponControl>().setDamage(50f);

		Collide(player, saw, "Enter");
		// Leaving the ground is a different contact: the saw's own contact keeps cutting.
		Collide(player, Solid("ground"), "Exit");   // the car hops: the saw still cuts
		float hp = fight.hp;
		Host.Step(10);
		// The test expects 1 hp per step from a saw whose damage is set to 50.
		Assert.Equal(hp - 10 * 1f, fight.hp, 0.01);

		Collide(player, saw, "Exit");
		hp = fight.hp;
		Host.Step(10);
		Assert.Equal(hp, fight.hp);
		NoScriptErrors();
	}

	[Fact]
	public void EnemyTurningCleverHeadsNearThePlayerAndItsMissileHasOneDriver()
	{
		Battle(MyScreen.challenge, 30);
		Host.RunFor(1f);
		// A boss_24 car placed 25 units ahead and turned to face the player; it is built straight
		// from its blueprint, outside the level's waves.
		AiCar car = new AiCar(new AiBluePrint(0, 100f, 100f, "data/boss/boss_24"), new Vector3(0, 1, 25), new Vector3(0, 180, 0), "AI_CARS_9", false);
		Host.Step(2);   // its launcher fires at once
		GameObject missile = GameObject.Find("missile");
		Assert.NotNull(missile);
		// Exactly one bulletControl on the missile, so it is moved by one script only.
		Assert.Single(missile.GetComponents<bulletControl>());

		AIControler ai = car.car.GetComponent<AIControler>();
		Field(ai, "aiMethod", AIControler.AiMethod.normal);
		// aiMethod, aiTotalTime and cleverDir are private; they are set so the next aiCarMove must
		// pick a new method from a fresh random draw.
		Field(ai, "aiTotalTime", 100f);   // its normal spell is over
		Field(ai, "cleverDir", Vector2.zero);
		int seed = 0;
		// Finds the first seed whose first Random.Range(0, 10) is 9; since that search uses up the
		// draw, the seed is set again so aiCarMove's own draw gets the 9.
		do Random.seed = ++seed; while (Random.Range(0, 10) != 9);
		Random.seed = seed;   // the next pick is clever
		// onFloor is set so aiCarMove runs its ground steering.
		ai.onFloor = true;
		ai.aiCarMove();
		Assert.Equal(AIControler.AiMethod.clever, Field(ai, "aiMethod"));
		// The allowed turn is 45 times Time.fixedDeltaTime, plus 0.001 for float error.
		Assert.True(Mathf.Abs(ai.rigidbody.angularVelocity.y) <= 45 * Time.fixedDeltaTime + 0.001f, "turns " + ai.rigidbody.angularVelocity.y);   // at most 45 degrees off the player
		NoScriptErrors();
	}

	[Fact]
	public void SmallPhoneShieldEffectShowsOnlyWhileTheShieldIsOn()
	{
		Battle(MyScreen.challenge, 30);
		Host.RunFor(1f);
		MyGameData.isSmallPhone = true;
		GameObject player = AssembleCenter.player;
		// The shield fitting is placed at player/car/hole so QiZhongQi finds it the way it would
		// on a built car.
		GameObject fitting = BattleScene.Child(BattleScene.Child(BattleScene.Child(player, "car"), "hole"), "peiJian_qiZhongQi_1");
		QiZhongQi shield = new QiZhongQi(ref fitting);
		shield.setCarGameObject(player);
		GameObject effect = (GameObject)Field(shield, "teXiao");
		// Two uses in a row check that the effect turns off after each use and turns on again for
		// the next.
		for (int use = 0; use < 2; use++)
		{
			Assert.False(effect.activeSelf);
			// The button flag is set before each use because the shield reads it in control().
			UI_battleButton.buttonIsPressed = true;
			shield.control();
			Assert.True(effect.activeSelf);
			Assert.True(player.GetComponent<CarFightData>().isOnHuDun);
			// 151 calls cover the 3 s of shielding, which ends isOnHuDun.
			for (int i = 0; i < 151; i++) shield.control();   // 3 s
			Assert.False(player.GetComponent<CarFightData>().isOnHuDun);
		}
		Assert.False(effect.activeSelf);
		NoScriptErrors();
	}

	// The first arena's code (MyGlobal with an object named "enemy"): weapons touching the enemy, the player's loss.
	[Fact]
	public void OldArenaEnemyLosesHpOncePerContactSecondAndAPlayerLossIsNoWin()
	{
		// MyGlobal's fields are static, so finally restores them even when an assertion fails,
		// keeping other tests unaffected.
		try
		{
			MyGlobal.enemy_hp = 100; MyGlobal.player_hp = 100; MyGlobal.isWin = false; MyGlobal.isLost = false;
			GameObject enemy = new GameObject("enemy");
			GameObject body = Solid("body", enemy);
			new GameObject("global").AddComponent<MyGlobal>();
			GameObject saw = Solid("saw");
			saw.AddComponent<weaponControl>().setDamage(10f);
			// One frame lets the new MyGlobal start before any contact arrives.
			Host.Step();
			// Ten Stay contacts in a row, mixed with ground contacts, take only one hit of 10.
			for (int i = 0; i < 10; i++) { Collide(saw, body, "Stay"); Collide(saw, Solid("ground"), "Stay"); Host.Step(); }
			Assert.Equal(90f, MyGlobal.enemy_hp);
			Host.RunFor(1f);
			// After a second has passed, the next contact hits again: 90 to 80.
			Collide(saw, body, "Stay");
			Assert.Equal(80f, MyGlobal.enemy_hp);

			MyGlobal.player_hp = 0;
			// A player HP of zero marks the loss without a win and leaves the enemy's HP alone.
			Host.Step(3);
			Assert.False(MyGlobal.isWin);
			Assert.True(MyGlobal.isLost);
			Assert.Equal(80f, MyGlobal.enemy_hp);
			NoScriptErrors();
		}
		finally
		{
			MyGlobal.enemy_hp = 100; MyGlobal.player_hp = 100; MyGlobal.isWin = false; MyGlobal.isLost = false;
		}
	}

	// ---------- 24 Settlement ----------

	// The battle UI's result panel (JieSuan under "UI Root"): reward slots 1 gold, 2 diamonds/chest, 3 cups/chest.
	static JieSuan AddSettlement()
	{
		GameObject go = BattleScene.Child(BattleScene.UIRoot, "UI_zhanDou_jieShu");
		GameObject numbers = BattleScene.Child(go, "UI_zhanDou_jieShuHouTanChu");
		// Slots 1 to 3 each get a sprite and a Label child, matching the gold, diamond/chest and
		// cup/chest slots.
		for (int i = 1; i <= 3; i++)
		{
			GameObject slot = BattleScene.Child(numbers, i.ToString());
			slot.AddComponent<UISprite>();
			BattleScene.Child(slot, "Label").AddComponent<UILabel>();
		}
		JieSuan result = go.AddComponent<JieSuan>();
		result.shuzhiDialog = numbers.transform;
		result.winDialog = BattleScene.Child(go, "win").transform;
		result.loseDialog = BattleScene.Child(go, "lose").transform;
		result.jieSuanCollider = BattleScene.Child(go, "collider").transform;
		result.pause = BattleScene.Child(BattleScene.UIRoot, "pause").transform;
		result.uiFight = BattleScene.UIRoot.transform.Find("Container/UI_zhanDou");
		// The panel parts start hidden so the tests can see which one the result turns on.
		foreach (Transform t in new[] { numbers.transform, result.winDialog, result.loseDialog, result.jieSuanCollider })
			t.gameObject.SetActive(false);
		return result;
	}

	static void Tap(JieSuan result)
	{
		// Sends a press straight to the panel's tap collider, as NGUI would, then one frame lets
		// the result act on it.
		UIEventListener.Get(result.jieSuanCollider.gameObject).onPress(result.jieSuanCollider.gameObject, true);
		Host.Step();
	}

	[Fact]
	public void FirstChallengeWinPaysUnlocksSavesAndGoesBackToTheMap()
	{
		// Level 0's table is the source of the first-win numbers checked below.
		Battle(MyScreen.challenge, 0);   // level table: first win 100 gold, 2 diamonds, chest 1
		JieSuan result = AddSettlement();
		int money = MyGameData.money, diamonds = MyGameData.diamond;
		// 4.5 s is past the countdown, so the wipe ends the fight as a win.
		Host.RunFor(4.5f);
		KillEnemies();

		Assert.True(result.winDialog.gameObject.activeSelf);
		Assert.Equal("100", result.goldNum.text);
		Assert.Equal(money + 100, MyGameData.money);
		Assert.Equal(diamonds + 2, MyGameData.diamond);
		// The money is saved to PlayerPrefs at once, as well as added in memory.
		Assert.Equal(money + 100, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlockLevel_0"));
		Assert.Equal(1, PlayerPrefs.GetInt("level_win_times_0"));
		Assert.True(MyGameData.isNewBoxReaward);
		Assert.Equal(1, MyGameData.newChest.key);

		// 2.1 s is past the panel's 2 s wait, so the tap leaves for the challenge map through the
		// loading scene.
		Host.RunFor(2.1f);
		Tap(result);
		Assert.Equal("scene_loading", Host.RequestedLevel);
		Assert.Equal(MyScreen.challengeChoose, MyGameData.currentScreen);
		Assert.Equal(MyGameData.NextScene.main, MyGameData.nextScene);
		NoScriptErrors();
	}

	[Fact]
	public void RepeatWinPaysLessAndATapBeforeTwoSecondsStays()
	{
		Battle(MyScreen.challenge, 0);
		AddSettlement();
		Host.RunFor(4.5f);
		KillEnemies();
		// Restart keeps the saved first win, so the second battle of level 0 is a repeat win.
		Restart();

		Battle(MyScreen.challenge, 0);
		JieSuan result = AddSettlement();
		int money = MyGameData.money, diamonds = MyGameData.diamond;
		Host.RunFor(4.5f);
		KillEnemies();
		Assert.Equal(money + 30, MyGameData.money);   // repeat gold [9], nothing else
		Assert.Equal(diamonds, MyGameData.diamond);
		// A repeat win does not unlock further: the level stays at 1, while the win count goes to
		// 2.
		Assert.Equal(1, MyGameData.unlockLevel[0]);
		Assert.Equal(2, PlayerPrefs.GetInt("level_win_times_0"));

		Host.RunFor(1.6f);   // the panel answers taps after 1.5 s, leaves 2 s after the end
		// 1.6 s is after taps are taken but before the panel leaves, so the count of level loads
		// must not change.
		int loads = Host.LoadCount;
		Tap(result);
		Assert.Equal(loads, Host.LoadCount);
		NoScriptErrors();
	}

	[Fact]
	public void LostBattlesPayTheGoldShownAndQuickLossCupsStopAtZero()
	{
		Battle(MyScreen.challenge, 0);
		JieSuan result = AddSettlement();
		int money = MyGameData.money;
		Host.RunFor(4.1f);
		// Zeroing the countdown right after the fight starts runs the clock out, which loses the
		// battle.
		BattleControlCenter.gameDaoJiShiTime = 0f;
		Host.RunFor(0.1f);
		Assert.True(result.loseDialog.gameObject.activeSelf);
		// A loss still pays the gold the panel shows, without unlocking the level.
		Assert.Equal("30", result.goldNum.text);
		Assert.Equal(money + 30, MyGameData.money);
		Assert.Equal(0, PlayerPrefs.GetInt("unlockLevel_0"));

		Battle(MyScreen.quick, 0);   // 10 cups, a loss takes 15 to 20
		result = AddSettlement();
		money = MyGameData.money;
		Host.RunFor(4.1f);
		BattleControlCenter.gameDaoJiShiTime = 0f;
		Host.RunFor(0.1f);
		// Worked: 10 cups minus 15 to 20 would go negative, so cups stop at 0, in memory and
		// saved.
		Assert.Equal(0, MyGameData.cup);
		Assert.Equal(0, PlayerPrefs.GetInt("cup"));
		Assert.Equal(money + 20, PlayerPrefs.GetInt("money"));
		NoScriptErrors();
	}
}
