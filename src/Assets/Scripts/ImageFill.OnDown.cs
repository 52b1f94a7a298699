using UnityEngine;
using UnityEngine.UI;

public partial class ImageFill : MonoBehaviour
{
    private void OnDown()
    {
        if (DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck)
        {
            if (!DynamicGridGenerator.instance.isWin)
            {
                GameObject g2 = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
                GameObject g1 = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                upfillImage = g2.transform.GetChild(10).gameObject;

                if (upfillImage.activeSelf && DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck)
                {
                    if (g1.GetComponent<Position>().posofnode.x == g2.GetComponent<Position>().posofnode.x || g1.GetComponent<Position>().posofnode.y == g2.GetComponent<Position>().posofnode.y)
                    {
                        float x_check = g1.GetComponent<Position>().posofnode.x - g2.GetComponent<Position>().posofnode.x;
                        if (x_check == -1 || x_check == 1 || x_check == 0)
                        {
                            float y_check = g1.GetComponent<Position>().posofnode.y - g2.GetComponent<Position>().posofnode.y;
                            if (y_check == -1 || y_check == 1 || y_check == 0)

                            {
                                int r = DynamicGridGenerator.instance.nextNode - DynamicGridGenerator.instance.currentNode;
                                if (r == 1 || r == -1 || r == (-DynamicGridGenerator.instance.columnSize) || r == (DynamicGridGenerator.instance.columnSize))
                                {
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    upfillImage.SetActive(false);
                                    if (DynamicGridGenerator.instance.currentNode == DynamicGridGenerator.instance.lastNode)
                                    {
                                        ScriptableData.getInstance().cheeseObject.SetActive(true);
                                    }

                                    if (DynamicGridGenerator.instance.nextNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                                    {
                                        upfillImage.SetActive(false);
                                        changeMousePosition(mouseObj, g2.transform.GetChild(6).gameObject.transform, g2.transform);
                                        rotateMouseObject(mouseObj, 0);
                                        mouseBg.SetActive(true);

                                        GameObject bg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(bg, g2.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(bg, 0);
                                    }

                                    else
                                    {
                                        int firstIndexOfItem;
                                        firstIndexOfItem = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                                        if (firstIndexOfItem != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                        {
                                            firstIndexOfItem--;
                                            GameObject lastFilledNode = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[firstIndexOfItem]);
                                            int second_r = DynamicGridGenerator.instance.movedPath[firstIndexOfItem] - DynamicGridGenerator.instance.nextNode;
                                            if (second_r == -1)
                                            {
                                                changeMousePosition(mouseObj, g2.transform.GetChild(1).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, 90);
                                            }
                                            else if (second_r == 1)
                                            {
                                                changeMousePosition(mouseObj, g2.transform.GetChild(2).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, -90);
                                            }
                                            else if (second_r == (-DynamicGridGenerator.instance.columnSize))
                                            {
                                                changeMousePosition(mouseObj, g2.transform.GetChild(6).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, 0);
                                            }
                                            else if (second_r == (DynamicGridGenerator.instance.columnSize))
                                            {
                                                changeMousePosition(mouseObj, g2.transform.GetChild(5).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, -180);
                                            }
                                        }
                                    }

                                    g1.transform.GetChild(0).gameObject.SetActive(true);
                                    g1.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                    LeanTween.scale(g1.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
                                    DynamicGridGenerator.instance.movedPath.Remove(DynamicGridGenerator.instance.currentNode);
                                }
                            }
                        }
                    }
                    else if (g1.GetComponent<Position>().posofnode.x == g2.GetComponent<Position>().posofnode.y || g1.GetComponent<Position>().posofnode.y == g2.GetComponent<Position>().posofnode.x)
                    {
                        float x_check = g1.GetComponent<Position>().posofnode.x - g2.GetComponent<Position>().posofnode.y;
                        if (x_check == -1 || x_check == 1 || x_check == 0)
                        {
                            float y_check = g1.GetComponent<Position>().posofnode.y - g2.GetComponent<Position>().posofnode.x;
                            if (y_check == -1 || y_check == 1 || y_check == 0)

                            {
                                int r = DynamicGridGenerator.instance.nextNode - DynamicGridGenerator.instance.currentNode;
                                if (r == 1 || r == -1 || r == (-DynamicGridGenerator.instance.columnSize) || r == (DynamicGridGenerator.instance.columnSize))
                                {
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    upfillImage.SetActive(false);
                                    if (DynamicGridGenerator.instance.currentNode == DynamicGridGenerator.instance.lastNode)
                                    {
                                        ScriptableData.getInstance().cheeseObject.SetActive(true);
                                    }
                                    if (DynamicGridGenerator.instance.nextNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                                    {
                                        upfillImage.SetActive(false);
                                        changeMousePosition(mouseObj, g2.transform.GetChild(6).gameObject.transform, g2.transform);
                                        rotateMouseObject(mouseObj, 0);
                                        mouseBg.SetActive(true);
                                        GameObject bg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(bg, g2.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(bg, 0);
                                    }
                                    else
                                    {
                                        int firstIndexOfItem;
                                        firstIndexOfItem = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                                        if (firstIndexOfItem != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                        {
                                            firstIndexOfItem--;
                                            GameObject lastFilledNode = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[firstIndexOfItem]);
                                            int second_r = DynamicGridGenerator.instance.movedPath[firstIndexOfItem] - DynamicGridGenerator.instance.nextNode;
                                            if (second_r == -1)
                                            {
                                                changeMousePosition(mouseObj, g2.transform.GetChild(1).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, 90);
                                            }
                                            else if (second_r == 1)
                                            {
                                                changeMousePosition(mouseObj, g2.transform.GetChild(2).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, -90);
                                            }
                                            else if (second_r == (-DynamicGridGenerator.instance.columnSize))
                                            {
                                                changeMousePosition(mouseObj, g2.transform.GetChild(6).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, 0);
                                            }
                                            else if (second_r == (DynamicGridGenerator.instance.columnSize))
                                            {
                                                changeMousePosition(mouseObj, g2.transform.GetChild(5).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, -180);
                                            }
                                        }
                                    }

                                    g1.transform.GetChild(0).gameObject.SetActive(true);
                                    g1.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                    LeanTween.scale(g1.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
                                    DynamicGridGenerator.instance.movedPath.Remove(DynamicGridGenerator.instance.currentNode);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && !upfillImage.activeSelf && !DynamicGridGenerator.instance.isWin)
                    {
                        int firstIdx = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                        leftWaitZero(firstIdx);
                        return;
                    }
                }
            }

        }
        else
        {
            if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck)
            {
                if (!DynamicGridGenerator.instance.isWin && DynamicGridGenerator.instance.currentNode != DynamicGridGenerator.instance.lastNode)
                {
                    if (DynamicGridGenerator.instance.movedPath.Count > 0)
                    {
                        int lastPathIdx = DynamicGridGenerator.instance.movedPath.Count - 1;
                        if (DynamicGridGenerator.instance.movedPath[lastPathIdx] == DynamicGridGenerator.instance.currentNode)
                        {
                            GameObject g1 = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                            GameObject g2 = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
                            DynamicGridGenerator.instance.CanSwipe = false;
                            rightfillImage = g1.transform.GetChild(8).gameObject;
                            leftfillImage = g1.transform.GetChild(9).gameObject;
                            upfillImage = g1.transform.GetChild(10).gameObject;
                            downfillImage = g1.transform.GetChild(11).gameObject;
                            downfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                            if (!downfillImage.activeSelf && !rightfillImage.activeSelf && !leftfillImage.activeSelf && !upfillImage.activeSelf)
                            {
                                int r = DynamicGridGenerator.instance.nextNode - DynamicGridGenerator.instance.currentNode;
                                if (r == 1 || r == -1 || r == (-DynamicGridGenerator.instance.columnSize) || r == (DynamicGridGenerator.instance.columnSize))
                                {
                                    downfillImage = g1.transform.GetChild(11).gameObject;
                                    mouseBg.SetActive(false);
                                    rotateMouseObject(mouseObj, 0);
                                    changeMousePosition(mouseObj, g2.transform.GetChild(6).gameObject.transform, g2.transform);
                                    downfillImage.SetActive(true);
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    g2.transform.GetChild(0).gameObject.SetActive(true);
                                    g1.transform.GetChild(0).gameObject.SetActive(true);
                                    LeanTween.scale(g1.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    LeanTween.scale(g2.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    g2.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    g1.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    if (downfillImage.activeSelf)
                                    {
                                        if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.currentNode))
                                        {
                                            DynamicGridGenerator.instance.movedPath.Add(DynamicGridGenerator.instance.currentNode);
                                        }
                                        if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode))
                                        {
                                            DynamicGridGenerator.instance.movedPath.Add(DynamicGridGenerator.instance.nextNode);
                                        }

                                    }

                                    if (DynamicGridGenerator.instance.nextNode == DynamicGridGenerator.instance.lastNode)
                                    {
                                        ScriptableData.getInstance().cheeseObject.SetActive(false);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (DynamicGridGenerator.instance.movedPath.Count == 0)
                        {
                            if (DynamicGridGenerator.instance.currentNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                            {
                                GameObject g1 = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                                GameObject g2 = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
                                DynamicGridGenerator.instance.CanSwipe = false;
                                rightfillImage = g1.transform.GetChild(8).gameObject;
                                leftfillImage = g1.transform.GetChild(9).gameObject;
                                upfillImage = g1.transform.GetChild(10).gameObject;
                                downfillImage = g1.transform.GetChild(11).gameObject;
                                downfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                                if (!downfillImage.activeSelf && !rightfillImage.activeSelf && !leftfillImage.activeSelf && !upfillImage.activeSelf)
                                {
                                    int r = DynamicGridGenerator.instance.nextNode - DynamicGridGenerator.instance.currentNode;
                                    if (r == 1 || r == -1 || r == (-DynamicGridGenerator.instance.columnSize) || r == (DynamicGridGenerator.instance.columnSize))
                                    {
                                        downfillImage = g1.transform.GetChild(11).gameObject;
                                        mouseBg.SetActive(false);
                                        rotateMouseObject(mouseObj, 0);
                                        changeMousePosition(mouseObj, g2.transform.GetChild(6).gameObject.transform, g2.transform);
                                        downfillImage.SetActive(true);
                                        if (AudioManager.Instance)
                                        {
                                            AudioManager.Instance.MouseMove();
                                        }
                                        g2.transform.GetChild(0).gameObject.SetActive(true);
                                        g1.transform.GetChild(0).gameObject.SetActive(true);
                                        LeanTween.scale(g1.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                        LeanTween.scale(g2.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                        g2.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                        g1.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;

                                        if (downfillImage.activeSelf)
                                        {
                                            if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.currentNode))
                                            {
                                                DynamicGridGenerator.instance.movedPath.Add(DynamicGridGenerator.instance.currentNode);
                                            }
                                            if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode))
                                            {
                                                DynamicGridGenerator.instance.movedPath.Add(DynamicGridGenerator.instance.nextNode);
                                            }
                                        }
                                        if (DynamicGridGenerator.instance.nextNode == DynamicGridGenerator.instance.lastNode)
                                        {
                                            ScriptableData.getInstance().cheeseObject.SetActive(false);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
