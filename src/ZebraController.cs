/*
 * Spawns fleeing or normal zebra prefabs at random points tagged ZebraSpawnPoint, by the name
 * given to InstantiateAnimals. Start fills SpawnPoints, so any spawn call must come after Start.
 * Each zebra's patrol state is handed the transform of the object tagged Waypoints, and normal
 * zebras also get the kill-position string that their AnimalDeathNotifier holds.
 */
using UnityEngine;

public class ZebraController : MonoBehaviour {
	
	/* Local variables. */
	private ZebraModel _zebraModel;
	public GameObject[] SpawnPoints;
	
	void Awake () {
		_zebraModel = ZebraModel.Instance;
	}
	
	// Use this for initialization
	void Start () {
		// Any Inspector array is replaced; with no tagged objects, spawning fails on
		// SpawnPoints[0].
		SpawnPoints = GameObject.FindGameObjectsWithTag ("ZebraSpawnPoint");			
	}
	
	// Update is called once per frame
	void Update () {		
		
	}
	
	public void SetValues() {	
	}
	
	public void InstantiateAnimals(string name, int count, string killPosition) {
		// A name matching neither case is ignored, and a count of zero or less creates nothing.
		switch(name) {
			case "FleeingZebra":
				InstantiateFleeingAnimals(count, killPosition);
				break;			
			case "NormalZebra":
				InstantiateNormalAnimals(count, killPosition);
				break;					
		}
	} 
	/* Create the required no. of fleeing zebras form the list of spawn points. */
	void InstantiateFleeingAnimals (int animalsCount, string killPostion) {
		int loopCount = 0;			
		while(loopCount < animalsCount) {					
			// Integer Random.Range excludes the upper bound, so with 3 points index is 0, 1 or 2;
			// points can be reused within one call.
			int index = Random.Range(0, SpawnPoints.Length);
			GameObject animal = Instantiate(Resources.Load<GameObject>("FleeingZebra"), SpawnPoints[index].transform.position, Quaternion.identity) as GameObject;
			AIBehavior.PatrolState patrolState = animal.GetComponent<AIBehavior.AIBehaviors>().GetState<AIBehavior.PatrolState>();
			// Looked up again for each zebra; the scene must hold an object tagged Waypoints.
			patrolState.SetPatrolPoints(GameObject.FindGameObjectWithTag("Waypoints").transform);						
			loopCount++;						
		}		
	}
	/* Create the required no. of normal zebras form the list of spawn points. */
	void InstantiateNormalAnimals (int animalsCount, string killPostion) {
		int loopCount = 0;		
		while(loopCount < animalsCount) {
			int index = Random.Range(0, SpawnPoints.Length);			
			GameObject animal = Instantiate (Resources.Load<GameObject>("NormalZebra"), SpawnPoints[index].transform.position, Quaternion.identity) as GameObject;
			AnimalDeathNotifier animalDeathNotifier = animal.GetComponent<AnimalDeathNotifier>();
			// Assigned before the zebra's Start runs, since Instantiate only runs Awake straight
			// away.
			animalDeathNotifier.AnimalKillOrgan = killPostion;
			AIBehavior.PatrolState patrolState = animal.GetComponent<AIBehavior.AIBehaviors>().GetState<AIBehavior.PatrolState>();
			patrolState.SetPatrolPoints(GameObject.FindGameObjectWithTag("Waypoints").transform);						
			loopCount++;						
		}
	}
}
