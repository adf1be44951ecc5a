using UnityEngine;

/// <summary>
/// The menu's weapon suggestion screen, referenced by MainMenu.suggestionScreen. No member of it is
/// used.
/// </summary>
public class Sniper3DWeaponSuggestionScreen : MonoBehaviour
{
}
