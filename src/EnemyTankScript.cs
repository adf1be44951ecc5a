using UnityEngine;

/// <summary>
/// A tank.
/// </summary>
public class EnemyTankScript : EnemyScript
{
	/// <summary>
	/// Both methods pass their arguments unchanged to the inherited spawn methods.
	/// </summary>
	public void onTankSpawnSAD(EnemyData data)
	{
		spawnSAD(data);
	}

	public void onTankSpawnPAB(EnemyData data, Transform exit)
	{
		spawnPAB(data, exit);
	}
}
