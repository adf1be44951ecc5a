using UnityEngine;

/// <summary>
/// The type of MouseLook.LevelSwitcher, which is never used.
/// </summary>
public class LevelSwitchHandler : MonoBehaviour
{
}
