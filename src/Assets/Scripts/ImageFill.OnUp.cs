/*
 * Handles one upward step of the player's drag over the grid. The step either grows the drawn path
 * by one node, undoes its last segment, or cuts it back to an earlier node. All path state is
 * shared through DynamicGridGenerator.instance: movedPath is the ordered list of node numbers
 * drawn so far, and currentNode and nextNode name the node being left and the node being entered.
 * Node objects are found by the name "node_" plus the node number, and their numbered children
 * hold the fill images, markers and mouse anchors. OnUp picks the case from movedPath and the
 * fills, and hands longer retreats to cutPathBackTo, which walks movedPath from its end and undoes
 * one segment per pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class ImageFill : MonoBehaviour
{
    /// <summary>
    /// Does nothing unless canCheck is true and isWin is false. The first branch handles a move
    /// back onto a node already in movedPath. If that node's child 11 fill is showing, the last
    /// segment is undone; otherwise the path is cut back to that node. The second branch handles a
    /// move onto a new node, either from the tip of the path or, when the path is empty, from the
    /// first node.
    /// </summary>
    private void OnUp()
    {
        
      // nextNode already being in movedPath means the drag is going back along the drawn path
      // rather than extending it.
      if (DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck == true && DynamicGridGenerator.instance.isWin == false)
        {
            
            // Both node numbers need a scene object named "node_" plus the number, because the
            // results are used with no null check before GetChild is called on them.
            GameObject parent = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);
            GameObject current = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
            // Overwrites the downfillImage field with the entered node's child 11. cutPathBackTo
            // treats child 11 as the fill between a node and the node whose number is columnSize
            // greater.
            downfillImage = parent.transform.GetChild(11).gameObject;
           // The step is undone only while that fill is showing, meaning the drawn path joins
           // nextNode to its neighbour through it. The Contains and canCheck tests repeat the
           // outer condition.
           if (downfillImage.activeSelf == true && DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck == true)
            {
                
                // Adjacency test on the Position components: the nodes must share an x or a y
                // value, and both differences must lie in -1..1. For example, (2,3) and (1,3)
                // share y and give diffOfRow 1 and diffOfColumn 0, so the step proceeds. (2,3) and
                // (0,3) give diffOfRow 2, and nothing happens.
                if (current.GetComponent<Position>().posofnode.x == parent.GetComponent<Position>().posofnode.x || current.GetComponent<Position>().posofnode.y == parent.GetComponent<Position>().posofnode.y)
                {
                    float diffOfRow = current.GetComponent<Position>().posofnode.x - parent.GetComponent<Position>().posofnode.x;
                    if (diffOfRow == -1 || diffOfRow == 1 || diffOfRow == 0)
                    {
                        float diffOfColumn = current.GetComponent<Position>().posofnode.y - parent.GetComponent<Position>().posofnode.y;
                        if (diffOfColumn == -1 || diffOfColumn == 1 || diffOfColumn == 0)
                        {
                            // The sound is optional; without an AudioManager instance the rest of
                            // the step still runs.
                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.MouseMove();
                            }
                            
                            // Hiding the entered node's child 11 fill erases the segment being
                            // undone.
                            downfillImage.SetActive(false);

                            // Stepping back off the last node shows the cheese again, which the
                            // extend branch hides when the path reaches lastNode.
                            if (DynamicGridGenerator.instance.currentNode == DynamicGridGenerator.instance.lastNode)
                            {
                                ScriptableData.getInstance().cheeseObject.SetActive(true);
                            }

                            // firstNodeNum is kept as a string and parsed at each comparison, so
                            // it must hold a valid integer or int.Parse throws. Returning to the
                            // first node puts the mouse at that node's child 6 with no rotation
                            // and shows mouseBg, the same resting pose cutPathBackTo uses.
                            if (DynamicGridGenerator.instance.nextNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                            {
                                downfillImage.SetActive(false);
                                // The entered node itself is passed as the third argument here,
                                // whereas the other placements in this branch pass current.
                                changeMousePosition(mouseObj, parent.transform.GetChild(6).gameObject.transform, parent.transform);
                                rotateMouseObject(mouseObj, 0f);
                                mouseBg.SetActive(true);
                            }
                            else
                            {
                                // For any other node, the mouse is turned to face along the
                                // segment that leads into nextNode, judged from the path entry
                                // just before it.
                                int indexOfNextNode = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                                // Re-anchoring is skipped when nextNode's index equals the index
                                // of node number 0 in movedPath, and IndexOf gives -1 when 0 is
                                // absent.
                                if (indexOfNextNode != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                {
                                    // Steps back one entry to read the node drawn just before
                                    // nextNode.
                                    indexOfNextNode = indexOfNextNode - 1;
                                    GameObject nodeBeforeNext = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[indexOfNextNode]);
                                    // difference is the previous entry minus nextNode. So 1 and -1
                                    // mean neighbouring numbers, and plus or minus columnSize mean
                                    // numbers one row apart in the grid numbering. Any other value
                                    // leaves the mouse where it was. For example, with columnSize
                                    // 5, a previous entry of 7 and nextNode 8 give -1.
                                    int difference = DynamicGridGenerator.instance.movedPath[indexOfNextNode] - DynamicGridGenerator.instance.nextNode;

                                    // Anchor and angle per case: -1 uses child 1 at 90 degrees, 1
                                    // uses child 2 at -90, -columnSize uses child 6 at 0, and
                                    // columnSize uses child 5 at -180. cutPathBackTo uses the same
                                    // pairs.
                                    if (difference == -1)
                                    {
                                        changeMousePosition(mouseObj, parent.transform.GetChild(1).gameObject.transform, current.transform);
                                        rotateMouseObject(mouseObj, 90f);
                                    }
                                    else if (difference == 1)
                                    {
                                        changeMousePosition(mouseObj, parent.transform.GetChild(2).gameObject.transform, current.transform);
                                        rotateMouseObject(mouseObj, -90f);
                                    }

                                    else if (difference == -DynamicGridGenerator.instance.columnSize)
                                    {
                                        changeMousePosition(mouseObj, parent.transform.GetChild(6).gameObject.transform, current.transform);
                                        rotateMouseObject(mouseObj, 0f);
                                    }
                                    else if (difference == DynamicGridGenerator.instance.columnSize)
                                    {
                                        changeMousePosition(mouseObj, parent.transform.GetChild(5).gameObject.transform, current.transform);
                                        rotateMouseObject(mouseObj, -180f);
                                    }
                                }

                            }

                            // Brings currentNode's child 0 marker back into view at full scale
                            // over 0.1 seconds. The extend branch disabled it and shrank it to
                            // 0.8.
                            current.transform.GetChild(0).gameObject.SetActive(true);
                            current.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                            LeanTween.scale(current.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                            // Removes currentNode from movedPath by value. List.Remove deletes
                            // only the first occurrence, so when currentNode was the tip, nextNode
                            // becomes the new tip.
                            DynamicGridGenerator.instance.movedPath.Remove(DynamicGridGenerator.instance.currentNode);
                        }
                    }

                }
                else if (current.GetComponent<Position>().posofnode.x == parent.GetComponent<Position>().posofnode.y || current.GetComponent<Position>().posofnode.y == parent.GetComponent<Position>().posofnode.x)
                {
                    // This second adjacency test compares current's x with the entered node's y
                    // and current's y with its x, then applies the same -1..1 limits. For example,
                    // (2,3) against (3,1) gives 1 and 0 and passes. The body repeats the first
                    // branch's steps.
                    float diffOfRow = current.GetComponent<Position>().posofnode.x - parent.GetComponent<Position>().posofnode.y;
                    if (diffOfRow == -1 || diffOfRow == 1 || diffOfRow == 0)
                    {
                        float diffOfColumn = current.GetComponent<Position>().posofnode.y - parent.GetComponent<Position>().posofnode.x;
                        if (diffOfColumn == -1 || diffOfColumn == 1 || diffOfColumn == 0)
                        {
                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.MouseMove();
                            }
                            downfillImage.SetActive(false);
                            if (DynamicGridGenerator.instance.currentNode == DynamicGridGenerator.instance.lastNode)
                            {
                                ScriptableData.getInstance().cheeseObject.SetActive(true);
                            }

                            // Same first-node handling as above: mouse at child 6, no rotation,
                            // mouseBg shown.
                            if (DynamicGridGenerator.instance.nextNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                            {
                                downfillImage.SetActive(false);
                                changeMousePosition(mouseObj, parent.transform.GetChild(6).gameObject.transform, parent.transform);
                                rotateMouseObject(mouseObj, 0f);
                                mouseBg.SetActive(true);
                            }
                            else
                            {
                                // Same lookup of the entry before nextNode, so the mouse faces
                                // along the segment that remains.
                                int indexOfNextNode = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                                // The same node-0 index check decides whether the mouse is moved
                                // at all.
                                if (indexOfNextNode != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                {
                                    indexOfNextNode = indexOfNextNode - 1;
                                    GameObject nodeBeforeNext = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[indexOfNextNode]);
                                    int difference = DynamicGridGenerator.instance.movedPath[indexOfNextNode] - DynamicGridGenerator.instance.nextNode;

                                    if (difference == -1)
                                    {
                                        changeMousePosition(mouseObj, parent.transform.GetChild(1).gameObject.transform, current.transform);
                                        rotateMouseObject(mouseObj, 90f);
                                    }
                                    else if (difference == 1)
                                    {
                                        changeMousePosition(mouseObj, parent.transform.GetChild(2).gameObject.transform, current.transform);
                                        rotateMouseObject(mouseObj, -90f);
                                    }
                                    

                                    else if (difference == -DynamicGridGenerator.instance.columnSize)
                                    {
                                        changeMousePosition(mouseObj, parent.transform.GetChild(6).gameObject.transform, current.transform);
                                        rotateMouseObject(mouseObj, 0f);
                                    }
                                    
                                    else if (difference == DynamicGridGenerator.instance.columnSize)
                                    {
                                        changeMousePosition(mouseObj, parent.transform.GetChild(5).gameObject.transform, current.transform);
                                        rotateMouseObject(mouseObj, -180f);
                                    }
                                }

                            }




                            // Same marker restore and path removal as the first adjacency branch,
                            // run after the mouse has been placed.
                            current.transform.GetChild(0).gameObject.SetActive(true);
                            current.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                            LeanTween.scale(current.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);

                            DynamicGridGenerator.instance.movedPath.Remove(DynamicGridGenerator.instance.currentNode);
                        }
                    }
                    
                }
            }
            else if (DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && downfillImage.activeSelf == false && DynamicGridGenerator.instance.isWin == false)
            {
                // When nextNode's child 11 fill is not showing, moving onto an earlier path node
                // cuts off everything after it. For example, with movedPath [5,6,7] and nextNode
                // 5, index 0 is passed, and cutPathBackTo removes 7 and then 6.
                int indexOfNextNode = DynamicGridGenerator.instance.movedPath.IndexOf(DynamicGridGenerator.instance.nextNode);
                cutPathBackTo(indexOfNextNode);       
            }          
        }
        else if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck == true && DynamicGridGenerator.instance.isWin == false && DynamicGridGenerator.instance.currentNode != DynamicGridGenerator.instance.lastNode)
        {
            // Extending needs either a non-empty path whose tip is currentNode, or an empty path
            // while currentNode is the first node; any other start is ignored.
            if (DynamicGridGenerator.instance.movedPath.Count > 0)
            {
                int lastIndex = DynamicGridGenerator.instance.movedPath.Count - 1;
                // Only the tip can be extended, so dragging up from a node in the middle of the
                // path adds nothing.
                if (DynamicGridGenerator.instance.movedPath[lastIndex] == DynamicGridGenerator.instance.currentNode)
                {
                    GameObject current = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                    GameObject next = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);

                    


                    // Caches children 8 to 11 of currentNode in the shared fill fields.
                    // cutPathBackTo hides 8 toward the node numbered one more, 9 toward one less,
                    // 10 toward columnSize less and 11 toward columnSize more.
                    rightfillImage = current.transform.GetChild(8).gameObject;
                    leftfillImage = current.transform.GetChild(9).gameObject;
                    upfillImage = current.transform.GetChild(10).gameObject;
                    // The up fill takes the mouse colour picked by the saved "index" preference.
                    // With no saved key, GetInt returns 0 and the first colour is used.
                    upfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                    downfillImage = current.transform.GetChild(11).gameObject;

     

                    // A new segment is drawn only when currentNode shows none of its four fills,
                    // so a node already joined toward any neighbour is not extended again.
                    if (upfillImage.activeSelf == false && downfillImage.activeSelf == false && rightfillImage.activeSelf == false && leftfillImage.activeSelf == false)
                        {
                        if (AudioManager.Instance)
                        {
                            AudioManager.Instance.MouseMove();
                        }
                        upfillImage = current.transform.GetChild(10).gameObject;
                        // mouseBg stays hidden while the path is out. It is shown again only when
                        // the mouse comes back to the first node, here or in cutPathBackTo.
                        mouseBg.SetActive(false);
                        // -180 degrees at the entered node's child 5 is the pose the retract code
                        // also uses for a columnSize step.
                        rotateMouseObject(mouseObj, -180f);
                        changeMousePosition(mouseObj,next.transform.GetChild(5).gameObject.transform,current.transform);

                        // Turning on the up fill is what later lets the path list be updated.
                        upfillImage.SetActive(true);
                        // When the path leaves the first node, the tail is moved to that node's
                        // child 15 and turned 180 degrees. cutPathBackTo puts it back at child 14
                        // with no rotation.
                        if (current == ScriptableData.getInstance().firstNode)
                        {
                            // The tail is child 1 of mouseMainObject.
                            GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                            changeMousePosition(mouseTail, current.transform.GetChild(15).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                            rotateMouseObject(mouseTail, 180f);
                        }

                        // Both nodes' child 0 markers are activated, then shrink to 0.8 over 0.1
                        // seconds with their Image disabled. The retract code re-enables them at
                        // scale 1.
                        current.transform.GetChild(0).gameObject.SetActive(true);
                        next.transform.GetChild(0).gameObject.SetActive(true);
                        LeanTween.scale(next.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                        LeanTween.scale(current.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                        // The Image is disabled after the tween starts; the tween still runs on
                        // the object, so the marker keeps its scale change while hidden.
                        next.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                        current.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                        
                    }

                    // The path list is updated whenever the up fill ends up showing, which also
                    // covers the case where it was already on. The Contains guards stop this
                    // method from adding a node number twice.
                    if(upfillImage.activeSelf == true)
                    {
                        if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.currentNode))
                        {
                            // currentNode is added before nextNode, so an empty path becomes
                            // [first, next] and a path [5,6] with tip 6 and nextNode 1 becomes
                            // [5,6,1].
                            DynamicGridGenerator.instance.movedPath.Add(DynamicGridGenerator.instance.currentNode);
                        }

                        if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode))
                        {
                            DynamicGridGenerator.instance.movedPath.Add(DynamicGridGenerator.instance.nextNode);
                        }
                    }

                    // Reaching lastNode hides the cheese; the retract branch shows it again when
                    // the mouse steps back off lastNode.
                    if(DynamicGridGenerator.instance.nextNode == DynamicGridGenerator.instance.lastNode)
                    {
                        ScriptableData.getInstance().cheeseObject.SetActive(false);
                    }
                }
            }
            else if (DynamicGridGenerator.instance.movedPath.Count == 0 && DynamicGridGenerator.instance.currentNode == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
            {
                // Start branch: the same steps as the tip branch, reached only with an empty
                // movedPath while currentNode equals the parsed firstNodeNum.
                GameObject current = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode);
                GameObject next = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);



                rightfillImage = current.transform.GetChild(8).gameObject;
                leftfillImage = current.transform.GetChild(9).gameObject;
                upfillImage = current.transform.GetChild(10).gameObject;
                // Same colour pick from mouseColors by the saved "index" preference.
                upfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
                downfillImage = current.transform.GetChild(11).gameObject;



                // As in the tip branch, a node with any fill already showing is not extended.
                if (upfillImage.activeSelf == false && downfillImage.activeSelf == false && rightfillImage.activeSelf == false && leftfillImage.activeSelf == false)
                {
                    if (AudioManager.Instance)
                    {
                        AudioManager.Instance.MouseMove();
                    }

                    upfillImage = current.transform.GetChild(10).gameObject;
                    mouseBg.SetActive(false);
                    rotateMouseObject(mouseObj, -180f);
                    changeMousePosition(mouseObj, next.transform.GetChild(5).gameObject.transform, current.transform);

                    // Together with the later check of its state, this fill decides whether the
                    // first two entries are written to movedPath.
                    upfillImage.SetActive(true);
                    if (current == ScriptableData.getInstance().firstNode)
                    {
                        GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                        changeMousePosition(mouseTail, current.transform.GetChild(15).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                        rotateMouseObject(mouseTail, 180f);
                    }

                    current.transform.GetChild(0).gameObject.SetActive(true);
                    next.transform.GetChild(0).gameObject.SetActive(true);
                    LeanTween.scale(next.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                    LeanTween.scale(current.transform.GetChild(0).gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0.1f);
                    next.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
                    current.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;

                }

                // From an empty path, this adds the start node and then nextNode as the first two
                // entries.
                if (upfillImage.activeSelf == true)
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

                // Same cheese handling as the tip branch for a path that reaches lastNode in its
                // first step.
                if (DynamicGridGenerator.instance.nextNode == DynamicGridGenerator.instance.lastNode)
                {
                    ScriptableData.getInstance().cheeseObject.SetActive(false);
                }

            }
        }
    }

    /// <summary>
    /// Trims movedPath back to the entry at index, undoing one segment per pass of the outer loop
    /// from the end. The inner loop always stops at the break after its first iteration, so i is
    /// only ever m-1. For example, with columnSize 5, movedPath [5,6,7,12] and index 1: m=3 pairs
    /// 12 with 7, gives difference -5, hides 7's child 11 and removes 12. Then m=2 pairs 7 with 6,
    /// gives -1, hides 6's child 8 and removes 7. The path ends as [5,6].
    /// </summary>
    public void cutPathBackTo(int index)
    {
        // An empty path does nothing; the second Count check repeats the first.
        if (DynamicGridGenerator.instance.movedPath.Count != 0)
        {
           
            if (DynamicGridGenerator.instance.movedPath.Count > 0)
            {
                // m counts down from the tip. Each pass removes the value at m in the cases below,
                // so after m-- the index again points at the new tip.
                for(int m = DynamicGridGenerator.instance.movedPath.Count -1; m > index; m--)
                {
                    for(int i = m-1; i >= index; i--)
                    {
                        // ele is the later node being removed and parent is the earlier node that
                        // stays.
                        int ele_Index_forward = DynamicGridGenerator.instance.movedPath[m];
                        GameObject ele = GameObject.Find("node_" + ele_Index_forward);
                        int ele_Index_backward = DynamicGridGenerator.instance.movedPath[i];
                        GameObject parent = GameObject.Find("node_" + ele_Index_backward);
                        // difference is the earlier number minus the later one. For example, with
                        // columnSize 5, parent 7 and ele 12 give -5, the -columnSize case, and
                        // parent 7 and ele 8 give -1.
                        int difference = ele_Index_backward - ele_Index_forward;


                        // These locals shadow the class fields of the same names, so the fields
                        // keep whatever OnUp last cached.
                        GameObject rightfillImage = parent.transform.GetChild(8).gameObject;
                        GameObject leftfillImage = parent.transform.GetChild(9).gameObject;
                        GameObject upfillImage = parent.transform.GetChild(10).gameObject;
                        GameObject downfillImage = parent.transform.GetChild(11).gameObject;

                        // -1: the removed node's number is one greater than parent's, so parent's
                        // child 8 fill is hidden.
                        if (difference == -1)
                        {
                            
                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.MouseMove();
                            }
                            rightfillImage.SetActive(false);
                            // Back at the first node, the tail returns to child 14 unrotated and
                            // the mouse rests at child 6 with no rotation. Both markers are also
                            // re-enabled at full scale and mouseBg is shown again.
                            if (parent == ScriptableData.getInstance().firstNode)

                            {
                                GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                changeMousePosition(mouseTail, parent.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                rotateMouseObject(mouseTail, 0f);
                                rotateMouseObject(mouseObj, 0f);
                                // This case passes ele as the third argument, while the 1,
                                // columnSize and -columnSize first-node cases pass parent.
                                changeMousePosition(mouseObj, parent.transform.GetChild(6).transform, ele.transform);
                                ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                parent.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                LeanTween.scale(parent.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                mouseBg.SetActive(true);
                                DynamicGridGenerator.instance.movedPath.Contains(ele_Index_backward);
                                // The removed node is dropped here because the firstNodeNum guard
                                // further down skips removal when parent is the first node.
                                if (DynamicGridGenerator.instance.movedPath.Contains(ele_Index_forward))
                                {
                                    DynamicGridGenerator.instance.movedPath.Remove(ele_Index_forward);
                                }
                            }
                            else
                            {
                                // The entry before parent is read by subtracting one from parent's
                                // index, so parent must not be at index 0 on this path.
                                int indexOfNextNode = DynamicGridGenerator.instance.movedPath.IndexOf(ele_Index_backward);
                                indexOfNextNode = indexOfNextNode - 1;
                                GameObject nodeBeforeParent = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[indexOfNextNode]);
                                // 90 degrees at parent's child 1 matches the pose OnUp uses for a
                                // -1 step.
                                rotateMouseObject(mouseObj, 90f);
                                changeMousePosition(mouseObj, parent.transform.GetChild(1).transform,nodeBeforeParent.transform);

                            }

                            // ele's marker is restored to full size in every -1 case, whether or
                            // not parent is the first node.
                            ele.transform.GetChild(0).gameObject.SetActive(true);
                            ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

                            LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);

                            // Removal for a parent other than the first node; the first-node case
                            // already removed ele above.
                            if (ele_Index_backward != int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                            {
                                if (DynamicGridGenerator.instance.movedPath.Contains(ele_Index_forward))
                                {
                                    DynamicGridGenerator.instance.movedPath.Remove(ele_Index_forward);
                                }
                            }

                        }
                        else if (difference == 1)
                        {
                          
                            // 1: the removed node's number is one less than parent's, so child 9
                            // is hidden.
                            leftfillImage.SetActive(false);
                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.MouseMove();
                            }
                            // The first-node case here mirrors the -1 case, apart from the mouse
                            // object and the third argument.
                            if (parent == ScriptableData.getInstance().firstNode)
                            {
                                GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                changeMousePosition(mouseTail, parent.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                rotateMouseObject(mouseTail, 0f);

                                // The mouseObj field is reassigned to the shared mouth object from
                                // ScriptableData, so this and every later use of the field act on
                                // that object.
                                mouseObj = ScriptableData.getInstance().mouseMouthObject;
                                rotateMouseObject(mouseObj, 0f);
                                changeMousePosition(mouseObj, parent.transform.GetChild(6).transform, parent.transform);

                                ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                parent.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                LeanTween.scale(parent.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                mouseBg.SetActive(true);
                                DynamicGridGenerator.instance.movedPath.Contains(ele_Index_backward);
                                if (DynamicGridGenerator.instance.movedPath.Contains(ele_Index_forward))
                                {
                                    DynamicGridGenerator.instance.movedPath.Remove(ele_Index_forward);
                                }
                            }
                            
                            else
                            {
                                // Both markers are brought back to full scale before the mouse is
                                // moved.
                                int indexOfNextNode = DynamicGridGenerator.instance.movedPath.IndexOf(ele_Index_backward);
                                ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                LeanTween.scale(parent.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);

                                // The same node-0 index check as in OnUp decides whether the mouse
                                // is re-anchored.
                                if (indexOfNextNode != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                {
                                    indexOfNextNode = indexOfNextNode - 1;
                                    GameObject nodeBeforeParent = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[indexOfNextNode]);


                                    // -90 degrees at child 2 mirrors the 90 degrees at child 1
                                    // used for difference -1.
                                    rotateMouseObject(mouseObj, -90f);
                                    changeMousePosition(mouseObj, parent.transform.GetChild(2).transform, nodeBeforeParent.transform);

                                }

                            }

                            ele.transform.GetChild(0).gameObject.SetActive(true);
                            ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                            LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);

                            if (ele_Index_backward != int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                            {
                                if (DynamicGridGenerator.instance.movedPath.Contains(ele_Index_forward))
                                {
                                    DynamicGridGenerator.instance.movedPath.Remove(ele_Index_forward);
                                }
                            }

                            
                        }
                        else if (difference == DynamicGridGenerator.instance.columnSize)
                        {
                           
                            // columnSize: the removed node's number is columnSize less than
                            // parent's, so child 10 is hidden. That is the fill OnUp turns on when
                            // it extends the path.
                            upfillImage.SetActive(false);
                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.MouseMove();
                            }
                            // Only the tail is reset in this check; the mouse itself is handled by
                            // the number comparison below.
                            if (parent == ScriptableData.getInstance().firstNode)
                            {
                                GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                changeMousePosition(mouseTail, parent.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                rotateMouseObject(mouseTail, 0f);
                            }
                            
                            // This first-node test compares the parsed firstNodeNum with parent's
                            // number instead of comparing the object with ScriptableData's
                            // firstNode.
                            if (ele_Index_backward == int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                            {
                                // Same reassignment of mouseObj to the shared mouth object before
                                // it is placed at child 6.
                                mouseObj = ScriptableData.getInstance().mouseMouthObject;
                                rotateMouseObject(mouseObj, 0f);
                                changeMousePosition(mouseObj, parent.transform.GetChild(6).transform, parent.transform);

                                ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                parent.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                LeanTween.scale(parent.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                mouseBg.SetActive(true);
                                DynamicGridGenerator.instance.movedPath.Contains(ele_Index_backward);
                                if (DynamicGridGenerator.instance.movedPath.Contains(ele_Index_forward))
                                {
                                    DynamicGridGenerator.instance.movedPath.Remove(ele_Index_forward);
                                }
                            }
                            else
                            {
                                // parent's index is taken before any removal in this pass, so it
                                // still points at parent's position in the full list.
                                int indexOfNextNode = DynamicGridGenerator.instance.movedPath.IndexOf(ele_Index_backward);
                                ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                LeanTween.scale(parent.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);

                                if (indexOfNextNode != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                {
                                    indexOfNextNode = indexOfNextNode - 1;
                                    GameObject nodeBeforeParent = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[indexOfNextNode]);


                                    // -180 degrees at child 5 is the pose OnUp gives the mouse
                                    // when it extends a segment.
                                    rotateMouseObject(mouseObj, -180f);
                                    changeMousePosition(mouseObj, parent.transform.GetChild(5).transform, nodeBeforeParent.transform);
                                    

                                }

                            }
                            ele.transform.GetChild(0).gameObject.SetActive(true);
                            ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                            LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);

                           
                            if (ele_Index_backward != int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                            {
                                if (DynamicGridGenerator.instance.movedPath.Contains(ele_Index_forward))
                                {
                                    DynamicGridGenerator.instance.movedPath.Remove(ele_Index_forward);
                                }
                            }

                        }
                        else if (difference == -DynamicGridGenerator.instance.columnSize)
                        {
                            
                            // -columnSize: the removed node's number is columnSize greater, so
                            // child 11 is hidden. That is the same fill OnUp checks on nextNode
                            // before undoing a step.
                            downfillImage.SetActive(false);
                            if (AudioManager.Instance)
                            {
                                AudioManager.Instance.MouseMove();
                            }
                            if (parent == ScriptableData.getInstance().firstNode)
                            {
                                GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;
                                changeMousePosition(mouseTail, parent.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
                                rotateMouseObject(mouseTail, 0f);

                                // This case rotates and places the existing mouseObj without
                                // reassigning it first.
                                rotateMouseObject(mouseObj, 0f);
                                changeMousePosition(mouseObj, parent.transform.GetChild(6).transform, parent.transform);

                                ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                parent.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                LeanTween.scale(parent.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                mouseBg.SetActive(true);
                                DynamicGridGenerator.instance.movedPath.Contains(ele_Index_backward);
                                if (DynamicGridGenerator.instance.movedPath.Contains(ele_Index_forward))
                                {
                                    DynamicGridGenerator.instance.movedPath.Remove(ele_Index_forward);
                                }
                            }
                           
                            else
                            {
                                int indexOfNextNode = DynamicGridGenerator.instance.movedPath.IndexOf(ele_Index_backward);
                                ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                                LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
                                LeanTween.scale(parent.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);

                                if (indexOfNextNode != DynamicGridGenerator.instance.movedPath.IndexOf(0))
                                {
                                    indexOfNextNode = indexOfNextNode - 1;
                                    GameObject nodeBeforeParent = GameObject.Find("node_" + DynamicGridGenerator.instance.movedPath[indexOfNextNode]);

                                    // 0 degrees at child 6 matches the first-node resting pose and
                                    // OnUp's -columnSize case.
                                    rotateMouseObject(mouseObj, 0f);
                                    changeMousePosition(mouseObj, parent.transform.GetChild(6).transform, nodeBeforeParent.transform);

                                }

                            }
                            // Unlike the other three cases, this one removes nothing inside its
                            // own block and relies on the check after the if chain.
                            ele.transform.GetChild(0).gameObject.SetActive(true);
                            ele.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
                            LeanTween.scale(ele.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);

                            
                        }
                        // Shared removal after the if chain; in the other cases ele is already
                        // gone by now. A difference that matches no case still removes ele here,
                        // without touching any fill or the mouse.
                        if (ele_Index_backward != int.Parse(DynamicGridGenerator.instance.firstNodeNum))
                        {

                            if (DynamicGridGenerator.instance.movedPath.Contains(ele_Index_forward))
                            {
                                DynamicGridGenerator.instance.movedPath.Remove(ele_Index_forward);
                            }
                        }
                        // Unconditional break: each outer pass handles exactly one pair, the tip
                        // and the entry before it.
                        break;


                    }
                    // m == 1 means the pair at indexes 1 and 0 was just handled, leaving nothing
                    // earlier to undo. With index 0, the loop condition would also stop here.
                    if (m == 1)
                    {
                        break;
                    }


                }

            }
        }
    }

    /// <summary>
    /// Coroutine that waits one frame and ignores its argument; it changes no state.
    /// </summary>
    IEnumerator LeftWait(int nextNodeIndex)
    { 
        yield return 0;
    }

    /// <summary>
    /// Coroutine that waits one second and then ends without doing anything else.
    /// </summary>
    IEnumerator waitForOneSecond()
    {
        yield return new WaitForSeconds(1f);
    }

    
    
}
