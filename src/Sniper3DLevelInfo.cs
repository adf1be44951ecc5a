using UnityEngine;

/// <summary>
/// The levels of one list in the mission window (missions, boss or DLC), in order.
/// </summary>
public class Sniper3DLevelInfo : MonoBehaviour
{
	public Sniper3DLevelData[] _LevelData;
}
