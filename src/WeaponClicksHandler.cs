/*
 * Gun choice button. On click it requests an interstitial ad, stores GunValue under SelectedGun in
 * PlayerPrefs, and loads the next scene by build index.
 */
using UnityEngine;

public class WeaponClicksHandler : MonoBehaviour {

    public int GunValue;
    private HelperFunctions _helper;
    private AdsController _ads;
    void Awake()
    {
        _helper = new HelperFunctions();
        this._ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<AdsController>();
    }

	void Start () {
	
	}
	
	void Update () {
	
	}
    private void OnClick()
    {
        _ads.ShowInterstitialAd();
        // Written before the scene load so that the next scene can read it.
        PlayerPrefs.SetInt("SelectedGun", GunValue);
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
