using UnityEngine;

// A battle scene (scene_leiTai / scene_feiChuan / scene_jingJiChang) as the game reaches it from the garage.
// Use after StartGarage(): Enter(MyScreen.challenge, level) or Enter(MyScreen.quick, 0), then step frames.
public static class BattleScene
{
	// What UI_main.startLevel / startQuickGame leave behind: screen and level set, the player's car kept, the garage gone.
	public static void LeaveGarage(MyScreen screen, int level)
	{
		MyGameData.setScreen(screen);
		MyGameData.setCurrentLevel(level);
		MyGameData.setStageByCups();
		// Without this the player's car would be unloaded along with the garage. Build would then
		// find no car, and the battle would send the game back to scene_main.
		Object.DontDestroyOnLoad(AssembleCenter.player);
		Application.LoadLevel("scene_loading");
		Host.Step();   // the garage is unloaded at the end of the frame
	}

	// The objects BattleControlCenter.Awake and its scripts look up, then BattleControlCenter itself (it wakes at once).
	public static BattleControlCenter Build()
	{
		new GameObject("pool");
		GameObject camera = new GameObject("Main Camera");
		// Camera.main finds only a camera tagged MainCamera. The death test reads Camera.main to
		// check that the camera has left the car.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		UIRoot = new GameObject("UI Root");
		// car_hp moves the player's buff icons under the player's HP bar
		Child(Child(Child(Child(UIRoot, "Container"), "UI_zhanDou"), "UI_zhanDou_xueTiao"), "UI_zhanDou_xueTiao_di");
		UIRoot.AddComponent<car_hp>();
		return new GameObject("BattleControlCenter").AddComponent<BattleControlCenter>();
	}

	public static BattleControlCenter Enter(MyScreen screen, int level)
	{
		LeaveGarage(screen, level);
		return Build();
	}

	// The battle UI's root ("UI Root", with car_hp); the HUD's scripts hang below it.
	public static GameObject UIRoot;

	// A new object under parent (a scene's child object).
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
