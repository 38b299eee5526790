/*
 * Shows HUD text and end-of-level windows, switching objects on and off through a HelperFunctions
 * instance made in Start. The clear and failed windows each open only when the other and the pause
 * window are inactive, so the first window shown stays.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {
	
	public GameObject LevelClearWindow;
	public GameObject LevelFailedWindow;
	public GameObject MainPanelWindow;
	public GameObject PausedWindow;
	public TextMesh LevelFailedText;
	public TextMesh LevelClearedText;
	public TextMesh BodyPartText;
	public TextMesh GameModeLabel;
	public TextMesh DescriptionLabel;
	
	/* Local variables. */
	private HelperFunctions _helper;
	
	// Use this for initialization
	void Start () {
        // Any show call made before Start runs finds _helper still null.
        _helper = new HelperFunctions();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetModeLabel(string value) {		
		GameModeLabel.text = value;
	}
	
	public void UpdateKillLabel(string value) {
		// UpdateKillLabel, SetKillLable and SetDescriptionLabel all write DescriptionLabel, so the
		// last call wins.
		DescriptionLabel.text = value;
	}
	
	public void SetKillLable(string value) {
		DescriptionLabel.text = value;
	}
	
	public void ShowBodyPartText(string text) {
		_helper.EnableDisable(BodyPartText.gameObject, true);
		BodyPartText.text = text;
	}
	
	public void ShowLevelClearWindow() {
		// Leaves the main panel shown if the level already failed or is paused.
		if(!LevelFailedWindow.activeSelf && !PausedWindow.activeSelf) {
			_helper.EnableDisable(LevelClearWindow, true);
			_helper.EnableDisable(MainPanelWindow, false);
		}	
	}
	
	public void ShowFailedWindow(string displayText) {
		if(!LevelClearWindow.activeSelf && !PausedWindow.activeSelf) {			
			_helper.EnableDisable(LevelFailedWindow, true);
			_helper.EnableDisable(MainPanelWindow, false);
			// The text is set only when the window opens; blocked calls leave it unchanged.
			LevelFailedText.text = displayText;
		}
	}
	
	public void SetDescriptionLabel(string Text) {
		DescriptionLabel.text = Text;
	}
}
