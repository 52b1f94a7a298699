/*
 * Handles a press on a grid node while a level is running. It works out which node was pressed and
 * decides whether the press starts a route, extends it by one neighbouring node, or cuts it back,
 * then updates the drawn route and the mouse figure. The route state it reads and writes lives
 * mostly on the DynamicGridGenerator singleton: path collects pressed nodes, movedPath holds the
 * ordered nodes of the drawn route, and currentNode, isHolding and readyToPlay mark where input
 * stands. A step is accepted only when the pressed node neighbours the route's end, judged by
 * Position grid coordinates (directly or with axes crossed) and then by a node-number offset of ±1
 * or ±columnSize. Accepted steps light a connector on the previous node, move and turn the mouse
 * sprite, append to movedPath and end in checkwin. Rejected presses play the wrong-node sound when
 * an audio manager exists, pulse the pressed node and return early.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class ImageFill : MonoBehaviour
{
    /// <summary>
    /// Unity calls this when the pointer is pressed over this object's collider. The work runs in
    /// three stages: classify the press and set currentNode, record the node in path, then either
    /// try a one-node step from the route's end (or from the start node when the route is empty) or
    /// erase back to a node already on the route. Node objects are located by name with
    /// GameObject.Find, so each node must be named node_&lt;number&gt;, and its children must stay
    /// in the index order used below.
    /// </summary>
    private void OnMouseDown()
    {
        // Presses are ignored entirely while the game is stopped or already won; nothing is
        // scaled, recorded or checked in that state.
        if (DynamicGridGenerator.instance.IsStop == false && DynamicGridGenerator.instance.isWin == false)
        {
            // Press feedback for the mouse sprite: it shrinks to 80% over 0.1 s and rescaleObject
            // runs when the tween completes. This happens on every press that gets past the guard,
            // including presses that are rejected further down.
            LeanTween.scale(mouseObj, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { rescaleObject(); });
            // The node number comes from the parent object's name, split on underscores and read
            // from the second part, so a parent named node_14 yields 14. int.Parse throws if that
            // part is not an integer, and index [1] throws if the name has no underscore, so every
            // node parent must follow that naming.
            string[] nodeName = this.gameObject.transform.parent.name.Split('_');
            // firstNode is a field of this class; it is overwritten on every press with the number
            // just parsed.
            firstNode = int.Parse(nodeName[1]);
            // Case one: the press is on the level's start node, whose number is held as a string
            // in firstNodeNum. It is tested first, so it wins even when a route already exists,
            // and it sets currentNode without touching isHolding.
            if (int.Parse(nodeName[1]) == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
            {
                // This method writes readyToPlay and Current but never reads either of them.
                DynamicGridGenerator.instance.readyToPlay = true;
                DynamicGridGenerator.instance.currentNode = int.Parse(nodeName[1]);
                // Current receives the start node's object, found again through the name built
                // from its number.
                DynamicGridGenerator.instance.Current = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
            }
            else if (DynamicGridGenerator.instance.movedPath.Count > 0)
            {
                // Case two: a route already exists. Only while isHolding is false does the pressed
                // node become currentNode; once isHolding is true, later presses leave currentNode
                // at its previous value, and the step or erase logic below then works from that
                // value rather than from the pressed node. This method sets isHolding to true and
                // never clears it.
                if (DynamicGridGenerator.instance.isHolding == false)
                {
                    DynamicGridGenerator.instance.readyToPlay = true;
                    DynamicGridGenerator.instance.isHolding = true;
                    DynamicGridGenerator.instance.currentNode = int.Parse(nodeName[1]);
                }
            }
            else if (DynamicGridGenerator.instance.movedPath.Count == 0)
            {
                // Case three: no route yet. The difference firstNode minus the pressed number must
                // be 0, ±1 or ±columnSize for currentNode to be taken; with columnSize 5 the
                // accepted differences are -5, -1, 0, 1 and 5.
                int offsetToFirst = firstNode - int.Parse(nodeName[1]);
                if (offsetToFirst == 1 || offsetToFirst == -1 || offsetToFirst == -DynamicGridGenerator.instance.columnSize || offsetToFirst == DynamicGridGenerator.instance.columnSize || offsetToFirst == 0)
                {
                    DynamicGridGenerator.instance.currentNode = int.Parse(nodeName[1]);
                }
                else
                {
                    // Any other difference leaves before the node is recorded in path and before
                    // checkwin.
                    return;
                }
            }

            // path records each pressed number once, in press order; this method only adds to it
            // and never removes entries, even when the route is erased. A press that is rejected
            // later is still recorded here.
            if (!DynamicGridGenerator.instance.path.Contains(int.Parse(nodeName[1])))
            {
                DynamicGridGenerator.instance.path.Add(int.Parse(nodeName[1]));
            }
            // A route is in progress: the step is measured from the last entry of movedPath to
            // currentNode.
            if (DynamicGridGenerator.instance.movedPath.Count > 0)
            {
                // The route's end is the last element; with movedPath [7, 8, 13] the end is node
                // 13.
                int index = DynamicGridGenerator.instance.movedPath.Count - 1;
                int lastNode = DynamicGridGenerator.instance.movedPath[index];
                // Both nodes are looked up by name on each press; GameObject.Find returns null
                // when no active object has that name, and the GetChild calls that follow would
                // then throw.
                GameObject lastObj = GameObject.Find("node_" + lastNode);
                int currentNode = DynamicGridGenerator.instance.currentNode;
                GameObject currentObj = GameObject.Find("node_" + currentNode);
                // Children 8 to 11 of a node are its four connector images, here named right,
                // left, up and down. All four are tinted with the colour picked by the saved
                // "index" before any check, so even a rejected step recolours them.
                // PlayerPrefs.GetInt returns 0 when the key was never saved, so mouseColors needs
                // at least one entry.
                GameObject right = lastObj.transform.GetChild(8).gameObject;
                right.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                GameObject left = lastObj.transform.GetChild(9).gameObject;
                left.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                GameObject up = lastObj.transform.GetChild(10).gameObject;
                up.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                GameObject down = lastObj.transform.GetChild(11).gameObject;
                down.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
              
                // A node not yet on the route is a candidate step; a node already on it is an
                // erase request, handled in the last branch of this block.
                if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                {
                    // First adjacency test: the two nodes must share an x or a y in their Position
                    // grid coordinates, and both coordinate differences must then be -1, 0 or 1.
                    // These are exact equality checks, so only whole-unit differences pass.
                    if (currentObj.GetComponent<Position>().posofnode.x == lastObj.GetComponent<Position>().posofnode.x
                        || currentObj.GetComponent<Position>().posofnode.y == lastObj.GetComponent<Position>().posofnode.y)
                    {
                        // With last at (2,3) and current at (3,3), xDiff is 1 and yDiff is 0, so
                        // the pair moves on to the number check; with current at (4,3), xDiff is 2
                        // and the press is rejected in the x branch below.
                        float xDiff = currentObj.GetComponent<Position>().posofnode.x - lastObj.GetComponent<Position>().posofnode.x;
                        if (xDiff == 0 || xDiff == 1 || xDiff == -1)
                        {
                            float yDiff = currentObj.GetComponent<Position>().posofnode.y - lastObj.GetComponent<Position>().posofnode.y;
                            if (yDiff == 0 || yDiff == 1 || yDiff == -1)
                            {
                                // The direction comes from node numbers alone. With columnSize 5
                                // and lastNode 7: currentNode 8 gives -1 (right), 6 gives 1
                                // (left), 12 gives -5 (down) and 2 gives 5 (up). Any other offset
                                // falls to the rejection branch. If columnSize were 1, the -1 and
                                // -columnSize cases would coincide and the right branch, tested
                                // first, would take them.
                                int offsetToLast = lastNode - currentNode;
                                if (offsetToLast == -1)
                                {
                                    // Activates the previous node's right connector, one of the
                                    // four tinted above.
                                    right.gameObject.SetActive(true);
                                    // AudioManager.Instance is tested through Unity's
                                    // object-to-bool conversion, so the sound is skipped when no
                                    // manager exists or it has been destroyed.
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    // Only when the step leaves the ScriptableData start node is
                                    // the tail piece (child 1 of mouseMainObject) placed, at the
                                    // previous node's child 12, and turned to 90 to match the
                                    // head's turn below. Steps from any other node leave the tail
                                    // where it is.
                                    if (lastObj == ScriptableData.getInstance().firstNode)
                                    {
                                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(mouseTail, lastObj.transform.GetChild(12).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(mouseTail, 90);
                                    }
                                    mouseBg.SetActive(false);
                                    // The head sprite goes to the pressed node's child 1 and is
                                    // turned 90. The right and down steps pass currentObj as the
                                    // third argument of changeMousePosition, while the left and up
                                    // steps pass lastObj.
                                    changeMousePosition(mouseObj, currentObj.transform.GetChild(1).transform, currentObj.transform);
                                    rotateMouseObject(mouseObj, 90);
                                    // Child 0 of both nodes is activated with its Image disabled
                                    // and tweened to 0.8 scale, so both ends of the step get the
                                    // same treatment whether or not they were already marked.
                                    lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                    currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                    lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    // lastNode was read from movedPath, so its guard never adds it
                                    // here and only currentNode is appended; the guards keep the
                                    // list free of duplicates.
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                    }
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                    }
                                    // The comparison uses the generator's lastNode field, the
                                    // level's end node, not the local variable of the same name
                                    // that holds the route's previous end. Stepping onto that end
                                    // node hides the cheese object.
                                    if (DynamicGridGenerator.instance.lastNode == currentNode)
                                    {

                                        ScriptableData.getInstance().cheeseObject.SetActive(false);
                                    }
                                     
                                }
                                else if (offsetToLast == 1)
                                {
                                    // Left step, where the pressed number is one below the last:
                                    // mirrors the right step with connector child 9, tail anchor
                                    // child 13 turned -90, and head anchor child 2 turned -90.
                                    // Here mouseBg is hidden after the head moves rather than
                                    // before.
                                    left.gameObject.SetActive(true);
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    if (lastObj == ScriptableData.getInstance().firstNode)
                                    {
                                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(mouseTail, lastObj.transform.GetChild(13).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(mouseTail, -90);
                                    }
                                    changeMousePosition(mouseObj, currentObj.transform.GetChild(2).transform, lastObj.transform);
                                    rotateMouseObject(mouseObj, -90);
                                    mouseBg.SetActive(false);
                                    lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                    currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                    lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                    }
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                    }
                                    if (DynamicGridGenerator.instance.lastNode == currentNode)
                                    {

                                        ScriptableData.getInstance().cheeseObject.SetActive(false);
                                    }
                                }
                                else if (offsetToLast == -DynamicGridGenerator.instance.columnSize)
                                {
                                    // Down step, where the pressed number is columnSize above the
                                    // last: connector child 11, tail anchor child 14, head anchor
                                    // child 6, all turns 0.
                                    down.gameObject.SetActive(true);
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    if (lastObj == ScriptableData.getInstance().firstNode)
                                    {
                                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(mouseTail, lastObj.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(mouseTail, 0);
                                    }
                                    changeMousePosition(mouseObj, currentObj.transform.GetChild(6).transform, currentObj.transform);
                                    rotateMouseObject(mouseObj, 0);
                                    mouseBg.SetActive(false);
                                    lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                    currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                    lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                    }
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                    }
                                    if (DynamicGridGenerator.instance.lastNode == currentNode)
                                    {
                                      
                                        ScriptableData.getInstance().cheeseObject.SetActive(false);
                                    }
                                }
                                else if (offsetToLast == DynamicGridGenerator.instance.columnSize)
                                {
                                    // Up step, where the pressed number is columnSize below the
                                    // last: connector child 10, tail anchor child 15 turned -180,
                                    // head anchor child 5 turned 180.
                                    up.gameObject.SetActive(true);
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    if (lastObj == ScriptableData.getInstance().firstNode)
                                    {
                                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(mouseTail, lastObj.transform.GetChild(15).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(mouseTail, -180);
                                    }
                                    changeMousePosition(mouseObj, currentObj.transform.GetChild(5).transform, lastObj.transform);
                                    rotateMouseObject(mouseObj, 180);
                                    mouseBg.SetActive(false);
                                    lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                    currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                    lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                    }
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                    }
                                    if (DynamicGridGenerator.instance.lastNode == currentNode)
                                    {
                                       
                                        ScriptableData.getInstance().cheeseObject.SetActive(false);
                                    }
                                }
                                else
                                {
                                    // Neighbours by coordinates whose number offset matches none
                                    // of the four directions are rejected: the wrong-node sound
                                    // plays and the pressed node's child 0 shrinks for 0.1 s, then
                                    // scaleOnComplete runs on it. Returning here skips checkwin
                                    // and leaves movedPath unchanged, though the node is already
                                    // in path and the connectors were already tinted.
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.WrongNode();
                                    }
                                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                                    return;
                                }
                            }
                            else
                            {
                                // A y difference outside -1..1 is rejected the same way, before
                                // the node numbers are compared.
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.WrongNode();
                                }
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                                return;
                            }
                        }
                        else
                        {
                            // An x difference outside -1..1 is rejected the same way, before y is
                            // looked at.
                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.WrongNode();
                            }
                            LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                            return;
                        }
                    }
                    else if (currentObj.GetComponent<Position>().posofnode.x == lastObj.GetComponent<Position>().posofnode.y
                      || currentObj.GetComponent<Position>().posofnode.y == lastObj.GetComponent<Position>().posofnode.x)
                    {
                        // Second adjacency test, reached only when the nodes share neither x nor
                        // y: it compares the pressed node's x with the last node's y and its y
                        // with the last node's x. With last at (3,5) and current at (5,4), current
                        // x equals last y, xDiff is 0 and yDiff is 1, so the pair passes on to the
                        // same number check.
                        float xDiff = currentObj.GetComponent<Position>().posofnode.x - lastObj.GetComponent<Position>().posofnode.y;
                        if (xDiff == 0 || xDiff == 1 || xDiff == -1)
                        {
                            float yDiff = currentObj.GetComponent<Position>().posofnode.y - lastObj.GetComponent<Position>().posofnode.x;
                            if (yDiff == 0 || yDiff == 1 || yDiff == -1)
                            {
                                // From here the four direction branches repeat those of the first
                                // test one for one, with the same children, turns and appends;
                                // only the coordinate test that admitted the pair differs.
                                int offsetToLast = lastNode - currentNode;
                                if (offsetToLast == -1)
                                {
                                    // Right step admitted by the crossed test; the connector, tail
                                    // anchor 12 and head anchor 1 are as in the direct-test right
                                    // step.
                                    right.gameObject.SetActive(true);
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    if (lastObj == ScriptableData.getInstance().firstNode)
                                    {
                                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(mouseTail, lastObj.transform.GetChild(12).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(mouseTail, 90);
                                    }
                                    mouseBg.SetActive(false);
                                    changeMousePosition(mouseObj, currentObj.transform.GetChild(1).transform, currentObj.transform);
                                    rotateMouseObject(mouseObj, 90);
                                    lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                    currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                    lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                    }
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                    }
                                    // As above, the generator's end node, not the local lastNode,
                                    // decides whether the cheese is hidden.
                                    if (DynamicGridGenerator.instance.lastNode == currentNode)
                                    {

                                        ScriptableData.getInstance().cheeseObject.SetActive(false);
                                    }

                                }
                                else if (offsetToLast == 1)
                                {
                                    // Left step admitted by the crossed test, using children 9, 13
                                    // and 2 with -90 turns.
                                    left.gameObject.SetActive(true);
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    if (lastObj == ScriptableData.getInstance().firstNode)
                                    {
                                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(mouseTail, lastObj.transform.GetChild(13).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(mouseTail, -90);
                                    }
                                    changeMousePosition(mouseObj, currentObj.transform.GetChild(2).transform, lastObj.transform);
                                    rotateMouseObject(mouseObj, -90);
                                    mouseBg.SetActive(false);
                                    lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                    currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                    lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                    }
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                    }
                                    if (DynamicGridGenerator.instance.lastNode == currentNode)
                                    {

                                        ScriptableData.getInstance().cheeseObject.SetActive(false);
                                    }
                                }
                                else if (offsetToLast == -DynamicGridGenerator.instance.columnSize)
                                {
                                    // Down step admitted by the crossed test, using children 11,
                                    // 14 and 6 with turns of 0.
                                    down.gameObject.SetActive(true);
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    if (lastObj == ScriptableData.getInstance().firstNode)
                                    {
                                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(mouseTail, lastObj.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(mouseTail, 0);
                                    }
                                    changeMousePosition(mouseObj, currentObj.transform.GetChild(6).transform, currentObj.transform);
                                    rotateMouseObject(mouseObj, 0);
                                    mouseBg.SetActive(false);
                                    lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                    currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                    lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                    }
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                    }
                                    if (DynamicGridGenerator.instance.lastNode == currentNode)
                                    {

                                        ScriptableData.getInstance().cheeseObject.SetActive(false);
                                    }
                                }
                                else if (offsetToLast == DynamicGridGenerator.instance.columnSize)
                                {
                                    // Up step admitted by the crossed test, using children 10, 15
                                    // and 5 with turns of -180 and 180.
                                    up.gameObject.SetActive(true);
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.MouseMove();
                                    }
                                    if (lastObj == ScriptableData.getInstance().firstNode)
                                    {
                                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                        changeMousePosition(mouseTail, lastObj.transform.GetChild(15).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                        rotateMouseObject(mouseTail, -180);
                                    }
                                    changeMousePosition(mouseObj, currentObj.transform.GetChild(5).transform, lastObj.transform);
                                    rotateMouseObject(mouseObj, 180);
                                    mouseBg.SetActive(false);
                                    lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                    currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                    lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                    LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                    }
                                    if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                    {
                                        DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                    }
                                    if (DynamicGridGenerator.instance.lastNode == currentNode)
                                    {

                                        ScriptableData.getInstance().cheeseObject.SetActive(false);
                                    }
                                }
                                else
                                {
                                    // Offsets outside the four directions are rejected with the
                                    // same sound and pulse, returning before checkwin.
                                    if (AudioManager.Instance)
                                    {
                                        AudioManager.Instance.WrongNode();
                                    }
                                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                                    return;
                                }
                            }
                            else
                            {
                                // y difference out of range under the crossed comparison; rejected
                                // the same way.
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.WrongNode();
                                }
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                                return;
                            }
                        }
                        else
                        {
                            // x difference out of range under the crossed comparison; rejected the
                            // same way.
                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.WrongNode();
                            }
                            LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                            return;
                        }
                    }
                    else
                    {
                        // Nodes that pass neither coordinate test are rejected before any number
                        // offset is computed.
                        if (AudioManager.Instance)
                        {
                            AudioManager.Instance.WrongNode();
                        }
                        LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                        return;
                    }
                }
                else if (DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                {
                    // Erase: the pressed node is already on the route. IndexOf finds its first
                    // position; with movedPath [7, 8, 13, 14] a press on 8 gives 1. Position 0,
                    // the route's first node, starts mouseErase, and any later position starts
                    // mouseEraseIndex with that position. StartCoroutine runs a coroutine up to
                    // its first yield before returning, so checkwin at the end sees whatever that
                    // first part has done.
                    int eraseIndex = DynamicGridGenerator.instance.movedPath.IndexOf(currentNode);
                    if (eraseIndex == 0)
                    {
                        StartCoroutine(mouseErase());
                    }
                    else if (eraseIndex > 0)
                    {
                        StartCoroutine(mouseEraseIndex(eraseIndex));
                    }
                }
            }
            else if (DynamicGridGenerator.instance.movedPath.Count == 0)
            {
                // No route yet: the route is started from the start node toward currentNode. When
                // currentNode is the start node itself there is no step to draw, so the method
                // returns and skips checkwin.
                if (DynamicGridGenerator.instance.currentNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                {
                    return;
                }
                // The start node, parsed from firstNodeNum, takes the place of the route's end, so
                // this block mirrors the one above with lastNode fixed to the start.
                int lastNode = int.Parse(DynamicGridGenerator.instance.firstNodeNum);
                int currentNode = DynamicGridGenerator.instance.currentNode;
                GameObject lastObj = GameObject.Find("node_" + lastNode);
                GameObject currentObj = GameObject.Find("node_" + currentNode);
                // The start node's four connectors are tinted with the saved colour before any
                // check, as in the block above.
                GameObject right = lastObj.transform.GetChild(8).gameObject;
                right.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                GameObject left = lastObj.transform.GetChild(9).gameObject;
                left.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                GameObject up = lastObj.transform.GetChild(10).gameObject;
                up.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                GameObject down = lastObj.transform.GetChild(11).gameObject;
                down.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];

                // Same two-stage adjacency test as above, now between the start node and
                // currentNode: shared x or y, then both differences within -1..1.
                if (currentObj.GetComponent<Position>().posofnode.x == lastObj.GetComponent<Position>().posofnode.x
                    || currentObj.GetComponent<Position>().posofnode.y == lastObj.GetComponent<Position>().posofnode.y)
                {
                    float xDiff = currentObj.GetComponent<Position>().posofnode.x - lastObj.GetComponent<Position>().posofnode.x;
                    if (xDiff == 0 || xDiff == 1 || xDiff == -1)
                    {
                        float yDiff = currentObj.GetComponent<Position>().posofnode.y - lastObj.GetComponent<Position>().posofnode.y;
                        if (yDiff == 0 || yDiff == 1 || yDiff == -1)
                        {
                            // With columnSize 5 and start node 12: currentNode 13 is a right step,
                            // 11 left, 17 down and 7 up; any other offset is rejected.
                            int offsetToLast = lastNode - currentNode;
                            if (offsetToLast == -1)
                            {
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.MouseMove();
                                }
                                // In this right branch the tail placed is the tailObj field, not
                                // child 1 of mouseMainObject as in the other three directions; it
                                // goes to the start node's child 12 and is turned 90. The tail is
                                // placed on every direct first step, since the previous node is
                                // always the start.
                                right.gameObject.SetActive(true);

                                changeMousePosition(tailObj, lastObj.transform.GetChild(12).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                rotateMouseObject(tailObj, 90);
                                mouseBg.SetActive(false);
                                changeMousePosition(mouseObj, currentObj.transform.GetChild(1).transform, currentObj.transform);
                                rotateMouseObject(mouseObj, 90);
                                lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                // Both guards pass on this first step because movedPath was empty,
                                // so the start node lands at index 0 and the pressed node at index
                                // 1, e.g. [12, 13]. That index 0 is what the erase branch above
                                // treats as a press on the route's first node.
                                if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                }
                                if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                }
                            }
                            else if (offsetToLast == 1)
                            {
                                // Left first step: head to child 2 of the pressed node, tail to
                                // child 13 of the start node, both turned -90.
                                left.gameObject.SetActive(true);
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.MouseMove();
                                }
                                changeMousePosition(mouseObj, currentObj.transform.GetChild(2).transform, lastObj.transform);
                                rotateMouseObject(mouseObj, -90);
                                mouseBg.SetActive(false);
                                GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                changeMousePosition(mouseTail, lastObj.transform.GetChild(13).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                rotateMouseObject(mouseTail, -90);
                                lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                }
                                if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                }
                            }
                            else if (offsetToLast == -DynamicGridGenerator.instance.columnSize)
                            {
                                // Down first step: head to the pressed node's child 6 and tail to
                                // the start node's child 14, both with turns of 0.
                                down.gameObject.SetActive(true);
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.MouseMove();
                                }
                                changeMousePosition(mouseObj, currentObj.transform.GetChild(6).transform, currentObj.transform);
                                rotateMouseObject(mouseObj, 0);
                                mouseBg.SetActive(false);
                                GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                changeMousePosition(mouseTail, lastObj.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                rotateMouseObject(mouseTail, 0);
                                // The tail's position is then set directly to the start node's
                                // child 1 position; this is the only branch that assigns the
                                // tail's position after changeMousePosition has been called on it.
                                mouseTail.transform.position = lastObj.transform.GetChild(1).transform.position;
                                lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                }
                                if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                }
                            }
                            else if (offsetToLast == DynamicGridGenerator.instance.columnSize)
                            {
                                // Up first step: head to child 5 of the pressed node turned 180,
                                // tail to child 15 of the start node turned -180.
                                up.gameObject.SetActive(true);
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.MouseMove();
                                }
                                changeMousePosition(mouseObj, currentObj.transform.GetChild(5).transform, lastObj.transform);
                                rotateMouseObject(mouseObj, 180);
                                mouseBg.SetActive(false);
                                GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                changeMousePosition(mouseTail, lastObj.transform.GetChild(15).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                rotateMouseObject(mouseTail, -180);
                                lastObj.transform.GetChild(0).gameObject.SetActive(true);
                                currentObj.transform.GetChild(0).gameObject.SetActive(true);
                                lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                }
                                if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                }
                            }
                            else
                            {
                                // A coordinate neighbour whose offset matches no direction is
                                // rejected; movedPath stays empty, so the next press is again
                                // measured from the start node.
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.WrongNode();
                                }
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                                return;
                            }
                        }
                        else
                        {
                            // y difference out of range for the first step; rejected with the same
                            // sound and pulse.
                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.WrongNode();
                            }
                            LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                            return;
                        }
                    }
                    else
                    {
                        // x difference out of range for the first step; rejected with the same
                        // sound and pulse.
                        if (AudioManager.Instance)
                        {
                            AudioManager.Instance.WrongNode();
                        }
                        LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                        return;
                    }
                }
                else if (currentObj.GetComponent<Position>().posofnode.x == lastObj.GetComponent<Position>().posofnode.y
                    || currentObj.GetComponent<Position>().posofnode.y == lastObj.GetComponent<Position>().posofnode.x)
                {
                    // Crossed-axes test for the first step, comparing current x with start y and
                    // current y with start x, as in the route block above.
                    float xDiff = currentObj.GetComponent<Position>().posofnode.x - lastObj.GetComponent<Position>().posofnode.y;
                    if (xDiff == 0 || xDiff == 1 || xDiff == -1)
                    {
                        float yDiff = currentObj.GetComponent<Position>().posofnode.y - lastObj.GetComponent<Position>().posofnode.x;
                        if (yDiff == 0 || yDiff == 1 || yDiff == -1)
                        {
                            int offsetToLast = lastNode - currentNode;
                            // The first-step branches admitted by the crossed test only move and
                            // turn the head: the tail is not placed, and child 0 of the two nodes
                            // is not activated, only its Image disabled and tweened to 0.8.
                            if (offsetToLast == -1)
                            {
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.MouseMove();
                                }
                                right.gameObject.SetActive(true);
                                mouseBg.SetActive(false);
                                changeMousePosition(mouseObj, currentObj.transform.GetChild(1).transform, currentObj.transform);
                                rotateMouseObject(mouseObj, 90);
                                lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                // These appends start the route as [start, pressed], the same
                                // order the direct-test branches produce.
                                if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                }
                                if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                }
                            }
                            else if (offsetToLast == 1)
                            {
                                // Left first step under the crossed test: left connector, head to
                                // child 2 turned -90.
                                left.gameObject.SetActive(true);
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.MouseMove();
                                }
                                changeMousePosition(mouseObj, currentObj.transform.GetChild(2).transform, lastObj.transform);
                                rotateMouseObject(mouseObj, -90);
                                mouseBg.SetActive(false);
                                lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                }
                                if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                }
                            }
                            else if (offsetToLast == -DynamicGridGenerator.instance.columnSize)
                            {
                                // Down first step under the crossed test: down connector, head to
                                // child 6 turned 0.
                                down.gameObject.SetActive(true);
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.MouseMove();
                                }
                                changeMousePosition(mouseObj, currentObj.transform.GetChild(6).transform, currentObj.transform);
                                rotateMouseObject(mouseObj, 0);
                                mouseBg.SetActive(false);
                                lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                }
                                if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                }
                            }
                            else if (offsetToLast == DynamicGridGenerator.instance.columnSize)
                            {
                                // Up first step under the crossed test: up connector, head to
                                // child 5 turned 180.
                                up.gameObject.SetActive(true);
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.MouseMove();
                                }
                                changeMousePosition(mouseObj, currentObj.transform.GetChild(5).transform, lastObj.transform);
                                rotateMouseObject(mouseObj, 180);
                                mouseBg.SetActive(false);
                                lastObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                currentObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                                LeanTween.scale(lastObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                                if (!DynamicGridGenerator.instance.movedPath.Contains(lastNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(lastNode);
                                }
                                if (!DynamicGridGenerator.instance.movedPath.Contains(currentNode))
                                {
                                    DynamicGridGenerator.instance.movedPath.Add(currentNode);
                                }
                            }
                            else
                            {
                                // Offsets outside the four directions are rejected, leaving
                                // movedPath empty.
                                if (AudioManager.Instance)
                                {
                                    AudioManager.Instance.WrongNode();
                                }
                                LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                                return;
                            }
                        }
                        else
                        {
                            // y difference out of range under the crossed comparison; rejected
                            // before the number check.
                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.WrongNode();
                            }
                            LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                            return;
                        }
                    }
                    else
                    {
                        // x difference out of range under the crossed comparison; rejected before
                        // y is looked at.
                        if (AudioManager.Instance)
                        {
                            AudioManager.Instance.WrongNode();
                        }
                        LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                        return;
                    }
                }
                else
                {
                    // A pressed node sharing no coordinate with the start node, directly or
                    // crossed, is rejected.
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.WrongNode();
                    }
                    LeanTween.scale(currentObj.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f).setOnComplete(delegate { scaleOnComplete(currentObj.transform.GetChild(0).gameObject); });
                    return;
                }

            }
            // Reached only after an accepted step or after an erase coroutine was started; every
            // rejected press, the case-three offset failure and a press that leaves currentNode on
            // the start node with an empty route return before this call.
            checkwin();
        }
    }
}
