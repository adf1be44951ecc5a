/*
 * Enemy soldier whose AudioSource plays its step sound; it forwards both spawn calls to
 * EnemyScript and silences that source once the death animation starts.
 */
using UnityEngine;

/// <summary>
/// A foot soldier. Its AudioSource carries the footsteps.
/// </summary>
public class EnemySoldierScript : EnemyScript
{
	public void playStepSound()
	{
		// Plays only while the sound preference is on.
		Methods.playSound(GetComponent<AudioSource>());
	}

	public void onSoldierSpawnSAD(EnemyData data)
	{
		spawnSAD(data);
	}

	public void onSoldierSpawnPAB(EnemyData data, Transform exit)
	{
		spawnPAB(data, exit);
	}

	public override void playDeathAnimation()
	{
		base.playDeathAnimation();
		if (GetComponent<AudioSource>())
			GetComponent<AudioSource>().Stop();
	}
}
