/*
 * Spawns goat prefabs at random points tagged GoatSpawnPoint, choosing the fleeing or normal
 * variant by the name given to InstantiateAnimals. Start fills SpawnPoints, so spawning needs
 * Start to have run first. Each goat's patrol state receives the transform of the object tagged
 * Waypoints, and normal goats also get the kill-position string.
 */
using AIBehavior;
using UnityEngine;

public class GoatController : MonoBehaviour {
	
	private GoatModel _goatModel;
	public GameObject[] SpawnPoints;
	
	void Awake () {
		_goatModel = GoatModel.Instance;
	}
	
	// Use this for initialization
	void Start () {
		// Overwrites any Inspector value; with no tagged objects, spawning fails on
		// SpawnPoints[0].
		SpawnPoints = GameObject.FindGameObjectsWithTag ("GoatSpawnPoint");			
	}
	
	// Update is called once per frame
	void Update () {		
		
	}
	
	public void SetValues() {	
	}
	
	public void InstantiateAnimals(string name, int count, string killPosition) {
		// Unmatched names are ignored, and a count of zero or less spawns nothing.
		switch(name) {
		case "FleeingGoat":
			InstantiateFleeingAnimals(count, killPosition);
			break;			
		case "NormalGoat":
			InstantiateNormalAnimals(count, killPosition);
			break;					
		}
	} 
	/* Create the required no. of fleeing Goats form the list of spawn points. */
	void InstantiateFleeingAnimals (int animalsCount, string killPostion) {
		int loopCount = 0;			
		while(loopCount < animalsCount) {					
			// The upper bound is excluded: with 4 points index ranges from 0 to 3, and repeats are
			// allowed.
			int index = Random.Range(0, SpawnPoints.Length);
            GameObject animal = Instantiate(Resources.Load<GameObject>("FleeingGoat"), SpawnPoints[index].transform.position, Quaternion.identity) as GameObject;
            PatrolState patrolState = animal.GetComponent<AIBehaviors>().GetState<PatrolState>();
            // The tag lookup runs once per goat, and it needs an object tagged Waypoints in the
            // scene.
            patrolState.SetPatrolPoints(GameObject.FindGameObjectWithTag("Waypoints").transform);						
			loopCount++;						
		}		
	}
	/* Create the required no. of normal Goats form the list of spawn points. */
	void InstantiateNormalAnimals (int animalsCount, string killPostion) {
		int loopCount = 0;		
		while(loopCount < animalsCount) {
			int index = Random.Range(0, SpawnPoints.Length);			
			GameObject animal = Instantiate (Resources.Load<GameObject>("NormalGoat"), SpawnPoints[index].transform.position, Quaternion.identity) as GameObject;
			AnimalDeathNotifier animalDeathNotifier = animal.GetComponent<AnimalDeathNotifier>();
			// Assigned before the goat's Start runs, since Instantiate only calls Awake at once.
			animalDeathNotifier.AnimalKillOrgan = killPostion;
            PatrolState patrolState = animal.GetComponent<AIBehaviors>().GetState<PatrolState>();
			patrolState.SetPatrolPoints(GameObject.FindGameObjectWithTag("Waypoints").transform);						
			loopCount++;						
		}
	}
}
