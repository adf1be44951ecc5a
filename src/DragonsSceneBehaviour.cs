using UnityEngine;

/// <summary>
/// The type of MouseLook.dragonsController, which is never used.
/// </summary>
public class DragonsSceneBehaviour : MonoBehaviour
{
}
