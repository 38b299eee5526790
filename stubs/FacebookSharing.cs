/* Stand-in for the social share: it prints that a share was asked for and reaches no network. */
using UnityEngine;

public class FacebookSharing : MonoBehaviour {
	public void ShareScoreOnFB () {
		Debug.Log("Share: a share of the score was asked for");
	}
}
