/*
 * Handles one step of the drawn path on a grid of objects named "node_<number>", going from
 * DynamicGridGenerator's currentNode to its nextNode, with the shared movedPath list recording the
 * visited node numbers in order. If nextNode is already in movedPath the step is a retreat: either
 * it undoes the last segment, or it goes through cutPathBackTo to trim the path back to that node.
 * Otherwise it extends the path by one adjacent node, turning on child 11 of the current node as
 * the fill and adding both nodes to movedPath. In both directions the cheese object's visibility,
 * the mouse sprite's placement and rotation, and each node's child 0 marker are kept in step with
 * movedPath.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class ImageFill : MonoBehaviour
{
    /// <summary>
    /// Reads all of its state from DynamicGridGenerator.instance and only acts while canCheck is
    /// true; when nextNode is in movedPath, nothing happens once isWin is set.
    /// </summary>
    private void OnDown()
    {
        // Retreat case: the target node is already part of the path.
        if (DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck)
        {
            if (!DynamicGridGenerator.instance.isWin)
            {
                // Nodes are looked up by name, so every grid cell must be named "node_" followed
                // by its number.
                GameObject nextObject = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
                GameObject currObject = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                // On the target node, child 10 being active marks that this node's step was undone
                // by the next move; the same child is turned off further down.
                upfillImage = nextObject.transform.GetChild(10).gameObject;

                // Repeats the outer movedPath and canCheck test. The else branch below only runs
                // when child 10 is inactive.
                if (upfillImage.activeSelf && DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck)
                {
                    // Only treats the move as an undo when the two nodes share their posofnode x
                    // or their posofnode y.
                    if (currObject.GetComponent<Position>().posofnode.x == nextObject.GetComponent<Position>().posofnode.x || currObject.GetComponent<Position>().posofnode.y == nextObject.GetComponent<Position>().posofnode.y)
                    {
                        float diffX = currObject.GetComponent<Position>().posofnode.x - nextObject.GetComponent<Position>().posofnode.x;
                        // The nested checks keep each coordinate difference in the range -1 to 1.
                        // Together with the shared axis above, this means the grid distance is at
                        // most one cell.
                        if (diffX == -1 || diffX == 1 || diffX == 0)
                        {
                            float diffY = currObject.GetComponent<Position>().posofnode.y - nextObject.GetComponent<Position>().posofnode.y;
                            if (diffY == -1 || diffY == 1 || diffY == 0)

                            {
                                int nodeDiff = DynamicGridGenerator.instance.nextNode - DynamicGridGenerator.instance.currentNode;
                                // Index adjacency: with columnSize 5, going from 7 to 12 gives
                                // nodeDiff 5 and passes. Going from 7 to 9 gives nodeDiff 2 and
                                // the step is ignored.
                                if (nodeDiff == 1 || nodeDiff == -1 || nodeDiff == (-DynamicGridGenerator.instance.columnSize) || nodeDiff == (DynamicGridGenerator.instance.columnSize))
                                {
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    // Clears the target's child 10 flag so the same retreat cannot
                                    // be taken again.
                                    upfillImage.SetActive(false);
                                    if (DynamicGridGenerator.instance.currentNode == DynamicGridGenerator.instance.lastNode)
                                    {
                                        ScriptableData.getInstance().cheeseObject.SetActive(true);
                                    }

                                    // When the retreat lands on the start node (firstNodeNum
                                    // parsed as an int), the mouse and its tail are reset to the
                                    // start pose and mouseBg is shown again.
                                    if (DynamicGridGenerator.instance.nextNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                                    {
                                        upfillImage.SetActive(false);
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(6).gameObject.transform, nextObject.transform);
                                        rotateMouseObject(mouseObj, 0);
                                        mouseBg.SetActive(true);

                                        // The tail is child 1 of mouseMainObject. It is placed at
                                        // child 14 of the start node with rotation 0.
                                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(mouseTail, nextObject.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(mouseTail, 0);
                                    }

                                    else
                                    {
                                        int firstIndexOfItem;
                                        // Otherwise the mouse's new anchor and rotation depend on
                                        // the entry just before nextNode in movedPath.
                                        firstIndexOfItem = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                                        // IndexOf(0) searches for the node number 0 in the path,
                                        // not for position 0, and yields -1 when node 0 is absent.
                                        if (firstIndexOfItem != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                        {
                                            // Steps back one entry. Within this method an empty
                                            // path is only started from firstNodeNum, so the start
                                            // node at position 0 is handled by the branch above.
                                            firstIndexOfItem--;
                                            GameObject lastFilledNode = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[firstIndexOfItem]);
                                            // Trace with columnSize 4 and movedPath [3,7,11],
                                            // retreating to 7: index 1 moves to 0, and the
                                            // previous node is 3. The difference is 3-7 = -4,
                                            // which is -columnSize, so child 6 and rotation 0 are
                                            // chosen.
                                            int lastFilledDiff = DynamicGridGenerator.instance.movedPath[firstIndexOfItem] - DynamicGridGenerator.instance.nextNode;
                                            // A difference of -1, 1, -columnSize or columnSize
                                            // selects child 1, 2, 6 or 5 respectively, with
                                            // rotations of 90, -90, 0 and -180. Any other
                                            // difference leaves the mouse where it is.
                                            if (lastFilledDiff == -1)
                                            {
                                                changeMousePosition(mouseObj, nextObject.transform.GetChild(1).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, 90);
                                            }
                                            else if (lastFilledDiff == 1)
                                            {
                                                changeMousePosition(mouseObj, nextObject.transform.GetChild(2).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, -90);
                                            }
                                            else if (lastFilledDiff == (-DynamicGridGenerator.instance.columnSize))
                                            {
                                                changeMousePosition(mouseObj, nextObject.transform.GetChild(6).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, 0);
                                            }
                                            else if (lastFilledDiff == (DynamicGridGenerator.instance.columnSize))
                                            {
                                                changeMousePosition(mouseObj, nextObject.transform.GetChild(5).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, -180);
                                            }
                                        }
                                    }

                                    // Restores the node being left: its child 0 marker becomes
                                    // visible and is tweened back to full scale over 0.1 s. This
                                    // undoes the 0.8 scale and disabled Image set when the path
                                    // extended.
                                    currObject.transform.GetChild(0).gameObject.SetActive(true);
                                    currObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                    LeanTween.scale(currObject.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
                                    // List.Remove drops only the first occurrence. The Contains
                                    // checks on adding keep each node number in the list once.
                                    DynamicGridGenerator.instance.movedPath.Remove(DynamicGridGenerator.instance.currentNode);
                                }
                            }
                        }
                    }
                    else if (currObject.GetComponent<Position>().posofnode.x == nextObject.GetComponent<Position>().posofnode.y || currObject.GetComponent<Position>().posofnode.y == nextObject.GetComponent<Position>().posofnode.x)
                    {
                        // This branch is reached only when the shared-axis test above fails. It
                        // compares current x with next y and current y with next x, then runs the
                        // same undo steps as the branch above.
                        float diffX = currObject.GetComponent<Position>().posofnode.x - nextObject.GetComponent<Position>().posofnode.y;
                        if (diffX == -1 || diffX == 1 || diffX == 0)
                        {
                            float diffY = currObject.GetComponent<Position>().posofnode.y - nextObject.GetComponent<Position>().posofnode.x;
                            if (diffY == -1 || diffY == 1 || diffY == 0)

                            {
                                int nodeDiff = DynamicGridGenerator.instance.nextNode - DynamicGridGenerator.instance.currentNode;
                                // Same index adjacency rule as the first branch.
                                if (nodeDiff == 1 || nodeDiff == -1 || nodeDiff == (-DynamicGridGenerator.instance.columnSize) || nodeDiff == (DynamicGridGenerator.instance.columnSize))
                                {
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    upfillImage.SetActive(false);
                                    // Same cheese restore when leaving lastNode.
                                    if (DynamicGridGenerator.instance.currentNode == DynamicGridGenerator.instance.lastNode)
                                    {
                                        ScriptableData.getInstance().cheeseObject.SetActive(true);
                                    }
                                    // Same start-node reset of mouse, mouseBg and tail.
                                    if (DynamicGridGenerator.instance.nextNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                                    {
                                        upfillImage.SetActive(false);
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(6).gameObject.transform, nextObject.transform);
                                        rotateMouseObject(mouseObj, 0);
                                        mouseBg.SetActive(true);
                                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(mouseTail, nextObject.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(mouseTail, 0);
                                    }
                                    else
                                    {
                                        int firstIndexOfItem;
                                        // Same previous-entry lookup that decides the mouse's
                                        // child anchor and rotation.
                                        firstIndexOfItem = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                                        if (firstIndexOfItem != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                        {
                                            firstIndexOfItem--;
                                            GameObject lastFilledNode = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[firstIndexOfItem]);
                                            int lastFilledDiff = DynamicGridGenerator.instance.movedPath[firstIndexOfItem] - DynamicGridGenerator.instance.nextNode;
                                            if (lastFilledDiff == -1)
                                            {
                                                changeMousePosition(mouseObj, nextObject.transform.GetChild(1).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, 90);
                                            }
                                            else if (lastFilledDiff == 1)
                                            {
                                                changeMousePosition(mouseObj, nextObject.transform.GetChild(2).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, -90);
                                            }
                                            else if (lastFilledDiff == (-DynamicGridGenerator.instance.columnSize))
                                            {
                                                changeMousePosition(mouseObj, nextObject.transform.GetChild(6).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, 0);
                                            }
                                            else if (lastFilledDiff == (DynamicGridGenerator.instance.columnSize))
                                            {
                                                changeMousePosition(mouseObj, nextObject.transform.GetChild(5).gameObject.transform, lastFilledNode.transform);
                                                rotateMouseObject(mouseObj, -180);
                                            }
                                        }
                                    }

                                    // Same marker restore and removal of currentNode from
                                    // movedPath.
                                    currObject.transform.GetChild(0).gameObject.SetActive(true);
                                    currObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                    LeanTween.scale(currObject.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
                                    DynamicGridGenerator.instance.movedPath.Remove(DynamicGridGenerator.instance.currentNode);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The target is on the path but its child 10 is off, so this is not a one-step
                    // undo; the path is trimmed back to the target's position instead.
                    if (DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && !upfillImage.activeSelf && !DynamicGridGenerator.instance.isWin)
                    {
                        int firstIdx = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                        // Returns right away, so none of the extension logic runs on this move.
                        cutPathBackTo(firstIdx);
                        return;
                    }
                }
            }

        }
        else
        {
            // Extension case: the target is not yet on the path.
            if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck)
            {
                // No extension once the level is won or the path already sits on lastNode.
                if (!DynamicGridGenerator.instance.isWin && DynamicGridGenerator.instance.currentNode != DynamicGridGenerator.instance.lastNode)
                {
                    // A non-empty path may only grow from its tail. A move that starts from any
                    // other node does nothing.
                    if (DynamicGridGenerator.instance.movedPath.Count > 0)
                    {
                        int lastPathIdx = DynamicGridGenerator.instance.movedPath.Count - 1;
                        if (DynamicGridGenerator.instance.movedPath[lastPathIdx] == DynamicGridGenerator.instance.currentNode)
                        {
                            GameObject currObject = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                            GameObject nextObject = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
                            // CanSwipe is cleared as soon as an extension is attempted, even if
                            // the fill checks below reject it.
                            DynamicGridGenerator.instance.CanSwipe = false;
                            // Children 8 to 11 of the current node are its four fill images. A
                            // step is only drawn from a node with none of them active, so each
                            // node has at most one outgoing fill.
                            rightfillImage = currObject.transform.GetChild(8).gameObject;
                            leftfillImage = currObject.transform.GetChild(9).gameObject;
                            upfillImage = currObject.transform.GetChild(10).gameObject;
                            downfillImage = currObject.transform.GetChild(11).gameObject;
                            // The fill colour comes from mouseColors at the index saved in
                            // PlayerPrefs under "index". It is applied before the checks, so a
                            // rejected move still recolours child 11.
                            downfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                            if (!downfillImage.activeSelf && !rightfillImage.activeSelf && !leftfillImage.activeSelf && !upfillImage.activeSelf)
                            {
                                int nodeDiff = DynamicGridGenerator.instance.nextNode - DynamicGridGenerator.instance.currentNode;
                                // With columnSize 6, going from 8 to 2 gives nodeDiff -6 and
                                // passes. Going from 8 to 15 gives 7 and is ignored.
                                if (nodeDiff == 1 || nodeDiff == -1 || nodeDiff == (-DynamicGridGenerator.instance.columnSize) || nodeDiff == (DynamicGridGenerator.instance.columnSize))
                                {
                                    downfillImage = currObject.transform.GetChild(11).gameObject;
                                    // Hides mouseBg while the path is being extended. It is shown
                                    // again only when a retreat reaches the start node.
                                    mouseBg.SetActive(false);
                                    rotateMouseObject(mouseObj, 0);
                                    // The mouse is always anchored at child 6 of the new node with
                                    // rotation 0, whatever direction the step was taken in.
                                    changeMousePosition(mouseObj, nextObject.transform.GetChild(6).gameObject.transform, nextObject.transform);
                                    downfillImage.SetActive(true);
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    nextObject.transform.GetChild(0).gameObject.SetActive(true);
                                    currObject.transform.GetChild(0).gameObject.SetActive(true);
                                    LeanTween.scale(currObject.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    LeanTween.scale(nextObject.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    nextObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    currObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    // activeSelf reports the object's own flag, so after
                                    // SetActive(true) just above this test passes.
                                    if (downfillImage.activeSelf)
                                    {
                                        if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.currentNode))
                                        {
                                            // Current is added before next, so a fresh path begins
                                            // [start, next] and later steps only add the new node.
                                            // This keeps movedPath in visiting order, which the
                                            // retreat logic relies on.
                                            DynamicGridGenerator.instance.movedPath.Add(DynamicGridGenerator.instance.currentNode);
                                        }
                                        if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode))
                                        {
                                            DynamicGridGenerator.instance.movedPath.Add(DynamicGridGenerator.instance.nextNode);
                                        }

                                    }

                                    // Reaching lastNode hides the cheese object; retreating off
                                    // lastNode shows it again.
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
                        // An empty path can only be started from the start node named by
                        // firstNodeNum.
                        if (DynamicGridGenerator.instance.movedPath.Count == 0)
                        {
                            // int.Parse throws if firstNodeNum is not a valid integer string.
                            if (DynamicGridGenerator.instance.currentNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                            {
                                GameObject currObject = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                                GameObject nextObject = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
                                DynamicGridGenerator.instance.CanSwipe = false;
                                rightfillImage = currObject.transform.GetChild(8).gameObject;
                                leftfillImage = currObject.transform.GetChild(9).gameObject;
                                upfillImage = currObject.transform.GetChild(10).gameObject;
                                downfillImage = currObject.transform.GetChild(11).gameObject;
                                // Same colouring and four-fill check as the non-empty case; child
                                // 11 is recoloured even if the step is rejected.
                                downfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                                if (!downfillImage.activeSelf && !rightfillImage.activeSelf && !leftfillImage.activeSelf && !upfillImage.activeSelf)
                                {
                                    int nodeDiff = DynamicGridGenerator.instance.nextNode - DynamicGridGenerator.instance.currentNode;
                                    // Same index adjacency rule before the first segment is drawn.
                                    if (nodeDiff == 1 || nodeDiff == -1 || nodeDiff == (-DynamicGridGenerator.instance.columnSize) || nodeDiff == (DynamicGridGenerator.instance.columnSize))
                                    {
                                        downfillImage = currObject.transform.GetChild(11).gameObject;
                                        mouseBg.SetActive(false);
                                        rotateMouseObject(mouseObj, 0);
                                        changeMousePosition(mouseObj, nextObject.transform.GetChild(6).gameObject.transform, nextObject.transform);
                                        downfillImage.SetActive(true);
                                        if (AudioManager.Instance)
                                        {
                                            AudioManager.Instance.MouseMove();
                                        }
                                        nextObject.transform.GetChild(0).gameObject.SetActive(true);
                                        currObject.transform.GetChild(0).gameObject.SetActive(true);
                                        LeanTween.scale(currObject.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                        LeanTween.scale(nextObject.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                        nextObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                        currObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;

                                        // For the first segment both the start node and the target
                                        // are appended, giving a two-entry path.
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
                                        // A first step that lands directly on lastNode hides the
                                        // cheese as well.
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
