/*
 * A placeholder MonoBehaviour whose coroutine Start only waits one second, plus XML-serializable
 * classes in which a root GameData holds repeated Maps elements, each holding repeated level
 * elements.
 */
using UnityEngine;
using System.Collections;

public class DummyCheck : MonoBehaviour {

	public GameObject SelctedButton;

	void Awake () {
	}
	// Use this for initialization
	IEnumerator Start () {		
		// Unity runs an IEnumerator Start as a coroutine; it ends after this wait without doing
		// anything else.
		yield return new WaitForSeconds(1);			
	}	
	// Update is called once per frame
	void Update () {		
	}
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]	
public class GameData {	
    private GameDataMaps[] mapsField;
    /// <summary>
    /// With no wrapper element, each &lt;Maps&gt; child of the root becomes one entry of this
    /// array.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Maps")]
	public GameDataMaps[] Maps {
		get {
			return this.mapsField;
		}
		set {
			this.mapsField = value;
		}
	}
}

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class GameDataMaps {  
    private GameDataMapsLevel[] levelField;  
    /// <summary>
    /// Each &lt;level&gt; element inside a Maps element becomes one entry here.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("level")]
	public GameDataMapsLevel[] level {
		get {
			return this.levelField;
		}
		set {
			this.levelField = value;
		}
	}
}
