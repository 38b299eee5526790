using UnityEngine;

/// <summary>
/// Sits on each animal prefab and joins a weapon hit to the game: a hit on the kill organ kills the
/// animal, a hit anywhere else fails the mission.
/// </summary>
public class AnimalDeathNotifier : MonoBehaviour {

	/* Set by the controllers' normal loop; fleeing animals have none. */
	public string AnimalKillOrgan;
	/* The species, set on the prefab: Lion, Wolf, Bear, Zebra, Goat or Stag. */
	public string AnimalName;
	/* Local variables. */
	private GameController _gameController;
	private EnemyDeathController _enemyDeathController;

	void Awake () {
		_gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		_enemyDeathController = GameObject.FindGameObjectWithTag ("EnemyController").GetComponent<EnemyDeathController>();
	}

	/* Called by the weapon when it hits this animal in an organ. */
	public void OrganHit (string organName) {
		_gameController.AnimalShot(organName);
		if (organName == AnimalKillOrgan) {
			_enemyDeathController.KillCount++;
			_gameController.AnimalKilled(AnimalName);
			_gameController.EnemyKilled();
			// Out of play, so it can't die twice.
			gameObject.SetActive(false);
		}
		else {
			_gameController.MissionFailed();
		}
	}
}
