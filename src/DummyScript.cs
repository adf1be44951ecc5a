using UnityEngine;

/// <summary>
/// Marks a look-at point: a child of the camera, and a child of each enemy the kill-shot camera turns to.
/// </summary>
public class DummyScript : MonoBehaviour
{
}
