using UnityEngine;

/// <summary>
/// Marks the camera child MouseLook uses as a look-at helper.
/// </summary>
public class EmptyScript : MonoBehaviour
{
}
