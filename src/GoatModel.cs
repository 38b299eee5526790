/*
 * Holds one shared kill count and kill position string, reached only through Instance because the
 * constructor is private. Values set here persist across scene loads until something overwrites
 * them.
 */
using UnityEngine;

public class GoatModel
{

    private int _numberOfAnimalsToKill;

    private static GoatModel _instance;

    private string _killPostion;

    private GoatModel()
    {

    }

    public string KillPosition
    {
        set
        {
            _killPostion = value;
        }
        get
        {
            return _killPostion;
        }
    }

    public static GoatModel Instance
    {
        get
        {
            if (_instance == null)
            {
                // The first access creates the object; later accesses return that same object.
                _instance = new GoatModel();
                return _instance;
            }
            else
            {
                return _instance;
            }
        }
    }

    public int NumberOfAnimalsToKill
    {
        set
        {
            _numberOfAnimalsToKill = value;
        }
        get
        {
            return _numberOfAnimalsToKill;
        }
    }
}
