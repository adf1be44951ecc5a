using UnityEngine;

/// <summary>
/// A helicopter. Advancing on the player, it keeps its height.
/// </summary>
public class EnemyCopterScript : EnemyScript
{
	public void onCopterSpawnSAD(EnemyData data)
	{
		spawnSAD(data);
	}

	public void onCopterSpawnPAB(EnemyData data, Transform exit)
	{
		spawnPAB(data, exit);
	}
}
