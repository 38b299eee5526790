using UnityEngine;

/// <summary>
/// Sits on the object tagged EnemyController and holds the level's kill count and, in Arcade mode,
/// the kills that the wave needs.
/// </summary>
public class EnemyDeathController : MonoBehaviour {

	public int KillCount;
	public int NoOfEnemiesToKill;
}
