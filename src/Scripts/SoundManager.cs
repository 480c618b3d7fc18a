using UnityEngine;

// the Doodle template's sound call, played through AudioController
public class SoundManager
{
	public const string SOUND_BUTTON = "s_button";

	// name: an AudioType name; the two flags of the template's call are not used
	public static void PlaySound(string name, bool oneShot, bool loop)
	{
		AudioType t = AudioType.s_button;
		if (name != SOUND_BUTTON)
		{
			try { t = (AudioType)System.Enum.Parse(typeof(AudioType), name); }
			catch (System.ArgumentException) { Debug.Log("SoundManager: no sound " + name); return; }
		}
		AudioController.instance.play(t);
	}
}
