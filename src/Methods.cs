using UnityEngine;

/// <summary>
/// Helpers for pausing, sound and music, texts, sums, random numbers and level data.
/// </summary>
public static class Methods
{
	private static bool paused;

	/// <summary>
	/// The sound preference, the same one the HUD's sound button switches.
	/// </summary>
	public static bool isSoundEnabled
	{
		get
		{
			return PreferenceManager.getSoundStatus();
		}
		set
		{
			PreferenceManager.setSoundStatus(value);
		}
	}

	public static bool isMusicEnabled
	{
		get
		{
			return PreferenceManager.getMusicStatus();
		}
		set
		{
			PreferenceManager.setMusicStatus(value);
		}
	}

	/// <summary>
	/// The pause flag. Slow motion slows time without pausing.
	/// </summary>
	public static bool isPaused()
	{
		return paused;
	}

	/// <summary>
	/// Stops time, except while Constants.DontPause holds pause off.
	/// </summary>
	public static void pauseGame()
	{
		if (Constants.DontPause)
		{
			return;
		}
		paused = true;
		Time.timeScale = 0f;
	}

	public static void resumeGame()
	{
		paused = false;
		Time.timeScale = 1f;
	}

	public static void playSound(AudioSource source)
	{
		if (source != null && isSoundEnabled)
		{
			source.Play();
		}
	}

	/// <summary>
	/// Plays the AudioSource on a pooled object, if there is one yet.
	/// </summary>
	public static void playPoolSound(GameObject pooled)
	{
		if (pooled != null)
		{
			playSound(pooled.GetComponent<AudioSource>());
		}
	}

	public static void playMusic(AudioSource source)
	{
		if (source != null && isMusicEnabled && !source.isPlaying)
		{
			source.Play();
		}
	}

	public static void stopMusic(AudioSource source)
	{
		if (source != null)
		{
			source.Stop();
		}
	}

	public static void UpdateText(TextMesh textMesh, string text)
	{
		if (textMesh != null)
		{
			textMesh.text = text;
		}
	}

	public static int calculateSum(int[] values)
	{
		int sum = 0;
		foreach (int value in values)
		{
			sum += value;
		}
		return sum;
	}

	/// <summary>
	/// A random whole number from min to max, both included.
	/// </summary>
	public static int getRandomNumber(int min, int max)
	{
		return Random.Range(min, max + 1);
	}

	/// <summary>
	/// The data of level number level (1-based) of the episode.
	/// </summary>
	public static LevelData loadAndGetLevelData(int episode, int level)
	{
		return LevelDataLoader.Instance.getLevelData(episode, level - 1);
	}
}
