using UnityEngine;

/// <summary>
/// Plays a special gun's animations. Its Animator has the triggers "Fire", "Stop" and "Reload".
/// </summary>
public class SpecialGunAnimScript : MonoBehaviour
{
	public enum GunState
	{
		Fire,
		Stop,
		Reload
	}

	public void playAnim(GunState state)
	{
		GetComponent<Animator>().SetTrigger(state.ToString());
	}
}
