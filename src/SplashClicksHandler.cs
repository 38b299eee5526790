/*
 * Splash screen controls. The music and sound buttons swap their on/off button pair, switch the
 * background sound object or the listed UIPlaySound components, and store the choice as 0 or 1
 * under EnableMusic or EnableSounds in PlayerPrefs, where the gun and level selection screens read
 * it. Escape or QuitInitialized replaces the new-game panel with the quit panel, and several
 * actions request an interstitial ad first. Both keys are deleted on quit, so a choice lasts only
 * one run.
 */
using UnityEngine;

public class SplashClicksHandler : MonoBehaviour {

    public GameObject MusicOnButton;
    public GameObject MusicOffButton;
    public GameObject SoundsOnButton;
    public GameObject SoundsOffButton;
    public GameObject BackgroundSound;
    /// <summary>
    /// Filled in the inspector, whereas the selection screens search the scene for their
    /// UIPlaySound components.
    /// </summary>
    public UIPlaySound[] _uiPlaySounds;
    public GameObject NewGamePanel;
    public GameObject QuitPanel;
    private AdsController _ads;
    private HelperFunctions _helper;

    void Start()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Main Menu");
        }
        // _ads and _helper are set in Start, so a button handler called before Start would find
        // them null.
        this._ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<AdsController>();

        _helper = new HelperFunctions();
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so QuitInitialized runs repeatedly. It
        // only sets active states, so the repeats change nothing.
        if(Input.GetKey(KeyCode.Escape))
        {
            QuitInitialized();
        }
    }

    public void Play()
    {
        _ads.ShowInterstitialAd();
        // The next build index must be the screen that follows the splash.
        Application.LoadLevelAsync(Application.loadedLevel+1);
    }

    public void MusicOff()
    {        
        _helper.EnableDisable(MusicOnButton, false);
        _helper.EnableDisable(MusicOffButton, true);
        _helper.EnableDisable(BackgroundSound, false);
        // Written as 0 or 1; the screens that read the key act only on these two values.
        PlayerPrefs.SetInt("EnableMusic", 0);
    }

    public void MusicOn()
    {
        _helper.EnableDisable(MusicOffButton, false);
        _helper.EnableDisable(MusicOnButton, true);
        _helper.EnableDisable(BackgroundSound, true);
        PlayerPrefs.SetInt("EnableMusic", 1);
    }

    public void SoundOff()
    {
        
        _helper.EnableDisable(SoundsOnButton, false);
        _helper.EnableDisable(SoundsOffButton, true);
        _helper.DisableSounds(_uiPlaySounds);
        PlayerPrefs.SetInt("EnableSounds", 0);
    }

    public void SoundOn()
    {
        _helper.EnableDisable(SoundsOffButton, false);
        _helper.EnableDisable(SoundsOnButton, true);
        _helper.EnableSounds(_uiPlaySounds);
        PlayerPrefs.SetInt("EnableSounds", 1);
    }

    public void QuitInitialized()
    {
        _helper.EnableDisable(NewGamePanel, false);
        _helper.EnableDisable(QuitPanel, true);
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.jungle.hunter");
    }

    public void QuitYes()
    {
        _ads.ShowInterstitialAd();
        Application.Quit();
    }

    public void QuitNo()
    {
        _ads.ShowInterstitialAd();
        _helper.EnableDisable(QuitPanel, false);
        // Restores the new-game panel, undoing QuitInitialized.
        _helper.EnableDisable(NewGamePanel, true);
    }
    /// <summary>
    /// Unity calls this on quit whatever its access level.
    /// </summary>
    public void OnApplicationQuit()
    {
        PlayerPrefs.DeleteKey("EnableMusic");
        PlayerPrefs.DeleteKey("EnableSounds");
    }
    
}
