/*
 * Single shared store for the current level: its type, description, overall kill target and kill
 * count, a time limit, and target and killed counts for each animal. The instance is created on
 * first access and kept for the whole run, so a previous level's values remain until something
 * resets them. WaveNumber is a separate static counter that starts at 1.
 */
using UnityEngine;

public class LevelModel
{
    private static LevelModel _instance;
    private string _levelType;
    private string _levelDescription;
    private int _totalAnimalsToKill;
    private int _currentKilledAnimals;
    /// <summary>
    /// Defaults to 180 seconds on each new instance.
    /// </summary>
    public int MaxTimeInSeconds = 180;

    //Number of targets in each level
    private int _targetWolfs;
    private int _targetBears;
    private int _targetZebras;
    private int _targetGoats;
    private int _targetStags;

    //Number of targets currently killed in each level
    private int _currentKilledLions;
    private int _currentKilledWolfs;
    private int _currentKilledBears;
    private int _currentKilledZebras;
    private int _currentKilledGoats;
    private int _currentKilledStags;

    private LevelModel()
    {

    }

    /// <summary>
    /// These auto-properties keep their own storage, separate from the underscore fields above, so
    /// writing one never changes those fields.
    /// </summary>
    public int CurrentKilledLions
    {
        get;
        set;
    }

    public  int CurrentKilledWolfs
    {
        get; set;
    }

    public  int CurrentKilledBears
    {
        get; set;
    }

    public  int CurrentKilledZebras
    {
        get; set;
    }

    public  int CurrentKilledGoats
    {
        get; set;
    }

    public  int CurrentKilledStags
    {
        get; set;
    }

    public  int TargetLions
    {
        get; set;
    }

    public  int TargetWolfs
    {
        get; set;
    }
    public  int TargetBears
    {
        get; set;
    }
    public  int TargetZebras
    {
        get; set;
    }
    public  int TargetGoats
    {
        get; set;
    }
    public  int TargetStags
    {
        get; set;
    }

    public int TotalAnimalsToKill
    {
        get
        {
            return _totalAnimalsToKill;
        }
        set
        {
            _totalAnimalsToKill = value;
        }
    }
    public int CurrentKilledAnimals
    {
        get
        {
            return _currentKilledAnimals;
        }
        set
        {
            _currentKilledAnimals = value;
        }
    }
    public string LevelDescription
    {
        get
        {
            return _levelDescription;
        }
        set
        {
            _levelDescription = value;
        }
    }

    public string LevelType
    {
        get
        {
            return _levelType;
        }
        set
        {
            _levelType = value;
        }
    }

    public static LevelModel Instance
    {
        get
        {
            if (_instance == null)
            {
                // Assigns and returns the new object in one expression on first access.
                return _instance = new LevelModel();
            }
            return _instance;
        }
    }

    private static int _waveNumber = 1;

    /// <summary>
    /// Static, so it is shared without going through Instance.
    /// </summary>
    public static int WaveNumber
    {
        get
        {
            return _waveNumber;
        }
        set
        {
            // Values of 11 or more are ignored and the previous value is kept; for example,
            // assigning 11 while at 10 leaves 10. Smaller values, including zero or negative ones,
            // are stored as given.
            if (value < 11)
            {
                _waveNumber = value;
            }
        }
    }
}
