/*
 * Runs on the level selection screen. It logs the screen, then applies the stored music and sound
 * choices to BackgroundMusic and to every UIPlaySound found in Awake. Escape or PreviousScene
 * leaves the screen, and quitting clears both stored choices so they last only one run.
 */
using UnityEngine;

public class LevelSelectionClicksHandler : MonoBehaviour {

    private HelperFunctions _helper;
    private UIPlaySound[] _uiPlaySounds;
    public GameObject BackgroundMusic;
    private AdsController _ads;
    private void Awake()
    {
        _helper = new HelperFunctions();
        _ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<AdsController>();
        // Only UIPlaySound components that are active when Awake runs are collected and later
        // switched.
        _uiPlaySounds = FindObjectsOfType<UIPlaySound>();
    }
	void Start () {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Level Selection");
        }
        if (PlayerPrefs.HasKey("EnableMusic"))
        {
            // Only 0 and 1 are acted on; a missing key or any other value leaves the scene's own
            // setting.
            if (PlayerPrefs.GetInt("EnableMusic") == 0)
            {
                _helper.EnableDisable(BackgroundMusic, false);
            }
            else if (PlayerPrefs.GetInt("EnableMusic") == 1)
            {
                _helper.EnableDisable(BackgroundMusic, true);
            }
        }
        if (PlayerPrefs.HasKey("EnableSounds"))
        {
            if (PlayerPrefs.GetInt("EnableSounds") == 0)
            {
                _helper.DisableSounds(_uiPlaySounds);
            }
            else if (PlayerPrefs.GetInt("EnableSounds") == 1)
            {
                _helper.EnableSounds(_uiPlaySounds);
            }
        }
    }

    void Update () {

        if (Input.GetKey(KeyCode.Escape) && Time.timeScale != 0)
        {
            // Escape goes to a scene chosen by name, while PreviousScene goes back by build index.
            Application.LoadLevel("GunSelectionScene");
        }

    }

    public void PreviousScene()
    {
        _ads.ShowInterstitialAd();
        // Loads the scene one build index lower, so the build order must place the previous screen
        // directly before this one.
        Application.LoadLevelAsync(Application.loadedLevel - 1);
    }
    private void OnApplicationQuit()
    {
        PlayerPrefs.DeleteKey("EnableMusic");
        PlayerPrefs.DeleteKey("EnableSounds");
    }
}	
