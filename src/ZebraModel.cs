/*
 * Holds one shared kill count and kill position string, reached only through Instance since the
 * constructor is private. Values set by any caller persist for all callers during the run.
 */
using UnityEngine;

public class ZebraModel
{

    private int _numberOfAnimalsToKill;

    private static ZebraModel _instance;

    private string _killPosition;

    private ZebraModel()
    {

    }
    
    public static ZebraModel Instance
    {
        get
        {
            if (_instance == null)
            {
                // Created once, on the first read; the same object is returned afterwards.
                _instance = new ZebraModel();
                
            }
            return _instance;
        }
    }

    public string KillPosition
    {
        set
        {
            _killPosition = value;
        }
        get
        {
            return _killPosition;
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
