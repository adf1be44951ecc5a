using UnityEngine;

public class Sniper3DLevelWindow : MonoBehaviour
{
	/// <summary>
	/// The names are stored in Constants.LevelType and written into analytics strings.
	/// </summary>
	public enum LevelType
	{
		Level,
		Survival
	}
}
