/*
 * Loads the text asset gamedataXML from Resources in its constructor and deserializes it into a
 * GameData object, which it exposes read-only.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

public class XMLDataLoader
{
    private const string FileName = "gamedataXML";

    private readonly GameData _gameData;

    public GameData GameData
    {
        get { return _gameData; }
    }

    public XMLDataLoader()
    {
        var asset = Resources.Load(FileName) as TextAsset;

        // If the asset is missing, GameData stays null; if the XML is malformed, Deserialize
        // throws from the constructor.
        if (asset != null)
        {
            var xmlSerializer = new XmlSerializer(typeof(GameData));
            var xmlDocumentReader = System.Xml.XmlReader.Create(new StringReader(asset.text));
            _gameData = (GameData)xmlSerializer.Deserialize(xmlDocumentReader);         
        }
    }
    private void Start()
    {

    }

    private void Update()
    {

    }
}
