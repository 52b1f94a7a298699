/*
 * Holds one level entry's display references and unlock data, and passes itself to
 * LevelSelect.instance when clicked, but only once LevelDataHandler.Instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPrefab : MonoBehaviour
{
  public Image nameText;
  public Sprite lockSprite, unLockSprite;
  public Text TextOfTitle;
  [HideInInspector]

  public string levelName;
  [HideInInspector]
  public bool isLevelUnlocked;
  [HideInInspector]
  public int totalStages, totalStagesUnlocked;
  public void SetupLevelData()
  {
    if (isLevelUnlocked == true)
    {
      int totalStagesCount = totalStages;
      int unlockedStagesCount = totalStagesUnlocked;
    }
  }

  public void OnLevelClicked()
  {
    // When LevelDataHandler.Instance is null, the click does nothing.
    if (LevelDataHandler.Instance != null)
    {
      LevelSelect.instance.OnLevelClicked(this);
    }
  }
}
