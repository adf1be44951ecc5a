using UnityEngine;

/// <summary>
/// Marks a climbing enemy.
/// </summary>
public class Sniper3DClimberZombie : MonoBehaviour
{
}
