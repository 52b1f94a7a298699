/*
 * Extends the path through a grid of nodes by one step and undoes such a step; nodes are looked up
 * by the name "node_" followed by their number. The OnHint methods colour and show a directional
 * fill child on the node being left, turn the mouth toward the node being entered, and shrink and
 * hide that node's child 0 image. Each then records both node numbers in
 * DynamicGridGenerator.instance.movedPath and calls checkwin. The OnRetry methods hide the fill
 * children of one node, restore child 0 of every grid node, and take numbers back out of
 * movedPath. When a retry lands on firstNode it also resets the mouth, tail and mouse background.
 * movedPath is the state all of these methods share, and checkwin reads it to decide the level is
 * won.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ImageFill : MonoBehaviour
{
    /// <summary>
    /// Undoes a leftward step: secondNum is the node the path stays on and firstNum the node being
    /// released. The node layout is fixed across every method here: children 8, 9, 10 and 11 are
    /// the right, left, up and down fills, and child 0 is the image that hints disable and shrink.
    /// </summary>
    public void OnRetryLeft(int secondNum, int firstNum)
    {
        // Both nodes must be found, because a null result from GameObject.Find would make the
        // child lookups below throw.
        GameObject Left = GameObject.Find("node_" + secondNum);
        GameObject Right = GameObject.Find("node_" + firstNum);

        // All four fills are read from node secondNum, not firstNum, so the fill leading out of it
        // is cleared whichever direction it pointed.
        GameObject leftFill = Left.transform.GetChild(9).gameObject;
        GameObject rightFill = Left.transform.GetChild(8).gameObject;
        GameObject upFill = Left.transform.GetChild(10).gameObject;
        GameObject downFill = Left.transform.GetChild(11).gameObject;

        mouseObj = ScriptableData.getInstance().mouseMouthObject;
        // OnHintLeft gives the mouth this same -90 rotation and anchor child 2 on the node it
        // enters, so the mouth is set on node secondNum as if that node had just been reached.
        rotateMouseObject(mouseObj, -90);
        changeMousePosition(mouseObj, Left.transform.GetChild(2).gameObject.transform, Left.transform);

        // The activeSelf checks only skip SetActive(false) calls that would change nothing; either
        // way all four fills end up hidden.
        if (rightFill.activeSelf)
        {
            rightFill.SetActive(false);
        }
        if (leftFill.activeSelf)
        {
            leftFill.SetActive(false);
        }
        if (upFill.activeSelf)
        {
            upFill.SetActive(false);
        }
        if (downFill.activeSelf)
        {
            downFill.SetActive(false);
        }

        // Re-enabling the Image undoes the enabled = false that a hint leaves on the child 0 of
        // the node it enters.
        Right.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        Left.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        Right.transform.GetChild(0).gameObject.SetActive(true);
        Left.transform.GetChild(0).gameObject.SetActive(true);

        // LeanTween tweens the scale back to 1 over 0.1 seconds, reversing the 0.8 shrink from the
        // hint.
        LeanTween.scale(Right.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
        LeanTween.scale(Left.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);

        // Every grid node gets the same restore, so an image shrunk by any earlier hint is reset
        // as well, not just the two nodes of this step.
        for (int i = 0; i < DynamicGridGenerator.instance.nodes.Count; i++)
        {
            GameObject node = DynamicGridGenerator.instance.nodes[i];
            node.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
            LeanTween.scale(node.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
        }

        // Only firstNum leaves movedPath here; secondNum stays because the path still ends on it.
        // The Contains guard turns the Remove into a no-op when the number was never recorded.
        if (DynamicGridGenerator.instance.movedPath.Contains(firstNum))
        {
            DynamicGridGenerator.instance.movedPath.Remove(firstNum);
        }
        // When the kept node is firstNode, the path is back at its start, and the extra steps
        // below reset the start state as well.
        if (Left == ScriptableData.getInstance().firstNode)
        {
            // Hides left-fill child 9 on node firstNum as well as the fills already cleared on
            // node secondNum.
            leftFill = Right.transform.GetChild(9).gameObject;
            leftFill.SetActive(false);
            mouseObj = ScriptableData.getInstance().mouseMouthObject;
            // The mouse background is child 0 of mouseMainObject; every hint hides it, and only
            // this start reset shows it again.
            mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
            mouseBg.SetActive(true);
            rotateMouseObject(mouseObj, 0);
            changeMousePosition(mouseObj, Left.transform.GetChild(6).gameObject.transform, Left.transform);

            Right.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
            Left.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
            Right.transform.GetChild(0).gameObject.SetActive(true);
            Left.transform.GetChild(0).gameObject.SetActive(true);

            LeanTween.scale(Right.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
            LeanTween.scale(Left.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);

            // The tail is child 1 of mouseMainObject. It goes back to anchor child 14 of the start
            // node at rotation 0, the spot OnHintDown uses for a first step downward.
            GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
            changeMousePosition(mouseTail, Left.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
            rotateMouseObject(mouseTail, 0);

            // Removing secondNum as well takes the start node out of movedPath. A later hint from
            // the start then adds it again ahead of the node it enters.
            if (DynamicGridGenerator.instance.movedPath.Contains(firstNum))
            {
                DynamicGridGenerator.instance.movedPath.Remove(firstNum);
            }
            if (DynamicGridGenerator.instance.movedPath.Contains(secondNum))
            {
                DynamicGridGenerator.instance.movedPath.Remove(secondNum);
            }
        }
    }
    /// <summary>
    /// Undoes an upward step in the same way as OnRetryLeft, but the mouth takes the -180 rotation
    /// and anchor child 5 that OnHintUp uses. Here all nodes are restored before the fills are
    /// hidden, which gives the same result because the two steps touch different children.
    /// </summary>
    public void OnRetryUp(int secondNum, int firstNum)
    {

        GameObject Up = GameObject.Find("node_" + secondNum);
        GameObject Right = GameObject.Find("node_" + firstNum);

        GameObject upFill = Up.transform.GetChild(10).gameObject;
        GameObject rightFill = Up.transform.GetChild(8).gameObject;
        GameObject leftFill = Up.transform.GetChild(9).gameObject;
        GameObject downFill = Up.transform.GetChild(11).gameObject;

        mouseObj = ScriptableData.getInstance().mouseMouthObject;
        rotateMouseObject(mouseObj, -180);
        changeMousePosition(mouseObj, Up.transform.GetChild(5).gameObject.transform, Up.transform);

        for (int i = 0; i < DynamicGridGenerator.instance.nodes.Count; i++)
        {
            GameObject node = DynamicGridGenerator.instance.nodes[i];
            node.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
            LeanTween.scale(node.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
        }
        if (rightFill.activeSelf)
        {
            rightFill.SetActive(false);
        }
        if (leftFill.activeSelf)
        {
            leftFill.SetActive(false);
        }
        if (upFill.activeSelf)
        {
            upFill.SetActive(false);
        }
        if (downFill.activeSelf)
        {
            downFill.SetActive(false);
        }
        Right.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        Up.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        Right.transform.GetChild(0).gameObject.SetActive(true);
        Up.transform.GetChild(0).gameObject.SetActive(true);

        LeanTween.scale(Right.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
        LeanTween.scale(Up.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);

        if (DynamicGridGenerator.instance.movedPath.Contains(firstNum))
        {
            DynamicGridGenerator.instance.movedPath.Remove(firstNum);
        }

        // On firstNode, up-fill child 10 of node firstNum is hidden. Child 0 of both nodes was
        // already activated above, so this branch only re-enables and rescales it.
        if (Up == ScriptableData.getInstance().firstNode)
        {
            // This writes the upfillImage field that OnHintUp also sets, so afterwards the field
            // refers to the child on node firstNum.
            upfillImage = Right.transform.GetChild(10).gameObject;
            upfillImage.SetActive(false);
            mouseObj = ScriptableData.getInstance().mouseMouthObject;
            mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
            mouseBg.SetActive(true);
            rotateMouseObject(mouseObj, 0);
            changeMousePosition(mouseObj, Up.transform.GetChild(6).gameObject.transform, Up.transform);

            Right.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
            Up.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
            LeanTween.scale(Right.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
            LeanTween.scale(Up.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);

            // Both numbers leave movedPath so that it no longer holds the start node, matching the
            // other retry methods.
            if (DynamicGridGenerator.instance.movedPath.Contains(firstNum))
            {
                DynamicGridGenerator.instance.movedPath.Remove(firstNum);
            }
            if (DynamicGridGenerator.instance.movedPath.Contains(secondNum))
            {
                DynamicGridGenerator.instance.movedPath.Remove(secondNum);
            }

            GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
            changeMousePosition(mouseTail, Up.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
            rotateMouseObject(mouseTail, 0);
        }
    }
    /// <summary>
    /// Undoes a downward step. The mouth gets rotation 0 and anchor child 6, the values OnHintDown
    /// uses, which are also the start-reset values, so the mouth call inside the firstNode branch
    /// repeats this one.
    /// </summary>
    public void OnRetryDown(int secondNum, int firstNum)
    {

        GameObject Down = GameObject.Find("node_" + secondNum);
        GameObject Right = GameObject.Find("node_" + firstNum);

        GameObject downFill = Down.transform.GetChild(11).gameObject;
        GameObject upFill = Down.transform.GetChild(10).gameObject;
        GameObject rightFill = Down.transform.GetChild(8).gameObject;
        GameObject leftFill = Down.transform.GetChild(9).gameObject;

        mouseObj = ScriptableData.getInstance().mouseMouthObject;
        rotateMouseObject(mouseObj, 0);
        changeMousePosition(mouseObj, Down.transform.GetChild(6).gameObject.transform, Down.transform);

        for (int i = 0; i < DynamicGridGenerator.instance.nodes.Count; i++)
        {
            GameObject node = DynamicGridGenerator.instance.nodes[i];
            node.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
            LeanTween.scale(node.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
        }
        if (rightFill.activeSelf)
        {
            rightFill.SetActive(false);
        }
        if (leftFill.activeSelf)
        {
            leftFill.SetActive(false);
        }
        if (upFill.activeSelf)
        {
            upFill.SetActive(false);
        }
        if (downFill.activeSelf)
        {
            downFill.SetActive(false);
        }
        Right.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        Down.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        Right.transform.GetChild(0).gameObject.SetActive(true);
        Down.transform.GetChild(0).gameObject.SetActive(true);

        LeanTween.scale(Right.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
        LeanTween.scale(Down.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);

        if (DynamicGridGenerator.instance.movedPath.Contains(firstNum))
        {
            DynamicGridGenerator.instance.movedPath.Remove(firstNum);
        }

        if (Down == ScriptableData.getInstance().firstNode)
        {
            // This overwrites the downfillImage field shared with OnHintDown, here pointing it at
            // down-fill child 11 of node firstNum.
            downfillImage = Right.transform.GetChild(11).gameObject;
            downfillImage.SetActive(false);
            mouseObj = ScriptableData.getInstance().mouseMouthObject;
            mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
            mouseBg.SetActive(true);
            rotateMouseObject(mouseObj, 0);
            changeMousePosition(mouseObj, Down.transform.GetChild(6).gameObject.transform, Down.transform);
            Right.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
            Down.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

            LeanTween.scale(Right.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);
            LeanTween.scale(Down.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), 0.1f);

            GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
            changeMousePosition(mouseTail, Down.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
            rotateMouseObject(mouseTail, 0);

            if (DynamicGridGenerator.instance.movedPath.Contains(firstNum))
            {
                DynamicGridGenerator.instance.movedPath.Remove(firstNum);
            }
            if (DynamicGridGenerator.instance.movedPath.Contains(secondNum))
            {
                DynamicGridGenerator.instance.movedPath.Remove(secondNum);
            }
        }
    }

    /// <summary>
    /// Extends the path one node to the right: firstNum is the node being left and secondNum the
    /// node being entered. The fill colour is mouseColors at the index saved in PlayerPrefs under
    /// "index". GetInt returns 0 when the key is missing, so the first colour is used by default,
    /// and an index past the list throws before anything is shown.
    /// </summary>
    public void OnHintRight(int firstNum, int secondNum)
    {
        GameObject Left = GameObject.Find("node_" + firstNum);
        GameObject Right = GameObject.Find("node_" + secondNum);

        rightfillImage = Left.transform.GetChild(8).gameObject;
        rightfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];

        mouseObj = ScriptableData.getInstance().mouseMouthObject;
        mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
        // The mouse background is hidden on every hint and only comes back through a retry that
        // returns to firstNode.
        mouseBg.SetActive(false);
        rotateMouseObject(mouseObj, 90);
        changeMousePosition(mouseObj, Right.transform.GetChild(1).gameObject.transform, Right.transform);

        Right.transform.GetChild(0).gameObject.SetActive(true);
        Left.transform.GetChild(0).gameObject.SetActive(true);
        // The child 0 of the entered node stays active, but its Image is disabled and it shrinks
        // to 0.8. Both changes are reversed by the retry restore loop.
        Right.transform.GetChild(0).GetComponent<Image>().enabled = false;

        LeanTween.scale(Right.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
        rightfillImage.SetActive(true);

        // The tail is placed only on the first step out of firstNode, on anchor child 12 with the
        // same 90 rotation as the mouth. Later steps leave the tail where it is.
        if (Left == ScriptableData.getInstance().firstNode)
        {
            GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
            changeMousePosition(mouseTail, Left.transform.GetChild(12).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
            rotateMouseObject(mouseTail, 90);
        }

        // Numbers are added only when absent, firstNum before secondNum. These calls therefore
        // leave no repeats, and when the path grows the list ends with the node just entered,
        // which checkwin reads as the path's end.
        if (!DynamicGridGenerator.instance.movedPath.Contains(firstNum))
        {
            DynamicGridGenerator.instance.movedPath.Add(firstNum);
        }
        if (!DynamicGridGenerator.instance.movedPath.Contains(secondNum))
        {
            DynamicGridGenerator.instance.movedPath.Add(secondNum);
        }

        // Every hint ends here, so a win is detected at the moment the final node is entered.
        checkwin();
    }
    /// <summary>
    /// Mirror of OnHintRight for a leftward step: left-fill child 9, mouth rotation -90 on anchor
    /// child 2 of the entered node, and on the first step the tail on child 13 of the start node.
    /// </summary>
    public void OnHintLeft(int firstNum, int secondNum)
    {

        GameObject Left = GameObject.Find("node_" + firstNum);
        GameObject Right = GameObject.Find("node_" + secondNum);

        leftfillImage = Left.transform.GetChild(9).gameObject;
        leftfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];

        mouseObj = ScriptableData.getInstance().mouseMouthObject;
        mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
        mouseBg.SetActive(false);
        rotateMouseObject(mouseObj, -90);
        changeMousePosition(mouseObj, Right.transform.GetChild(2).gameObject.transform, Left.transform);
        Right.transform.GetChild(0).gameObject.SetActive(true);
        Left.transform.GetChild(0).gameObject.SetActive(true);
        leftfillImage.SetActive(true);
        Right.transform.GetChild(0).GetComponent<Image>().enabled = false;
        if (Left == ScriptableData.getInstance().firstNode)
        {
            GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
            changeMousePosition(mouseTail, Left.transform.GetChild(13).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
            rotateMouseObject(mouseTail, -90);
        }

        LeanTween.scale(Right.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);

        if (!DynamicGridGenerator.instance.movedPath.Contains(firstNum))
        {
            DynamicGridGenerator.instance.movedPath.Add(firstNum);
        }

        if (!DynamicGridGenerator.instance.movedPath.Contains(secondNum))
        {
            DynamicGridGenerator.instance.movedPath.Add(secondNum);
        }

        checkwin();
    }
    /// <summary>
    /// Upward step. Down is the node being left (firstNum) and Up the node being entered
    /// (secondNum). The up-fill child 10 of Down is coloured and shown, and the mouth turns -180
    /// onto anchor child 5 of Up.
    /// </summary>
    public void OnHintUp(int firstNum, int secondNum)
    {

        GameObject Down = GameObject.Find("node_" + firstNum);
        GameObject Up = GameObject.Find("node_" + secondNum);

        upfillImage = Down.transform.GetChild(10).gameObject;
        upfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];

        mouseObj = ScriptableData.getInstance().mouseMouthObject;
        mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
        mouseBg.SetActive(false);
        rotateMouseObject(mouseObj, -180);
        changeMousePosition(mouseObj, Up.transform.GetChild(5).gameObject.transform, Down.transform);
        upfillImage.SetActive(true);
        // Only a first step from firstNode moves the tail, which goes to anchor child 15 of Down
        // with the mouth's -180 rotation.
        if (Down == ScriptableData.getInstance().firstNode)
        {
            GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
            changeMousePosition(mouseTail, Down.transform.GetChild(15).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
            rotateMouseObject(mouseTail, -180);
        }

        Up.transform.GetChild(0).gameObject.SetActive(true);
        Down.transform.GetChild(0).gameObject.SetActive(true);
        Up.transform.GetChild(0).GetComponent<Image>().enabled = false;

        LeanTween.scale(Up.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
        if (!DynamicGridGenerator.instance.movedPath.Contains(firstNum))
        {
            DynamicGridGenerator.instance.movedPath.Add(firstNum);
        }
        if (!DynamicGridGenerator.instance.movedPath.Contains(secondNum))
        {
            DynamicGridGenerator.instance.movedPath.Add(secondNum);
        }

        checkwin();
    }
    /// <summary>
    /// Downward step. Down is the node being left and Up the node being entered, even though Up
    /// lies below it. Down-fill child 11 is coloured, and the mouth takes rotation 0 on anchor
    /// child 6 of Up.
    /// </summary>
    public void OnHintDown(int firstNum, int secondNum)
    {
        GameObject Down = GameObject.Find("node_" + firstNum);
        GameObject Up = GameObject.Find("node_" + secondNum);

        downfillImage = Down.transform.GetChild(11).gameObject;
        downfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];

        mouseObj = ScriptableData.getInstance().mouseMouthObject;
        mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
        mouseBg.SetActive(false);
        rotateMouseObject(mouseObj, 0);
        changeMousePosition(mouseObj, Up.transform.GetChild(6).gameObject.transform, Up.transform);

        downfillImage.SetActive(true);
        Up.transform.GetChild(0).gameObject.SetActive(true);
        Down.transform.GetChild(0).gameObject.SetActive(true);
        Up.transform.GetChild(0).GetComponent<Image>().enabled = false;

        LeanTween.scale(Up.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
        // On a first step from firstNode, the tail goes to anchor child 14, the same spot the
        // retry methods use to reset it.
        if (Down == ScriptableData.getInstance().firstNode)
        {
            GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
            changeMousePosition(mouseTail, Down.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
            rotateMouseObject(mouseTail, 0);
        }

        if (!DynamicGridGenerator.instance.movedPath.Contains(firstNum))
        {
            DynamicGridGenerator.instance.movedPath.Add(firstNum);
        }

        if (!DynamicGridGenerator.instance.movedPath.Contains(secondNum))
        {
            DynamicGridGenerator.instance.movedPath.Add(secondNum);
        }

        checkwin();
    }

    /// <summary>
    /// A win needs two things: movedPath has as many entries as the grid has nodes, and its last
    /// entry equals lastNode. Example: on a 4 by 4 grid of 16 nodes, 15 hints that visit distinct
    /// nodes record 16 numbers, and the win fires only if the node entered last is lastNode. The
    /// retry methods never call this check.
    /// </summary>
    public void checkwin()
    {
        int moved = DynamicGridGenerator.instance.movedPath.Count;
        // Count alone is not enough: a path that covers every node but finishes elsewhere has the
        // right length and still fails the lastNode test.
        if (moved == DynamicGridGenerator.instance.nodes.Count && DynamicGridGenerator.instance.movedPath[moved - 1] == DynamicGridGenerator.instance.lastNode)
        {
            // isWin is set before the popup appears, so anything that reads it sees the win first.
            DynamicGridGenerator.instance.isWin = true;
            // The win sound is skipped when there is no AudioManager instance; the popup, unlock
            // and save run either way.
            if (AudioManager.Instance)
                AudioManager.Instance.GameWin();
            DynamicGridGenerator.instance.levelCompletePopup.SetActive(true);
            // SaveData is called after the unlock, so the saved data includes the newly unlocked
            // stage for the current level.
            LevelDataHandler.Instance.levelData.UnlockStageInLevel(ScriptableData.getInstance().currentLevelName, ScriptableData.getInstance().currentStage);
            LevelDataHandler.Instance.SaveData();
        }
    }
}
