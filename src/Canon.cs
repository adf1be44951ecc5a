using UnityEngine;

/// <summary>
/// The type of MouseLook.Gun, which is never used.
/// </summary>
public class Canon : MonoBehaviour
{
}
