using UnityEngine;

/// <summary>
/// The spawn points of one level position. For StandAndDeliver every direct child of a parent is
/// a spawn point; for PointAtoB each parent holds a "Start" child with s0..sN and an "Exit" child
/// with e0..eN.
/// </summary>
public class LevelPositionData : MonoBehaviour
{
	public GameObject SoldierSpawnPointParent, TankSpawnPointParent, CopterSpawnPointParent;
}
