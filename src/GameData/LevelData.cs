/*
 * Holds level and stage progress as a Unity asset and answers queries and updates over it.
 * LevelData keeps one flat LevelList of Level entries, each with a list of Stage flags. Most
 * methods walk that list linearly, filtering either by the LevelType enum or by an exact,
 * case-sensitive match on Levelname. Lookups that switch on a name match only when it is one of
 * the five literals Easy, Medium, Advance, Expert or Hard, so levels with other names are
 * invisible to them. UnlockStageInLevel advances progress one stage at a time and raises flags on
 * the ScriptableData singleton, while UnlockAllStagesOfType opens every stage of a type at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// The five difficulty groups a Level can belong to; methods taking a LevelType return an empty or
/// zero result for any cast value outside these five, since their switches have no default.
/// </summary>
public enum LevelType { 
  Easy,
  Medium,
  Advance,
  Expert,
  Hard
}
/// <summary>
/// Changes are made in place on the Level and Stage objects held in LevelList; nothing in this
/// class writes them anywhere.
/// </summary>
public class LevelData : ScriptableObject
{
  /// <summary>
  /// Flat list of every level across all types; filtering methods keep its order, and because names
  /// may repeat, each lookup decides for itself which duplicate counts.
  /// </summary>
  public List<Level> LevelList = new List<Level>();
  

  /// <summary>
  /// Returns a new list of the levels whose levelType equals type, in LevelList order; it holds the
  /// same Level references, so edits through it change LevelList's entries. Example: types [Easy,
  /// Hard, Easy] with type Easy give entries 0 and 2.
  /// </summary>
  public List<Level> GetLevelsBytype(LevelType type) {
    List<Level> levels = new List<Level>();
    switch (type)
    {
      case LevelType.Easy:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Easy)
          {
            levels.Add(level);
          }
        }
        break;
      case LevelType.Medium:
         foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Medium)
          {
            levels.Add(level);
          }
        }
        break;
      case LevelType.Advance:
         foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Advance)
          {
            levels.Add(level);
          }
        }
        break;
      case LevelType.Expert:
         foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Expert)
          {
            levels.Add(level);
          }
        }
        break;
      case LevelType.Hard:
         foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Hard)
          {
            levels.Add(level);
          }
        }
        break;
    } 
   return levels;  
  }

  /// <summary>
  /// Returns levels whose Levelname exactly equals name, but only when name is one of the five case
  /// labels; "easy", "Level1" or null fall through the switch and yield an empty list even if such
  /// a level exists.
  /// </summary>
  public List<Level> GetLevelsByName(string name) 
  {
    List<Level> levels = new List<Level>();
    switch (name)
    {
      case "Easy":
        foreach (var level in LevelList)
        {
          if (level.Levelname == name)
          {
            levels.Add(level);
          }
        }
        break;
      case "Medium":
         foreach (var level in LevelList)
        {
          if (level.Levelname == name)
          {
            levels.Add(level);
          }
        }
        break;
      case "Advance":
         foreach (var level in LevelList)
        {
          if (level.Levelname == name)
          {
            levels.Add(level);
          }
        }
        break;
      case "Expert":
         foreach (var level in LevelList)
        {
          if (level.Levelname == name)
          {
            levels.Add(level);
          }
        }
        break;
      case "Hard":
         foreach (var level in LevelList)
        {
          if (level.Levelname == name)
          {
            levels.Add(level);
          }
        }
        break;
    } 
   return levels;  
  }
  /// <summary>
  /// Marks stage currentStage of every level named levelName as cleared and unlocked, unlocks the
  /// following stage, and returns whether that level still has a stage after it. Example with 3
  /// stages: currentStage 1 clears stage 1, unlocks stage 2 and returns true; currentStage 2 clears
  /// stage 2, finds no index 3, sets gotoNextLevel and returns false at once.
  /// </summary>
  public bool UnlockStageInLevel(string levelName, int currentStage)
  {
    // Starts true, so a name that matches no level changes nothing and reports true; each matching
    // level overwrites it.
    bool hasMoreStages = true;
    foreach (var level in LevelList)
    {
      if (level.Levelname == levelName)
      {
        // currentStage must be zero or more: a negative value passes this count test and the
        // indexing below would throw.
        if (level.stages.Count > currentStage)  //This condition is for just to check if current level has stages and avoid out of range error
        {
          level.stages[currentStage].isGotCheese = true;
          level.stages[currentStage].isStageUnlock = true;
      
          ScriptableData.getInstance().hasHint = level.stages[currentStage].hasHint;  //transfer if stage has hint or not to next stage
          level.stages[currentStage].hasHint = false;     // make level.stages[currentStage] nonhint as it should be done
      
      
          // From here currentStage refers to the next stage; the parameter is a local copy, so the
          // caller's value is unchanged.
          currentStage = currentStage + 1;
          if (level.stages.Count > currentStage)   /////This condition is for just to check if current level has stages and avoid out of range error
          {    
            if (!level.stages[currentStage].isStageUnlock)                    /// Do not unlock atlest cleared stages
            {
              level.stages[currentStage].isStageUnlock = true;
            }
          }
          else
          {
            // The stage just cleared was the last one: the singleton is told to move on to the
            // next level, and returning here skips any later levels with the same name.
            hasMoreStages=false;
            ScriptableData.getInstance().gotoNextLevel = true;
            return hasMoreStages;
          
          }
          hasMoreStages = true;
        }
        else
        { 
          // currentStage is past the end of this level's stages: no stage is touched, yet
          // gotoNextLevel is still raised and the loop goes on to further matches.
          hasMoreStages = false;
          ScriptableData.getInstance().gotoNextLevel = true;
        }    
      }
    }
    return hasMoreStages;
  }
  
  /// <summary>
  /// Returns true when any level named levelName has a stage at index currentStage with isGotCheese
  /// set; an index outside 0..Count-1 or an unknown name gives false. Only isGotCheese counts, so
  /// an unlocked but unplayed stage is not cleared.
  /// </summary>
  public bool checkIfAlreadyClearedLevel(string levelName, int currentStage)
  {
    bool isCleared = false;
    foreach (var level in LevelList)
    {
      if (level.Levelname == levelName)
      {
        // Scans all stages but acts only when i equals currentStage, so the result equals a
        // bounds-checked lookup of that one index.
        for (var i = 0; i < level.stages.Count; i++)
        {
          if (i == currentStage)
          {
            if (level.stages[i].isGotCheese == true)
            {
              isCleared = true;   
            }
          }
        }
      }
    }
    return isCleared;
  }
  
  /// <summary>
  /// Counts levels of the given type in LevelList; zero for a type with no levels.
  /// </summary>
  int TotalLevelOfType(LevelType levelType)
  {
    int totalLevelCount = 0;
    switch (levelType)
    {
      case LevelType.Easy:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Easy)
          {
            totalLevelCount = totalLevelCount + 1;
          }
        }
        break;
      case LevelType.Medium:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Medium)
          {
            totalLevelCount = totalLevelCount + 1;
          }
        }
        break;
      case LevelType.Advance:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Advance)
          {
            totalLevelCount = totalLevelCount + 1;
          }
        }
        break;
      case LevelType.Expert:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Expert)
          {
            totalLevelCount = totalLevelCount + 1;
          }
        }
        break;
      case LevelType.Hard:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Hard)
          {
            totalLevelCount = totalLevelCount + 1;
          }
        }
        break;
    }
    return totalLevelCount;
  }

  /// <summary>
  /// Counts levels of the given type whose isLevelUnlock flag is set; stage flags play no part.
  /// </summary>
  int TotalUnlockLevelOfType(LevelType levelType) {
    int totalUnlockLevelCount = 0;
    switch (levelType)
    {
      case LevelType.Easy:
        foreach (var level in LevelList)
        {
          if (level.isLevelUnlock == true)
          {
            if (level.levelType == LevelType.Easy)
            {
              totalUnlockLevelCount = totalUnlockLevelCount + 1;
            }
          }
        }
        break;
      case LevelType.Medium:
        foreach (var level in LevelList)
        {
          if (level.isLevelUnlock == true)
          {
            if (level.levelType == LevelType.Medium)
            {
              totalUnlockLevelCount = totalUnlockLevelCount + 1;
            }
          }
        }
        break;
      case LevelType.Advance:
        foreach (var level in LevelList)
        {
          if (level.isLevelUnlock == true)
          {
            if (level.levelType == LevelType.Advance)
            {
              totalUnlockLevelCount = totalUnlockLevelCount + 1;
            }
          }
        }
        break;
      case LevelType.Expert:
        foreach (var level in LevelList)
        {
          if (level.isLevelUnlock == true)
          {
            if (level.levelType == LevelType.Expert)
            {
              totalUnlockLevelCount = totalUnlockLevelCount + 1;
            }
          }
        }
        break;
      case LevelType.Hard:
        foreach (var level in LevelList)
        { 
          if (level.isLevelUnlock == true)
          {
            if (level.levelType == LevelType.Hard)
            {
              totalUnlockLevelCount = totalUnlockLevelCount + 1;
            }
          }
        }
        break;
    }
    return totalUnlockLevelCount;
      
  }

  /// <summary>
  /// Sets isStageUnlock on every stage of every level of this type; isGotCheese, hasHint and each
  /// level's isLevelUnlock stay as they were, so cleared-stage counts do not change.
  /// </summary>
  public void UnlockAllStagesOfType(LevelType leveltype) {
    switch (leveltype)
    {
      case LevelType.Easy:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Easy)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              level.stages[i].isStageUnlock = true;
            }
          }
        }
        break;
      case LevelType.Medium:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Medium)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              level.stages[i].isStageUnlock = true;
            }
          }
        }
        break;
      case LevelType.Advance:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Advance)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              level.stages[i].isStageUnlock = true;
            }
          }
        }
        break;
      case LevelType.Expert:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Expert)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              level.stages[i].isStageUnlock = true;
            }
          }
        }
        break;
      case LevelType.Hard:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Hard)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              level.stages[i].isStageUnlock = true;
            }
          }
        }
        break;
      
    }
  }

  /// <summary>
  /// Sums the TotalStages field of each level of the type, not stages.Count, so a level whose
  /// stages list is shorter still adds its configured total. Example: Easy levels with TotalStages
  /// 100 and 50 give 150.
  /// </summary>
  public int TotalStagesInLevelsOfType(LevelType levelType)
  {
    int totalStagesInLevel = 0;
    switch (levelType)
    {
      case LevelType.Easy:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Easy)
          {
            totalStagesInLevel += level.TotalStages;
          }
        }
        break;
      case LevelType.Medium:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Medium)
          {
            totalStagesInLevel += level.TotalStages;
          }
        }
        break;
      case LevelType.Advance:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Advance)
          {
            totalStagesInLevel += level.TotalStages;
          }
        }
        break;
      case LevelType.Expert:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Expert)
          {
            totalStagesInLevel += level.TotalStages;
          }
        }
        break;
      case LevelType.Hard:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Hard)
          {
            totalStagesInLevel += level.TotalStages;
          }
        }
        break;
    }
    return totalStagesInLevel;
  }

  /// <summary>
  /// Counts stages with isGotCheese set, that is cleared stages, across all levels of the type;
  /// isStageUnlock is not consulted. Example: two Hard levels with 3 and 1 cleared stages give 4.
  /// </summary>
  public int TotalUnLockStagesInLevelsOfType(LevelType levelType) {
    int totalUnlockStages = 0;
    switch (levelType)
    {
      case LevelType.Easy:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Easy)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              if (level.stages[i].isGotCheese == true)
              {
                totalUnlockStages = totalUnlockStages + 1;
              }
            }
          }
        }
        break;
      case LevelType.Medium:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Medium)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              if (level.stages[i].isGotCheese == true)
              {
                totalUnlockStages = totalUnlockStages + 1;
              }
            }
          }
        }
        break;
      case LevelType.Advance:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Advance)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              if (level.stages[i].isGotCheese == true)
              {
                totalUnlockStages = totalUnlockStages + 1;
              }
            }
          }
        }
        break;
      case LevelType.Expert:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Expert)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              if (level.stages[i].isGotCheese == true)
              {
                totalUnlockStages = totalUnlockStages + 1;
              }
            }
          }
        }
        break;
      case LevelType.Hard:
        foreach (var level in LevelList)
        {
          if (level.levelType == LevelType.Hard)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              if (level.stages[i].isGotCheese == true)
              {
                totalUnlockStages = totalUnlockStages + 1;
              }
            }
          }
        }
        break;
      
    }
    return totalUnlockStages;
  }

  /// <summary>
  /// Counts cleared stages (isGotCheese) across all levels whose Levelname equals levelName,
  /// summing over duplicates; only the five literal names reach a loop, and anything else returns
  /// 0.
  /// </summary>
  public int TotalUnLockStagesInLevelsOfTypeByName(string levelName) 
  {
    int totalUnlockStages = 0;
    switch (levelName)
    {
      case "Easy":
        foreach (var level in LevelList)
        {
          if (level.Levelname == levelName)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              if (level.stages[i].isGotCheese == true)
              {
                totalUnlockStages = totalUnlockStages + 1;
              }
            }
          }
        }
        break;
      case "Medium":
        foreach (var level in LevelList)
        {
          if (level.Levelname == levelName)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              if (level.stages[i].isGotCheese == true)
              {
                totalUnlockStages = totalUnlockStages + 1;
              }
            }
          }
        }
        break;
      case "Advance":
        foreach (var level in LevelList)
        {
          if (level.Levelname == levelName)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              if (level.stages[i].isGotCheese == true)
              {
                totalUnlockStages = totalUnlockStages + 1;
              }
            }
          }
        }
        break;
      case "Expert":
        foreach (var level in LevelList)
        {
          if (level.Levelname == levelName)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              if (level.stages[i].isGotCheese == true)
              {
                totalUnlockStages = totalUnlockStages + 1;
              }
            }
          }
        }
        break;
      case "Hard":
        foreach (var level in LevelList)
        {
          if (level.Levelname == levelName)
          {
            for (var i = 0; i < level.stages.Count; i++)
            {
              if (level.stages[i].isGotCheese == true)
              {
                totalUnlockStages = totalUnlockStages + 1;
              }
            }
          }
        }
        break;
      }
    return totalUnlockStages;
  }
  
  /// <summary>
  /// Counts the cleared stages (isGotCheese) of one level; level must not be null, since its stages
  /// list is read directly.
  /// </summary>
  public int GetTotalStagesUnlockInLevel(Level level)
  {
    int totalUnlockStages = 0;
    for (var i = 0; i < level.stages.Count; i++)
    {
      if (level.stages[i].isGotCheese == true)
      {
        totalUnlockStages = totalUnlockStages + 1;
      }
    }
    return totalUnlockStages;
  }

  /// <summary>
  /// Returns the last level in LevelList whose Levelname equals name, because the loop keeps
  /// overwriting the match instead of stopping; null when none matches. Unlike the switch-based
  /// lookups, any name works here.
  /// </summary>
  public Level GetLevelByName(string name) 
  {
    Level level = null;
    foreach (var l in LevelList)
    {
      if (l.Levelname == name)
      {
        level = l;
      }
    }
    return level;
  }

  /// <summary>
  /// Returns stages.Count of the last matching level, the number of Stage entries actually present
  /// rather than the TotalStages field; 0 for no match or for a name outside the five literals.
  /// </summary>
  public int GetStageCountByLevelName(string levelName)
  {
    int stageCount = 0;
     switch (levelName)
      {
        case "Easy":
          foreach (var level in LevelList)
          {
            if (level.Levelname == levelName)
            {
              stageCount = level.stages.Count;   
            }
          }
          break;
        case "Medium":
          foreach (var level in LevelList)
          {
            if (level.Levelname == levelName)
            {
              stageCount = level.stages.Count;
            }
          }
          break;
        case "Advance":
          foreach (var level in LevelList)
          {
            if (level.Levelname == levelName) 
            {
              stageCount = level.stages.Count;
            }
          }
          break;
        case "Expert":
          foreach (var level in LevelList)
          {
            if (level.Levelname == levelName)
            {
              stageCount = level.stages.Count;
            }
          }
          break;
        case "Hard":
          foreach (var level in LevelList)
          {
            if (level.Levelname == levelName)
            {
              stageCount = level.stages.Count;
            }
          }
          break;
      }
     return stageCount;
  }

}

/// <summary>
/// One level entry; Serializable lets Unity's inspector and JsonUtility store its public fields,
/// including the nested Stage list.
/// </summary>
[Serializable]
public class Level
{
  public string Levelname; 
  public int LevelNumber;
  public bool isLevelUnlock;
  public LevelType levelType;
  public int StageStartIndex;
  /// <summary>
  /// The 100 is only the starting capacity: the list begins empty, and its Count is what the stage
  /// methods index against.
  /// </summary>
  public List<Stage> stages = new List<Stage>(100);
  /// <summary>
  /// Configured stage total, read in this file by TotalStagesInLevelsOfType; it is independent of
  /// stages.Count and defaults to 100.
  /// </summary>
  public int TotalStages = 100;

}

/// <summary>
/// Per-stage progress flags: isGotCheese marks a cleared stage and is what every cleared count in
/// LevelData reads, isStageUnlock marks a playable stage, and hasHint is handed to ScriptableData
/// and cleared when the stage is cleared.
/// </summary>
[Serializable]
public class Stage
{
  public bool isGotCheese;
  public bool isStageUnlock;
  public bool hasHint;
}
