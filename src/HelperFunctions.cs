/*
 * Small stateless helpers used by the menu scripts: setting a GameObject's active state, switching
 * the enabled flag on an array of UIPlaySound components, and asking an ads object for an
 * interstitial.
 */
using UnityEngine;
public class HelperFunctions
{

    /// <summary>
    /// Calls SetActive only when b differs from activeSelf, so asking for the current state changes
    /// nothing.
    /// </summary>
    public void EnableDisable(GameObject go,bool b)
    {
        if (b == true)
        {
            if (go.activeSelf == false)
            {
                go.SetActive(true);
            }
            else
            {
                return;
            }
        }
        else
        {
            if (go.activeSelf == true)
            {
                go.SetActive(false);
            }
            else
            {
                return;
            }
        }
    }
    public void EnableSounds(UIPlaySound[] sounds)
    {
        for (int i = 0; i < sounds.Length; i++)
        {

            sounds[i].enabled = true;
        }
    }
    public void DisableSounds(UIPlaySound[] sounds)
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            
            sounds[i].enabled = false;
            // Logs the scene name and the object name for each sound it switches off.
            Debug.Log(Application.loadedLevelName+ " " + sounds[i].name);
        }
    }

    public void ShowInterstitialAds(GameObject adsGo)
    {
        // adsGo must carry an AdsController component.
        adsGo.GetComponent<AdsController>().ShowInterstitialAd();
    }
}
