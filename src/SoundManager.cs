using UnityEngine;

/// <summary>
/// Plays the game's music and effects across scenes. It keeps the first instance and destroys any
/// later one.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum Sound
	{
		MENU_BG,
		BG_MUSIC2,
		PANIC,
		COMPLETE
	}

	public static SoundManager INSTANCE;

	/// <summary>
	/// One source per Sound, in the enum's order.
	/// </summary>
	public AudioSource[] sources;

	void Awake()
	{
		if (INSTANCE != null && INSTANCE != this)
		{
			Destroy(gameObject);
			return;
		}
		INSTANCE = this;
		DontDestroyOnLoad(gameObject);
	}

	public static SoundManager GetInstance()
	{
		return INSTANCE;
	}

	/// <summary>
	/// Starts the sound unless it is already playing or switched off: MENU_BG and BG_MUSIC2 follow
	/// the music setting, the others the sound setting.
	/// </summary>
	public void Play(Sound sound)
	{
		AudioSource source = sources[(int)sound];
		bool isMusic = sound == Sound.MENU_BG || sound == Sound.BG_MUSIC2;
		if (source == null || source.isPlaying || !(isMusic ? Methods.isMusicEnabled : Methods.isSoundEnabled))
		{
			return;
		}
		source.Play();
	}

	public void StopSound(Sound sound)
	{
		AudioSource source = sources[(int)sound];
		if (source != null)
		{
			source.Stop();
		}
	}
}
