/* Stand-in for the UI library's widgets that the game's scripts use. A click comes to a button as
 * the OnClick message, as the library sends it, and the button calls the methods set in onClick. */
using System;
using UnityEngine;

public class UIPlaySound : MonoBehaviour {
}

public class UISprite : MonoBehaviour {
	public float fillAmount = 1;
}

public class UILabel : MonoBehaviour {
	public string text;
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
	public Color disabledColor;
	public Action onClick;

	void OnClick () {
		if (onClick != null) { onClick(); }
	}
}
