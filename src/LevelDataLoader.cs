using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Reads the level lists from Resources/LevelData.json on first use. Each list is named: an
/// episode's missions by the episode number ("1"), the boss levels "Boss" and the DLC levels "DLC".
/// </summary>
public class LevelDataLoader
{
	private static LevelDataLoader instance;

	private readonly Dictionary<string, JArray> lists;

	public static LevelDataLoader Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LevelDataLoader();
			}
			return instance;
		}
	}

	private LevelDataLoader()
	{
		lists = JsonConvert.DeserializeObject<Dictionary<string, JArray>>(Resources.Load<TextAsset>("LevelData").text);
	}

	/// <summary>
	/// Mission index (0-based) of episode (1-based), or null when there is none.
	/// </summary>
	public LevelData getLevelData(int episode, int index)
	{
		return getLevelData(episode.ToString(), index);
	}

	/// <summary>
	/// Level index (0-based) of a named list, or null when there is none.
	/// </summary>
	public LevelData getLevelData(string list, int index)
	{
		JArray levels;
		if (!lists.TryGetValue(list, out levels) || index < 0 || index >= levels.Count)
		{
			Debug.LogError("No level data for list " + list + ", index " + index);
			return null;
		}
		return levels[index].ToObject<LevelData>();
	}

	/// <summary>
	/// A list's levels as the mission window shows them.
	/// </summary>
	public Sniper3DLevelData[] getLevels(string list)
	{
		return lists[list].ToObject<Sniper3DLevelData[]>();
	}
}
