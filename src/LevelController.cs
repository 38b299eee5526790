/*
 * Holds a level's rules and progress in the LevelModel singleton: mission text, time limit,
 * per-animal targets and kill counts. SetTargetValues fills the targets, AnimalKilled counts only
 * kills that still fit a target, and CheckLevelStatus starts GameController.LevelClear once the
 * counted total meets the required total. The wave number lives on the LevelModel type instead of
 * the instance, and ResetValues clears everything except that wave number.
 */
using UnityEngine;
 
public class LevelController : MonoBehaviour {	

	/* Local Variables. */
	private EnemyDeathController _enemyDeathController;
	/// <summary>
	/// Every value read or written here, other than WaveNumber, goes through this shared instance.
	/// </summary>
	private LevelModel _levelModel;
    private GameController _gameController;
	void Awake () {
		// Both lookups need tagged objects in the scene and run in Awake, so they are ready before
		// any Start uses them.
		_enemyDeathController = GameObject.FindGameObjectWithTag ("EnemyController").GetComponent<EnemyDeathController>();
        _gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();		
		_levelModel = LevelModel.Instance;
	}
	
	// Use this for initialization
	void Start () {							
	}
	
	// Update is called once per frame
	void Update () {		
	}
	
	///* ************** Level requirements calculations. ************** *//
	///*=============== Mission description =================*///	
	/* Get the mission description. */
	public string GetMissionDescription () {
		return _levelModel.LevelDescription;
	}
	
	/* Set the mission description. */
	public void SetMissionDescription(string value) {
		_levelModel.LevelDescription = value;
	}
	
	public void SetLevelValues(string levelDescription, int time) {
		_levelModel.LevelDescription = levelDescription;
		// GameController.Update reads this through GetTotalTime on each frame to work out the time
		// left.
		_levelModel.MaxTimeInSeconds = time;
	}
	
	///*=============== Level number calculations. ================*///
	public void IncrementWave() {
		LevelModel.WaveNumber++;
	}
	
	/* Get wave number. */
	public int GetWaveNumber() {
		return LevelModel.WaveNumber;
	}
	
	/* Set the wave number. */
	public void SetWaveNumber(int value) {
		LevelModel.WaveNumber = value;
	}
	
	/* Reset the wave number. */
	public void ResetWaveNumber() {
		// Waves start at 1, the first case of SetCurrentLevel.
		LevelModel.WaveNumber = 1;
	}
	
	/* Set the no. of enemies to kill. */
	public void SetCurrentLevel() {
		// Waves 2 to 10 follow 2×wave+3, so wave 5 needs 13 kills, while wave 1 needs 4; any other
		// wave leaves the earlier value in place.
		switch(LevelModel.WaveNumber) {
			case 1: 
				_enemyDeathController.NoOfEnemiesToKill = 4;
              	break;
			case 2: 
				_enemyDeathController.NoOfEnemiesToKill = 7;
				break;
			case 3:
				_enemyDeathController.NoOfEnemiesToKill = 9;
				break;
			case 4:
				_enemyDeathController.NoOfEnemiesToKill = 11;
				break;
			case 5:
				_enemyDeathController.NoOfEnemiesToKill = 13;
				break;
	        case 6:
			    _enemyDeathController.NoOfEnemiesToKill = 15;
			    break;	        
			case 7:
			    _enemyDeathController.NoOfEnemiesToKill = 17;
			  	break;
			case 8:
        		_enemyDeathController.NoOfEnemiesToKill = 19;
				break;
			case 9:
        		_enemyDeathController.NoOfEnemiesToKill = 21;
				break;
			case 10:
        		_enemyDeathController.NoOfEnemiesToKill = 23;
				break;
			}
	}
	
	///*=============== Total time ================*///	
	public int GetTotalTime() {
		return _levelModel.MaxTimeInSeconds;
	}
	
	///*=============== Level Target values ================*///
	public void SetTargetValues (string animalName, int animalCount) {
		// Each call adds to TotalAnimalsToKill: Lion 3 then Bear 2 gives a total of 5. A repeated
		// call for the same animal replaces its target but still adds to the total, and unknown
		// names change nothing.
		switch (animalName) {
		case "Lion": 
			_levelModel.TargetLions = animalCount;			
			_levelModel.TotalAnimalsToKill+= animalCount;
			break;
		case "Wolf":
			_levelModel.TargetWolfs = animalCount;			
			_levelModel.TotalAnimalsToKill+= animalCount;
			break;
		case "Bear":
			_levelModel.TargetBears = animalCount;			
			_levelModel.TotalAnimalsToKill+= animalCount;
			break;
		case "Zebra":
			_levelModel.TargetZebras = animalCount;			
			_levelModel.TotalAnimalsToKill+= animalCount;
			break;	
		case "Goat":
			_levelModel.TargetGoats = animalCount;			
			_levelModel.TotalAnimalsToKill+= animalCount;
			break;	
		case "Stag":
			_levelModel.TargetStags = animalCount;			
			_levelModel.TotalAnimalsToKill+= animalCount;
			break;
		}
	}
	
	public void AnimalKilled(string animalName) {
		switch(animalName) {
		case "Lion":
			// A species with no target, or one whose target is already met, is ignored: with
			// TargetBears 2 and 2 bears killed, a third bear changes nothing.
			if(CheckValidKill(_levelModel.TargetLions, _levelModel.CurrentKilledLions)) {
				_levelModel.CurrentKilledAnimals+=1;
				_levelModel.CurrentKilledLions+=1;
				CheckLevelStatus();
			}
			break;
		case "Wolf":
			if(CheckValidKill(_levelModel.TargetWolfs, _levelModel.CurrentKilledWolfs)) {
				_levelModel.CurrentKilledAnimals+=1;
				_levelModel.CurrentKilledWolfs+=1;
				CheckLevelStatus();
			}
			break;
		case "Bear":
			if(CheckValidKill(_levelModel.TargetBears, _levelModel.CurrentKilledBears)) {
				_levelModel.CurrentKilledAnimals+=1;
				_levelModel.CurrentKilledBears+=1;
				CheckLevelStatus();
			}
			break;
		case "Zebra":
			if(CheckValidKill(_levelModel.TargetZebras, _levelModel.CurrentKilledZebras)) {
				_levelModel.CurrentKilledAnimals+=1;
				_levelModel.CurrentKilledZebras+=1;
				CheckLevelStatus();
			}
			break;
		case "Goat":
			if(CheckValidKill(_levelModel.TargetGoats, _levelModel.CurrentKilledGoats)) {
				_levelModel.CurrentKilledAnimals+=1;
				_levelModel.CurrentKilledGoats+=1;
				CheckLevelStatus();
			}
			break;
		case "Stag":
			if(CheckValidKill(_levelModel.TargetStags, _levelModel.CurrentKilledStags)) {
				_levelModel.CurrentKilledAnimals+=1;
				_levelModel.CurrentKilledStags+=1;
				CheckLevelStatus();
			}
			break;
		}
	}
	/* Check whether the killed animal is valid or not. */
	bool CheckValidKill (int targetAnimalCount, int currentKilledCount) {
		// A target of 0 always fails here, because animals not named in the level never count.
		if(targetAnimalCount > 0 && currentKilledCount < targetAnimalCount) {
			return true;
		}
		return false;
	}
	/* Check whether a level is successful or failed. */
	public void CheckLevelStatus() {		
		// The counted total stays at or below the required total when the targets are set once
		// each, since each species count stops at its target.
		if(_levelModel.CurrentKilledAnimals < _levelModel.TotalAnimalsToKill) {
			return;
		}
		else if(_levelModel.CurrentKilledAnimals == _levelModel.TotalAnimalsToKill) {
			// The coroutine runs on this component, and LevelClear waits 3 seconds before showing
			// the clear window.
			StartCoroutine(_gameController.LevelClear());
		}
	}
	/* Reset all level values. */
	public void ResetValues() {
		_levelModel.TargetLions = 0;
		_levelModel.TargetBears = 0;
		_levelModel.TargetWolfs = 0;
		_levelModel.TargetStags = 0;
		_levelModel.TargetGoats = 0;
		_levelModel.TargetZebras = 0;
		_levelModel.CurrentKilledLions = 0;
		_levelModel.CurrentKilledBears = 0;
		_levelModel.CurrentKilledWolfs = 0;
		_levelModel.CurrentKilledStags = 0;
		_levelModel.CurrentKilledGoats = 0;
		_levelModel.CurrentKilledZebras = 0;
		_levelModel.TotalAnimalsToKill = 0;
		_levelModel.CurrentKilledAnimals = 0;
		_levelModel.LevelDescription = string.Empty;
		// With the time at 0, GameController.Update sees no time left from the next frame on.
		_levelModel.MaxTimeInSeconds = 0; /* Max time to complete a level.  */
	}
}
