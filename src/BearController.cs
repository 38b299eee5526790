/*
 * Spawns bear prefabs, or fleeing zebra prefabs, at random scene points tagged BearSpawnPoint,
 * picked by the name passed to InstantiateAnimals. SpawnPoints is filled in Start, so spawn calls
 * only work after Start has run. Each new animal has its patrol state pointed at the object tagged
 * Waypoints, and normal bears also get the kill-position string in their AnimalDeathNotifier.
 */
using UnityEngine;

public class BearController : MonoBehaviour {
	
	/* Local variables. */
	private BearModel _bearModel;
	public GameObject[] SpawnPoints;
	
	void Awake () {
		_bearModel = BearModel.Instance;
	}
	
	// Use this for initialization
	void Start () {
		// Replaces any array set in the Inspector with every object carrying the tag; if none are
		// found, every later spawn fails when it indexes SpawnPoints[0].
		SpawnPoints = GameObject.FindGameObjectsWithTag ("BearSpawnPoint");			
	}
	
	// Update is called once per frame
	void Update () {		
		
	}
	
	public void SetValues() {	
	}
	
	public void InstantiateAnimals(string name, int count, string killPosition) {
		// A name matching neither case spawns nothing, and a count of zero or less skips the loop.
		switch(name) {
			case "FleeingZebra":
				InstantiateFleeingAnimals(count, killPosition);
				break;			
			case "NormalBear":
				InstantiateNormalAnimals(count, killPosition);
				break;					
		}
	} 
	/* Create the required no. of fleeing zebras form the list of spawn points. */
	void InstantiateFleeingAnimals (int animalsCount, string killPostion) {
		int loopCount = 0;			
		while(loopCount < animalsCount) {					
			// Integer Random.Range excludes its upper bound, so with 3 points index is 0, 1 or 2;
			// the same point can be picked more than once.
			int index = Random.Range(0, SpawnPoints.Length);
			GameObject animal = Instantiate(Resources.Load<GameObject>("FleeingZebra"), SpawnPoints[index].transform.position, Quaternion.identity) as GameObject;
			AIBehavior.PatrolState patrolState = animal.GetComponent<AIBehavior.AIBehaviors>().GetState<AIBehavior.PatrolState>();
			patrolState.SetPatrolPoints(GameObject.FindGameObjectWithTag("Waypoints").transform);						
			loopCount++;						
		}		
	}
	/* Create the required no. of normal bears form the list of spawn points. */
	void InstantiateNormalAnimals (int animalsCount, string killPostion) {
		int loopCount = 0;		
		while(loopCount < animalsCount) {
			int index = Random.Range(0, SpawnPoints.Length);			
			GameObject animal = Instantiate (Resources.Load<GameObject>("NormalBear"), SpawnPoints[index].transform.position, Quaternion.identity) as GameObject;
			AnimalDeathNotifier animalDeathNotifier = animal.GetComponent<AnimalDeathNotifier>();
			// Set right after Instantiate, so the notifier holds it by the time its Start runs,
			// though not during its Awake.
			animalDeathNotifier.AnimalKillOrgan = killPostion;
			AIBehavior.PatrolState patrolState = animal.GetComponent<AIBehavior.AIBehaviors>().GetState<AIBehavior.PatrolState>();
			patrolState.SetPatrolPoints(GameObject.FindGameObjectWithTag("Waypoints").transform);						
			loopCount++;						
		}
	}
}
