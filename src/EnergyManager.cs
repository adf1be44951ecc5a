using System;
using UnityEngine;

/// <summary>
/// Energy in whole units, stored through PreferenceManager. Below the maximum, one unit comes back
/// every RegenerationSeconds of real time, also while the game is closed.
/// </summary>
public static class EnergyManager
{
	/// <summary>
	/// The menu shows one energy bar per unit.
	/// </summary>
	public const int MaxEnergy = 3;

	public const float RegenerationSeconds = 600f;

	private const string K_Energy = "adrenalineValue";

	// When the unit now regenerating started, as DateTime ticks; read only while energy is below
	// full.
	private const string K_RegenerationStart = "EnergyRegenerationStart";

	public static float EnergyValue
	{
		get
		{
			Regenerate();
			return PreferenceManager.getEnergyValue();
		}
	}

	/// <summary>
	/// A fraction where 1 means full.
	/// </summary>
	public static float EnergyPercentage
	{
		get
		{
			return Mathf.Clamp01(EnergyValue / MaxEnergy);
		}
	}

	/// <summary>
	/// Seconds until the next unit; 0 when full.
	/// </summary>
	public static float TimeTillNextEnergy
	{
		get
		{
			if (EnergyValue >= MaxEnergy)
			{
				return 0f;
			}
			TimeSpan elapsed = DateTime.Now - RegenerationStart();
			return Mathf.Max(0f, RegenerationSeconds - (float)elapsed.TotalSeconds);
		}
	}

	public static bool HasEnoughEnergyToPlay()
	{
		return EnergyValue >= MissionCost();
	}

	/// <summary>
	/// Spends a mission's cost, 2 for a boss level and 1 otherwise. The regeneration clock starts
	/// when energy drops below full.
	/// </summary>
	public static void UseEnergy()
	{
		float energy = EnergyValue;
		if (energy >= MaxEnergy)
		{
			PlayerPrefs.SetString(K_RegenerationStart, DateTime.Now.Ticks.ToString());
		}
		PreferenceManager.setEnergyValue(Mathf.Max(0f, energy - MissionCost()));
	}

	public static void FillEnergy()
	{
		PreferenceManager.setEnergyValue(MaxEnergy);
	}

	private static int MissionCost()
	{
		if (SingeltonBase<LevelInfoManager>.Instance.SelectedLevelType == LevelInfoManager.LevelType.Boss)
		{
			return 2;
		}
		return 1;
	}

	private static DateTime RegenerationStart()
	{
		if (!PlayerPrefs.HasKey(K_RegenerationStart))
		{
			PlayerPrefs.SetString(K_RegenerationStart, DateTime.Now.Ticks.ToString());
		}
		return new DateTime(long.Parse(PlayerPrefs.GetString(K_RegenerationStart)));
	}

	/// <summary>
	/// Adds the units regenerated since the clock started. A first run starts full.
	/// </summary>
	private static void Regenerate()
	{
		if (!PlayerPrefs.HasKey(K_Energy))
		{
			PreferenceManager.setEnergyValue(MaxEnergy);
		}
		float energy = PreferenceManager.getEnergyValue();
		if (energy >= MaxEnergy)
		{
			return;
		}
		DateTime start = RegenerationStart();
		int units = (int)((DateTime.Now - start).TotalSeconds / RegenerationSeconds);
		if (units <= 0)
		{
			return;
		}
		energy = Mathf.Min(MaxEnergy, energy + units);
		PreferenceManager.setEnergyValue(energy);
		PlayerPrefs.SetString(K_RegenerationStart, start.AddSeconds(units * RegenerationSeconds).Ticks.ToString());
	}
}
