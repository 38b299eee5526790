using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Runs one level: places the player, applies the saved gun and sound settings, counts down, and
/// opens the clear or failed window.
/// </summary>
public class GameController : MonoBehaviour {
	
	public enum GameMode{Arcade, TimeTrial};	
	
	public GameObject Player;
	public GameObject LevelClearWindow;
	public GameObject LevelFailWindow;
	public GameObject KillStats;
	public GameObject PauseWindow;
	public GameObject MainPanel;
	public GameObject [] PlayerSpawnPoints;		
	public GameMode GamePlayMode = GameMode.TimeTrial;	
	public TextMesh EnemiesKilled;
	public TextMesh LevelFailedText;
    /* Local variables. */
    private LevelController _levelController;
    private EnemyDeathController _enemyDeathController;    
    private int _timer;
    private int _timeLeft;
    private bool _timeOver;
    public GUIController _guiController;
	
	/// <summary>
	/// Time.timeScale is global and outlives scene loads, so the 0 set by LevelFailed would
	/// otherwise freeze the next scene.
	/// </summary>
	void Awake() {	
		/* Set the game time scale. */
		Time.timeScale = 1.0f;
		/* Get refrences. */
        _guiController = GameObject.FindGameObjectWithTag("GUIController").GetComponent<GUIController>();
		_levelController = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
        _enemyDeathController = GameObject.FindGameObjectWithTag ("EnemyController").GetComponent<EnemyDeathController>();
		PlayerSpawnPoints = GameObject.FindGameObjectsWithTag ("PlayerSpawnPoints");
	}
	
	// Use this for initialization
	IEnumerator Start () {
		// Waiting one frame lets every other object's Start finish first, such as the spawn point
		// lookups, before the level is prepared.
		yield return null;		
		PrepareLevel();
	}
	/* Set the player on one of the spawn points. */
	void SetPlayerPosition () {
		int index = UnityEngine.Random.Range (0, PlayerSpawnPoints.Length);
		Player.transform.position = PlayerSpawnPoints [index].transform.position;
	}
	// Update is called once per frame
	void Update () {
		/* Escape key to load main menu. */		
		if (Input.GetKey (KeyCode.Escape) && Time.timeScale != 0) {
            Application.LoadLevel("SelectionMenu");
        }
		
        // Whole seconds since the scene loaded. Example: a 120 s limit with 45.7 s elapsed gives
        // 75 left, shown as 01:15.
        _timer = (int)Time.timeSinceLevelLoad;
		_timeLeft = _levelController.GetTotalTime() - _timer;				
        if (_timeLeft > 0)
        {	
			_guiController.SetModeLabel(TimeFormatter(_timeLeft));			
        }
        else if (!_timeOver)
        {
            // Once only: Update keeps running after the level ends, and ResetValues sets the time to 0.
            _timeOver = true;
            TimeOver(); // end level
        }
	}

    /* Show level clear window. */
    public IEnumerator LevelClear () {
        // This is scaled time, so the wait does not advance while timeScale is 0.
        yield return new WaitForSeconds(3);
		_guiController.ShowLevelClearWindow();
        // The key is built from ActualLevel, e.g. "Level 3 Unlocked" set to 1 when ActualLevel is
        // 3.
        PlayerPrefs.SetInt("Level " + LoadXMLDataNew.ActualLevel + " Unlocked", 1);
        yield return null;
    }

    /* Show the level failed window and stop further game play. */
    public IEnumerator LevelFailed (string deathCase) {
        // After 2 s of scaled time, the level model is reset before the window is shown.
        yield return new WaitForSeconds (2f);			
		_levelController.ResetValues();
        // A cause not listed resets the level but shows no window and leaves time running.
        switch (deathCase) {
			case "PlayerKilled":				
				_guiController.ShowFailedWindow("You were Killed...!");
				Time.timeScale = 0;
				break;
			case "TimeOver":				
				_guiController.ShowFailedWindow("You ran out of time...!");
				Time.timeScale = 0;
				break;
			case "WrongShot":				
				_guiController.ShowFailedWindow("You failed to hit the spot...!");
				Time.timeScale = 0;
				break;
        }
    }
    // stop player from failing window appearing second time	
	void StopFire () {
		// With the tag cleared, the player no longer matches tag lookups.
		Player.tag = string.Empty;
		Player.GetComponent<CharacterController>().radius = 0;
		Player.GetComponent<CharacterController>().height = 0;
	}
	
	public void TimeOver() {
        StopFire();
        StartCoroutine(LevelFailed("TimeOver"));
    }
	
    /* Format the time to minutes and seconds (time in seconds.) */
    string TimeFormatter(int time)
    {
        int minutes = Mathf.FloorToInt(time / 60f);
        int seconds = Mathf.FloorToInt(time - minutes * 60);

        // 75 s gives 1 minute and 15 seconds, shown as "01:15".
        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void EnableGameObject (GameObject value) {
        if (!value.activeSelf) { value.SetActive(true); }
    }

    public void DisableGameObject (GameObject value) {
        if (value.activeSelf) { value.SetActive(false); }
    }

    public void EnemyKilled() {
		if (GamePlayMode == GameMode.Arcade){
            // Arcade shows progress such as "3 / 7"; other modes show only the kill count.
            _guiController.UpdateKillLabel(_enemyDeathController.KillCount + " / " + _enemyDeathController.NoOfEnemiesToKill);
		}
		else{
            _guiController.UpdateKillLabel(_enemyDeathController.KillCount.ToString());
		}
    }
	
	public void AnimalShot ( string organName ) {
        _guiController.ShowBodyPartText(organName);
	}
	
	public void AnimalKilled(string name) {
		_levelController.AnimalKilled(name);
	}
	
	public void MissionFailed () {
        StartCoroutine(LevelFailed("WrongShot"));
	}

    /* Initialization calls before the game starts. */
    public void PrepareLevel()
    {
        SetPlayerPosition();
        SetSelectedGun();
        CheckSoundStatus();
		_guiController.SetDescriptionLabel( _levelController.GetMissionDescription() );
    }

    /* Check game settings was made by using MainMenu. */
	public void CheckSoundStatus () {
        // With no saved key, or a value other than 0 or 1, the listener's pause state is left as
        // it is.
        if (PlayerPrefs.HasKey("EnableSounds")) {
            if (PlayerPrefs.GetInt("EnableSounds") == 0) { AudioListener.pause = true; }
            else if (PlayerPrefs.GetInt("EnableSounds") == 1) { AudioListener.pause = false; }
        }     
    }

    public void MoveToNextLevel() {
        _levelController.ResetValues();
        // This only resets the model and advances the static level counter; no scene is loaded
        // here.
        LoadXMLDataNew.ActualLevel++;
        Debug.Log(LoadXMLDataNew.ActualLevel);
    }

    public void ReplyLevel() {
    }
    /* Set the seleted gun. */
	public void SetSelectedGun() {				
		// A missing SelectedGun key reads as 0.
		Player.GetComponent<vp_FPWeaponHandler>().StartWeapon = PlayerPrefs.GetInt("SelectedGun");		
	}
	
	void OnApplicationQuit() {
        // Sound settings are removed on quit, so a new session starts with no EnableSounds key and
        // CheckSoundStatus leaves audio as it is.
        PlayerPrefs.DeleteKey("EnableMusic");
        PlayerPrefs.DeleteKey("EnableSounds");
    }
}
