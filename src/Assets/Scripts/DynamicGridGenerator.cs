/*
 * Builds and runs one grid-path puzzle level. InitData looks up the current level's JSON by
 * ScriptableData's level name and index. InitLevelData splits that JSON into the grid size, the
 * per-cell flags and the answer route. GenerateGrid then creates one cell per flag, puts a
 * coloured mouse on the first answer node and cheese on the last. Hints and retries turn pairs of
 * node numbers into ImageFill calls, choosing the direction from the difference of the numbers (±1
 * horizontal, ±columnSize vertical). The IsStop flag, shared by the panels and buttons, blocks
 * hint, bonus and retry input while a blocking panel is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using I2.Loc;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;


public class DynamicGridGenerator : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake and kept across scene loads; other methods here read columnSize,
    /// movedPath and nodes through it.
    /// </summary>
    public static DynamicGridGenerator instance;
    #region gridVariables

    public RectTransform panelRow;
    public GameObject gridCell;
    public GameObject mouseObject;
    public GameObject cheeseObject;
    public Transform mouseParent;
    public GameObject mouseMainObject;

    public GameObject mainPanel;
    public GameObject bonusWheelPanel;

    public Text cheeseScoreText;
    public Text bonusCheeseText;
    public Transform grid;

    public BoxCollider2D boxCollider2D;
    public GameObject hintButton;


    /// <summary>
    /// Raw per-cell strings from levelData[1], one per grid cell in row-major order; "1" makes a
    /// playable node and "0" an empty placeholder cell.
    /// </summary>
    public string[] nodeValueData;
    /// <summary>
    /// Parsed form of nodeValueData; entries that are neither 0 nor 1 keep the default false.
    /// </summary>
    public bool[] nodeValue;
    /// <summary>
    /// Only the playable cells, in grid order; its Count picks the branch ShowHint takes.
    /// </summary>
    public List<GameObject> nodes;
    /// <summary>
    /// Every generated cell, both playable and empty, in grid order.
    /// </summary>
    public List<GameObject> gridElements;
    public GameObject levelCompletePopup;
    public GameObject watchVideoGetCheese;
    public GameObject watchVideoGetHint;


    public bool isRetry;

    public Text levelNumText;
    public Image levelNameImage;

    public List<string> alreadyDraggedObject;
    public List<GameObject> nodesfromInt;

    public ParticleSystem p1;
    public ParticleSystem p2;
    public ParticleSystem p3;
    public ParticleSystem p4;

    public int currentNode = 0;
    public int nextNode = 0;

    public GameObject Current;
    public GameObject Next;

    public bool CanSwipe = false;
    public int lastNode;

    public bool isWin;
    /// <summary>
    /// Modal lock: while true, OnHintButtonClicked, OnBonusButtonClicked and the retry button do
    /// nothing; closePanel clears it only for the bonus and no-internet panels.
    /// </summary>
    public bool IsStop;
    public bool isHolding;


    #endregion


    #region Variables

    [HideInInspector]
    public int rowSize;
    /// <summary>
    /// Also the step between vertically adjacent node numbers, so a difference of ±columnSize means
    /// up or down.
    /// </summary>
    public int columnSize;
    public List<Color> mouseColors;
    /// <summary>
    /// Colour indices GenerateGrid checks before applying a random mouse colour.
    /// </summary>
    public List<int> usedMouseColor;
    public List<Sprite> mouseFaceSprite;
    public List<Sprite> mouseLegSprite;
    public List<Color> particleColors;
    public List<Sprite> levelNameSprites;

    float nodeSpaceSize;
    float nodeSize = 0.5f;
    /// <summary>
    /// Start uses these two values to size the grid; with 3 columns and 2 rows the size is
    /// 3*95-3*41 = 162 by 2*95-2*41 = 108.
    /// </summary>
    int eachCellWidth = 95;
    int eachCellSpace = 41;

    public int currentAnswerCount = 0;

    GameObject cellObject;

    public bool canCheck;
    public string firstNodeNum;

    public bool readyToPlay;
    public bool readtToSwipe;

    int totalNodesInLevel;
    public bool isEqual;

    int startPoint;
    string endPoint = "";

    public Text bonusText;


    int totalStagesUnlocked;
    /// <summary>
    /// Independent of totalHintsToShow, which ShowHint sets to 4 on each call.
    /// </summary>
    int totalHints = 4;
    public LevelType type;

    public List<int> path;
    /// <summary>
    /// Node numbers the player has passed through, in order; ShowHint compares it position by
    /// position with the answer, and retry replays it backwards.
    /// </summary>
    public List<int> movedPath;

    /// <summary>
    /// Parsed level: [0] holds row/column pairs, [1] the cell flags and [2] the answer route as
    /// 1-based node numbers that match the node_ names.
    /// </summary>
    SimpleJSON.JSONNode levelData;

    NodePosition np;
    public DirectionManager.Direction dir;


    public GameObject noInternetConnectionPanel;
    #endregion

    #region Bonus

    public GameObject bonusButton;
    public GameObject bonusPanel;
    /// <summary>
    /// Step counter for the two-part hint button bounce in changePos; it runs 0, 1, 2 and then
    /// resets to 0.
    /// </summary>
    int count;
    /// <summary>
    /// Shared cursor into hints; the chained hint coroutines advance it one step at a time.
    /// </summary>
    int index;

    #endregion


    #region hint variable
    public List<string> hints;
    public List<GameObject> hintNodes;
    int firstNum;
    int secondNum;
    int diff;
    public int nodeCount;
    /// <summary>
    /// Most answer nodes one hint shows; ShowHint resets it to 4 and may lower it to the number of
    /// nodes left.
    /// </summary>
    public int totalHintsToShow;
    public string[] hintArray;
    public List<string> hintList;
    public List<GameObject> hintObjectList;
    public List<string> answer;
    /// <summary>
    /// Position in movedPath of the first node that differs from the answer; it keeps its old value
    /// when every moved node matches.
    /// </summary>
    public int firstWrongIndex;
    public int rightCount;
    GameObject rightImage;
    GameObject LeftImage;
    GameObject UpImage;
    GameObject DownImage;
    #endregion

    #region Node Index hint
    int first;
    int second;
    int nodeIndex;
    int nodeDiff;
    #endregion


    #region instance
    /// <summary>
    /// The singleton is claimed only when none exists, but the NodePosition lookup and the data
    /// reset run on every instance that wakes.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        // InitLevelData and GenerateGrid both use np, so it must be set before Start runs.
        np = GetComponent<NodePosition>();
        ScriptableData.getInstance().resetData();
    }
    #endregion

    /// <summary>
    /// Picks the title sprite from the level name; levelNameSprites needs at least five entries,
    /// and an unknown name leaves the sprite unchanged.
    /// </summary>
    private void OnEnable()
    {
        switch (ScriptableData.getInstance().currentLevelName)
        {
            case "Easy":
                {
                    levelNameImage.sprite = levelNameSprites[0];
                    break;
                }

            case "Medium":
                {
                    levelNameImage.sprite = levelNameSprites[1];
                    break;
                }

            case "Advance":
                {
                    levelNameImage.sprite = levelNameSprites[2];
                    break;
                }

            case "Expert":
                {
                    levelNameImage.sprite = levelNameSprites[3];
                    break;
                }

            case "Hard":
                {
                    levelNameImage.sprite = levelNameSprites[4];
                    break;
                }
        }
    }


    #region Start

    /// <summary>
    /// InitData must run before InitLevelData, because InitLevelData reads the levelData that
    /// InitData parses.
    /// </summary>
    void Start()
    {

        if (ADManager.isVideoHide)
        {
            bonusButton.SetActive(false);
        }
        IsStop = false;
        // currentLevel is a zero-based index into the level list, so it is shown plus one.
        levelNumText.text = LocalizationManager.GetTranslation("Levels") + " " + (ScriptableData.getInstance().currentLevel + 1);
        InitData();
        InitLevelData();
        alreadyDraggedObject.Clear();
        dir = DirectionManager.Direction.none;
        cheeseScoreText.text = ScriptableData.getInstance().cheeseScore.ToString();


        // These fixed 3-by-2 values size the grid rect and its collider, whatever the level's
        // rowSize and columnSize are.
        float column = 3;
        float row = 2;

        float firstColumnSize = ((eachCellWidth * column) - (eachCellSpace * column));
        float firstRowSize = ((eachCellWidth * row) - (eachCellSpace * row));

        grid.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(firstColumnSize, firstRowSize);
        boxCollider2D = grid.GetComponent<BoxCollider2D>();
        boxCollider2D.size = new Vector2(firstColumnSize, firstRowSize);


        totalStagesUnlocked = LevelDataHandler.Instance.levelData.TotalUnLockStagesInLevelsOfType(LevelType.Easy);

        if (!isWin && !levelCompletePopup.activeSelf)
        {
            // The hint button bounce starts after 3 seconds and repeats every 2 seconds; the check
            // runs only once, at start.
            InvokeRepeating("hintButtonAnim", 3, 2);
        }


        #region
        // Expert and Hard levels shrink the whole grid to 70 percent; the other names keep the
        // scale unchanged.
        switch (ScriptableData.getInstance().currentLevelName)
        {
            case "Expert":
                {
                    grid.GetComponent<RectTransform>().localScale = new Vector3(.7f, .7f, .7f);
                    break;
                }
            case "Hard":
                {
                    grid.GetComponent<RectTransform>().localScale = new Vector3(.7f, .7f, .7f);
                    break;
                }
        }

    }
    #endregion
    #endregion


    #region InitData

    /// <summary>
    /// getData returns the JSON strings for one level name, and currentLevel selects one of them;
    /// an index out of range throws before anything is parsed.
    /// </summary>
    void InitData()
    {
        Debug.Log(ScriptableData.getInstance().currentLevelName + " " + ScriptableData.getInstance().currentLevel);
        string json = Singleton<GetData>.Instance.getData(ScriptableData.getInstance().currentLevelName)[ScriptableData.getInstance().currentLevel];
        levelData = JSONNode.Parse(json);
    }
    #endregion


    #region CloseOpenPanels

    /// <summary>
    /// Only the bonus and no-internet panels release IsStop, since those are the panels opened with
    /// IsStop set.
    /// </summary>
    public void closePanel(GameObject obj)
    {
        if (AudioManager.Instance)
            AudioManager.Instance.ButtonClick();
        if (obj == bonusPanel || obj == noInternetConnectionPanel)
            IsStop = false;
        obj.SetActive(false);
    }
    public void openPanel(GameObject obj)
    {
        if (AudioManager.Instance)
            AudioManager.Instance.ButtonClick();
        obj.SetActive(true);
    }

    #endregion



    /// <summary>
    /// Checks connectivity in two steps: first the device's reachability flag, then a real request,
    /// before an ad is shown.
    /// </summary>
    public void OnGetHintVideoButtonClicked()
    {
        if (AudioManager.Instance)
            AudioManager.Instance.ButtonClick();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            IsStop = true;
            instance.noInternetConnectionPanel.SetActive(true);
        }
        else
        {
            StartCoroutine(GetRequestForHintVideo("https://www.google.com/"));
        }

    }
    /// <summary>
    /// A GET request with a 3-second timeout serves as a connectivity probe; only isNetworkError
    /// counts as failure, so any HTTP reply, even an error status, goes on to the ad.
    /// </summary>
    IEnumerator GetRequestForHintVideo(string uri)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            webRequest.timeout = 3;
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();

            string[] pages = uri.Split('/');
            int page = pages.Length - 1;

            if (webRequest.isNetworkError)
            {
                IsStop = true;
                instance.noInternetConnectionPanel.SetActive(true);
            }
            else
            {
                // RewardStr is set before ShowRewardAdVideo is called, so ADManager already holds
                // the reward name when the video starts.
                ADManager.instance.RewardStr = "ShowHintVideo";
                ADManager.instance.ShowRewardAdVideo();
            }
        }
    }



    /// <summary>
    /// Same two-step connectivity check as the hint video path, but it asks ADManager for the
    /// cheese reward.
    /// </summary>
    public void OnGetCheeseVideoButtonClicked()
    {
        if (AudioManager.Instance)
            AudioManager.Instance.ButtonClick();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            instance.noInternetConnectionPanel.SetActive(true);
        }
        else
        {
            StartCoroutine(GetRequestForCheeseVideo("https://www.google.com/"));
        }

    }
    IEnumerator GetRequestForCheeseVideo(string uri)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            webRequest.timeout = 3;
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();

            string[] pages = uri.Split('/');
            int page = pages.Length - 1;

            if (webRequest.isNetworkError)
            {
                IsStop = true;
                instance.noInternetConnectionPanel.SetActive(true);
            }
            else
            {
                ADManager.instance.RewardStr = "CheeseBonusVideo";
                ADManager.instance.ShowRewardAdVideo();
            }
        }
    }

    /// <summary>
    /// Starts the reward video for the bonus panel, which uses the multiplier that
    /// OnBonusButtonClicked stored.
    /// </summary>
    public void GetRewardCheeseVideo()
    {
        if (AudioManager.Instance)
            AudioManager.Instance.ButtonClick();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            IsStop = true;
            instance.noInternetConnectionPanel.SetActive(true);
        }
        else
        {
            StartCoroutine(GetRequestForBonusCheeseVideo("https://www.google.com/"));
        }

    }
    IEnumerator GetRequestForBonusCheeseVideo(string uri)
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
        {
            webRequest.timeout = 3;
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();

            string[] pages = uri.Split('/');
            int page = pages.Length - 1;

            if (webRequest.isNetworkError)
            {
                IsStop = true;
                instance.noInternetConnectionPanel.SetActive(true);
            }
            else
            {
                // The multiplier goes from OnBonusButtonClicked to ADManager.bonus through the
                // "bonus" PlayerPrefs key; closing bonusPanel through closePanel also clears
                // IsStop.
                ADManager.instance.RewardStr = "RewardCheeseBonusVideo";
                ADManager.instance.bonus = PlayerPrefs.GetInt("bonus");
                ADManager.instance.ShowRewardAdVideo();
                closePanel(bonusPanel);
            }
        }
    }


    /// <summary>
    /// Ignored while another panel holds IsStop; otherwise it locks input, shows the panel and
    /// draws one of five multipliers.
    /// </summary>
    public void OnBonusButtonClicked()
    {

        if (!IsStop)
        {
            IsStop = true;
            openPanel(bonusPanel);

            int[] bonuses = new int[5] {20, 25, 30, 35, 40};
            // Random.Range with int bounds leaves out the upper bound, so the index is 0 to 4; for
            // example, 2 shows "X 30" and saves 30 under "bonus".
            int index  =UnityEngine.Random.Range(0, bonuses.Length);
            bonusText.text = "X " + bonuses[index];
            PlayerPrefs.SetInt("bonus", bonuses[index]);
        }

    }

    public void OnNoThansWheelClicked()
    {
        if (AudioManager.Instance)
            AudioManager.Instance.ButtonClick();
        bonusWheelPanel.SetActive(false);
    }



    #region HintButtonAnimation

    /// <summary>
    /// One bounce: moves the button up 0.2 units over 0.5 seconds, then changePos snaps it back
    /// down.
    /// </summary>
    public void hintButtonAnim()
    {
        float hintButtonPos = hintButton.transform.position.y;
        LeanTween.moveY(hintButton.gameObject, hintButtonPos + 0.2f, 0.5f).setOnComplete(() =>
         {
             changePos();
         });
    }
    /// <summary>
    /// On count 1 it snaps down and starts a second bounce; on count 2 it snaps down, resets count
    /// and stops. Each repeating tick therefore gives two bounces, and the button's height ends
    /// where it started.
    /// </summary>
    void changePos()
    {
        count++;
        if (count == 1)
        {
            float hintButtonPos = hintButton.transform.position.y;
            LeanTween.moveY(hintButton.gameObject, hintButtonPos - 0.2f, 0.01f).setOnComplete(() =>
            {
                hintButtonAnim();
            });

        }
        else if (count == 2)
        {
            count = 0;
            float hintButtonPos = hintButton.transform.position.y;
            LeanTween.moveY(hintButton.gameObject, hintButtonPos - 0.2f, 0.01f);
        }
    }


    /// <summary>
    /// Waits 0.1 seconds and then starts one bounce; the count it assigns is the parameter, not the
    /// field.
    /// </summary>
    IEnumerator wait(int count)
    {
        yield return new WaitForSeconds(.1f);
        count = 0;
        hintButtonAnim();
    }
    #endregion


    # region UpdateCheeseScore
    /// <summary>
    /// Adds a signed amount to the stored cheese score and refreshes the label; callers spend
    /// cheese by passing a negative value, and OnHintButtonClicked checks for at least 50 before it
    /// spends.
    /// </summary>
    public void UpdateCheeseScore(int score)
    {
        ScriptableData.getInstance().cheeseScore += score;
        cheeseScoreText.text = ScriptableData.getInstance().cheeseScore.ToString();
    }
    #endregion


    /// <summary>
    /// Reads the JSON into the grid size, the answer route and the cell flags, then builds the
    /// grid; np.posAssigneinlist must run before GenerateGrid reads np.posNode.
    /// </summary>
    void InitLevelData()
    {
        nodeValue = new bool[levelData[1].Count];
        nodes = new List<GameObject>(levelData[2].Count);
        gridElements = new List<GameObject>(levelData[2].Count);

        // Only items 0 and 1 of each entry are read; for example, [[2,3]] gives 2 rows, 3 columns
        // and a GridLayoutGroup constraint of 3, and if there are several entries the last one
        // wins.
        for (int i = 0; i < levelData[0].Count; i++)
        {
            for (int j = 0; j < levelData[0][i].Count; j++)
            {
                if (j == 0)
                {
                    rowSize = levelData[0][i][j];
                }
                else if (j == 1)
                {
                    columnSize = levelData[0][i][j];
                    grid.GetComponentInChildren<GridLayoutGroup>().constraintCount = columnSize;
                }
            }
        }

        // The answer route is copied into ScriptableData as strings, so later code parses node
        // numbers back with int.Parse.
        ScriptableData.getInstance().answerData = new string[levelData[2].Count];
        ScriptableData.getInstance().levelAnswerDataCount = levelData[2].Count;
        ScriptableData.getInstance().answerString = new List<string>(ScriptableData.getInstance().levelAnswerDataCount);

        for (int i = 0; i < levelData[2].Count; i++)
        {
            ScriptableData.getInstance().answerData[i] = levelData[2][i];
        }

        nodeValueData = new string[levelData[1].Count];
        for (int i = 0; i < levelData[1].Count;i++)
        {
            nodeValueData[i] = levelData[1][i];

            // int.Parse throws on a non-numeric flag, which stops the level build before
            // GenerateGrid runs.
            int cellValue = int.Parse(nodeValueData[i]);
            if (cellValue == 1)
            {
                 nodeValue[i] = true;
            }
            else if (cellValue == 0)
            {
                 nodeValue[i] = false;
            }
        } 
        np.posAssigneinlist();
        GenerateGrid();
    }

    void Initialize()
    {

    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the children stay in place and childCount
    /// does not shrink while this loop runs.
    /// </summary>
    public void ClearGrid()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            Destroy(grid.GetChild(i).gameObject);
        }
    }




    #region HintButton
    /// <summary>
    /// Grants one tip and then spends it at once through OnHintButtonClicked, which does nothing
    /// while IsStop is set.
    /// </summary>
    public void increaseHintOnVideoComplete()
    {
        ScriptableData.getInstance().tipRemain += 1;
        OnHintButtonClicked();
    }

    /// <summary>
    /// Pays for a hint in this order: a free tip if one remains, else 50 cheese, else it offers a
    /// cheese video. The button is disabled first; it is re-enabled by WaitActiveHintBtn after a
    /// shown hint, or at once when nothing can pay.
    /// </summary>
    public void OnHintButtonClicked()
    {
        if (!IsStop)
        {
            if (AudioManager.Instance)
                AudioManager.Instance.ButtonClick();
            hintButton.GetComponent<Button>().interactable = false;
            if (ScriptableData.getInstance().tipRemain > 0)
            {
                ScriptableData.getInstance().tipRemain -= 1;
                ShowHint();
            }
            else
            {
                if (ScriptableData.getInstance().cheeseScore >= 50)
                {
                    UpdateCheeseScore(-50);
                    ShowHint();
                }
                else
                {
                    if (ADManager.isVideoHide == false)
                    {
                        OnGetCheeseVideoButtonClicked();
                    }
                    hintButton.GetComponent<Button>().interactable = true;
                    Debug.Log("Score is Low");
                }
            }
        }
    }


    /// <summary>
    /// Shows a hint with no tip or cheese cost and no IsStop check.
    /// </summary>
    public void HintShowFinal()
    {
        ShowHint();
    }

    IEnumerator WaitActiveHintBtn()
    {
        yield return new WaitForSeconds(.6f);
        hintButton.GetComponent<Button>().interactable = true;


    }

    /// <summary>
    /// Builds hintList, a run of answer node numbers, and hands it to ShowHintSteps. With no moves
    /// on a level of more than 3 nodes it takes the first 4; for example, answer [1,2,3,6,5,4]
    /// gives [1,2,3,6]. After moves, it counts how many moved nodes match the answer from the
    /// start. It then takes the answer from the last moved node's position onward.
    /// </summary>
    void ShowHint()
    {
        StartCoroutine(WaitActiveHintBtn());
        totalHintsToShow = 4;
        int nodesCount = nodes.Count;
        Debug.Log("####Nodes" + nodesCount);
        // answer is a fresh list copy of answerData, so the GetRange calls below never change the
        // stored answer.
        answer = new List<string>(new string[ScriptableData.getInstance().answerData.Length]);
        for (int i = 0; i < ScriptableData.getInstance().answerData.Length; i++)
        {
            answer[i] = ScriptableData.getInstance().answerData[i];
        }
        if (nodesCount == 3)
        {
            if (movedPath.Count <= 0)
            {

                // Exactly three nodes with no moves: the whole answer becomes the hint.
                hintList = new List<string>(new string[3]);
                hintObjectList = new List<GameObject>(nodesCount);

                for (int i = 0; i <= nodesCount - 1; i++)
                {

                    hintArray = new string[3];
                    hintList[i] = ScriptableData.getInstance().answerData[i];
                    Debug.Log(" first time to call: " + hintList[i]);

                }
                StartCoroutine(ShowHintSteps(0));
            }
            else if (movedPath.Count > 0)
            {
                int firstArraylen = nodesCount - movedPath.Count;
                hintList = new List<string>(new string[firstArraylen]);
                int lastMovedIndex = movedPath.Count - 1;
                int movedNode = movedPath[lastMovedIndex];
                int index = movedPath.IndexOf(movedNode);
                Debug.Log("@@2" + index);
                hintList = answer.GetRange(index, (answer.Count - 1));
                for (int j = index; j < index + hintList.Count; j++)
                {
                    hintList[j - index] = answer[j];
                    Debug.Log("@i" + j + answer[2]);
                }

                StartCoroutine(ShowHintSteps(0));
            }
        }
        else if (nodesCount > 3)
        {
            if (movedPath.Count <= 0)
            {

                if (totalHintsToShow <= nodesCount)
                {

                    Debug.Log("totalHints" + totalHintsToShow + " total nodes" + nodesCount);
                    hintList = answer.GetRange(0, totalHintsToShow);
                    StartCoroutine(ShowHintSteps(0));
                }
            }
            else if (movedPath.Count > 0)
            {

                rightCount = 0;
                // Counts the moved nodes that match the answer from the start, stopping at the
                // first mismatch and recording its position.
                for (int i = 0; i < movedPath.Count; i++)
                {
                    if (movedPath[i] == int.Parse(answer[i]))
                    {
                        rightCount++;
                        Debug.Log(rightCount);

                    }
                    else
                    {
                        firstWrongIndex = i;
                        Debug.Log("Wrong Count" + firstWrongIndex);

                        break;
                    }
                }
                // Every moved node matches the answer. For example, movedPath [1,2] with 6 nodes
                // gives 4 nodes left, equal to 4, so the index is 1 and GetRange(1,5) is
                // [2,3,6,5,4]. With [1,2,3], 3 nodes are left, fewer than 4, so the limit drops to
                // 3 and GetRange(2,4) is [3,6,5,4].
                if (rightCount == movedPath.Count)
                {

                    int firstArraylen = nodesCount - movedPath.Count;

                    Debug.Log("After moved total Count" + firstArraylen + " nodes count " + nodesCount + "  moved path count" + movedPath.Count);


                    if (totalHintsToShow > firstArraylen)
                    {

                        Debug.Log("Greater" + totalHintsToShow);

                        totalHintsToShow = firstArraylen;
                        int lastMovedIndex = movedPath.Count - 1;
                        int movedNode = movedPath[lastMovedIndex];
                        // IndexOf returns the first occurrence of the last moved node, which
                        // equals the last position when movedPath holds no repeated nodes.
                        int index = movedPath.IndexOf(movedNode);
                        hintList = answer.GetRange(index, totalHintsToShow + 1);
                        StartCoroutine(ShowHintSteps(0));
                    }
                    else if (totalHintsToShow < firstArraylen)
                    {

                        Debug.Log("Less" + totalHintsToShow);
                        int lastMovedIndex = movedPath.Count - 1;
                        int movedNode = movedPath[lastMovedIndex];
                        int index = movedPath.IndexOf(movedNode);
                        hintList = answer.GetRange(index, totalHintsToShow + 1);
                        Debug.Log(" Last Index: " + index + " totalHint: " + totalHintsToShow);
                        StartCoroutine(ShowHintSteps(0));
                    }
                    else if (totalHintsToShow == firstArraylen)
                    {

                        Debug.Log("Equal" + totalHintsToShow);
                        int lastMovedIndex = movedPath.Count - 1;
                        int movedNode = movedPath[lastMovedIndex];
                        int index = movedPath.IndexOf(movedNode);
                        hintList = answer.GetRange(index, totalHintsToShow + 1);
                        StartCoroutine(ShowHintSteps(0));
                    }

                }
                else if (rightCount != movedPath.Count)
                {
                    // The branch below reads movedPath.Count again, so which hint follows depends
                    // on what eraseWrongNodes leaves in movedPath; for example, [1,2,5] against
                    // [1,2,3,...] passes index 2.
                    ImageFill.instance.eraseWrongNodes(firstWrongIndex);

                    if (movedPath.Count <= 0)
                    {

                        Debug.Log("####Less");
                        if (totalHintsToShow < nodesCount)
                        {

                            Debug.Log("totalHints" + totalHintsToShow + " total nodes" + nodesCount);
                            hintList = answer.GetRange(0, totalHintsToShow);
                            StartCoroutine(ShowHintSteps(0));
                        }
                    }
                    else if (movedPath.Count > 0)
                    {

                        Debug.Log("####Greater");
                        int firstArraylen = nodesCount - movedPath.Count;

                        Debug.Log("After moved total Count" + firstArraylen + " nodes count " + nodesCount + "  moved path count" + movedPath.Count);

                        if (totalHintsToShow > firstArraylen)
                        {

                            Debug.Log("Greater" + totalHintsToShow);

                            totalHintsToShow = firstArraylen;
                            int lastMovedIndex = movedPath.Count - 1;
                            int movedNode = movedPath[lastMovedIndex];
                            int index = movedPath.IndexOf(movedNode);
                            hintList = answer.GetRange(index, firstArraylen + 1);
                            StartCoroutine(ShowHintSteps(0));
                        }
                        else if (totalHintsToShow < firstArraylen)
                        {

                            Debug.Log("Less" + totalHintsToShow);
                            int lastMovedIndex = movedPath.Count - 1;
                            int movedNode = movedPath[lastMovedIndex];
                            int index = movedPath.IndexOf(movedNode);
                            hintList = answer.GetRange(index, totalHintsToShow + 1);
                            StartCoroutine(ShowHintSteps(0));
                        }
                        else if (totalHintsToShow == firstArraylen)
                        {

                            Debug.Log("Equal" + totalHintsToShow);
                            int lastMovedIndex = movedPath.Count - 1;
                            int movedNode = movedPath[lastMovedIndex];
                            int index = movedPath.IndexOf(movedNode);
                            hintList = answer.GetRange(index, totalHintsToShow + 1);
                            StartCoroutine(ShowHintSteps(0));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pairs each hintList entry with the next one, the inner while running once because of its
    /// break, and draws one arrow every 0.1 seconds. The arrow comes from the difference from - to:
    /// -1 right, 1 left, -columnSize down, +columnSize up. For example, with 3 columns, 3 to 6
    /// gives -3, so OnHintDown is called.
    /// </summary>
    IEnumerator ShowHintSteps(int index)
    {

        #region threadLogic

        for (int j = index; j <= hintList.Count; j++)
        {
            int indexValue = j + 1;
            while (indexValue < hintList.Count)
            {

                int fromNode = int.Parse(hintList[j]);
                Debug.Log("###1" + fromNode);


                int toNode = int.Parse(hintList[indexValue]);
                Debug.Log("###2" + toNode);
                GameObject.Find("node_" + fromNode);
                GameObject.Find("node_" + toNode);

                int diff = fromNode - toNode;

                if (diff == -(1))
                {

                    ImageFill.instance.OnHintRight(fromNode, toNode);

                }
                else if (diff == 1)
                {


                    ImageFill.instance.OnHintLeft(fromNode, toNode);
                }
                else if (diff == -(instance.columnSize))
                {


                    ImageFill.instance.OnHintDown(fromNode, toNode);
                }
                else if (diff == instance.columnSize)
                {


                    ImageFill.instance.OnHintUp(fromNode, toNode);
                }
                // The counter drops even when the difference matches no direction and nothing is
                // drawn.
                nodeCount--;
                Debug.Log("## Node Count" + nodeCount);
                yield return new WaitForSeconds(0.1f);
                break;
            }

        }
        #endregion
    }

    /// <summary>
    /// Same pairing and direction rule as ShowHintSteps, with one more 0.1-second wait after the
    /// last pair.
    /// </summary>
    IEnumerator NodeHints(int index)
    {
        for (int i = index; i < hintList.Count; i++)
        {
            #region threadLogic
            int indexValue = i + 1;
            while (indexValue < hintList.Count)
            {

                int first = int.Parse(hintList[i]);
                Debug.Log("###1" + first);


                int second = int.Parse(hintList[indexValue]);
                Debug.Log("###2" + second);
                GameObject.Find("node_" + first);
                GameObject.Find("node_" + second);

                int diff = first - second;

                if (diff == -(1))
                {

                    ImageFill.instance.OnHintRight(first, second);

                }
                else if (diff == 1)
                {


                    ImageFill.instance.OnHintLeft(first, second);
                }
                else if (diff == -(instance.columnSize))
                {


                    ImageFill.instance.OnHintDown(first, second);
                }
                else if (diff == instance.columnSize)
                {


                    ImageFill.instance.OnHintUp(first, second);
                }
                nodeCount--;
                Debug.Log("## Node Count" + nodeCount);
                yield return new WaitForSeconds(0.1f);
                break;
            }

            #endregion
        }


        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Uses the shared index cursor and the secondNum left by an earlier step, and draws through
    /// OnSwipe after 0.2 seconds.
    /// </summary>
    IEnumerator FiveLastNode()
    {
        yield return new WaitForSeconds(0.2f);
        firstNum = int.Parse(hints[index]);
        OnSwipe(firstNum, secondNum);
    }


    IEnumerator sixLastNode()
    {
        yield return new WaitForSeconds(0.2f);
        firstNum = int.Parse(hints[index]);
        OnSwipe(firstNum, secondNum);
    }

    /// <summary>
    /// Reads one consecutive pair from hints, moves index on by one and draws it, then chains to
    /// last once index reaches 7.
    /// </summary>
    IEnumerator lastThreenode()
    {
        yield return new WaitForSeconds(0.2f);
        firstNum = int.Parse(hints[index]);
        Debug.Log(firstNum + " " + index);
        index++;
        secondNum = int.Parse(hints[index]);
        Debug.Log(secondNum + " " + index);
        diff = firstNum - secondNum;
        Debug.Log(diff);

        // OnSwipe draws from the dir field, not from diff; while dir is none nothing is drawn.
        ImageFill.instance.checkDirection(diff);
        OnSwipe(firstNum, secondNum);

        if (index == 7)
        {
            StartCoroutine(last());
        }
    }

    IEnumerator last()
    {
        yield return new WaitForSeconds(0.2f);
        firstNum = int.Parse(hints[index]);
        OnSwipe(firstNum, secondNum);
    }

    /// <summary>
    /// Same single-pair step as lastThreenode, but it chains to lastnode when index reaches 2.
    /// </summary>
    IEnumerator threenodeTwo()
    {
        yield return new WaitForSeconds(0.2f);
        firstNum = int.Parse(hints[index]);
        Debug.Log(firstNum + " " + index);
        index++;
        secondNum = int.Parse(hints[index]);
        Debug.Log(secondNum + " " + index);
        diff = firstNum - secondNum;
        Debug.Log(diff);

        ImageFill.instance.checkDirection(diff);
        OnSwipe(firstNum, secondNum);

        if (index == 2)
        {
            StartCoroutine(lastnode());
        }
    }

    IEnumerator lastnode()
    {
        yield return new WaitForSeconds(0.2f);
        firstNum = int.Parse(hints[index]);
        OnSwipe(firstNum, secondNum);
    }

    /// <summary>
    /// Single-pair step that chains to waitS at index 2; waitS chains to waitf at index 3, so
    /// several pairs are drawn 0.2 seconds apart.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.2f);
        firstNum = int.Parse(hints[index]);
        Debug.Log(firstNum + " " + index);
        index++;
        secondNum = int.Parse(hints[index]);
        Debug.Log(secondNum + " " + index);
        diff = firstNum - secondNum;
        Debug.Log(diff);
        ImageFill.instance.checkDirection(diff);
        OnSwipe(firstNum, secondNum);

        if (index == 2)
        {
            StartCoroutine(waitS());
        }
    }

    IEnumerator waitS()
    {
        yield return new WaitForSeconds(0.2f);
        firstNum = int.Parse(hints[index]);
        Debug.Log(firstNum + " " + index);
        index++;
        secondNum = int.Parse(hints[index]);
        Debug.Log(secondNum + " " + index);
        diff = firstNum - secondNum;
        Debug.Log(diff);

        ImageFill.instance.checkDirection(diff);
        OnSwipe(firstNum, secondNum);

        if (index == 3)
        {
            StartCoroutine(waitf());
        }
    }


    IEnumerator waitf()
    {
        yield return new WaitForSeconds(0.2f);
        firstNum = int.Parse(hints[index]);
        OnSwipe(firstNum, secondNum);
    }

    /// <summary>
    /// Calls the ImageFill hint method that matches the current dir, passing the first node and
    /// then the second; none does nothing.
    /// </summary>
    void OnSwipe(int first, int second)
    {
        switch (dir)
        {
            case DirectionManager.Direction.none:
                {
                    break;
                }
            case DirectionManager.Direction.Right:
                {
                    ImageFill.instance.OnHintRight(first, second);
                    break;
                }
            case DirectionManager.Direction.Left:
                {
                    ImageFill.instance.OnHintLeft(first, second);
                    break;
                }
            case DirectionManager.Direction.Up:
                {
                    ImageFill.instance.OnHintUp(first, second);
                    break;
                }
            case DirectionManager.Direction.Down:
                {
                    ImageFill.instance.OnHintDown(first, second);
                    break;
                }
        }
    }

    #endregion


    #region GenerateGrid

    /// <summary>
    /// Rebuilds the grid from nodeValueData, then places the mouse and cheese. nodeValueData needs
    /// at least rowSize*columnSize entries.
    /// </summary>
    public void GenerateGrid()
    {
        ClearGrid();
        Initialize();

        for (int row = 0; row < rowSize; row++)
        {
            for (int column = 0; column < columnSize; column++)
            {

            }
        }

        for (int i = 0; i < (columnSize * rowSize); i++)
        {
            if (nodeValueData[i] == "1")
            {
                cellObject = Instantiate(gridCell);
                cellObject.AddComponent<Position>();
                cellObject.GetComponent<Position>().posofnode.x = np.posNode[i].x;
                cellObject.GetComponent<Position>().posofnode.y = np.posNode[i].y;
                cellObject.transform.SetParent(grid);
                cellObject.GetComponent<RectTransform>().localScale = new Vector3(nodeSize, nodeSize, nodeSize);
                cellObject.transform.GetChild(0).GetComponent<Image>().enabled = true;
                // Cells are named from 1 in row-major order; with 3 columns, row 1, column 0 is
                // node_4, the numbering the answer data and the direction differences use.
                cellObject.name = "node_" + (i + 1);

                cellObject.transform.GetChild(4).gameObject.SetActive(true);
                nodes.Add(cellObject);
                totalNodesInLevel = nodes.Count;
                gridElements.Add(cellObject);

                // These lists are recreated for every playable cell, so after the loop path and
                // movedPath are both empty.
                path = new List<int>(instance.nodes.Count);
                movedPath = new List<int>(nodes.Count);

                // These four fields end up pointing at children 8 to 11 of the last playable cell
                // created.
                rightImage = cellObject.transform.GetChild(8).gameObject;
                LeftImage = cellObject.transform.GetChild(9).gameObject;
                UpImage = cellObject.transform.GetChild(10).gameObject;
                DownImage = cellObject.transform.GetChild(11).gameObject;
            }
            else if (nodeValueData[i] == "0")
            {
                cellObject = Instantiate(gridCell);
                cellObject.transform.SetParent(grid);
                cellObject.GetComponent<RectTransform>().localScale = new Vector3(nodeSize, nodeSize, nodeSize);
                cellObject.transform.GetChild(0).GetComponent<Image>().enabled = false;
                cellObject.name = "node_" + (i + 1);

                cellObject.transform.GetChild(4).gameObject.SetActive(false);
                gridElements.Add(cellObject);
            }
        }


        // The first answer entry is where the mouse starts and the last is where the cheese goes;
        // both are found by node_ name among the cells just created.
        startPoint = int.Parse(ScriptableData.getInstance().answerData[0]);

        int lastIndex = ScriptableData.getInstance().answerData.Length;
        lastIndex -= 1;

        endPoint = ScriptableData.getInstance().answerData[lastIndex];

        GameObject firstNode = GameObject.Find("node_" + startPoint);
        ScriptableData.getInstance().firstNode = firstNode;

        firstNodeNum = startPoint.ToString();
        GameObject lastNodeOfMove = GameObject.Find("node_" + endPoint);
        lastNode = int.Parse(endPoint);
        GameObject mouseInstance = Instantiate(mouseObject, transform);

        mouseInstance.transform.position = firstNode.transform.position;
        mouseInstance.transform.rotation = Quaternion.identity;
        mouseInstance.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // The mouse is parented to the start node, so it moves with that cell inside the layout.
        mouseInstance.transform.SetParent(firstNode.transform);
        // Child 1 of the mouse holds the two front legs (children 0 and 1) and the face (child 2);
        // child 0 is the body and child 2 the tail.
        ScriptableData.getInstance().mouseMouthObject = mouseInstance.transform.GetChild(1).gameObject;
        mouseMainObject = mouseInstance;

        GameObject mouseBody = mouseInstance.transform.GetChild(0).gameObject;
        GameObject mouseTail = instance.mouseMainObject.transform.GetChild(2).gameObject;
        ScriptableData.getInstance().mouseTailObject = mouseTail;

        GameObject mouseFace = mouseInstance.transform.GetChild(1).GetChild(2).gameObject;
        mouseFace.transform.localScale = new Vector3(1, 1, 1);


        GameObject frontLeftLeg = mouseInstance.transform.GetChild(1).GetChild(0).gameObject;
        GameObject frontRightLeg = mouseInstance.transform.GetChild(1).GetChild(1).gameObject;

        int random = Random.Range(0, mouseColors.Count);
        if (usedMouseColor.Contains(random))
        {
            random = Random.Range(0, mouseColors.Count);
        }
        else if (usedMouseColor.Contains(random))
        {
            random = Random.Range(0, mouseColors.Count);
        }
        else
        {
            // The same index picks the body and tail colour, the face sprite and the leg sprite,
            // so the four lists must line up; the index is also saved under "index" and the colour
            // in ScriptableData.
            mouseBody.GetComponent<Image>().color = mouseColors[random];
            mouseFace.GetComponent<Image>().sprite = mouseFaceSprite[random];
            frontLeftLeg.GetComponent<Image>().sprite = mouseLegSprite[random];
            frontRightLeg.GetComponent<Image>().sprite = mouseLegSprite[random];
            mouseTail.GetComponent<Image>().color = mouseColors[random];
            PlayerPrefs.SetInt("index", random);
            ScriptableData.getInstance().currentColor = mouseColors[random];
        }



        // The cheese is parented to the last answer node; retry shows it again through the
        // reference stored in ScriptableData.
        GameObject cheeseObj = Instantiate(cheeseObject, transform);
        cheeseObj.transform.position = lastNodeOfMove.gameObject.transform.position;
        cheeseObj.transform.rotation = Quaternion.identity;
        cheeseObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        cheeseObj.transform.SetParent(lastNodeOfMove.transform);
        ScriptableData.getInstance().cheeseObject = cheeseObj;

    }
    #endregion



    //Retry button

    #region Retry

    public void OnRetryButtonClicked()
    {
        // Ignored while IsStop is set; clears the entered answer, shows the cheese again and
        // resets the win flags, and plays the undo animation only when movedPath has entries.
        if (!IsStop)
        {
            if (AudioManager.Instance)
                AudioManager.Instance.ButtonClick();
            isRetry = true;
            ScriptableData.getInstance().answerString.Clear();
            ScriptableData.getInstance().cheeseObject.SetActive(true);
            path.Clear();
            isEqual = false;
            isWin = false;
            IsStop = false;
            if (instance.movedPath.Count > 0)
            {
                StartCoroutine(retry());
            }
        }
    }

    /// <summary>
    /// Walks movedPath from the end, pairing each node with the one before it, and undoes one step
    /// every 0.01 seconds. For example, [1,2,5] with 3 columns: 5 back to 2 gives 2-5 = -3, so
    /// OnRetryDown(2,5); 2 back to 1 gives -1, so OnRetryRight(1,2). Each call is named for the
    /// forward step it undoes, and movedPath itself is not changed here.
    /// </summary>
    IEnumerator retry()
    {
        for (int i = instance.movedPath.Count - 1; i >= 0; i--)
        {
            int indexvalue = i - 1;
            while (indexvalue >= 0)
            {

                int fromNode = instance.movedPath[i];
                Debug.Log("##first" + fromNode);

                int toNode = instance.movedPath[indexvalue];
                Debug.Log("##Second" + toNode);
                int diff = toNode - fromNode;
                Debug.Log("##Diff" + diff);

                if (diff == -(1))
                {
                    ImageFill.instance.OnRetryRight(toNode, fromNode);
                }
                else if (diff == 1)
                {
                    ImageFill.instance.OnRetryLeft(toNode, fromNode);
                }
                else if (diff == -(instance.columnSize))
                {
                    ImageFill.instance.OnRetryDown(toNode, fromNode);
                }
                else if (diff == instance.columnSize)
                {
                    ImageFill.instance.OnRetryUp(toNode, fromNode);
                }

                yield return new WaitForSeconds(0.01f);
                break;
            }
        }
    }

    /// <summary>
    /// Calls the ImageFill retry method for the current dir, with the arguments in reverse order
    /// (s, f); none does nothing.
    /// </summary>
    public void retrySwipe(int f, int s)
    {
        switch (dir)
        {
            case DirectionManager.Direction.none:
                {
                    break;
                }
            case DirectionManager.Direction.Right:
                {
                    ImageFill.instance.OnRetryRight(s, f);
                    break;
                }
            case DirectionManager.Direction.Left:
                {
                    ImageFill.instance.OnRetryLeft(s, f);
                    break;
                }
            case DirectionManager.Direction.Up:
                {
                    ImageFill.instance.OnRetryUp(s, f);
                    break;
                }
            case DirectionManager.Direction.Down:
                {
                    ImageFill.instance.OnRetryDown(s, f);
                    break;
                }
        }
    }

    /// <summary>
    /// Undoes one step with the first and second fields, after 0.2 seconds.
    /// </summary>
    IEnumerator waitForSeconds()
    {
        yield return new WaitForSeconds(0.2f);
        retrySwipe(second, first);
    }
    #endregion


    /// <summary>
    /// Loads the scene by name; this object carries over only if it is the kept singleton.
    /// </summary>
    public void LoadScene(string sceneName)
    {
        if (AudioManager.Instance)
            AudioManager.Instance.ButtonClick();
        Debug.Log("daynamic Grid Generator scene load.......");
        SceneManager.LoadScene(sceneName);
    }

    #region bonus wheel call
    public void OnWheelCall()
    {
        bonusWheelPanel.SetActive(true);
    }
    /// <summary>
    /// Must carry a SpinWheel component for OnAgainSpinCall.
    /// </summary>
    public GameObject WheelObj;
    public void OnAgainSpinCall()
    {
        WheelObj.GetComponent<SpinWheel>().OnAgainWeelCall();
    }

    #endregion
}
