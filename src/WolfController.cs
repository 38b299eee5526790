/*
 * Spawns wolf prefabs, or fleeing zebra prefabs, at random points tagged WolfSpawnPoint, picked by
 * the name passed to InstantiateAnimals. Because Start fills SpawnPoints, spawn calls must follow
 * it. Each animal's patrol state is pointed at the Waypoints object, and normal wolves also get
 * the kill-position string in their AnimalDeathNotifier.
 */
using UnityEngine;

public class WolfController : MonoBehaviour {
	
	/* Local variables. */
	private WolfModel _wolfModel;
	public GameObject[] SpawnPoints;
	
	void Awake () {
		_wolfModel = WolfModel.Instance;
	}
	
	// Use this for initialization
	void Start () {
		// Replaces whatever the Inspector held; an empty result makes each spawn fail on
		// SpawnPoints[0].
		SpawnPoints = GameObject.FindGameObjectsWithTag ("WolfSpawnPoint");			
	}
	
	// Update is called once per frame
	void Update () {		
		
	}
	
	public void SetValues() {	
	}
	
	public void InstantiateAnimals(string name, int count, string killPosition) {
		switch(name) {
			// This case matches FleeingZebra and spawns FleeingZebra prefabs at the wolf spawn
			// points.
			case "FleeingZebra":
				InstantiateFleeingAnimals(count, killPosition);
				break;			
			case "NormalWolf":
				InstantiateNormalAnimals(count, killPosition);
				break;					
		}
	} 
	/* Create the required no. of fleeing zebras form the list of spawn points. */
	void InstantiateFleeingAnimals (int animalsCount, string killPostion) {
		int loopCount = 0;			
		while(loopCount < animalsCount) {					
			// Random.Range with ints excludes the maximum, so with 5 points index runs from 0 to
			// 4, and picks may repeat.
			int index = Random.Range(0, SpawnPoints.Length);
			GameObject animal = Instantiate(Resources.Load<GameObject>("FleeingZebra"), SpawnPoints[index].transform.position, Quaternion.identity) as GameObject;
			AIBehavior.PatrolState patrolState = animal.GetComponent<AIBehavior.AIBehaviors>().GetState<AIBehavior.PatrolState>();
			patrolState.SetPatrolPoints(GameObject.FindGameObjectWithTag("Waypoints").transform);						
			loopCount++;						
		}		
	}
	/* Create the required no. of normal wolves form the list of spawn points. */
	void InstantiateNormalAnimals (int animalsCount, string killPostion) {
		int loopCount = 0;		
		while(loopCount < animalsCount) {
			int index = Random.Range(0, SpawnPoints.Length);			
			GameObject animal = Instantiate (Resources.Load<GameObject>("NormalWolf"), SpawnPoints[index].transform.position, Quaternion.identity) as GameObject;
			AnimalDeathNotifier animalDeathNotifier = animal.GetComponent<AnimalDeathNotifier>();
			// Set before the wolf's Start runs, since only Awake runs inside Instantiate.
			animalDeathNotifier.AnimalKillOrgan = killPostion;
			AIBehavior.PatrolState patrolState = animal.GetComponent<AIBehavior.AIBehaviors>().GetState<AIBehavior.PatrolState>();
			patrolState.SetPatrolPoints(GameObject.FindGameObjectWithTag("Waypoints").transform);						
			loopCount++;						
		}
	}
}
