/*
 * Drives a loading screen. LoadLevelWithProgress starts a coroutine that begins an asynchronous
 * scene load; until the load finishes, it copies the load's progress into the bar's fill amount
 * and a percentage label once per frame.
 */
using UnityEngine;
using System.Collections;

public class LoadingProgress : MonoBehaviour {

    private float _loadingProgress;
    public UISprite ProgressBar;
    public UILabel PercentageText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }

    public void LoadLevelWithProgress(string LevelName)
    {
        Debug.Log("I'm Called in progress bar");
        StartCoroutine(DisplayLoadingScreen(LevelName));
    }

    private IEnumerator DisplayLoadingScreen(string level)
    {
        Debug.Log("Asked to display");
        // progress runs from 0 to 1; for example, 0.456 fills the bar to 0.456 and shows "Loading
        // 46%" after rounding.
        AsyncOperation async = Application.LoadLevelAsync(level);
        while (!async.isDone)
        {
            _loadingProgress = async.progress;            
            ProgressBar.fillAmount = _loadingProgress;
            PercentageText.text = "Loading " + Mathf.Round(_loadingProgress * 100) + "%";
            Debug.Log(Mathf.Round(_loadingProgress * 100));
            // Waits one frame so that the bar and label can redraw between updates.
            yield return null;
        }
    }
}
