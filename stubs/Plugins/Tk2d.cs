// Stand-in for the 2D Toolkit plug-in (sprites, camera, scrollable area), written for this game's scripts.
using UnityEngine;

/// <summary>
/// Keeps its current sprite (by name or by id) and its color; draws nothing.
/// </summary>
public class tk2dSprite : MonoBehaviour
{
	// The current sprite: set by id, or by name (then spriteId is -1).
	public int spriteId { get; private set; }
	public string spriteName { get; private set; }
	public Color color { get; set; } = Color.white;

	public bool SetSprite(string spriteName)
	{
		this.spriteName = spriteName;
		spriteId = -1;
		return true;
	}

	public bool SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
		spriteName = null;
		return true;
	}
}

public class tk2dCamera : MonoBehaviour
{
}

/// <summary>
/// Keeps its scroll Value and its ContentLength.
/// </summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
	public float Value { get; set; }
	public float ContentLength { get; set; }
}
