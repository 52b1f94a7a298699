/*
 * Handles a leftward move of the mouse along the grid path, using the shared state in
 * DynamicGridGenerator.instance. When nextNode is already on movedPath the move is a retreat: the
 * fills between the two nodes are cleared, the mouth is re-aimed from the path node before
 * nextNode, and currentNode is dropped from the path. When the two nodes are not joined by a right
 * fill, cutPathBackTo is called instead. When nextNode is new and currentNode is the end of the
 * path (or the path is empty at the first node), the move extends the path: the left fill of
 * currentNode is shown and both nodes are appended. Node objects are found by the name "node_"
 * plus their number, and child indexes pick the fill, anchor and dot images on each node.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class ImageFill : MonoBehaviour
{
    /// <summary>
    /// The retreat check runs first and the extend check second. After the retreat steps that
    /// remove currentNode, nextNode is still on movedPath, so the extend block is skipped on that
    /// same call.
    /// </summary>
    void OnLeft()
    {
        // Retreat case: nextNode was visited before, checks are enabled and the level is not won.
        if (DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck && !DynamicGridGenerator.instance.isWin)
        {
            GameObject nextObject = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
            GameObject currObject = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
            // Swiping is turned off as soon as a retreat is detected. This happens before any of
            // the adjacency tests below run, so it applies even when they fail.
            DynamicGridGenerator.instance.CanSwipe = false;
            // Child 8 of each node is its right fill. When it is active on nextNode, this move
            // undoes that link.
            rightfillImage = nextObject.transform.GetChild(8).gameObject;

            GameObject prevRightImage = currObject.transform.GetChild(8).gameObject;

            // Only an active right fill on nextNode counts as a direct step back. Otherwise the
            // else-if further down cuts the path instead.
            if (rightfillImage.activeSelf && DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck)
            {
                // Adjacency test: the nodes must share a row or column coordinate, and both
                // coordinate differences must lie in -1..1. For example, (2,3) and (1,3) give diff
                // 1 and diffY 0, so they pass.
                if (currObject.GetComponent<Position>().posofnode.x == nextObject.GetComponent<Position>().posofnode.x ||
                    currObject.GetComponent<Position>().posofnode.y == nextObject.GetComponent<Position>().posofnode.y)
                {
                    float diff = currObject.GetComponent<Position>().posofnode.x - nextObject.GetComponent<Position>().posofnode.x;

                    if (diff == -1 || diff == 1 || diff == 0)
                    {
                        float diffY = currObject.GetComponent<Position>().posofnode.y - nextObject.GetComponent<Position>().posofnode.y;
                        if (diffY == -1 || diffY == 1 || diffY == 0)
                        {
                            // Clears the right fill on both the current node and nextNode, so no
                            // link stays drawn between them.
                            if (prevRightImage.activeSelf)
                            {
                                prevRightImage.SetActive(false);
                            }
                            rightfillImage.SetActive(false);

                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.MouseMove();
                            }
                            // Stepping back off the last node shows the cheese again. The extend
                            // case hides it when the path reaches the last node.
                            if (DynamicGridGenerator.instance.currentNode == DynamicGridGenerator.instance.lastNode)
                            {

                                ScriptableData.getInstance().cheeseObject.SetActive(true);
                            }
                            // Retreating onto the first node puts the mouth back on its start
                            // anchor (child 6, no rotation), shows the mouth background and
                            // returns the tail to child 14.
                            if (DynamicGridGenerator.instance.nextNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                            {
                                changeMousePosition(mouseObj, nextObject.transform.GetChild(6).gameObject.transform, nextObject.transform);
                                rotateMouseObject(mouseObj, 0);
                                mouseBg.SetActive(true);
                                GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                changeMousePosition(mouseTail, nextObject.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                rotateMouseObject(mouseTail, 0);
                            }
                            else
                            {
                                // Otherwise the mouth is re-aimed from the node that comes before
                                // nextNode on the path. Because movedPath holds no duplicates, the
                                // two indices match only when nextNode is node 0, and then no
                                // re-aim happens.
                                int pathNode = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                                if (pathNode != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                {
                                    pathNode -= 1;
                                    GameObject CurrentObj = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[pathNode]);
                                    // The id difference gives the direction from that earlier
                                    // node. With columnSize 5 and nextNode 7: an earlier node of 6
                                    // gives -1 (child 1, 90 degrees), 8 gives 1 (child 2, -90), 2
                                    // gives -5 (child 6, 0) and 12 gives 5 (child 5, -180). For 1
                                    // and columnSize the mouth is parented to the earlier node
                                    // rather than nextNode. Any other difference leaves the mouth
                                    // where it is.
                                    int lastFilledDiff = DynamicGridGenerator.instance.movedPath[pathNode] - DynamicGridGenerator.instance.nextNode;
                                    if (lastFilledDiff == -1)
                                    {
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(1).gameObject.transform, nextObject.transform);
                                        rotateMouseObject(mouseObj, 90f);
                                    }
                                    else if (lastFilledDiff == 1)
                                    {
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(2).gameObject.transform, CurrentObj.transform);
                                        rotateMouseObject(mouseObj, -90f);
                                    }
                                    else if (lastFilledDiff == -DynamicGridGenerator.instance.columnSize)
                                    {
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(6).gameObject.transform, nextObject.transform);
                                        rotateMouseObject(mouseObj, 0);
                                    }
                                    else if (lastFilledDiff == DynamicGridGenerator.instance.columnSize)
                                    {
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(5).gameObject.transform, CurrentObj.transform);
                                        rotateMouseObject(mouseObj, -180f);
                                    }
                                }
                            }

                            // Makes the current node's dot (child 0) visible again and scales it
                            // back to full size, undoing the shrink applied when the node was
                            // added. Only then is currentNode removed from movedPath.
                            currObject.transform.GetChild(0).gameObject.SetActive(true);
                            currObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                            LeanTween.scale(currObject.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);
                            DynamicGridGenerator.instance.movedPath.Remove(DynamicGridGenerator.instance.currentNode);
                        }
                    }
                }

                else if (currObject.GetComponent<Position>().posofnode.x == nextObject.GetComponent<Position>().posofnode.y ||
                    currObject.GetComponent<Position>().posofnode.y == nextObject.GetComponent<Position>().posofnode.x)
                {
                    // This branch is reached when neither coordinate matches directly. It compares
                    // each coordinate of the current node with the opposite coordinate of
                    // nextNode, then repeats the retreat steps above unchanged.
                    float diff = currObject.GetComponent<Position>().posofnode.x - nextObject.GetComponent<Position>().posofnode.y;

                    if (diff == -1 || diff == 1 || diff == 0)
                    {
                        float diffY = currObject.GetComponent<Position>().posofnode.y - nextObject.GetComponent<Position>().posofnode.x;
                        if (diffY == -1 || diffY == 1 || diffY == 0)
                        {
                            if (prevRightImage.activeSelf)
                            {
                                prevRightImage.SetActive(false);
                            }
                            rightfillImage.SetActive(false);

                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.MouseMove();
                            }
                            if (DynamicGridGenerator.instance.currentNode == DynamicGridGenerator.instance.lastNode)
                            {

                                ScriptableData.getInstance().cheeseObject.SetActive(true);
                            }
                            if (DynamicGridGenerator.instance.nextNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                            {
                                changeMousePosition(mouseObj, nextObject.transform.GetChild(6).gameObject.transform, nextObject.transform);
                                rotateMouseObject(mouseObj, 0);
                                mouseBg.SetActive(true);
                                GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                changeMousePosition(mouseTail, nextObject.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                rotateMouseObject(mouseTail, 0);
                            }
                            else
                            {
                                int pathNode = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                                if (pathNode != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                {
                                    pathNode -= 1;
                                    GameObject CurrentObj = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[pathNode]);
                                    int lastFilledDiff = DynamicGridGenerator.instance.movedPath[pathNode] - DynamicGridGenerator.instance.nextNode;
                                    if (lastFilledDiff == -1)
                                    {
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(1).gameObject.transform, nextObject.transform);
                                        rotateMouseObject(mouseObj, 90f);
                                    }
                                    else if (lastFilledDiff == 1)
                                    {
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(2).gameObject.transform, CurrentObj.transform);
                                        rotateMouseObject(mouseObj, -90f);
                                    }
                                    else if (lastFilledDiff == -DynamicGridGenerator.instance.columnSize)
                                    {
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(6).gameObject.transform, nextObject.transform);
                                        rotateMouseObject(mouseObj, 0);
                                    }
                                    else if (lastFilledDiff == DynamicGridGenerator.instance.columnSize)
                                    {
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(5).gameObject.transform, CurrentObj.transform);
                                        rotateMouseObject(mouseObj, -180f);
                                    }
                                }
                            }

                            currObject.transform.GetChild(0).gameObject.SetActive(true);
                            currObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                            LeanTween.scale(currObject.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);
                            DynamicGridGenerator.instance.movedPath.Remove(DynamicGridGenerator.instance.currentNode);
                        }
                    }
                }
            }

            else if (DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && !rightfillImage.activeSelf && DynamicGridGenerator.instance.canCheck && !DynamicGridGenerator.instance.isWin)
            {
                // nextNode is on the path but is not joined by a right fill. The index of nextNode
                // in movedPath is handed to cutPathBackTo.
                GameObject prevObject = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                GameObject current = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
                leftfillImage = prevObject.transform.GetChild(9).gameObject;
                int leftLastIndex = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                int checkLeftNumber = DynamicGridGenerator.instance.nextNode;
                cutPathBackTo(leftLastIndex);
            }
        }

        // Extend case: nextNode is new, checks are enabled, the level is not won and the mouse is
        // not already on the last node. This also runs on calls where the retreat block above
        // changed nothing.
        if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck && !DynamicGridGenerator.instance.isWin && DynamicGridGenerator.instance.currentNode != DynamicGridGenerator.instance.lastNode)
        {
            // A non-empty path may only grow from its end, so the move is ignored unless
            // currentNode is the last entry.
            if (DynamicGridGenerator.instance.movedPath.Count > 0)
            {
                int lastPathIdx = DynamicGridGenerator.instance.movedPath.Count - 1;

                if (DynamicGridGenerator.instance.movedPath[lastPathIdx] == DynamicGridGenerator.instance.currentNode)
                {
                    GameObject prevObject = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                    GameObject current = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
                    GameObject Next = GameObject.Find("node_" + (DynamicGridGenerator.instance.currentNode - 1));
                    // Child 9 is the current node's left fill. It is tinted with the mouse colour
                    // picked by the saved "index" preference (0 when unset) before the activity
                    // check, so the tint is applied even if the fill is already showing.
                    leftfillImage = prevObject.transform.GetChild(9).gameObject;

                    leftfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                    // An already active left fill means this link exists, so nothing else happens.
                    if (!leftfillImage.activeSelf)
                    {
                        leftfillImage = prevObject.transform.GetChild(9).gameObject;
                        // Hides the mouth background, turns the mouth to -90 and places it on
                        // child 2 of nextNode while parenting it to the current node.
                        mouseBg.SetActive(false);
                        rotateMouseObject(mouseObj, -90f);
                        changeMousePosition(mouseObj, current.transform.GetChild(2).gameObject.transform, prevObject.transform);
                        leftfillImage.SetActive(true);

                        // When leaving the first node, the tail moves to that node's child 13 and
                        // is turned to match the mouth.
                        if (prevObject == ScriptableData.getInstance().firstNode)
                        {
                            GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                            changeMousePosition(mouseTail, prevObject.transform.GetChild(13).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                            rotateMouseObject(mouseTail, -90f);
                        }
                        if (AudioManager.Instance)
                        {
                            AudioManager.Instance.MouseMove();
                        }
                        // Shows the dots of both nodes, then shrinks the current node's dot to 0.8
                        // and disables its Image. A later retreat restores both.
                        prevObject.transform.GetChild(0).gameObject.SetActive(true);
                        current.transform.GetChild(0).gameObject.SetActive(true);
                        LeanTween.scale(prevObject.transform.GetChild(0).gameObject, new Vector3(0.8f, .8f, 0.8f), .1f);
                        prevObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;


                        // SetActive(true) was just called, so this check always passes. Each node
                        // is added only if it is absent, which keeps movedPath free of duplicates.
                        if (leftfillImage.activeSelf)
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
                        // Reaching the last node hides the cheese.
                        if (DynamicGridGenerator.instance.nextNode == DynamicGridGenerator.instance.lastNode)
                        {
                            ScriptableData.getInstance().cheeseObject.SetActive(false);
                        }
                    }
                }
            }

            else if (DynamicGridGenerator.instance.movedPath.Count == 0 && DynamicGridGenerator.instance.currentNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
            {
                // Start of a path: movedPath is empty and the mouse sits on the first node
                // (firstNodeNum parsed as an int). The same extend steps run, so the current node
                // and nextNode become the first two entries.
                GameObject prevObject = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                GameObject current = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
                GameObject Next = GameObject.Find("node_" + (DynamicGridGenerator.instance.currentNode - 1));
                leftfillImage = prevObject.transform.GetChild(9).gameObject;

                leftfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                if (!leftfillImage.activeSelf)
                {
                    leftfillImage = prevObject.transform.GetChild(9).gameObject;
                    mouseBg.SetActive(false);
                    rotateMouseObject(mouseObj, -90f);
                    changeMousePosition(mouseObj, current.transform.GetChild(2).gameObject.transform, prevObject.transform);
                    leftfillImage.SetActive(true);
                    if (prevObject == ScriptableData.getInstance().firstNode)
                    {
                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                        changeMousePosition(mouseTail, prevObject.transform.GetChild(13).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                        rotateMouseObject(mouseTail, -90f);
                    }
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }
                    prevObject.transform.GetChild(0).gameObject.SetActive(true);
                    current.transform.GetChild(0).gameObject.SetActive(true);
                    LeanTween.scale(prevObject.transform.GetChild(0).gameObject, new Vector3(0.8f, .8f, 0.8f), .1f);
                    prevObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;


                    if (leftfillImage.activeSelf)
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
