using UnityEngine;

/// <summary>
/// The muzzle of one gun: the kill-shot bullet starts from here.
/// </summary>
public class Sniper3DCannonEmitPoint : MonoBehaviour
{
	public void SetCannonEmitPoint()
	{
		GameObject bullet = FindObjectOfType<MouseLook>().killShotBullet;
		bullet.transform.position = transform.position;
		bullet.transform.rotation = transform.rotation;
	}
}
