/*
 * Runs the game's scripts without the Unity editor. Scenes rebuilds the objects each scene's
 * scripts look up, and each of its methods begins with Host.Reset. Main builds the loading scene
 * and steps frames until its scripts request a level. It then builds the main scene, steps five
 * frames and prints the player's data and the assembled car from the MyGameData and AssembleCenter
 * statics. Finally it quits, saves PlayerPrefs and reports any script errors Host collected.
 */
using System;
using UnityEngine;

// The start: does Unity's part. It builds the objects each scene's scripts look up,
// steps frames, and follows Application.LoadLevel. No game logic lives here.
public static class Program
{
	public static void Main()
	{
		// Output stays quiet unless the GAME_VERBOSE environment variable exists, whatever its
		// value.
		Host.Quiet = Environment.GetEnvironmentVariable("GAME_VERBOSE") == null;

		Scenes.SceneLoading();
		while (Host.RequestedLevel == null) Host.Step();
		Console.WriteLine("scene_loading asks for: " + Host.RequestedLevel);

		// The main scene is built directly; the requested level name is only printed above, not
		// used to choose it.
		Scenes.SceneMain();
		// Five frames let the main scene's scripts run their startup and any work spread over
		// frames before the statics below are read.
		Host.Step(5);
		Console.WriteLine("player (start " + MyGameData.numberOfTimesOfInter + "): money " + MyGameData.money + ", diamonds " + MyGameData.diamond
			+ ", cups " + MyGameData.cup + ", stage " + MyGameData.stage);
		PlayerItemManager items = MyGameData.playerItemManager;
		Console.WriteLine("inventory: " + items.playerBodyInfoList.Count + " chassis, " + items.playerWheelInfoList.Count + " wheels, "
			+ items.playerFittingInfoList.Count + " fittings, " + items.playerWeaponInfoList.Count + " weapons");
		Console.WriteLine("blueprint " + AssembleCenter.currentBluePrintNum + ": " + AssembleCenter.currentBluePrint.makeString());
		Console.WriteLine("car: HP " + AssembleCenter.currentCarHp + ", ATK " + AssembleCenter.currentCarAtk
			+ ", power " + AssembleCenter.currentCarPower + "/" + AssembleCenter.currentBodyPower);

		// Quit runs before PlayerPrefs.Save, so values scripts store while quitting are included
		// in the save.
		Host.Quit();
		PlayerPrefs.Save();
		Console.WriteLine(Host.Errors.Count == 0 ? "left the game, saved" : Host.Errors.Count + " script errors");
	}
}

// The objects of the game's scenes that its scripts look up (Unity's scene files are not here).
public static class Scenes
{
	public static UI_Loading SceneLoading()
	{
		Host.Reset();
		UI_Loading loading = new GameObject("UI_Loading").AddComponent<UI_Loading>();
		loading.jindutiao = new GameObject("jindutiao").AddComponent<UISprite>();
		loading.jindutiao.transform.parent = loading.transform;
		return loading;
	}

	public static AssembleCenter SceneMain()
	{
		Host.Reset();
		new GameObject("UI_moving_Camera").AddComponent<Camera>();
		new GameObject("car");
		new GameObject("Assemble");
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		new GameObject("TouchControl").AddComponent<TouchControl>();
		return new GameObject("AssembleCenter").AddComponent<AssembleCenter>();
	}
}
