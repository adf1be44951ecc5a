using UnityEngine;

/// <summary>
/// An armoured HUMV.
/// </summary>
public class EnemyHUMVScript : EnemyScript
{
	public void onHUMVSpawnSAD(EnemyData data)
	{
		spawnSAD(data);
	}

	public void onHUMVSpawnPAB(EnemyData data, Transform exit)
	{
		spawnPAB(data, exit);
	}
}
