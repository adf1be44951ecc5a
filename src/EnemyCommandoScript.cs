using UnityEngine;

/// <summary>
/// A rocket-carrying commando: a soldier that hits harder (see SADLevelManager).
/// </summary>
public class EnemyCommandoScript : EnemyScript
{
	public void onRocketSpawnSAD(EnemyData data)
	{
		spawnSAD(data);
	}

	public void onRocketSpawnPAB(EnemyData data, Transform exit)
	{
		spawnPAB(data, exit);
	}
}
