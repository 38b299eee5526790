/*
 * Sets up the gun selection screen on start: it logs the screen, then applies the stored sound and
 * music choices. Every UIPlaySound gathered in Awake is switched on or off through
 * HelperFunctions, and the BackgroundMusic object is activated or deactivated. Escape leaves for
 * the main menu scene, and quitting erases both stored choices.
 */
using UnityEngine;

public class GunSelectionSounds: MonoBehaviour {

    public GameObject BackgroundMusic;
    private HelperFunctions _helper;
    public UIPlaySound[] _uiPlaySounds;

    private void Awake()
    {
        _helper = new HelperFunctions();
        // Gathered in Awake so that Start can toggle them. Only UIPlaySound components that are
        // active at this point are collected.
        _uiPlaySounds = FindObjectsOfType<UIPlaySound>();
    }
    
    void Start()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("MainMenu");
        }
        if (PlayerPrefs.HasKey("EnableSounds"))
        {
            Debug.Log("Have the Key");
            // Only 0 and 1 are acted on; any other stored value leaves the sounds as they are.
            if (PlayerPrefs.GetInt("EnableSounds") == 0)
            {
                Debug.Log("Got at 0 value");
                _helper.DisableSounds(_uiPlaySounds);
            }
            else if (PlayerPrefs.GetInt("EnableSounds") == 1)
            {
                Debug.Log("Got at 1 value");
                _helper.EnableSounds(_uiPlaySounds);
            }
        }
        if (PlayerPrefs.HasKey("EnableMusic"))
        {
            if (PlayerPrefs.GetInt("EnableMusic") == 0)
            {
                _helper.EnableDisable(BackgroundMusic, false);
            }
            else if (PlayerPrefs.GetInt("EnableMusic") == 1)
            {
                _helper.EnableDisable(BackgroundMusic, true);
            }
        }
    }

    void Update()
    {
        // While timeScale is 0, Escape does nothing.
        if (Input.GetKey(KeyCode.Escape) && Time.timeScale != 0)
        {
            Application.LoadLevel("HuntingMainMenu");
        }
    }

    private void OnApplicationQuit()
    {
        Debug.Log("Got You from Gun selection");
        // With both keys deleted, the next launch finds no stored choice, so Start leaves sounds
        // and music as the scene sets them.
        PlayerPrefs.DeleteKey("EnableMusic");
        PlayerPrefs.DeleteKey("EnableSounds");
    }
}
