/*
 * Holds game state shared between scripts through one lazily created instance. The tip and cheese
 * counts are read from and written to PlayerPrefs on every access, so they persist between
 * sessions. All other fields are in-memory values that the game's scripts set and read directly,
 * and resetData clears only gotoNextLevel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptableData
{
    public int tipRemain
    {
        get
        {
            // Returns 4 tips when the key has never been written; each assignment writes straight
            // to PlayerPrefs.
            return PlayerPrefs.GetInt("tipRemain", 4);
        }
        set
        {
            PlayerPrefs.SetInt("tipRemain", value);
        }
    }
    
    public int cheeseScore
    {
        get
        {
            // Returns 100 when the "cheese" key is absent.
            return PlayerPrefs.GetInt("cheese", 100);
        }
        set
        {
            PlayerPrefs.SetInt("cheese", value);
        }
    }

    public int nLink;
    public int currentLevel;
    public string currentLevelName = "Easy";
    public int totalLevel = 100;
    public int currentStage;
    public bool gotoNextLevel;
    public int stageLevel;
    /// <summary>
    /// Static, unlike the neighbouring fields, so it belongs to the class rather than to the shared
    /// instance.
    /// </summary>
    public static int difficulty;
    public bool isWin;
    public bool isFail;
    public GameObject mouseMouthObject;
    public GameObject mouseTailObject;
    public GameObject cheeseObject;
    public bool hasHint;
    public bool canDrawLine;
    public bool canStartGame;
    public GameObject firstNode;
    public int levelAnswerDataCount;
    public List<string> answerString;
    public string[] answerData;
    public static ScriptableData instance;
    public DynamicLevelInit initLevel;
    public Color currentColor;

    public void resetData()
    {
        gotoNextLevel = false;

    }

    /// <summary>
    /// Creates the instance on first call and returns that same object afterwards.
    /// </summary>
    public static ScriptableData getInstance()
    {
        if (instance == null)
        {
            instance = new ScriptableData();
        }
        return instance;
    }
}
