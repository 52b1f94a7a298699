/*
 * Drives one stage button. Other code fills the hidden stage fields, then GetStageData shows the
 * stage number and the lock or unlock image. A click forwards the stage data to
 * LevelSelect.instance only when the stage is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class StagePrefab : MonoBehaviour
{
    [HideInInspector]
    public int StageNumber;
    [HideInInspector]
    public bool IsGotCheese;
    [HideInInspector]
    public bool IsStageUnlock;
    [HideInInspector]
    public Sprite imageSprite;

    [HideInInspector]
    public int StageIndex;
    [HideInInspector]
    public int StageLevel;
    [HideInInspector]
    public string levelName;
    [HideInInspector]
    public bool HasHint;

    public Image img;
    public Image lockSprite;
    public Image unLockSprite;
    public Text stageNumberText;

    void Start()
    {
       // Replaces the Inspector assignments: the unlock image comes from the first child, and the
       // lock image from this object.
       unLockSprite =  transform.GetChild(0).gameObject.GetComponent<Image>();
       lockSprite = gameObject.GetComponent<Image>();
    }

   
    public void GetStageData()
    {
        // StageNumber is zero-based, so 0 displays as 1.
        stageNumberText.text = (StageNumber + 1) +"";
        if (IsStageUnlock)
        {
            unLockSprite.gameObject.GetComponent<Image>().enabled = true;
            lockSprite.gameObject.GetComponent<Image>().enabled = false;
        }
        else
        {
            lockSprite.gameObject.GetComponent<Image>().enabled = true;
            unLockSprite.gameObject.GetComponent<Image>().enabled = false;
        }
    }

    public void OnStageClicked()
    {
        if (IsStageUnlock)
        {


            // StageIndex is passed minus one, so StageIndex 1 arrives as 0.
            LevelSelect.instance.OnStageClicked(StageIndex - 1, StageNumber, StageLevel, levelName);
        }
        else
            Debug.Log("stage is locked");
    }
}
