/* Stand-in for the analytics plugin: it prints each screen that the game logs and sends nothing. */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
	public static GoogleAnalytics instance;

	void Awake () {
		instance = this;
	}

	public void LogScreen (string title) {
		Debug.Log("Analytics: screen " + title);
	}
}
