/*
 * Reads the current level's JSON text through GetData, using the level name and index held in
 * ScriptableData, parses it and builds the level from it. Start first registers this component as
 * ScriptableData's initLevel, so node scripts can reach its line, and then parses. InitLevelData
 * takes the grid size from section 0, the answers from section 2 and the node flags from section
 * 1, and clones nodeOrigin for each flag of 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicLevelInit : MonoBehaviour
{
    private List<GameObject> nodes;
    private SimpleJSON.JSONNode levelData;

    public string[] answerData;
    public string[] nodeValueData;

    public GameObject nodeOrigin;
    public LineRenderer line;

    private float rowSize;
    private float colSize;
    // Start is called before the first frame update
    void Start()
    {
        ScriptableData.getInstance().initLevel = this;
        initData();
    }

    private void initData()
    {
      
        // The list is created only on the first call, so later calls keep the nodes already in it.
        if (nodes == null)
        {
            nodes = new List<GameObject>();
        }    else
        {
            Debug.Log("Nodes are not null");
        }
        string json = Singleton<GetData>.Instance.getData(ScriptableData.getInstance().currentLevelName)[ScriptableData.getInstance().currentLevel];
        levelData = SimpleJSON.JSONNode.Parse(json);

        

        InitLevelData();
    }

    private void InitLevelData()
    {
        // Each entry of section 0 overwrites rowSize with its element 0 and colSize with its
        // element 1, so the last entry wins and elements past index 1 are ignored.
        for (int i = 0; i < levelData[0].Count; i++)
        {
            for (int j = 0; j < levelData[0][i].Count; j++)
            {

                if (j == 0)
                {
                    rowSize = levelData[0][i][j];
                    Debug.Log(rowSize);
                }
              else if (j == 1)
                {
                    colSize = levelData[0][i][j];
                    Debug.Log(colSize);
                }
            }

        }

        answerData = new string[levelData[2].Count];

        for (int i = 0; i < levelData[2].Count; i++)
        {
            answerData[i] = levelData[2][i];
        }

        nodeValueData = new string[levelData[1].Count];

        for (int i = 0; i < levelData[1].Count; i++)
        {
            nodeValueData[i] = levelData[1][i];

            // int.Parse throws on text that is not an integer, which stops the loop; values other
            // than 0 or 1 create nothing and log nothing.
            int result = int.Parse(nodeValueData[i]);

            if (result == 1)
            {
                // Clones go under the first child of this object at scale 1.6, so flags 1, 0, 1
                // give two clones.
                Transform parentNode = transform.GetChild(0).transform;
                GameObject node = Instantiate(nodeOrigin, parentNode);
                node.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
            }
          else  if (result == 0)
            {
                Debug.Log("Node will not be instantiated");
            }

        }

        int count = 0;

        for (int i = 0; i < levelData[1].Count; i++)
        {
            for (int j = 0; j < levelData[1][i].Count; j++)
            {
                if (j == 0)
                {
                    Debug.Log("j "+ j);
                }
             else if(j == 1)
                {
                    Debug.Log("j " + j);
                }

                count = levelData[1][j];

                Debug.Log(count);

                if (count == 0)
                {
                    Debug.Log("Node will not be instantiated");
                }
            }
        }
      
    }
}
