/*
 * Holds a single shared kill count and kill position string. Because the constructor is private,
 * Instance is the only way to obtain it, so all callers read and write the same values for the
 * whole run.
 */
using UnityEngine;

public class StagModel
{

    private int _numberOfAnimalsToKill;

    private static StagModel _instance;

    private string _killPosition;

    private StagModel()
    {

    }

    public static StagModel Instance
    {
        get
        {
            if (_instance == null)
            {
                // Built on the first access; later accesses reuse it.
                _instance = new StagModel();
                return _instance;
            }
            else
            {
                return _instance;
            }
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
