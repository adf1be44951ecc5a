using UnityEngine;

/// <summary>
/// The game-modes screen. It holds the camera that renders the player model on it.
/// </summary>
public class GameModes : MonoBehaviour
{
	public GameObject PlayerModelCamera;
}
