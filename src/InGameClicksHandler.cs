/*
 * Handles the in-game menu buttons. Each button sets the time scale back to 1, loads a scene and
 * asks AdsController for an interstitial ad. The ads object and the game controller are found by
 * tag in Awake, so both tagged objects must exist in the scene.
 */
using UnityEngine;

public class InGameClicksHandler : MonoBehaviour
{

    private GameController _gameController;
    private HelperFunctions _helper;
    private AdsController _ads;


    private void Awake()
    {
        _helper = new HelperFunctions();
        this._ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<AdsController>();
       _gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    void Start()
    {
        if (GoogleAnalytics.instance)
        {
            // ActualLevel is the chosen LevelNo plus one, so the log shows the button's number:
            // for example, LevelNo 2 gives ActualLevel 3 and logs "Level 2".
            GoogleAnalytics.instance.LogScreen(Application.loadedLevelName + " Level " + (LoadXMLDataNew.ActualLevel-1));
        }
    }
    
    void Update()
    {

    }

    public void MainMenu()
    {
        Application.LoadLevel("SelectionMenu");
        // Time.timeScale is static and carries over into the next scene, so it is set back to 1
        // here.
        Time.timeScale = 1;
        _ads.ShowInterstitialAd();
    }

    public void Retry()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
        _ads.ShowInterstitialAd();
    }

    public void Proceed()
    {
        // Reloads the current scene, just as Retry does.
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1;
        _ads.ShowInterstitialAd();
    }
}
