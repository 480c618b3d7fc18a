/*
 * Plays looping music and one-shot sounds through two AudioSources on one object that is kept
 * across scenes. The instance property creates that object when none exists. play loads each clip
 * from Resources by its enum name and sends it to the music or sound source by name prefix.
 */
using UnityEngine;

// the game's music and UI sound player: made on first use, kept across scenes
public class AudioController : MonoBehaviour
{
	static AudioController _instance;

	public static AudioController instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("AudioController");
				_instance = go.AddComponent<AudioController>();
				DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}

	AudioSource musicSource;
	AudioSource soundSource;

	// what is playing now: the music (Null_Start when none) and the last sound played
	public AudioType currentMusic = AudioType.Null_Start;
	public AudioType lastSound = AudioType.Null_Start;

	public AudioSource MusicSource { get { Init(); return musicSource; } }
	public bool IsMusicPlaying { get { return currentMusic != AudioType.Null_Start; } }

	void Awake()
	{
		// Only an empty slot is filled, so a later AudioController does not replace the first.
		if (_instance == null) _instance = this;
		Init();
	}

	void Init()
	{
		// Init runs from Awake, MusicSource, play and stopAll, and this check keeps it to a single
		// pair of sources.
		if (musicSource != null) return;
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
		soundSource = gameObject.AddComponent<AudioSource>();
		soundSource.loop = false;
	}

	public static bool IsMusic(AudioType t)
	{
		return t.ToString().StartsWith("m_");
	}

	AudioClip GetClip(AudioType t)
	{
		return Resources.Load(t.ToString(), typeof(AudioClip)) as AudioClip;
	}

	public void play(AudioType t)
	{
		// Both Null markers, and any value outside them, are ignored.
		if (t <= AudioType.Null_Start || t >= AudioType.Null_End) return;
		Init();
		if (IsMusic(t))
		{
			if (!MyGameData.MusicOn) return;
			// Asking again for the current track does not restart it; stopAll clears currentMusic
			// so the track can start again.
			if (currentMusic == t) return;
			musicSource.Stop();
			musicSource.clip = GetClip(t);
			musicSource.loop = true;
			musicSource.Play();
			currentMusic = t;
		}
		else
		{
			if (!MyGameData.SoundOn) return;
			// There is a single sound source, so each new sound cuts off the one before it.
			soundSource.Stop();
			soundSource.clip = GetClip(t);
			soundSource.Play();
			lastSound = t;
		}
	}

	public void stopAll()
	{
		Init();
		musicSource.Stop();
		soundSource.Stop();
		currentMusic = AudioType.Null_Start;
	}
}
