/*
 * Level button on the selection screen. At start it disables the button if no unlock entry for its
 * level exists in PlayerPrefs. On click it records the chosen level in LoadXMLDataNew.ActualLevel,
 * hides the selection views, shows the loading window with an asynchronous load, and then shows an
 * interstitial ad.
 */
using UnityEngine;

public class LevelSelectionButton : MonoBehaviour {

    public string LevelName;
    public int LevelNo;
    public GameObject LoadingWindow;
    public GameObject SelectionWindow;
    public GameObject DraggableView;
    private HelperFunctions _helper;
    private GameObject _ads;
    // Use this for initialization
    void Start()
    {

        _helper = new HelperFunctions();
        _ads = GameObject.FindGameObjectWithTag("AdsGameObject");

        // The disabled tint is set before the lock check, so a locked button is drawn in white.
        this.GetComponent<UIButton>().disabledColor = Color.white;
        // Level 0 and below keep the button's scene state. Higher numbers need a key such as
        // "Level 3 Unlocked" to stay enabled.
        if (LevelNo > 0)
        {
            if (PlayerPrefs.HasKey("Level " + LevelNo + " Unlocked"))
            {
                this.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                this.GetComponent<UIButton>().isEnabled = false;
                // Requires a child named Overlay carrying a UILabel.
                gameObject.transform.FindChild("Overlay").GetComponent<UILabel>().enabled = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnClick()
    {       
        // Stored as one above LevelNo. LoadXMLDataNew subtracts one to index its level array, so
        // LevelNo 0 reads the first level.
        LoadXMLDataNew.ActualLevel = LevelNo+1;
        _helper.EnableDisable(DraggableView, false);
        _helper.EnableDisable(SelectionWindow, false);
        _helper.EnableDisable(LoadingWindow, true);
        // LoadingWindow must carry LoadingProgress, and it is activated first so that its
        // coroutine can start.
        LoadingWindow.GetComponent<LoadingProgress>().LoadLevelWithProgress(LevelName);
        _helper.ShowInterstitialAds(_ads);
    }
}
