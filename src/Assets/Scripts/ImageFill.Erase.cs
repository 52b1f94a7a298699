/*
 * Undoes steps of a drawn path across a grid of numbered node objects, working through
 * DynamicGridGenerator.instance.movedPath from its end. For each pair of consecutive entries, the
 * earlier number minus the later one must be ±1 or ±columnSize; that value picks which connector
 * child (8 to 11) of the earlier node is hidden. The later node's child 0 image is turned back on
 * and tweened to unit scale, and its number is removed from movedPath. mouseObj, the tail under
 * mouseMainObject and mouseBg are repositioned, rotated or shown as the path shrinks. mouseErase
 * and mouseEraseIndex are coroutines that yield after each step, while eraseWrongNodes does the
 * same work in one call. All three shrink movedPath while looping over it, so each pass reads the
 * list as the previous pass left it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public partial class ImageFill : MonoBehaviour
{
    /// <summary>
    /// Tweens obj back to unit scale over 0.1 seconds with LeanTween.
    /// </summary>
    void scaleOnComplete(GameObject obj)
    {
        LeanTween.scale(obj, new Vector3(1f, 1f, 1f), .1f);
    }
    /// <summary>
    /// Coroutine that erases the path step by step back to its start. The outer loop runs i from
    /// the last index down to 0. The inner loop only supplies m = i - 1 and always breaks after its
    /// first pass, so each outer pass handles exactly one pair. At i = 0 the inner condition m
    /// &gt;= 0 fails, so that pass does nothing.
    /// </summary>
    IEnumerator mouseErase()
    {
        int curRc = 0;
        int prevNum;
        int backStep;
        // temp is the object for the later entry (curRc) and curTemp is the object for the entry
        // just before it (prevNum). Both are found by the name node_ followed by the number.
        GameObject temp, curTemp;
        // When a pass removes curRc, and curRc occurs only at index i, the list shrinks by one as
        // i drops by one. The next pass then reads the new last entry.
        for (int i = DynamicGridGenerator.instance.movedPath.Count - 1; i >= 0; i--)
        {
            for (int m = i - 1; m >= 0; m--)
            {

                // Read again on every pass, because earlier passes have already removed entries
                // from movedPath.
                curRc = DynamicGridGenerator.instance.movedPath[i];
                temp = GameObject.Find("node_" + curRc);

                prevNum = DynamicGridGenerator.instance.movedPath[m];

                curTemp = GameObject.Find("node_" + prevNum);

                // Earlier number minus later number. Example with columnSize 5 and path [7, 8,
                // 13]: the last pair gives 8 - 13 = -5, which matches -columnSize; the next pass
                // gives 7 - 8 = -1. A value matching none of the four branches leaves both nodes
                // and movedPath untouched for that pass.
                backStep = prevNum - curRc;



                // These four children are fetched for every pair, but only the one that matches
                // backStep is hidden.
                GameObject img_Left = curTemp.transform.GetChild(8).gameObject; // left
                GameObject img_Right = curTemp.transform.GetChild(9).gameObject; // right
                GameObject img_Top = curTemp.transform.GetChild(10).gameObject; // top
                GameObject img_Bottom = curTemp.transform.GetChild(11).gameObject; // bottom




                // backStep -1, e.g. path [7, 8]: 7 - 8. All four branches follow the same
                // sequence: sound, hide one connector, handle the first-node tail, place mouseObj,
                // restore both child 0 images, then remove curRc.
                if (backStep == -1)
                {


                    // The sound is skipped when AudioManager.Instance tests false.
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    //Move to left cube
                    img_Left.SetActive(false);
                    // When the earlier object is the stored first node, mouseTail (child 1 of
                    // mouseMainObject) is passed to changeMousePosition with that node's child 14
                    // and set to 0 degrees. The first node's number is also removed from
                    // movedPath, so it leaves the list along with curRc below.
                    if (curTemp == ScriptableData.getInstance().firstNode)
                    {
                        GameObject mouseTail;
                        mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                        changeMousePosition(mouseTail, curTemp.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                        rotateMouseObject(mouseTail, 0f);
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }
                    }

                    // In all four branches of this method, mouseObj gets 0 degrees and child 6 of
                    // the earlier node, which becomes the new end of the path.
                    rotateMouseObject(mouseObj, 0f);
                    changeMousePosition(mouseObj, curTemp.transform.GetChild(6).transform, curTemp.transform);

                    // Child 0 is activated and its Image enabled on both nodes, then scaled to 1
                    // over 0.1 seconds.
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    curTemp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                    curTemp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;


                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);
                    LeanTween.scale(curTemp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);


                    // Removal comes last, after the lookups that read prevNum and curRc by index
                    // at the top of the pass.
                    if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                    {
                        DynamicGridGenerator.instance.movedPath.Remove(curRc);
                    }



                }
                else if (backStep == 1)		//Next element
                {
                    // backStep 1, e.g. path [9, 8]: 9 - 8. Same steps as the -1 branch, except
                    // that child 9 is the connector hidden.
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    //Move to right cube	
                    img_Right.SetActive(false);

                    if (curTemp == ScriptableData.getInstance().firstNode)
                    {
                        GameObject mouseTail;
                        mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                        changeMousePosition(mouseTail, curTemp.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                        rotateMouseObject(mouseTail, 0f);

                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }

                    }

                    rotateMouseObject(mouseObj, 0f);
                    changeMousePosition(mouseObj, curTemp.transform.GetChild(6).transform, curTemp.transform);

                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    curTemp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                    curTemp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;


                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);
                    LeanTween.scale(curTemp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);


                    if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                    {
                        DynamicGridGenerator.instance.movedPath.Remove(curRc);
                    }



                }
                else if (backStep == DynamicGridGenerator.instance.columnSize)
                {
                    // backStep equal to columnSize, e.g. columnSize 5 and path [12, 7]: 12 - 7 =
                    // 5. Same steps, with child 10 hidden.
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    //Move to Top	
                    img_Top.SetActive(false);

                    if (curTemp == ScriptableData.getInstance().firstNode)
                    {
                        GameObject mouseTail;
                        mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                        changeMousePosition(mouseTail, curTemp.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                        rotateMouseObject(mouseTail, 0f);
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }

                    }

                    rotateMouseObject(mouseObj, 0f);
                    changeMousePosition(mouseObj, curTemp.transform.GetChild(6).transform, curTemp.transform);
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    curTemp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                    curTemp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;


                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);
                    LeanTween.scale(curTemp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);


                    if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                    {
                        DynamicGridGenerator.instance.movedPath.Remove(curRc);
                    }
                }
                else if (backStep == -(DynamicGridGenerator.instance.columnSize))
                {
                    // backStep equal to -columnSize, e.g. columnSize 5 and path [7, 12]: 7 - 12 =
                    // -5. Same steps, with child 11 hidden.
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    //Move to Bottom
                    img_Bottom.SetActive(false);

                    if (curTemp == ScriptableData.getInstance().firstNode)
                    {
                        GameObject mouseTail;
                        mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                        changeMousePosition(mouseTail, curTemp.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                        rotateMouseObject(mouseTail, 0f);
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }

                    }

                    rotateMouseObject(mouseObj, 0f);
                    changeMousePosition(mouseObj, curTemp.transform.GetChild(6).transform, curTemp.transform);
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    curTemp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                    curTemp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;


                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);
                    LeanTween.scale(curTemp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);

                    if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                    {
                        DynamicGridGenerator.instance.movedPath.Remove(curRc);
                    }
                }

                // Runs after every pass, even when no branch matched. Once the earlier number
                // equals firstNodeNum, mouseBg is shown. int.Parse throws a FormatException if
                // firstNodeNum is not an integer string.
                if (prevNum == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                {
                    mouseBg.SetActive(true);
                }

                // Waits at least one frame per pass so the erase plays out visibly. The break then
                // returns control to the outer loop for the next pair.
                yield return new WaitForSeconds(.001f);
                break;

            }
        }
    }
    /// <summary>
    /// Coroutine that erases from the end of the path back to position index and keeps the entry at
    /// index. Both loops stop at index, so the last pair handled is (index, index + 1). As in
    /// mouseErase, the inner loop runs once per outer pass. Only the removed node's child 0 image
    /// is restored here. mouseObj is placed and rotated according to the step that led into the new
    /// last entry.
    /// </summary>
    public IEnumerator mouseEraseIndex(int index)
    {
        int curRc = 0;
        int prevNum;
        int backStep;
        GameObject temp, curTemp;
        // With index 0 this covers the whole path. If index is Count - 1 or more, no pair
        // qualifies, so the list is not changed.
        for (int i = DynamicGridGenerator.instance.movedPath.Count - 1; i >= index; i--)
        {
            for (int m = i - 1; m >= index; m--)
            {

                curRc = DynamicGridGenerator.instance.movedPath[i];
                temp = GameObject.Find("node_" + curRc);

                prevNum = DynamicGridGenerator.instance.movedPath[m];

                curTemp = GameObject.Find("node_" + prevNum);

                // Same direction test as in mouseErase: earlier number minus later number.
                backStep = prevNum - curRc;



                GameObject img_Left = curTemp.transform.GetChild(8).gameObject; // left
                GameObject img_Right = curTemp.transform.GetChild(9).gameObject; // right
                GameObject img_Top = curTemp.transform.GetChild(10).gameObject; // top
                GameObject img_Bottom = curTemp.transform.GetChild(11).gameObject; // bottom




                // backStep -1 branch. The tail placement differs by direction in this method:
                // child 12 at 90 degrees here, child 13 at -90 for 1, child 15 at -180 for
                // columnSize, and child 14 at 0 for -columnSize.
                if (backStep == -1)
                {
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    //Move to left cube
                    img_Left.SetActive(false);
                    // mouseTail is repositioned only when the earlier object is the stored first
                    // node. In this branch, unlike the 1 branch, movedPath is not changed here.
                    if (curTemp == ScriptableData.getInstance().firstNode)
                    {
                        GameObject mouseTail;
                        mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                        changeMousePosition(mouseTail, curTemp.transform.GetChild(12).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                        rotateMouseObject(mouseTail, 90f);

                    }
                    // If the earlier number is the first node's number, mouseObj goes to that
                    // node's child 6 at 0 degrees and mouseBg is shown. The first number is also
                    // removed from movedPath.
                    if (prevNum == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {

                        changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                        rotateMouseObject(mouseObj, 0f);
                        mouseBg.SetActive(true);
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }

                    }
                    else
                    {
                        // Otherwise mouseObj is re-aimed using the entry before prevNum. IndexOf
                        // gives prevNum's position; at position 0 there is no earlier step, so
                        // mouseObj is left as it is.
                        var before = DynamicGridGenerator.instance.movedPath.IndexOf(prevNum);

                        if (before != 0)
                        {
                            before--;
                            var beforeNode = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[before]);
                            // beforeStep compares the entry before prevNum with prevNum, in the
                            // same way backStep compares prevNum with curRc. Example with
                            // columnSize 5 and path [3, 8, 9], erasing 9: prevNum is 8, the entry
                            // before is 3, and 3 - 8 = -5.
                            var beforeStep = DynamicGridGenerator.instance.movedPath[before] - prevNum;
                            // Each step value picks a child slot and an angle. -1 uses child 1 at
                            // 90, 1 uses child 2 at -90, -columnSize uses child 6 at 0, and
                            // columnSize uses child 5 at -180. For 1 and columnSize, the third
                            // argument is the node before prevNum instead of curTemp.
                            if (beforeStep == -1)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(1).gameObject.transform, curTemp.transform);
                                rotateMouseObject(mouseObj, 90f);

                            }
                            else if (beforeStep == 1)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(2).gameObject.transform, beforeNode.transform);
                                rotateMouseObject(mouseObj, -90f);

                            }
                            else if (beforeStep == -(DynamicGridGenerator.instance.columnSize))
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                                rotateMouseObject(mouseObj, 0f);

                            }
                            else if (beforeStep == DynamicGridGenerator.instance.columnSize)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(5).gameObject.transform, beforeNode.transform);
                                rotateMouseObject(mouseObj, -180f);

                            }
                        }
                    }


                    // Only the removed end node's child 0 image is turned back on; curTemp's is
                    // not touched in this method.
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);

                    // curRc is removed in every matched branch, so the next outer pass starts from
                    // the shortened list.
                    if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                    {
                        DynamicGridGenerator.instance.movedPath.Remove(curRc);
                    }


                }
                else if (backStep == 1)		//Next element
                {
                    //Move to right cube	
                    img_Right.SetActive(false);
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }
                    // In this branch the first-node object match removes prevNum from movedPath.
                    // The other three branches of this method remove it only in the numeric
                    // first-node check.
                    if (curTemp == ScriptableData.getInstance().firstNode)
                    {
                        GameObject mouseTail;
                        mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                        changeMousePosition(mouseTail, curTemp.transform.GetChild(13).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                        rotateMouseObject(mouseTail, -90f);
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }

                    }
                    // The numeric first-node check here only places mouseObj and shows mouseBg,
                    // because prevNum may already have been removed just above.
                    if (prevNum == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {
                        changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                        rotateMouseObject(mouseObj, 0f);
                        mouseBg.SetActive(true);
                    }
                    else
                    {
                        var before = DynamicGridGenerator.instance.movedPath.IndexOf(prevNum);

                        if (before != 0)
                        {
                            before--;
                            var beforeNode = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[before]);
                            // Example with columnSize 5 and path [10, 9, 8], erasing 8: backStep
                            // is 9 - 8 = 1 and beforeStep is 10 - 9 = 1. So mouseObj takes child 2
                            // of node_9, with node_10 as the third argument, at -90 degrees.
                            var beforeStep = DynamicGridGenerator.instance.movedPath[before] - prevNum;
                            if (beforeStep == -1)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(1).gameObject.transform, curTemp.transform);
                                rotateMouseObject(mouseObj, 90f);

                            }
                            else if (beforeStep == 1)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(2).gameObject.transform, beforeNode.transform);
                                rotateMouseObject(mouseObj, -90f);

                            }
                            else if (beforeStep == -(DynamicGridGenerator.instance.columnSize))
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                                rotateMouseObject(mouseObj, 0f);

                            }
                            else if (beforeStep == DynamicGridGenerator.instance.columnSize)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(5).gameObject.transform, beforeNode.transform);
                                rotateMouseObject(mouseObj, -180f);

                            }
                        }
                    }

                    // Restores the removed node's child 0 image, as in the other branches.
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);
                    if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                    {
                        DynamicGridGenerator.instance.movedPath.Remove(curRc);
                    }


                }
                else if (backStep == DynamicGridGenerator.instance.columnSize)
                {
                    //Move to Top	
                    img_Top.SetActive(false);
                    // backStep equal to columnSize branch: child 10 was hidden just above.
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }
                    // mouseTail uses child 15 at -180 degrees in this direction.
                    if (curTemp == ScriptableData.getInstance().firstNode)
                    {
                        GameObject mouseTail;
                        mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                        changeMousePosition(mouseTail, curTemp.transform.GetChild(15).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                        rotateMouseObject(mouseTail, -180f);

                    }
                    // The first number leaves movedPath here, together with curRc further down.
                    if (prevNum == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {
                        changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                        rotateMouseObject(mouseObj, 0f);
                        mouseBg.SetActive(true);
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }

                    }
                    else
                    {
                        // Re-aims mouseObj from the entry before prevNum, in the same way as the
                        // -1 branch.
                        var before = DynamicGridGenerator.instance.movedPath.IndexOf(prevNum);
                        if (before != 0)
                        {
                            before--;
                            var beforeNode = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[before]);
                            // Example with columnSize 5 and path [18, 13, 8], erasing 8: backStep
                            // is 13 - 8 = 5 and beforeStep is 18 - 13 = 5. So child 5 of node_13
                            // is used with node_18 as the third argument, at -180 degrees.
                            var beforeStep = DynamicGridGenerator.instance.movedPath[before] - prevNum;
                            if (beforeStep == -1)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(1).gameObject.transform, curTemp.transform);
                                rotateMouseObject(mouseObj, 90f);

                            }
                            else if (beforeStep == 1)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(2).gameObject.transform, beforeNode.transform);
                                rotateMouseObject(mouseObj, -90f);

                            }
                            else if (beforeStep == -(DynamicGridGenerator.instance.columnSize))
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                                rotateMouseObject(mouseObj, 0f);

                            }
                            else if (beforeStep == DynamicGridGenerator.instance.columnSize)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(5).gameObject.transform, beforeNode.transform);
                                rotateMouseObject(mouseObj, -180f);

                            }
                        }
                    }


                    // Restores the removed node's child 0 image and tweens it to scale 1.
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);

                    if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                    {
                        DynamicGridGenerator.instance.movedPath.Remove(curRc);
                    }

                }
                else if (backStep == -(DynamicGridGenerator.instance.columnSize))
                {
                    //Move to Bottom
                    img_Bottom.SetActive(false);

                    // backStep equal to -columnSize branch: child 11 was hidden just above.
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    // mouseTail uses child 14 at 0 degrees in this direction, the same slot that
                    // mouseErase uses for every direction.
                    if (curTemp == ScriptableData.getInstance().firstNode)
                    {
                        GameObject mouseTail;
                        mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                        changeMousePosition(mouseTail, curTemp.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                        rotateMouseObject(mouseTail, 0f);

                    }
                    // Same first-node handling as the -1 and columnSize branches: mouseObj is
                    // placed, mouseBg is shown and prevNum is removed.
                    if (prevNum == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {
                        changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                        rotateMouseObject(mouseObj, 0f);
                        mouseBg.SetActive(true);
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }

                    }
                    else
                    {
                        // Re-aims mouseObj from the entry before prevNum, unless prevNum is the
                        // first entry.
                        var before = DynamicGridGenerator.instance.movedPath.IndexOf(prevNum);
                        if (before != 0)
                        {
                            before--;
                            var beforeNode = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[before]);
                            var beforeStep = DynamicGridGenerator.instance.movedPath[before] - prevNum;
                            // Example with columnSize 5 and path [12, 13, 18], erasing 18:
                            // backStep is 13 - 18 = -5 and beforeStep is 12 - 13 = -1. So child 1
                            // of node_13 is used with node_13 as the third argument, at 90
                            // degrees.
                            if (beforeStep == -1)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(1).gameObject.transform, curTemp.transform);
                                rotateMouseObject(mouseObj, 90f);

                            }
                            else if (beforeStep == 1)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(2).gameObject.transform, beforeNode.transform);
                                rotateMouseObject(mouseObj, -90f);

                            }
                            else if (beforeStep == -(DynamicGridGenerator.instance.columnSize))
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                                rotateMouseObject(mouseObj, 0f);

                            }
                            else if (beforeStep == DynamicGridGenerator.instance.columnSize)
                            {
                                changeMousePosition(mouseObj, curTemp.transform.GetChild(5).gameObject.transform, beforeNode.transform);
                                rotateMouseObject(mouseObj, -180f);

                            }
                        }
                    }

                    // Restores the removed node's child 0 image.
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);

                    // Drops the erased end node so the next pass sees the shorter path.
                    if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                    {
                        DynamicGridGenerator.instance.movedPath.Remove(curRc);
                    }

                }



                // Waits about a frame before the break hands control back to the outer loop for
                // the next pair.
                yield return new WaitForSeconds(.001f);
                break;
            }
        }
    }
    /// <summary>
    /// Does the same stripping from the end of movedPath back toward index, but in one call with no
    /// waits. The inner loop starts at m = i - 1 and both paths of its closing if break, so each
    /// outer pass handles one pair. Before showing mouseBg, this method refetches it from child 0
    /// of mouseMainObject. Apart from the bottom branch's non-first case, mouseObj is moved only
    /// when the earlier node is the first node.
    /// </summary>
    public void eraseWrongNodes(int index)
    {

        int curRc = 0;
        int prevNum;
        int backStep;
        GameObject temp, curTemp;
        // The lower bound is index, but the i == 1 check at the bottom also ends the loop once the
        // pair at indices 0 and 1 has been handled.
        for (int i = DynamicGridGenerator.instance.movedPath.Count - 1; i >= index; i--)
        {

            // The header counts m up toward i, but the break at the end of the body means only m =
            // i - 1 is ever used.
            for (int m = i - 1; m <= i; m++)
            {
                curRc = DynamicGridGenerator.instance.movedPath[i];
                temp = GameObject.Find("node_" + curRc);

                prevNum = DynamicGridGenerator.instance.movedPath[m];

                curTemp = GameObject.Find("node_" + prevNum);

                // Example with columnSize 4 and path [2, 6, 7]: the last pair gives 6 - 7 = -1, so
                // child 8 of node_6 is hidden. The next gives 2 - 6 = -4, so child 11 of node_2 is
                // hidden.
                backStep = prevNum - curRc;



                GameObject img_Left = curTemp.transform.GetChild(8).gameObject; // left
                GameObject img_Right = curTemp.transform.GetChild(9).gameObject; // right
                GameObject img_Top = curTemp.transform.GetChild(10).gameObject; // top
                GameObject img_Bottom = curTemp.transform.GetChild(11).gameObject; // bottom




                if (backStep == -1)
                {
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    //Move to left cube
                    img_Left.SetActive(false);

                    // When the earlier number is the first node's, mouseObj is placed at its child
                    // 6 at 0 degrees and mouseBg is refetched and shown. Both the first number and
                    // curRc leave movedPath.
                    if (prevNum == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {

                        changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                        rotateMouseObject(mouseObj, 0f);
                        // Reassigned from child 0 of mouseMainObject each time, rather than using
                        // whatever the field held before.
                        mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
                        mouseBg.SetActive(true);
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }

                        if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(curRc);
                        }

                    }


                    // The removed end node's child 0 image is restored in every branch of this
                    // method.
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);

                    // For any other earlier node only curRc is removed, and mouseObj is not moved
                    // in this branch.
                    if (prevNum != int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {
                        if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(curRc);
                        }

                    }


                }
                else if (backStep == 1)		//Next element
                {
                    //Move to right cube
                    img_Right.SetActive(false);

                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    // In this branch, a match on the first-node object removes both numbers before
                    // the numeric check. That check then only places mouseObj and shows mouseBg.
                    if (curTemp == ScriptableData.getInstance().firstNode)
                    {
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }
                        if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(curRc);
                        }

                    }
                    if (prevNum == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {
                        changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                        rotateMouseObject(mouseObj, 0f);
                        mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
                        mouseBg.SetActive(true);
                    }


                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);

                    // Skipped for the first node, since that case handled removals above.
                    if (prevNum != int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {
                        if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(curRc);
                        }

                    }
                }
                else if (backStep == DynamicGridGenerator.instance.columnSize)
                {
                    //Move to Top
                    img_Top.SetActive(false);

                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    // Same handling as the -1 branch: mouseObj is placed, mouseBg is shown and
                    // both numbers are removed only for the first node.
                    if (prevNum == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {

                        changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                        rotateMouseObject(mouseObj, 0f);
                        mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
                        mouseBg.SetActive(true);
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }

                        if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(curRc);
                        }

                    }

                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);

                    // For other earlier nodes, only curRc is removed.
                    if (prevNum != int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {
                        if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(curRc);
                        }

                    }

                }
                else if (backStep == -(DynamicGridGenerator.instance.columnSize))
                {
                    //Move to Bottom
                    img_Bottom.SetActive(false);

                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    // This branch reverses the placement. In the first-node case it shows mouseBg
                    // and removes both numbers without moving mouseObj. For any other earlier
                    // node, mouseObj goes to that node's child 6 at 0 degrees.
                    if (prevNum == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                    {
                        mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
                        mouseBg.SetActive(true);
                        if (DynamicGridGenerator.instance.movedPath.Contains(prevNum))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(prevNum);
                        }
                        if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                        {
                            DynamicGridGenerator.instance.movedPath.Remove(curRc);
                        }

                    }
                    else
                    {
                        changeMousePosition(mouseObj, curTemp.transform.GetChild(6).gameObject.transform, curTemp.transform);
                        rotateMouseObject(mouseObj, 0f);

                    }

                    // This branch does not remove curRc itself; the shared block after the
                    // branches does that.
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    temp.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

                    LeanTween.scale(temp.transform.GetChild(0).gameObject, new Vector3(1f, 1f, 1f), .1f);


                }


                // Runs after any branch, or after none matched. If the earlier node is the first
                // node, the pass ends. Otherwise curRc is removed if still present. So, unlike the
                // coroutines, curRc leaves movedPath even when backStep matched no direction.
                if (prevNum == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                {
                    break;
                }

                else
                {
                    if (DynamicGridGenerator.instance.movedPath.Contains(curRc))
                        DynamicGridGenerator.instance.movedPath.Remove(curRc);

                    break;
                }



            }



            // Ends the outer loop after the pass whose later entry is at index 1.
            if (i == 1)
            {
                break;
            }

        }



    }
    /// <summary>
    /// Unity calls this when the pointer enters the object's collider; the empty body gives that
    /// event no effect.
    /// </summary>
    void OnMouseEnter()
    {
    }
}
