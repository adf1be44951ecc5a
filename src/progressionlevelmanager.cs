using UnityEngine;

/// <summary>
/// Referenced by the HUD (_progressionlevelmanager) and never used.
/// </summary>
public class progressionlevelmanager : MonoBehaviour
{
}
