using UnityEngine;

// the Doodle template's sound call, played through AudioController
public class SoundManager
{
	public const AudioType SOUND_BUTTON = AudioType.s_button;

	// the template's two flags (one shot, loop) are not used: AudioController knows which sounds loop
	public static void PlaySound(AudioType sound, bool oneShot, bool loop)
	{
		AudioController.instance.play(sound);
	}
}
