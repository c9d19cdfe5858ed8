/*
 * Keeps the player's sound and music on/off switches in PlayerPrefs and raises a static event
 * whenever either one is set. Playback requests go through PlaySound by string key, and
 * PlayOneShot turns a Sound value into that key. Inspector fields hold per-key clip lists with
 * volume ranges, plus the music source and filter settings.
 */
using System;
using System.Collections.Generic;
using E7.Native;
using UnityEngine;

public class SoundManager : MonoBehaviourSingleton<SoundManager>
{
	public static event Action<bool> OnSoundOn;

	public static event Action<bool> OnMusicOn;

	private bool IsNativeSounds
	{
		get
		{
			return false;
		}
	}

	public static bool IsSoundOn
	{
		get
		{
			// A missing key defaults to 1, so sound is on for a new player. Any stored value other
			// than 1 reads as off.
			return PlayerPrefs.GetInt(SOUND_KEY, 1) == 1;
		}
		set
		{
			// The value is stored before the event fires, so handlers that read IsSoundOn see the
			// new value. The event fires even when the value has not changed.
			PlayerPrefs.SetInt(SOUND_KEY, value ? 1 : 0);
			// Copying to a local means a handler that unsubscribes between the null check and the
			// call cannot cause a null invocation.
			Action<bool> onSoundOn = SoundManager.OnSoundOn;
			if (onSoundOn != null)
			{
				onSoundOn(value);
			}
		}
	}

	public static bool IsMusicOn
	{
		get
		{
			return PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(MUSIC_KEY, value ? 1 : 0);
			Action<bool> onMusicOn = SoundManager.OnMusicOn;
			if (onMusicOn != null)
			{
				onMusicOn(value);
			}
		}
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	public void SetMusic(bool boss)
	{
	}

	public void PitchSlowMoMusic(float value)
	{
	}

	private void UpdateMusic()
	{
	}

	public void SetLowPassValue(bool menu)
	{
	}

	private void CreatePool()
	{
	}

	private AudioSource GetSourceFromPool()
	{
		return null;
	}

	private void MoveToPool(AudioSource source)
	{
	}

	public void PlayButtonClick()
	{
	}

	public void PlayHitSound()
	{
	}

	public void PlayeEnemyGun()
	{
	}

	public void PlayExplosion()
	{
	}

	public void PlaySound(string key, bool mainClip, bool isChop = false)
	{
	}

	public void PlayOneShot(Sound sound)
	{
		// The key is the string form of the Sound value, so a SoundWithKey.key must match that
		// text exactly.
		PlaySound(sound.ToString(), true);
	}

	/// <summary>
	/// Saved settings live under these key strings, so renaming a key makes existing players fall
	/// back to the default of on.
	/// </summary>
	private const string SOUND_KEY = "soundOn";

	private const string MUSIC_KEY = "musicOn";

	[SerializeField]
	private AudioSource sourceLink;

	[SerializeField]
	private List<SoundWithKey> sounds;

	[SerializeField]
	private AudioSource musicSource;

	[SerializeField]
	[Range(0f, 1f)]
	private float musicVolume;

	[SerializeField]
	private AudioLowPassFilter filter;

	[SerializeField]
	private float lowPassTimer;

	[Space(10f)]
	[SerializeField]
	private AudioClip bossMusic;

	private Stack<AudioSource> _sources;

	private Dictionary<string, ClipsPack> soundClips;

	private int currentChopIndex;

	private int currentSoundIndex;

	private float lastDrAppart;

	private float lastShotTime;

	private Dictionary<AudioClip, NativeAudioPointer> clipAndPointer;

	/// <summary>
	/// Marked Serializable so that entries in the sounds list can be edited in the Unity inspector.
	/// </summary>
	[Serializable]
	public class SoundWithKey
	{
		public string key;

		[Range(0f, 1f)]
		public float volumeMin;

		[Range(0f, 1f)]
		public float volumeMax;

		public List<AudioClip> clips;

		public List<AudioClip> optionalClips;
	}

	public class ClipsPack
	{
		public List<AudioClip> mainClips;

		public List<AudioClip> optionalClips;
	}
}
