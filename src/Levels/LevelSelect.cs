/*
 * Builds the menu's level buttons from LevelDataHandler's data when the scene starts. Clicking an
 * unlocked level fills the stage panel with one button per stage, and clicking a stage records the
 * choice in ScriptableData before loading the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour
{
  public static LevelSelect instance;
  public GameObject levelPrefab;
  public Transform levelContainer;
  public GameObject stagePrefab;
  public Transform stageContainer;
  public GameObject stagePanel;

  void Awake()
  {
    instance = this;
  }

  void Start()
  {
    LevelData levelData = LevelDataHandler.Instance.levelData;
    foreach (var level in levelData.LevelList)
    {
      LevelPrefab levelButton = Instantiate(levelPrefab, levelContainer).GetComponent<LevelPrefab>();
      levelButton.levelName = level.Levelname;
      levelButton.isLevelUnlocked = level.isLevelUnlock;
      levelButton.totalStages = level.stages.Count;
      levelButton.totalStagesUnlocked = levelData.GetTotalStagesUnlockInLevel(level);
      levelButton.TextOfTitle.text = level.Levelname;
      levelButton.SetupLevelData();
    }
  }

  /// <summary>
  /// Clicks on a locked level do nothing.
  /// </summary>
  public void OnLevelClicked(LevelPrefab levelButton)
  {
    if (levelButton.isLevelUnlocked)
    {
      // Old stage buttons are destroyed from the last index down, so the loop stays correct even
      // if Destroy detaches a child at once.
      for (int i = stageContainer.childCount - 1; i >= 0; i--)
      {
        Destroy(stageContainer.GetChild(i).gameObject);
      }
      stagePanel.SetActive(true);
      Level level = LevelDataHandler.Instance.levelData.GetLevelByName(levelButton.levelName);
      for (int i = 0; i < level.stages.Count; i++)
      {
        StagePrefab stage = Instantiate(stagePrefab, stageContainer).GetComponent<StagePrefab>();
        // StageNumber is zero-based and StageIndex one-based: the first stage gets 0 and 1.
        stage.StageNumber = i;
        stage.StageIndex = i + 1;
        stage.StageLevel = level.LevelNumber;
        stage.levelName = level.Levelname;
        stage.IsStageUnlock = level.stages[i].isStageUnlock;
        stage.IsGotCheese = level.stages[i].isGotCheese;
        stage.HasHint = level.stages[i].hasHint;
        stage.GetStageData();
      }
    }
  }

  public void OnStageClicked(int stageIndex, int stageNumber, int stageLevel, string levelName)
  {
    ScriptableData.getInstance().currentLevelName = levelName;
    // currentLevel is the level's StageStartIndex plus the zero-based stage number, e.g. 20 + 3 =
    // 23 for the fourth stage of a level starting at 20.
    ScriptableData.getInstance().currentLevel = LevelDataHandler.Instance.levelData.GetLevelByName(levelName).StageStartIndex + stageNumber;
    ScriptableData.getInstance().currentStage = stageNumber;
    ScriptableData.getInstance().stageLevel = stageLevel;
    SceneManager.LoadScene("Game");
  }
}
