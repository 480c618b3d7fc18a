using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh "device": no live objects, empty saves in a folder of its own, a new game.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A fresh GUID folder per test keeps one test's saves from ever being read by another. Dispose
	/// deletes it.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "battlecar-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		// Set the path before ReloadFromFile, so the reload reads this test's own file, which
		// starts empty.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(folder, "prefs.txt"));
		PlayerPrefs.ReloadFromFile();
		Host.Quiet = true;
		Host.Reset();
		Platform.NextVideoWatched = false;
		MyGameData.isInit = false;
		MyGameData.currentScreen = MyScreen.main;
		MyGameData.nextScene = MyGameData.NextScene.main;
		// rewards a battle left for the hub and the unlocking chest live in statics, as in one run of the game
		MyGameData.isNewBoxReaward = false;
		MyGameData.isNewLockedBoxReaward = false;
		MyGameData.unLockingBox = null;
	}

	// A new player's game, loaded as AssembleCenter starts it in scene_main.
	protected static AssembleCenter StartGarage()
	{
		AssembleCenter center = Scenes.SceneMain();
		Host.Step();
		return center;
	}

	// What Unity does between two runs of the game: the scene is gone, the saves stay.
	protected static void Restart()
	{
		Host.Quit();
		Host.Reset();
		// Reloads the same file, so only values already written to it survive the restart.
		PlayerPrefs.ReloadFromFile();
		MyGameData.isInit = false;
	}

	protected static void NoScriptErrors()
	{
		Assert.Empty(Host.Errors);
	}

	public void Dispose()
	{
		Host.Reset();
		// A temp folder that cannot be deleted is left behind rather than failing a test that
		// passed.
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}
}
