/*
 * Reads level data from an XML resource and sets up the current level. GameDataMapsLevel and
 * GameDataLevelAnimals are the serializer shapes for one level entry and one animal entry, and
 * LoadXMLDataNew reads level ActualLevel of map MapNo, both counted from 1. On Start it first
 * hands each animal entry to the matching species controller, then resets LevelController and
 * passes it the description, the time limit and the target count for each species. The species
 * controllers come from the inspector, while GameController and LevelController are found by tag.
 */
using UnityEngine;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System;

/// <summary>
/// XML shape of one level entry. Child element names follow the property names, for example
/// LevelTime, Lion or Description.
/// </summary>
[System.Serializable]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GameDataMapsLevel {
    
    private string nameField;
    
    /// <summary>
    /// Each byte value in the XML must lie between 0 and 255, or deserialization fails.
    /// </summary>
    private byte levelTimeField;
    
    private GameDataLevelAnimals[] animalsField;
    
    private byte lionField;
    
    private byte wolfField;

    private byte bearField;

    private byte stagField;

    private byte zebraField;

    private byte goatField;

    private byte noOfAnimalsToKillField;
    
    private string descriptionField;
    
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    public byte LevelTime {
        get {
            return this.levelTimeField;
        }
        set {
            this.levelTimeField = value;
        }
    }
    
    /// <summary>
    /// With XmlElement on the array, each Animals element sits directly in the level entry with no
    /// wrapping list element.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Animals")]
    public GameDataLevelAnimals[] Animals {
        get {
            return this.animalsField;
        }
        set {
            this.animalsField = value;
        }
    }

    public byte Lion {
        get {
            return this.lionField;
        }
        set {
            this.lionField = value;
        }
    }

    public byte Wolf
    {
        get
        {
            return this.wolfField;
        }
        set
        {
            this.wolfField = value;
        }
    }

    public byte Bear
    {
        get
        {
            return this.bearField;
        }
        set
        {
            this.bearField = value;
        }
    }

    public byte Stag
    {
        get
        {
            return this.stagField;
        }
        set
        {
            this.stagField = value;
        }
    }

    public byte Zebra
    {
        get
        {
            return this.zebraField;
        }
        set
        {
            this.zebraField = value;
        }
    }

    public byte Goat
    {
        get
        {
            return this.goatField;
        }
        set
        {
            this.goatField = value;
        }
    }

    public byte NoOfAnimalsToKill
    {
        get
        {
            return this.noOfAnimalsToKillField;
        }
        set
        {
            this.noOfAnimalsToKillField = value;
        }
    }
    
    public string Description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }
}

/// <summary>
/// One animal entry. name and killPosition are read from attributes and the count from the element
/// text, so &lt;Animals name="..." killPosition="..."&gt;3&lt;/Animals&gt; gives a Value of 3.
/// </summary>
[System.Serializable]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class GameDataLevelAnimals {
    
    private string nameField;
    
    private string killPositionField;
    
    private byte valueField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string killPosition {
        get {
            return this.killPositionField;
        }
        set {
            this.killPositionField = value;
        }
    }
    
    [System.Xml.Serialization.XmlTextAttribute()]
    public byte Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}


public class LoadXMLDataNew : MonoBehaviour
{
    public XMLDataLoader XmlData;
    /// <summary>
    /// Level number counting from 1; the selection button stores LevelNo + 1 here, and it is read
    /// as level[ActualLevel - 1].
    /// </summary>
    public static int ActualLevel = 1;
    /// <summary>
    /// Map number counting from 1, read as Maps[MapNo - 1].
    /// </summary>
    public static int MapNo = 1;
    public LionController _lionController;
    public BearController _bearController;
    public WolfController _wolfController;
    public ZebraController _zebraController;
    public StagController _stagController;
    public GoatController _goatController;
    private GameController _gameController;
    private GUIController _guiController;
    private LevelController _levelController;

    void Awake()
    {

        // The constructor reads and deserializes the XML resource at once, so the data is ready
        // before Start runs.
        this.XmlData = new XMLDataLoader();

        // Both tagged objects must be in the scene, or this line throws.
        _gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        _levelController = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
    }

    // Use this for initialization
    void Start()
    {
        RecieveData();
    }

    private void RecieveData()
    {
        // Animals are handed to their controllers first; the level values are reset and filled
        // afterwards.
        AnimalData();
        LevelData();
    }

    /// <summary>
    /// Splits on commas and parses each piece with the invariant culture, so "1.5,2" gives {1.5, 2}
    /// on any device locale. Null input returns null, and an empty or non-numeric piece makes
    /// float.Parse throw.
    /// </summary>
    private float[] SplitAndParse(string text)
    {
        if (text != null)
        {
            float[] _data;
            string[] _tempData;

            _tempData = text.Split(',');
            _data = new float[_tempData.Length];
            for (int i = 0; i < _data.Length; i++)
            {
                _data[i] = float.Parse(_tempData[i], CultureInfo.InvariantCulture.NumberFormat);
            }
            return _data;
        }
        else
        {
            return null;
        }
    }

    private void AnimalData()
    {
        // Each entry is routed by a case-sensitive substring test on its name, in the order Stag,
        // Zebra, Goat, Lion, Bear, Wolf. The first match wins, and a name that matches none of
        // these is skipped.
        for (int j = 0; j < this.XmlData.GameData.Maps[MapNo-1].level[ActualLevel - 1].Animals.Length; j++)
        {
            if (this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name.Contains("Stag"))
            {
                // Each controller receives the full entry name, the count from the element text
                // and the killPosition attribute.
                _stagController.InstantiateAnimals(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].Value, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].killPosition);
            }
            else if (this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name.Contains("Zebra"))
            {
                _zebraController.InstantiateAnimals(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].Value, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].killPosition);
            }
            else if (this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name.Contains("Goat"))
            {
                _goatController.InstantiateAnimals(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].Value, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].killPosition);
            }
            else if (this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name.Contains("Lion"))
            {
                _lionController.InstantiateAnimals(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].Value, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].killPosition);
            }
            else if (this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name.Contains("Bear"))
            {
                _bearController.InstantiateAnimals(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].Value, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].killPosition);
            }
            else if (this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name.Contains("Wolf"))
            {
                _wolfController.InstantiateAnimals(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].name, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].Value, this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Animals[j].killPosition);
            }
        }
    }

    private void LevelData()
    {
        // The level model is static, so the values of a level played before are cleared first.
        _levelController.ResetValues();
        // LevelTime is a byte, so the time limit handed over is at most 255.
        _levelController.SetLevelValues(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Description, this.ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].LevelTime));
        
        // A species gets a target only when its count is above zero. A missing element
        // deserializes as 0, so that species keeps whatever ResetValues left.
        if (ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Lion) > 0)
        {
            _levelController.SetTargetValues("Lion", ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Lion));
        }
        if (ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Bear) > 0)
        {
            _levelController.SetTargetValues("Bear", ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Bear));
        }
        if (ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Stag) > 0)
        {
            _levelController.SetTargetValues("Stag", ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Stag));
        }
        if (ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Goat) > 0)
        {
            _levelController.SetTargetValues("Goat", ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Goat));
        }
        if (ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Wolf) > 0)
        {
            _levelController.SetTargetValues("Wolf", ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Wolf));
        }
        if (ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Zebra) > 0)
        {
            _levelController.SetTargetValues("Zebra", ByteToInt(this.XmlData.GameData.Maps[MapNo - 1].level[ActualLevel - 1].Zebra));
        }
    }

    // Update is called once per frame
    void Update()
    {


    }
    private int ParseInteger(string text)
    {
        int _data;
        // If parsing fails, TryParse sets _data to 0, so null, empty or non-numeric text yields 0.
        int.TryParse(text, out _data);
        return _data;
    }

    /// <summary>
    /// Implicit widening: each byte from 0 to 255 becomes the same int.
    /// </summary>
    private int ByteToInt(byte value)
    {
        return value;
    }
}
