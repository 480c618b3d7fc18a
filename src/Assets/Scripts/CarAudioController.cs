using System.Collections.Generic;
using UnityEngine;

// the per-car sound player, on the car's child "carAudioController" (Resources/carAudioController prefab)
public class CarAudioController : MonoBehaviour
{
	// the sounds a weapon keeps running (started once, replayed when not playing, or stopped): they loop
	public static bool IsLoop(AudioType t)
	{
		return t == AudioType.s_saw || t == AudioType.s_air || t == AudioType.s_fire
			|| t == AudioType.s_drill || t == AudioType.s_gatlin;
	}

	/// <summary>
	/// Each looping type gets its own AudioSource. It is created on the first play and reused
	/// afterwards, so different weapons can loop at the same time.
	/// </summary>
	Dictionary<AudioType, AudioSource> loopSources = new Dictionary<AudioType, AudioSource>();
	HashSet<AudioType> playingLoops = new HashSet<AudioType>();
	AudioSource shotSource;

	public AudioType lastSound = AudioType.Null_Start;

	AudioClip GetClip(AudioType t)
	{
		return Resources.Load(t.ToString(), typeof(AudioClip)) as AudioClip;
	}

	public void play(AudioType t)
	{
		if (!MyGameData.SoundOn) return;
		if (t <= AudioType.Null_Start || t >= AudioType.Null_End) return;
		if (IsLoop(t))
		{
			AudioSource src;
			// A source that Unity has destroyed compares equal to null. It is rebuilt, and its
			// stale "playing" mark is dropped so that Play runs below.
			if (!loopSources.TryGetValue(t, out src) || src == null)
			{
				src = gameObject.AddComponent<AudioSource>();
				src.clip = GetClip(t);
				src.loop = true;
				loopSources[t] = src;
				playingLoops.Remove(t);
			}
			// HashSet.Add returns false when the loop is already marked as playing. Repeated calls
			// every frame therefore do not restart it.
			if (playingLoops.Add(t)) src.Play();
		}
		else
		{
			// All non-looping sounds share one source, so a new shot cuts off the previous one.
			if (shotSource == null)
			{
				shotSource = gameObject.AddComponent<AudioSource>();
				shotSource.loop = false;
			}
			shotSource.clip = GetClip(t);
			shotSource.Play();
		}
		lastSound = t;
	}

	public void stop(AudioType t)
	{
		AudioSource src;
		// The mark is cleared first, so a later play restarts the loop. A one-shot is stopped only
		// while its clip name equals the enum name.
		playingLoops.Remove(t);
		if (loopSources.TryGetValue(t, out src) && src != null) src.Stop();
		else if (shotSource != null && shotSource.clip != null && shotSource.clip.name == t.ToString()) shotSource.Stop();
	}

	// true between play and stop of a looping sound; a one-shot is over once played
	public bool IsAudioPlaying(AudioType t)
	{
		return playingLoops.Contains(t);
	}
}
