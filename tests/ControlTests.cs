/*
 * Drives the battle and garage control scripts from outside, one frame at a time. Each test builds
 * the scene objects those scripts expect with the builders at the end of the class. It then fires
 * NGUI listener delegates or calls move steps directly, advances the game with Host.Step or
 * Host.RunFor, and checks positions, velocities, states and flags. Much of that state is static
 * (car state, pause flag, camera mode, button press), so BattleStarted puts it back before a
 * battle test. By default PlayerInBattle chains the garage start, that reset and the player's
 * placement.
 */
using UnityEngine;
using Xunit;

// Jobs 18, 19, 20, 22, 23: player driving, AI driving, weapons and the fitting button, battle camera, pause menu; and the garage camera drag.
// No physics runs here: the ground the cars' raycasts would find is given by setting onFloor before calling
// the controllers' own move step (what FixedUpdate does after checkFloor).
public class ControlTests : GameTest
{
	// ---------- job 18: player driving ----------

	[Fact]
	public void JoystickDrivesAndTurnsThePlayerCar()
	{
		// The car stands facing north, so driving straight ahead shows up as positive velocity.z
		// in the checks below.
		MyCarControler car = PlayerInBattle();
		// The joystick is built before the Step, so its script starts on that frame with its
		// fields already wired.
		Joystick stick = BuildJoystick();
		Host.Step();
		GameLogicControl input = GameLogicControl.getInstance();
		Rigidbody body = AssembleCenter.player.rigidbody;

		Touch(stick, new Vector2(50, 5000), true);   // stick pushed up: straight ahead
		Assert.True(input.isJoyStickPressed);
		// A push far past the rim still gives an end of length about 1, almost all of it in y.
		Assert.True(input.joystickend.y > 0.99f);
		Assert.True(Joystick.joystickAxis.y > 0.1f && Mathf.Abs(Joystick.joystickAxis.x) < 0.01f, "axis " + Joystick.joystickAxis);
		Drive(car, input);
		Assert.Equal(MyCarControler.CarState.accelerate, MyCarControler.carState);
		// The car must move along its own heading with almost no turn: angular y stays under 0.1.
		Assert.True(body.velocity.z > 0.3f);
		Assert.True(Mathf.Abs(body.angularVelocity.y) < 0.1f);

		Touch(stick, new Vector2(5000, 50), true);   // stick pushed right: the car turns right
		Drive(car, input);
		// Positive angular velocity about y is clockwise seen from above, which in Unity's
		// left-handed axes is a right turn.
		Assert.True(body.angularVelocity.y > 3f);

		Touch(stick, Vector2.zero, false);           // stick let go: the car brakes to a stop
		Assert.False(input.isJoyStickPressed);
		Assert.Equal(Vector2.zero, input.joystickend);
		// Ten move steps run with the stick released; the car must end in the stop state with
		// velocity.z exactly 0, not merely small.
		for (int i = 0; i < 10; i++) Drive(car, input);
		Assert.Equal(MyCarControler.CarState.stop, MyCarControler.carState);
		Assert.Equal(0f, body.velocity.z);
		NoScriptErrors();
	}

	[Fact]
	public void NewJoystickGrowsSmoothlyToItsRim()
	{
		// The area stays inactive while the component is added and wired, because Unity holds back
		// Awake and OnEnable on an inactive object until SetActive(true).
		GameObject area = new GameObject("joystickNew");
		area.SetActive(false);
		JoystickNew stick = area.AddComponent<JoystickNew>();
		stick.joyStickAreaBtn = UIEventListener.Get(area);
		stick.allstick = Child<UIWidget>(area, "allstick");
		stick.outsideCircle = Child<UIWidget>(stick.allstick.gameObject, "outsideCircle");
		stick.insideCircle = Child<UIWidget>(stick.outsideCircle.gameObject, "insideCircle");
		area.SetActive(true);
		// One frame runs before the touch is placed relative to stick.globalCenter.
		Host.Step();
		UICamera.currentTouch = new UICamera.MouseOrTouch { pos = stick.globalCenter + new Vector2(59, 0) };   // just inside the 60-unit rim
		// Only one press is sent; the later check just moves currentTouch.pos and steps, so the
		// stick follows a held finger.
		stick.joyStickAreaBtn.onPress(area, true);
		Host.Step();
		// 59 units of a 60-unit rim is about 0.983 of full deflection, so the end is only checked
		// to be above 0.95.
		Assert.True(JoystickNew.joystickend.x > 0.95f, "end " + JoystickNew.joystickend);
		UICamera.currentTouch.pos = stick.globalCenter + new Vector2(61, 0);                                  // just outside
		Host.Step();
		// Past the rim the end is held at the rim: 61 units still give exactly 1 to three
		// decimals.
		Assert.Equal(1f, JoystickNew.joystickend.x, 3);
		NoScriptErrors();
	}

	[Fact]
	public void PlayerCarThatFallsOffOrFliesAwayIsPutBackAtItsStart()
	{
		PlayerInBattle();
		Host.Step();
		Transform player = AssembleCenter.player.transform;

		// A drop to y = -15 counts as fallen; the car must come back to the (0,0,-25) start, not
		// to where it fell.
		player.position = new Vector3(3, -15, 4);
		Host.Step();
		Assert.Equal(new Vector3(0, 0, -25), player.position);

		// Rising to y = 25 is handled the same way as falling off.
		player.position = new Vector3(0, 25, 0);
		Host.Step();
		Assert.Equal(new Vector3(0, 0, -25), player.position);
		NoScriptErrors();
	}

	// ---------- job 19: AI driving ----------

	[Fact]
	public void EnemyDrivesAndTurnsTowardThePlayer()
	{
		PlayerInBattle();
		AIControler ahead = Enemy(new Vector3(0, 1, 25), 180f);     // faces the player, 50 m away
		AIControler beside = Enemy(new Vector3(25, 1, -25), 0f);    // faces north, the player is to its left
		Host.Step();

		// The car ahead faces -z, so driving at the player shows as velocity.z below -0.3.
		ahead.onFloor = true;
		ahead.aiCarMove();
		Assert.Equal(AIControler.CarState.accelerate, ahead.carState);
		Assert.True(ahead.rigidbody.velocity.z < -0.3f);

		beside.onFloor = true;
		beside.aiCarMove();
		// Negative angular velocity about y is counter-clockwise from above: a left turn from x =
		// 25 toward the player at x = 0.
		Assert.True(beside.rigidbody.angularVelocity.y < -0.5f);
		NoScriptErrors();
	}

	[Fact]
	public void DizzyOrCaughtEnemyDoesNotDriveAndAFallenOneComesBack()
	{
		PlayerInBattle();
		AIControler enemy = Enemy(new Vector3(0, 1, 25), 180f);
		Host.Step();
		enemy.onFloor = true;

		// A dizzy car must keep its velocity and report stop; before is taken just ahead of the
		// move step, so any change would show.
		enemy.dizzy = true;
		Vector3 before = enemy.rigidbody.velocity;
		enemy.aiCarMove();
		Assert.Equal(before, enemy.rigidbody.velocity);
		Assert.Equal(AIControler.CarState.stop, enemy.carState);
		enemy.dizzy = false;

		GameObject claw = new GameObject("claw");
		claw.transform.position = new Vector3(5, 2, 5);
		// While caught, the car is placed at catcherPos plus catchOffSet, (5,2,5) + (0,1,0) =
		// (5,3,5), and its velocity is left as it was.
		enemy.beCatch = true;
		enemy.catcherPos = claw.transform;
		enemy.catchOffSet = new Vector3(0, 1, 0);
		enemy.aiCarMove();
		Assert.Equal(new Vector3(5, 3, 5), enemy.transform.position);
		Assert.Equal(before, enemy.rigidbody.velocity);
		// beCatch is cleared before the fall check so the claw no longer places the car.
		enemy.beCatch = false;

		// At y = -30 the enemy has fallen; after a frame it is back at its own spawn point
		// (0,1,25), not at the player's start.
		enemy.transform.position = new Vector3(0, -30, 0);
		Host.Step();
		Assert.Equal(new Vector3(0, 1, 25), enemy.transform.position);
		NoScriptErrors();
	}

	// ---------- job 20: weapons, fittings, cooldown button ----------

	[Fact]
	public void GunsCannonAndMissileLauncherFireTheirProjectiles()
	{
		StartGarage();
		BattleStarted();
		// Pairs are (hole, typeId): hole 3 gets type 14, hole 4 type 27, hole 5 type 13.
		EquipAndRebuild(3, 14, 4, 27, 5, 13);   // gatling, cannon, tracking missile in the three weapon holes
		// false keeps the garage that EquipAndRebuild just changed; a fresh garage would replace
		// the equipped car.
		PlayerInBattle(false);
		// 1.5 s of play lets every weapon fire before the projectiles are looked up by name.
		Host.RunFor(1.5f);

		// Each shot is checked for its damage and for flying within about 26 degrees of the given
		// direction.
		Projectile("gatling_bullet", 3f, Vector3.forward);
		Projectile("cannon_bullet", 30f, Vector3.forward);
		Projectile("missile", 20f, Vector3.left);       // hole 5 of the starter chassis faces left
		NoScriptErrors();
	}

	[Fact]
	public void StarterCarMeleeWeaponsStrike()
	{
		StartGarage();
		BattleStarted();
		Transform car = AssembleCenter.car.transform;
		// Each weapon is found by its mount's name, and GetChild(0) takes the first child of that
		// mount.
		Transform flamer = car.Find("wuQi_huoYanQiang_1").GetChild(0);
		Transform flail = car.Find("wuQi_lunChui_1").GetChild(0);
		Transform saw = car.Find("wuQi_changJu_1").GetChild(0);
		PlayerInBattle(false);
		// 3.5 s lets the three melee weapons strike before their parts are inspected.
		Host.RunFor(3.5f);

		Assert.True(flamer.GetComponentInChildren<CapsuleCollider>().enabled);          // the flame hits
		Assert.Equal(-7f, flail.Find("wuQi_lunChui_1_part2/wuQi_lunChui_1_part2_b").localPosition.y, 3); // the ball swung out
		Assert.True(saw.animation.isPlaying);                                             // the saw swings
		NoScriptErrors();
	}

	[Fact]
	public void FittingButtonFiresTheThrusterOnceThenCoolsDown()
	{
		StartGarage();
		BattleStarted();
		// Hole 2 gets type 8.
		EquipAndRebuild(2, 8);                  // thruster in the fitting hole
		PlayerInBattle(false);
		UI_battleButton button = BuildFittingButton();
		// preStart is set before the frame, so the button sets itself up for a battle that has not
		// begun; pressing in that state is tried next.
		BattleControlCenter.myGameState = BattleControlCenter.GameState.preStart;
		Host.Step();
		GameObject go = button.gameObject;
		Assert.True(go.activeSelf);
		Assert.Equal("UI_zhanDou_anNiu_tuiJinQi_1", button.iconSprite.spriteName);
		// A second button built after the first finds no fitting part left and hides itself after
		// its frame.
		UI_battleButton spare = BuildFittingButton();           // a second button with no part left for it stays hidden
		Host.Step();
		Assert.False(spare.gameObject.activeSelf);

		UIEventListener.Get(go).onPress(go, true);             // before the fight starts: nothing
		// buttonIsPressed is static, so this checks the shared flag, not one button instance.
		Assert.False(UI_battleButton.buttonIsPressed);
		UIEventListener.Get(go).onPress(go, false);

		// Once the state is onGame the same press is accepted; a frame between press and release
		// lets the thruster fire.
		BattleControlCenter.myGameState = BattleControlCenter.GameState.onGame;
		UIEventListener.Get(go).onPress(go, true);
		Host.Step();
		UIEventListener.Get(go).onPress(go, false);
		Assert.Equal(MyCarControler.CarState.rocket, MyCarControler.carState);
		Assert.True(AssembleCenter.player.rigidbody.velocity.z > 1f);
		// fillAmount 1 to one decimal means the cooldown overlay is full just after firing.
		Assert.Equal(1f, button.cdSprite.fillAmount, 1);

		UIEventListener.Get(go).onPress(go, true);             // during the cooldown: ignored
		Assert.False(UI_battleButton.buttonIsPressed);
		UIEventListener.Get(go).onPress(go, false);

		// 3.1 s covers the cooldown: afterwards the button is usable, the rocket state has ended,
		// and a new press sets buttonIsPressed.
		Host.RunFor(3.1f);
		Assert.True(button.buttonCanBeUsed);
		Assert.NotEqual(MyCarControler.CarState.rocket, MyCarControler.carState);
		UIEventListener.Get(go).onPress(go, true);
		Assert.True(UI_battleButton.buttonIsPressed);
		NoScriptErrors();
	}

	// ---------- job 22: battle camera ----------

	[Fact]
	public void BattleCameraOrbitsThePlayerThenStaysBehindItAndTurnsWithTheDrag()
	{
		StartGarage();
		BattleStarted();
		// Entering a quick battle builds the battle scene, with the pre-battle camera going round
		// the player.
		BattleScene.Enter(MyScreen.quick, 0);
		Host.Step();
		GameObject cam = Camera.main.gameObject;
		Vector3 player = AssembleCenter.player.transform.position;
		Vector3 first = cam.transform.position;
		// One second at 20 degrees a second on a 30-unit flat radius moves the camera along a
		// chord of 2 × 30 × sin 10° ≈ 10.4 units, well over the 5-unit check.
		Host.RunFor(1f);
		Vector3 later = cam.transform.position;
		// Height 20 and flat distance 30 are checked separately, with Flat removing the vertical
		// part.
		Assert.Equal(20f, later.y, 2);
		Assert.Equal(30f, Flat(later - player).magnitude, 2);
		Assert.True(Vector3.Distance(first, later) > 5f);        // it went round (20 degrees a second)

		Host.RunFor(2.5f);                                        // after 3 s the finger camera takes over
		Assert.False(cam.GetComponent<PreBattleCamera>().enabled);
		Vector3 behind = cam.transform.position - player;
		// Behind means negative z with no sideways offset, since the car faces north.
		Assert.True(behind.z < -10f && Mathf.Abs(behind.x) < 0.01f, "camera at " + behind);

		GameObject dragArea = BattleScene.Child(BattleScene.UIRoot, "CameraDetect");
		// CameraDetect is added to the drag area found by name in the built UI, and one frame runs
		// before the drag is sent.
		dragArea.AddComponent<CameraDetect>();
		Host.Step();
		UIEventListener.Get(dragArea).onDrag(dragArea, new Vector2(-Mathf.PI * 50, 0));   // a quarter turn
		Host.Step();
		Vector3 side = cam.transform.position - player;
		// After the quarter turn the camera sits on the +x side, with its z offset near zero.
		Assert.True(side.x > 10f && Mathf.Abs(side.z) < 0.01f, "camera at " + side);
		NoScriptErrors();
	}

	[Fact]
	public void FollowToggleMovesTheCameraBehindTheCarAndHalvesSteering()
	{
		MyCarControler car = PlayerInBattle();
		GameObject cam = Camera.main.gameObject;
		// The finger camera and the toggle are added by hand, then two frames let both start
		// before the car moves.
		cam.AddComponent<BattleCameraControlByFinger>();
		GameObject toggle = new GameObject("cameraMethod");
		UISprite icon = toggle.AddComponent<UISprite>();
		toggle.AddComponent<UI_cameraMethod>();
		Host.Step(2);
		car.onFloor = true;
		// carMove takes the pressed flag, the stick end and the stick direction; (1,0) is a full
		// right push, and the turn rate it gives is kept as freeTurn.
		car.carMove(true, new Vector2(1, 0), new Vector2(100, 0));
		float freeTurn = AssembleCenter.player.rigidbody.angularVelocity.y;

		// camera_r is set to a non-zero drag angle first, so the follow offset below must ignore
		// it.
		BattleCameraControlByFinger.camera_r = 1f;
		UIEventListener.Get(toggle).onClick(toggle);
		Assert.True(BattleCameraControlByFinger.followMethod);
		Assert.Equal("UI_zhanDou_sheXiangJi_1", icon.spriteName);
		Host.Step();
		Vector3 offset = cam.transform.position - AssembleCenter.player.transform.position;
		// Compared as strings, so both sides go through the same rounding in Vector3.ToString
		// instead of needing exact float equality.
		Assert.Equal(new Vector3(0, 10, -12.45f).ToString(), offset.ToString());   // behind the car, whatever the drag angle
		car.onFloor = true;
		car.carMove(true, new Vector2(1, 0), new Vector2(100, 0));
		// The same right push in follow mode must give half the free turn rate.
		Assert.Equal(freeTurn / 2, AssembleCenter.player.rigidbody.angularVelocity.y, 3);

		// A second click switches follow mode off and puts the other icon back.
		UIEventListener.Get(toggle).onClick(toggle);
		Assert.False(BattleCameraControlByFinger.followMethod);
		Assert.Equal("UI_zhanDou_sheXiangJi", icon.spriteName);
		NoScriptErrors();
	}

	// ---------- garage camera drag (TouchControl) ----------

	[Fact]
	public void GarageDragOnALargerScreenTurnsTheCameraOnlyByTheFingersMove()
	{
		StartGarage();
		// The drag is tried on the edit screen with the main camera idle.
		MyGameData.currentScreen = MyScreen.edit;
		MyGameData.mainCameraState = MainScreenCameraState.idle;
		Transform cam = Camera.main.transform;
		Vector3 start = cam.eulerAngles;
		try
		{
			// The screen size comes from environment variables that are cleared in finally, so
			// later tests run on the default screen even if an assert fails.
			System.Environment.SetEnvironmentVariable("UNITY_SCREEN_WIDTH", "1600");
			System.Environment.SetEnvironmentVariable("UNITY_SCREEN_HEIGHT", "960");
			TouchControl.instance.touchDown(new Vector3(800, 480, 0));
			TouchControl.instance.touchDrag(new Vector3(800, 480, 0));    // the finger has not moved yet
			Assert.Equal(start.ToString(), cam.eulerAngles.ToString());
			// A 40-pixel move to the right must then turn the camera; angles are compared as
			// strings, as elsewhere.
			TouchControl.instance.touchDrag(new Vector3(840, 480, 0));
			Assert.NotEqual(start.ToString(), cam.eulerAngles.ToString());
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("UNITY_SCREEN_WIDTH", null);
			System.Environment.SetEnvironmentVariable("UNITY_SCREEN_HEIGHT", null);
		}
		NoScriptErrors();
	}

	// ---------- job 23: pause menu ----------

	[Fact]
	public void PauseButtonPausesAndTheDialogResumesOrOpensOptions()
	{
		PlayerInBattle();
		PauseMenu menu = BuildPauseMenu();
		Host.Step();

		// Press fires the pause button's press-down handler.
		menu.Press();
		Assert.True(BattleControlCenter.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(menu.dialog.gameObject.activeSelf && menu.dialog.IsOpen());
		// Twenty frames run before the back-to-game button's label text is compared.
		Host.Step(20);
		Assert.Equal("返回游戏", menu.dialog.backToGame.GetComponentInChildren<UILabel>().text);

		Click(menu.dialog.options);
		Host.Step();
		Assert.True(menu.options.gameObject.activeSelf && menu.options.IsOpen());
		Click(menu.options.exit);                       // options closed again
		Assert.False(menu.options.IsOpen());

		// Resuming sets timeScale back to 1 at once; the dialog and its dim background are only
		// inactive after a further 20 frames.
		Click(menu.dialog.backToGame);
		Assert.False(BattleControlCenter.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Host.Step(20);
		Assert.False(menu.dialog.gameObject.activeSelf);
		Assert.False(menu.dialog.diban.gameObject.activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void BackKeyWhilePausedClosesOptionsFirstThenResumes()
	{
		PlayerInBattle();
		PauseMenu menu = BuildPauseMenu();
		Host.Step();
		// Escape goes through Host.PressKey and is read on the next frame, so each press is
		// followed by a Step.
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.True(BattleControlCenter.isPaused);
		// Options are opened by a click; the next Escape only closes them and keeps the game
		// paused.
		Click(menu.dialog.options);

		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.False(menu.options.IsOpen());
		Assert.True(BattleControlCenter.isPaused);

		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.False(BattleControlCenter.isPaused);
		Assert.False(menu.dialog.IsOpen());

		BattleControlCenter.myGameState = BattleControlCenter.GameState.lose;   // a lost battle: no pause
		menu.Press();
		Assert.False(BattleControlCenter.isPaused);
		NoScriptErrors();
	}

	[Fact]
	public void ExitFromPauseGoesBackToTheScreenTheBattleCameFrom()
	{
		// Each exit runs a fresh battle through ExitBattleFrom and returns the screen set
		// afterwards: challenge → challengeChoose, test → edit, quick → main.
		Assert.Equal(MyScreen.challengeChoose, ExitBattleFrom(MyScreen.challenge));
		Assert.Equal(MyScreen.edit, ExitBattleFrom(MyScreen.test));
		Assert.Equal(MyScreen.main, ExitBattleFrom(MyScreen.quick));
	}

	MyScreen ExitBattleFrom(MyScreen from)
	{
		PlayerInBattle();
		PauseMenu menu = BuildPauseMenu();
		Host.Step();
		MyGameData.currentScreen = from;
		// The joystick flag is set so the exit can be seen to clear it.
		GameLogicControl.getInstance().isJoyStickPressed = true;
		menu.Press();
		Host.Step();
		Click(menu.dialog.exit);
		Host.Step();
		Assert.Equal("scene_loading", Host.RequestedLevel);
		Assert.Equal(MyGameData.NextScene.main, MyGameData.nextScene);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(BattleControlCenter.isPaused);
		// AssembleCenter.player is compared with ==, so a destroyed Unity object also counts as
		// null.
		Assert.True(AssembleCenter.player == null);
		Assert.False(GameLogicControl.getInstance().isJoyStickPressed);
		NoScriptErrors();
		// The returned currentScreen is the one the exit set, which the caller checks against the
		// screen the battle came from.
		return MyGameData.currentScreen;
	}

	// ---------- scene pieces (what the battle scene holds for these scripts) ----------

	// The battle's static state as BattleControlCenter.Start leaves it, with the fight on.
	static void BattleStarted()
	{
		// Static fields keep their values from one test to the next in a process, so each one is
		// put back here before a battle test.
		NewPlayerGuide.isOnGuide = false;
		BattleControlCenter.myGameState = BattleControlCenter.GameState.onGame;
		BattleControlCenter.isPaused = false;
		BattleControlCenter.isGameStarted = false;
		BattleCameraControlByFinger.followMethod = false;
		MyCarControler.carState = MyCarControler.CarState.stop;
		UI_battleButton.buttonIsPressed = false;
		UI_option.instance = null;
		GameLogicControl.diospose();
	}

	// The garage car moved into the arena as BattleControlCenter.initQuickGame does: at (0,0,-25), facing north, driven by MyCarControler.
	static MyCarControler PlayerInBattle(bool newGarage = true)
	{
		// Passing false skips the garage restart and the reset, so a car rebuilt by
		// EquipAndRebuild stays.
		if (newGarage)
		{
			StartGarage();
			BattleStarted();
		}
		GameObject player = AssembleCenter.player;
		player.transform.position = new Vector3(0, 0, -25);
		player.transform.eulerAngles = Vector3.zero;
		// A MyCarControler is added to the existing player object and returned, so tests can call
		// carMove on it.
		return player.AddComponent<MyCarControler>();
	}

	// Puts new stage-0 items of the given kinds into holes of the current blueprint and rebuilds the car: pairs (hole, typeId).
	static void EquipAndRebuild(params int[] holeAndType)
	{
		PlayerItemManager items = MyGameData.playerItemManager;
		BluePrint blueprint = AssembleCenter.currentBluePrint;
		for (int i = 0; i < holeAndType.Length; i += 2)
		{
			// For each pair the kind comes from the type id, and a stage-0 item is made with the
			// kind list's current count as its id and added. The hole is then pointed at the last
			// index of that list.
			int typeId = holeAndType[i + 1];
			int kind = int.Parse(MyGameData.getKindByTyoeId(typeId));
			PlayerItemData item = new PlayerItemData(items.getDataListByType(kind).Count, typeId, 0);
			items.addPlayerItemDataToList(ref item, kind);
			blueprint.setItemID(holeAndType[i], items.getDataListByType(kind).Count - 1);
		}
		// The old car is destroyed first, then a new one is built from the changed blueprint.
		AssembleCenter.destoryCurrentCar();
		AssembleCenter.createCarBySavedInfo(blueprint);
	}

	static AIControler Enemy(Vector3 position, float heading)
	{
		// The enemy is built from a fixed AI blueprint at the given position, with a yaw-only
		// heading; its AIControler is returned.
		AiBluePrint blueprint = new AiBluePrint(0, 100f, 100f, "data/boss/boss_2");
		AiCar car = new AiCar(blueprint, position, new Vector3(0, heading, 0), "AI_CARS_0", false);
		return car.car.GetComponent<AIControler>();
	}

	static void Projectile(string name, float damage, Vector3 direction)
	{
		// GameObject.Find finds only active objects by name, so a shot that was never fired or is
		// already gone fails here.
		GameObject shot = GameObject.Find(name);
		Assert.True(shot != null, name + " not fired");
		Assert.Equal(damage, shot.GetComponent<bulletControl>().damage);
		Vector3 v = shot.rigidbody.velocity;
		// Speed must be above 1 and the direction within about 26 degrees, since acos 0.9 ≈ 25.8°.
		Assert.True(v.magnitude > 1f && Vector3.Dot(v.normalized, direction) > 0.9f, name + " flies " + v);
	}

	// One move step of the car standing on the ground (what checkFloor's raycast would find).
	static void Drive(MyCarControler car, GameLogicControl input)
	{
		car.onFloor = true;
		car.carMove(input.isJoyStickPressed, input.joystickend, input.joyStickDir);
	}

	/// <summary>
	/// Drops the height so distances are measured on the ground plane.
	/// </summary>
	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		// Makes a named child GameObject under parent and adds T to it; later Find calls rely on
		// that name.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	// The joystick: its touch area (BoxCollider and UIEventListener) with the stick sprites, fields wired as in the scene.
	static Joystick BuildJoystick()
	{
		GameObject area = new GameObject("joystick");
		// Built inactive for the same reason as the new joystick: Awake and OnEnable wait until
		// the fields are wired.
		area.SetActive(false);
		area.AddComponent<BoxCollider>().size = new Vector3(200, 200, 0);
		Joystick stick = area.AddComponent<Joystick>();
		stick.joyStickAreaBtn = UIEventListener.Get(area);
		stick.allstick = Child<UIWidget>(area, "allstick");
		stick.outsideCircle = Child<UIWidget>(stick.allstick.gameObject, "outsideCircle");
		// insideCircle is a UISprite here, unlike the UIWidget used for the new joystick.
		stick.insideCircle = Child<UISprite>(stick.outsideCircle.gameObject, "insideCircle");
		area.SetActive(true);
		return stick;
	}

	static void Touch(Joystick stick, Vector2 pos, bool press)
	{
		// The press handler gets only the object and a flag, so the position travels through
		// UICamera.currentTouch and must be set first.
		UICamera.currentTouch = new UICamera.MouseOrTouch { pos = pos };
		stick.joyStickAreaBtn.onPress(stick.gameObject, press);
		// One frame after the press lets the stick update from the new touch before the caller
		// checks it.
		Host.Step();
	}

	static UI_battleButton BuildFittingButton()
	{
		GameObject go = new GameObject("peijian_button");
		go.AddComponent<UISprite>();
		UI_battleButton button = go.AddComponent<UI_battleButton>();
		button.iconSprite = Child<UISprite>(go, "icon");
		button.cdSprite = Child<UISprite>(go, "cd");
		// cdTr is the cd sprite's own transform.
		button.cdTr = button.cdSprite.transform;
		return button;
	}

	static void Click(Transform button)
	{
		// Invokes the listener's onClick delegate directly; if no handler has been set on it, the
		// call throws NullReferenceException.
		UIEventListener.Get(button.gameObject).onClick(button.gameObject);
	}

	/// <summary>
	/// Holds the three scripts a pause test touches; Press sends a press-down to the pause button's
	/// listener.
	/// </summary>
	class PauseMenu
	{
		public UI_Battle_back back;
		public DialogPause dialog;
		public UI_option options;
		public void Press() { UIEventListener.Get(back.gameObject).onPress(back.gameObject, true); }
	}

	/// <summary>
	/// A named button with a child called Label carrying a UILabel, which the options wiring below
	/// reads back through Find("Label").
	/// </summary>
	static Transform LabelledButton(GameObject parent, string name)
	{
		Transform button = new GameObject(name).transform;
		button.parent = parent.transform;
		Child<UILabel>(button.gameObject, "Label");
		return button;
	}

	// The battle UI's pause button (UI_Battle_back), its hidden DialogPause with the dim background, and the options dialog.
	static PauseMenu BuildPauseMenu()
	{
		// Everything hangs under one root and starts inactive; only the pause button is activated,
		// at the end, after its references are set.
		GameObject root = new GameObject("UI Root");
		GameObject di = new GameObject("pauseDi");
		di.transform.parent = root.transform;
		di.SetActive(false);

		GameObject optionsGo = new GameObject("UI_option");
		optionsGo.transform.parent = root.transform;
		optionsGo.SetActive(false);
		UI_option options = optionsGo.AddComponent<UI_option>();
		options.soundButton = LabelledButton(optionsGo, "sound");
		options.musicButton = LabelledButton(optionsGo, "music");
		options.sound_on_off = options.soundButton.Find("Label").GetComponent<UILabel>();
		options.music_on_off = options.musicButton.Find("Label").GetComponent<UILabel>();
		options.sound_icon = Child<UISprite>(options.soundButton.gameObject, "icon");
		options.music_icon = Child<UISprite>(options.musicButton.gameObject, "icon");
		options.exit = LabelledButton(optionsGo, "exit");

		GameObject dialogGo = new GameObject("DialogPause");
		dialogGo.transform.parent = root.transform;
		dialogGo.SetActive(false);
		DialogPause dialog = dialogGo.AddComponent<DialogPause>();
		dialog.backToGame = LabelledButton(dialogGo, "backToGame");
		dialog.options = LabelledButton(dialogGo, "options");
		dialog.exit = LabelledButton(dialogGo, "exit");
		// The dim background object is shared by the dialog and the pause button.
		dialog.diban = di.transform;
		dialog.ui_option = options;

		GameObject backGo = new GameObject("UI_Battle_back");
		backGo.transform.parent = root.transform;
		backGo.SetActive(false);
		UI_Battle_back back = backGo.AddComponent<UI_Battle_back>();
		back.dialogPause = dialog;
		back.pauseDi = di.transform;
		back.ui_option = options;
		back.areaBtn = UIEventListener.Get(backGo);
		// Activating last lets the pause button start with every reference already set.
		backGo.SetActive(true);
		return new PauseMenu { back = back, dialog = dialog, options = options };
	}
}
