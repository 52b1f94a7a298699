/*
 * Handles drag input on a grid of nodes. While the pointer is held, hovering a node next to the
 * end of the moved path stores it in DynamicGridGenerator.instance.nextNode and in path. A
 * direction is then worked out from the two nodes' Position coordinates and passed to OnRight,
 * OnLeft, OnUp or OnDown, followed by a win check. All shared state lives on the
 * DynamicGridGenerator singleton: movedPath (whose last entry, or firstNodeNum when it is empty,
 * is the origin of each step), currentNode, nextNode, canCheck and dir. OnMouseExit moves
 * currentNode onto a node the pointer leaves beside the path end, and OnRetryRight steps back
 * along a rightward move, restoring node images and the mouse pieces and removing entries from
 * movedPath.
 */
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public partial class ImageFill : MonoBehaviour
{
    #region RowColumCheck
    /// <summary>
    /// Chooses dir for the step from the path origin to nextNode and calls the matching On* handler
    /// itself. The origin is the last entry of movedPath, or the start node in firstNodeNum when
    /// movedPath is empty. A step must pass two tests. First, the node numbers must differ by
    /// exactly 1 or exactly columnSize. Second, the Position coordinates must differ by at most one
    /// on each axis. Example with columnSize 4: origin 6 and nextNode 10 give diff -4, which passes
    /// the numeric test, and the Position values then decide which of the four directions is set.
    /// </summary>
    public void DirectionCheck()
    {
        int nextNodeNum = DynamicGridGenerator.instance.nextNode;
        int CurrentNode = DynamicGridGenerator.instance.currentNode;

         

        // The two branches measure the same step with opposite signs: origin minus target here,
        // and target minus origin when movedPath is empty. Their lookup tables are mirrored to
        // match.
        if (DynamicGridGenerator.instance.movedPath.Count>0)
        {
            int LastNodeInMovelist = DynamicGridGenerator.instance.movedPath.Count - 1;

            // Next is refreshed before any test, so it points at the nextNode object even when the
            // step is rejected further down.
            DynamicGridGenerator.instance.Next = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode.ToString());

            // Both node objects are looked up by the name "node_" plus the number. GameObject.Find
            // returns null when no active object has that name, and this branch reads their
            // Position components without a null check.
            int lastNodeNum = DynamicGridGenerator.instance.movedPath[LastNodeInMovelist];
            GameObject Curretntlastpathobject = GameObject.Find("node_" + lastNodeNum.ToString());
            // Numeric adjacency. With columnSize 5 and origin 7, nextNode 8 gives diff -1 and
            // nextNode 12 gives diff -5, and both pass. nextNode 7 gives 0 and is rejected here,
            // so a step onto the origin itself sets no direction.
            int diff = (lastNodeNum - DynamicGridGenerator.instance.nextNode);
            GameObject NextNode = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode.ToString());
            if (diff == -1 || diff == 1 || diff == DynamicGridGenerator.instance.columnSize ||
                  diff == (-DynamicGridGenerator.instance.columnSize))
            {
                // Coordinate test. The nodes must share an x or a y value, and the nested checks
                // then require each axis to differ by -1, 0 or 1. GetComponent<Position> is called
                // afresh for every comparison, so both objects must carry a Position component.
                if (Curretntlastpathobject.GetComponent<Position>().posofnode.x == NextNode.GetComponent<Position>().posofnode.x || Curretntlastpathobject.GetComponent<Position>().posofnode.y == NextNode.GetComponent<Position>().posofnode.y)
                {
                    if ((Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.x) == 0 ||
                        (Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.x) == 1 ||
                        (Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.x) == -1)
                    {
                        if ((Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.y) == 0 ||
                            (Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.y) == 1 ||
                            (Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.y) == -1)
                        {
                            // canCheck is raised before the offset is classified, so it stays true
                            // even when the offset matches no direction and the method returns
                            // early. OnMouseExit only acts while canCheck is true.
                            DynamicGridGenerator.instance.canCheck = true;
                            // The offset is origin minus target. Example: origin at (2,3) and
                            // target at (2,4) give ans (0,-1), which maps to Right. Target (1,3)
                            // gives (1,0), which maps to Up. So in this table Right means y grows
                            // by one and Up means x shrinks by one.
                            ans.x = Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.x;
                            ans.y = Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.y;

                            if (ans.x == 0 && ans.y == -1)
                            {
                                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Right;

                            }
                            else if (ans.x == 1 && ans.y == 0)
                            {
                                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Up;
                            }
                            else if (ans.x == -1 && ans.y == 0)
                            {
                                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Down;
                            }
                            else if (ans.x == 0 && ans.y == 1)
                            {
                                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Left;
                            }
                            else
                            {
                                // Shared x or y plus a one-step limit leaves only (0,0) for this
                                // branch, meaning both nodes have the same coordinates. Then dir
                                // is left as it was and no handler is called.
                                return;

                            }
                        }
                        // This dispatch sits inside the x-offset test but outside the y-offset
                        // test. It therefore runs whenever the x test passes, using whatever value
                        // dir holds at that moment. The none case calls nothing.
                        switch (DynamicGridGenerator.instance.dir)
                        {
                            case DirectionManager.Direction.none:


                                break;
                            case DirectionManager.Direction.Right:


                                OnRight();


                                break;
                            //Left
                            case DirectionManager.Direction.Left:

                                OnLeft();

                                break;
                            //Up
                            case DirectionManager.Direction.Up:

                                OnUp();

                                break;
                            //Down
                            case DirectionManager.Direction.Down:

                                OnDown();

                                break;


                        }



                    }



                  



                }
                else if (Curretntlastpathobject.GetComponent<Position>().posofnode.x == NextNode.GetComponent<Position>().posofnode.y || Curretntlastpathobject.GetComponent<Position>().posofnode.y == NextNode.GetComponent<Position>().posofnode.x)
                {
                    // This is the crossed-coordinate case, reached only when the nodes share
                    // neither x nor y. Here the origin's x is compared with the target's y and the
                    // origin's y with the target's x, and each crossed difference must be -1, 0 or
                    // 1.
                    if ((Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.y) == 0 ||
                      (Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.y) == 1 ||
                      (Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.y) == -1)
                    {
                        if ((Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.x) == 0 ||
                            (Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.x) == 1 ||
                            (Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.x) == -1)
                        {
                            // In the crossed case, dir is reassigned only when neither currentNode
                            // nor nextNode is already in movedPath. Otherwise the switch below
                            // runs with the dir already stored.
                            if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.currentNode) &&
                                    !DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode))
                            {
                                DynamicGridGenerator.instance.canCheck = true;
                                // The offset is still taken on matching axes, not crossed ones.
                                // Because this branch is entered only when the nodes share neither
                                // coordinate, both parts of ans are nonzero here. Each of the four
                                // patterns needs a zero part, so the closing else is the one
                                // taken.
                                ans.x = Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.x;
                                ans.y = Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.y;
                                if (ans.x == 0 && ans.y == -1)
                                {
                                    DynamicGridGenerator.instance.dir = DirectionManager.Direction.Right;

                                }
                                else if (ans.x == 1 && ans.y == 0)
                                {
                                    DynamicGridGenerator.instance.dir = DirectionManager.Direction.Up;
                                }
                                else if (ans.x == -1 && ans.y == 0)
                                {
                                    DynamicGridGenerator.instance.dir = DirectionManager.Direction.Down;
                                }
                                else if (ans.x == 0 && ans.y == 1)
                                {
                                    DynamicGridGenerator.instance.dir = DirectionManager.Direction.Left;
                                }
                                else
                                {
                                    return;

                                }
                            }
                            // Reached after the crossed tests whether or not dir was reassigned
                            // above. It calls the handler for the stored dir.
                            switch (DynamicGridGenerator.instance.dir)
                            {


                                case DirectionManager.Direction.none:


                                    break;
                                case DirectionManager.Direction.Right:


                                    OnRight();


                                    break;
                                //Left
                                case DirectionManager.Direction.Left:

                                    OnLeft();

                                    break;
                                //Up
                                case DirectionManager.Direction.Up:

                                    OnUp();

                                    break;
                                //Down
                                case DirectionManager.Direction.Down:

                                    OnDown();

                                    break;






                            }



                        }



                       


                    }

                }
            }





        }
        else if (DynamicGridGenerator.instance.movedPath.Count==0)
        {
          


            // With no moved steps yet, Next is still refreshed first, so it follows nextNode
            // regardless of the outcome below.
            DynamicGridGenerator.instance.Next = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode.ToString());

           

          
            // The start node number is kept as a string and parsed on each call. A non-numeric
            // firstNodeNum makes int.Parse throw before any test runs.
            int firstNodeNum =int.Parse(DynamicGridGenerator.instance.firstNodeNum);
            GameObject Curretntlastpathobject = GameObject.Find("node_" + firstNodeNum.ToString());
            // Same numeric test as the other branch. With columnSize 4 and start node 5, targets
            // 4, 6, 1 and 9 give -1... more precisely 1, -1, 4 and -4, and all four pass.
            int diff = (firstNodeNum - DynamicGridGenerator.instance.nextNode);
            GameObject NextNode = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode.ToString());
            if (diff == -1 || diff == 1 || diff == DynamicGridGenerator.instance.columnSize ||
                  diff == (-DynamicGridGenerator.instance.columnSize))
            {

                if (Curretntlastpathobject.GetComponent<Position>().posofnode.x == NextNode.GetComponent<Position>().posofnode.x || Curretntlastpathobject.GetComponent<Position>().posofnode.y == NextNode.GetComponent<Position>().posofnode.y)
                {
                    if ((Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.x) == 0 ||
                        (Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.x) == 1 ||
                        (Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.x) == -1)
                    {
                        if ((Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.y) == 0 ||
                            (Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.y) == 1 ||
                            (Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.y) == -1)
                        {
                            DynamicGridGenerator.instance.canCheck = true;
                            // Here the offset is target minus origin, so the table is mirrored.
                            // Origin (2,3) and target (2,4) give (0,1), which is still Right.
                            // Target (1,3) gives (-1,0), which is still Up. Both branches
                            // therefore name the same direction for the same pair of coordinates.
                            ans.x = NextNode.GetComponent<Position>().posofnode.x - Curretntlastpathobject.GetComponent<Position>().posofnode.x;
                            ans.y = NextNode.GetComponent<Position>().posofnode.y - Curretntlastpathobject.GetComponent<Position>().posofnode.y;

                            if (ans.x == 0 && ans.y == 1)
                            {
                                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Right;

                            }
                            else if (ans.x == -1 && ans.y == 0)
                            {
                                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Up;
                            }
                            else if (ans.x == 1 && ans.y == 0)
                            {
                                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Down;
                            }
                            else if (ans.x == 0 && ans.y == -1)
                            {
                                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Left;
                            }
                            else
                            {
                                return;

                            }
                        }
                        // As in the other branch, this dispatch runs whenever the x test passes,
                        // even if the y test failed and dir kept an earlier value.
                        switch (DynamicGridGenerator.instance.dir)
                        {
                            case DirectionManager.Direction.none:


                                break;
                            case DirectionManager.Direction.Right:


                                OnRight();


                                break;
                            //Left
                            case DirectionManager.Direction.Left:

                                OnLeft();

                                break;
                            //Up
                            case DirectionManager.Direction.Up:

                                OnUp();

                                break;
                            //Down
                            case DirectionManager.Direction.Down:

                                OnDown();

                                break;


                        }



                    }
                }
                else if (Curretntlastpathobject.GetComponent<Position>().posofnode.x == NextNode.GetComponent<Position>().posofnode.y || Curretntlastpathobject.GetComponent<Position>().posofnode.y == NextNode.GetComponent<Position>().posofnode.x)
                {
                    // Crossed-coordinate case measured from the start node. The same crossed
                    // one-step limits apply as when movedPath has entries.
                    if ((Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.y) == 0 ||
                      (Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.y) == 1 ||
                      (Curretntlastpathobject.GetComponent<Position>().posofnode.x - NextNode.GetComponent<Position>().posofnode.y) == -1)
                    {
                        if ((Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.x) == 0 ||
                            (Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.x) == 1 ||
                            (Curretntlastpathobject.GetComponent<Position>().posofnode.y - NextNode.GetComponent<Position>().posofnode.x) == -1)
                        {
                            // The same membership guard as the non-empty branch. With movedPath
                            // empty, Contains is false for both numbers, so the guard always
                            // passes here.
                            if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.currentNode) &&
                                    !DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode))
                            {
                                DynamicGridGenerator.instance.canCheck = true;
                                // Both parts of ans are nonzero in this crossed case, for the same
                                // reason as above, so the method returns before the switch.
                                ans.x = NextNode.GetComponent<Position>().posofnode.x - Curretntlastpathobject.GetComponent<Position>().posofnode.x;
                                ans.y = NextNode.GetComponent<Position>().posofnode.y - Curretntlastpathobject.GetComponent<Position>().posofnode.y;
                                if (ans.x == 0 && ans.y == 1)
                                {
                                    DynamicGridGenerator.instance.dir = DirectionManager.Direction.Right;

                                }
                                else if (ans.x == -1 && ans.y == 0)
                                {
                                    DynamicGridGenerator.instance.dir = DirectionManager.Direction.Up;
                                }
                                else if (ans.x == 1 && ans.y == 0)
                                {
                                    DynamicGridGenerator.instance.dir = DirectionManager.Direction.Down;
                                }
                                else if (ans.x == 0 && ans.y == -1)
                                {
                                    DynamicGridGenerator.instance.dir = DirectionManager.Direction.Left;
                                }
                                else
                                {
                                    return;

                                }
                            }
                            switch (DynamicGridGenerator.instance.dir)
                            {
                                case DirectionManager.Direction.none:


                                    break;
                                case DirectionManager.Direction.Right:


                                    OnRight();


                                    break;
                                //Left
                                case DirectionManager.Direction.Left:

                                    OnLeft();

                                    break;
                                //Up
                                case DirectionManager.Direction.Up:

                                    OnUp();

                                    break;
                                //Down
                                case DirectionManager.Direction.Down:

                                    OnDown();

                                    break;






                            }



                        

                        }


                    }

                }
            }






        }
    }
    #endregion
    #region OnMouse
    /// <summary>
    /// Unity calls this when the pointer leaves this object's collider. It only acts while play is
    /// not stopped, the pointer is held, readyToPlay is set and canCheck is true. When those hold,
    /// it moves currentNode to the node being left if that node is the path end or a numeric and
    /// positional neighbour of it. It does nothing while movedPath is empty.
    /// </summary>
    private void OnMouseExit()
    {

        if (!DynamicGridGenerator.instance.IsStop)
        {

            if (DynamicGridGenerator.instance.isHolding && DynamicGridGenerator.instance.readyToPlay&&DynamicGridGenerator.instance.canCheck)
            {


                // The collider sits on a child of the node object, whose name must have the form
                // prefix_number. Split('_')[1] takes the second underscore-separated part, so
                // "node_12" gives "12". A parent name without an underscore makes the index throw,
                // and a non-numeric part makes int.Parse throw.
                string NodeNames = this.gameObject.transform.parent.name.Split('_')[1];

                GameObject thisNodeObject =  GameObject.Find("node_"+ NodeNames);
                
                GameObject nextNodeObject= GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode);


                int currentnodetype = 0;


                // The exited node is always compared with the last entry of movedPath, not with
                // currentNode.
                if (DynamicGridGenerator.instance.movedPath.Count>0)
                {

                    int LastNodeInMovelist = DynamicGridGenerator.instance.movedPath.Count - 1;

                    int lastNodeNum = DynamicGridGenerator.instance.movedPath[LastNodeInMovelist];
                    int exitedNodeNum = int.Parse(NodeNames);
                  

                 



                    GameObject Curretntlastpathobject = GameObject.Find("node_" + lastNodeNum.ToString());
                    GameObject exitedNode = GameObject.Find("node_" + exitedNodeNum.ToString());


                   
                    // Both lookups can return null from GameObject.Find, and the Position
                    // components can be missing. This method skips the update in either case
                    // instead of throwing.
                    if (Curretntlastpathobject!=null&&exitedNode!=null)
                    {
                        if (Curretntlastpathobject.GetComponent<Position>() != null && exitedNode.GetComponent<Position>() != null)
                        {

                        
                          
                                // Same row-or-column test and one-step limits as in
                                // DirectionCheck, applied to the path end and the exited node.
                                if (Curretntlastpathobject.GetComponent<Position>().posofnode.x == exitedNode.GetComponent<Position>().posofnode.x || Curretntlastpathobject.GetComponent<Position>().posofnode.y == exitedNode.GetComponent<Position>().posofnode.y)
                                {
                                    if ((Curretntlastpathobject.GetComponent<Position>().posofnode.x - exitedNode.GetComponent<Position>().posofnode.x) == 0 ||
                                        (Curretntlastpathobject.GetComponent<Position>().posofnode.x - exitedNode.GetComponent<Position>().posofnode.x) == -1 ||
                                        (Curretntlastpathobject.GetComponent<Position>().posofnode.x - exitedNode.GetComponent<Position>().posofnode.x) == 1)
                                    {
                                        if ((Curretntlastpathobject.GetComponent<Position>().posofnode.y - exitedNode.GetComponent<Position>().posofnode.y) == 0 ||
                                            (Curretntlastpathobject.GetComponent<Position>().posofnode.y - exitedNode.GetComponent<Position>().posofnode.y) == -1 ||
                                            (Curretntlastpathobject.GetComponent<Position>().posofnode.y - exitedNode.GetComponent<Position>().posofnode.y) == 1)
                                        {
                                            // The numeric test here also accepts diff 0. Leaving
                                            // the node that is itself the path end therefore makes
                                            // it currentNode, as does leaving a neighbour one or
                                            // columnSize away.
                                            int diff = lastNodeNum - exitedNodeNum;
                                            if (diff == 0 || diff == -1 || diff == 1 || diff == DynamicGridGenerator.instance.columnSize ||
                                                diff == (-DynamicGridGenerator.instance.columnSize))
                                            {
                                                DynamicGridGenerator.instance.currentNode = int.Parse(NodeNames);
                                            

                                        }
                                    }


                                }
                                    else if (Curretntlastpathobject.GetComponent<Position>().posofnode.x == exitedNode.GetComponent<Position>().posofnode.y || Curretntlastpathobject.GetComponent<Position>().posofnode.y == exitedNode.GetComponent<Position>().posofnode.x)
                                    {
                                        if ((Curretntlastpathobject.GetComponent<Position>().posofnode.x - exitedNode.GetComponent<Position>().posofnode.y) == 0 ||
                                          (Curretntlastpathobject.GetComponent<Position>().posofnode.x - exitedNode.GetComponent<Position>().posofnode.y) == 1 ||
                                          (Curretntlastpathobject.GetComponent<Position>().posofnode.x - exitedNode.GetComponent<Position>().posofnode.y) == -1)
                                        {
                                            if ((Curretntlastpathobject.GetComponent<Position>().posofnode.y - exitedNode.GetComponent<Position>().posofnode.x) == 0 ||
                                                (Curretntlastpathobject.GetComponent<Position>().posofnode.y - exitedNode.GetComponent<Position>().posofnode.x) == 1 ||
                                                (Curretntlastpathobject.GetComponent<Position>().posofnode.y - exitedNode.GetComponent<Position>().posofnode.x) == -1)
                                            {
                                                if (lastNodeNum - exitedNodeNum == 0)
                                                {
                                                    DynamicGridGenerator.instance.currentNode = int.Parse(NodeNames);
                                                }
                                            }

                                        }

                                    }
                                }



                            
                        }
                    }
                    else
                    {
                        int movedCount = DynamicGridGenerator.instance.movedPath.Count;
                    }




                }


                if (DynamicGridGenerator.instance.path.Count==DynamicGridGenerator.instance.nodes.Count)
                {
                    int currentNodeNum = DynamicGridGenerator.instance.currentNode;

                    int lastelement = DynamicGridGenerator.instance.path[DynamicGridGenerator.instance.nodes.Count - 1];
                }
               
               

            }


        }
    }
    /// <summary>
    /// Unity calls this every frame while the pointer is over this object's collider, so the checks
    /// below repeat for as long as the hover lasts. It acts while play is not stopped, the pointer
    /// is held and isWin is false. A hovered node other than currentNode becomes nextNode. If it
    /// passes the adjacency tests against the path origin, it is appended to path at most once, and
    /// then DirectionCheck and OnSwipe run.
    /// </summary>
    private void OnMouseOver()
    {


        if (!DynamicGridGenerator.instance.IsStop)
        {
            

            if (DynamicGridGenerator.instance.isHolding &&!DynamicGridGenerator.instance.isWin)
            {
                string NodeNames = this.gameObject.transform.parent.name.Split('_')[1];

                // Hovering the node that currentNode already names is ignored. OnMouseExit is what
                // moves currentNode.
                if (int.Parse(NodeNames)!=DynamicGridGenerator.instance.currentNode)
                {

                   
                    int hoveredNodeNum = int.Parse(NodeNames);
                    if (DynamicGridGenerator.instance.movedPath.Count > 0)
                    {

                        int LastNodeInMovelist = DynamicGridGenerator.instance.movedPath.Count - 1;

                      




                        int lastNodeNum = DynamicGridGenerator.instance.movedPath[LastNodeInMovelist];


                        GameObject hoveredNodeObject = GameObject.Find("node_" + NodeNames);

                        GameObject Curretntlastpathobject = GameObject.Find("node_" + lastNodeNum.ToString());
                    

                        // nextNode is stored before any adjacency test, so it tracks the hovered
                        // node even when the step is then rejected.
                        DynamicGridGenerator.instance.nextNode = int.Parse(NodeNames);
                        int diff = (lastNodeNum - hoveredNodeNum);




                        // Because && binds tighter than ||, the two null tests belong only to the
                        // diff == 0 alternative. The Position lookups in the second group are
                        // evaluated for every alternative, so for diffs of 1 or columnSize both
                        // objects must already be found. A diff of 0 means the hovered node is the
                        // path end itself.
                        if ((diff == -1 || diff == 1 || diff == (-DynamicGridGenerator.instance.columnSize) ||
                      diff == DynamicGridGenerator.instance.columnSize || diff == 0&&Curretntlastpathobject!=null&&hoveredNodeObject!=null)&&( Curretntlastpathobject.GetComponent<Position>()!=null&&hoveredNodeObject.GetComponent<Position>()!=null))
                        {
                            // Same row-or-column test and one-step limits as in DirectionCheck,
                            // applied to the path end and the hovered node.
                            if (Curretntlastpathobject.GetComponent<Position>().posofnode.x == hoveredNodeObject.GetComponent<Position>().posofnode.x || Curretntlastpathobject.GetComponent<Position>().posofnode.y == hoveredNodeObject.GetComponent<Position>().posofnode.y)
                            {
                                if ((Curretntlastpathobject.GetComponent<Position>().posofnode.x - hoveredNodeObject.GetComponent<Position>().posofnode.x) == 0 ||
                                (Curretntlastpathobject.GetComponent<Position>().posofnode.x - hoveredNodeObject.GetComponent<Position>().posofnode.x) == -1 ||
                                (Curretntlastpathobject.GetComponent<Position>().posofnode.x - hoveredNodeObject.GetComponent<Position>().posofnode.x) == 1)
                                {
                                    if ((Curretntlastpathobject.GetComponent<Position>().posofnode.y - hoveredNodeObject.GetComponent<Position>().posofnode.y) == 0 ||
                                        (Curretntlastpathobject.GetComponent<Position>().posofnode.y - hoveredNodeObject.GetComponent<Position>().posofnode.y) == -1 ||
                                        (Curretntlastpathobject.GetComponent<Position>().posofnode.y - hoveredNodeObject.GetComponent<Position>().posofnode.y) == 1)
                                    {
                                        int lastIndex = DynamicGridGenerator.instance.movedPath.Count - 1;

                                        GameObject nodeAtLastIndex = GameObject.Find("node_" + lastIndex.ToString());

                                       

                                        // nextNode and Next are set again to the same values as
                                        // above, so DirectionCheck reads the hovered node.
                                        DynamicGridGenerator.instance.nextNode = int.Parse(NodeNames);
                                        DynamicGridGenerator.instance.Next = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode.ToString());

                                        int currentname = DynamicGridGenerator.instance.movedPath[LastNodeInMovelist];
                                        int nextNodeNum = DynamicGridGenerator.instance.nextNode;

                                        // nodeDiff repeats the numeric test with the value just
                                        // stored, and 0 is accepted too. With columnSize 5, path
                                        // end 7 and hovered node 12, nodeDiff is -5 and the step
                                        // goes through.
                                        int nodeDiff = (currentname - nextNodeNum);
                                        if (nodeDiff == -1 || nodeDiff == 1 || nodeDiff == (-DynamicGridGenerator.instance.columnSize) ||
                                    nodeDiff == DynamicGridGenerator.instance.columnSize || nodeDiff == 0)
                                        {
                                            // path keeps each accepted node once. A node already
                                            // in it is not added again, but DirectionCheck and
                                            // OnSwipe still run for it.
                                            if (!DynamicGridGenerator.instance.path.Contains(int.Parse(NodeNames)))
                                            {
                                                DynamicGridGenerator.instance.path.Add(DynamicGridGenerator.instance.nextNode);
                                            }

                                            // DirectionCheck sets dir and calls the matching
                                            // handler itself. OnSwipe then calls the handler for
                                            // the same dir and runs checkwin, so DirectionCheck
                                            // must come first for OnSwipe to see the new dir.
                                            DirectionCheck();

                                            OnSwipe();
                                        }


                                    }
                                }


                            }
                            else if (Curretntlastpathobject.GetComponent<Position>().posofnode.x == hoveredNodeObject.GetComponent<Position>().posofnode.y || Curretntlastpathobject.GetComponent<Position>().posofnode.y == hoveredNodeObject.GetComponent<Position>().posofnode.x)
                            {
                                // Crossed-coordinate case: the path end's x is compared with the
                                // hovered node's y and the path end's y with its x, each within
                                // one.
                                if ((Curretntlastpathobject.GetComponent<Position>().posofnode.x - hoveredNodeObject.GetComponent<Position>().posofnode.y) == 0 ||
                                  (Curretntlastpathobject.GetComponent<Position>().posofnode.x - hoveredNodeObject.GetComponent<Position>().posofnode.y) == -1 ||
                                  (Curretntlastpathobject.GetComponent<Position>().posofnode.x - hoveredNodeObject.GetComponent<Position>().posofnode.y) == 1)
                                {
                                    if ((Curretntlastpathobject.GetComponent<Position>().posofnode.y - hoveredNodeObject.GetComponent<Position>().posofnode.x) == 0 ||
                                        (Curretntlastpathobject.GetComponent<Position>().posofnode.y - hoveredNodeObject.GetComponent<Position>().posofnode.x) == -1 ||
                                        (Curretntlastpathobject.GetComponent<Position>().posofnode.y - hoveredNodeObject.GetComponent<Position>().posofnode.x) == 1)
                                    {
                                        DynamicGridGenerator.instance.nextNode = int.Parse(NodeNames);
                                        DynamicGridGenerator.instance.Next = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode.ToString());

                                        if (DynamicGridGenerator.instance.movedPath.Count > 0)
                                        {
                                            int lastIndex = DynamicGridGenerator.instance.movedPath.Count - 1;

                                            GameObject nodeAtLastIndex = GameObject.Find("node_" + lastIndex.ToString());

                                            int currentname = DynamicGridGenerator.instance.movedPath[LastNodeInMovelist];
                                            int currentNodeNum = DynamicGridGenerator.instance.currentNode;

                                            // Here the numeric test uses currentNode rather than
                                            // the hovered node. The path end must differ from
                                            // currentNode by 1 or columnSize, and 0 is not
                                            // accepted. Example with columnSize 5: path end 7 and
                                            // currentNode 2 give 5, which passes.
                                            int nodeDiff = (currentname - currentNodeNum);
                                            if (nodeDiff == -1 || nodeDiff == 1 || nodeDiff == (-DynamicGridGenerator.instance.columnSize) ||
                                        nodeDiff == DynamicGridGenerator.instance.columnSize)
                                            {
                                                if (!DynamicGridGenerator.instance.path.Contains(int.Parse(NodeNames)))
                                                {
                                                    DynamicGridGenerator.instance.path.Add(DynamicGridGenerator.instance.nextNode);
                                                }

                                                DirectionCheck();

                                                OnSwipe();



                                            }
                                        }
                                        else
                                        {
                                            if (!DynamicGridGenerator.instance.path.Contains(int.Parse(NodeNames)))
                                            {
                                                DynamicGridGenerator.instance.path.Add(DynamicGridGenerator.instance.nextNode);
                                            }

                                            DirectionCheck();

                                            OnSwipe();



                                        }

                                    }


                                }


                            }
                        }


                        
                    }
                    else if (DynamicGridGenerator.instance.movedPath.Count == 0)
                    {


                       

                        // First step: with movedPath empty, the hovered node is measured against
                        // the start node in firstNodeNum, and no Position test is applied before
                        // DirectionCheck. DirectionCheck then applies its own Position tests
                        // before choosing a direction.
                        DynamicGridGenerator.instance.nextNode = int.Parse(NodeNames);
                        DynamicGridGenerator.instance.Next = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode.ToString());

                       

                        int firstNodeNum = int.Parse(DynamicGridGenerator.instance.firstNodeNum);
                        int nextNodeNum = DynamicGridGenerator.instance.nextNode;

                        // Only differences of exactly 1 or columnSize pass here. With columnSize 4
                        // and start node 5, hovering 4, 6, 1 or 9 is accepted, while hovering 5
                        // itself is not.
                        int nodeDiff = (firstNodeNum - nextNodeNum);
                        if (nodeDiff == -1 || nodeDiff == 1 || nodeDiff == (-DynamicGridGenerator.instance.columnSize) ||
                    nodeDiff == DynamicGridGenerator.instance.columnSize)
                        {
                            // The hovered node is added to path once, and then the direction is
                            // chosen and applied in the same order as for later steps.
                            if (!DynamicGridGenerator.instance.path.Contains(int.Parse(NodeNames)))
                            {
                                DynamicGridGenerator.instance.path.Add(DynamicGridGenerator.instance.nextNode);
                            }

                            DirectionCheck();

                            OnSwipe();

                        }

                    }

                }
                else
                {
                    int hoveredNode = int.Parse(NodeNames);
                    int firstNodeNum = curretfirstnodeName;

                }

            }

        }
    }
    /// <summary>
    /// Sets dir from a signed node-number difference alone, and only while canCheck is true. It
    /// calls no handler, so OnSwipe must follow it for the move to be applied. With columnSize 5:
    /// diff -1 gives Right, 1 gives Left, 5 gives Up and -5 gives Down. If canCheck is false or
    /// diff matches none of these, dir keeps its old value.
    /// </summary>
    public void checkDirection(int diff) {

       


            // Current and Next are refreshed from currentNode and nextNode. Both objects must
            // exist with a Position component, since the comparisons below read them directly.
            DynamicGridGenerator.instance.Current = GameObject.Find("node_" + DynamicGridGenerator.instance.currentNode.ToString());
        DynamicGridGenerator.instance.Next = GameObject.Find("node_" + DynamicGridGenerator.instance.nextNode.ToString());
        if (DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.x == DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.x || DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.y == DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.y)
        {
            if ((DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.x - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.x) == 0 ||
                (DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.x - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.x) == 1 ||
                (DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.x - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.x) == -1)
            {
                if ((DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.y - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.y) == 0 ||
                    (DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.y - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.y) == 1 ||
                    (DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.y - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.y) == -1)
                {
                    if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.currentNode) && 
                        !DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode))
                    {
                        
                        



                    }

                 

                }


            }
        }
        else if (DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.x == DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.y || DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.y == DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.x)
        {
            if ((DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.x - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.y) == 0 ||
                (DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.x - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.y) == 1 ||
                (DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.x - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.y) == -1)
            {
                if ((DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.y - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.x) == 0 ||
                    (DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.y - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.x) == 1 ||
                    (DynamicGridGenerator.instance.Current.GetComponent<Position>().posofnode.y - DynamicGridGenerator.instance.Next.GetComponent<Position>().posofnode.x) == -1)
                {

                    if (!DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.currentNode) && 
                        !DynamicGridGenerator.instance.movedPath.Contains(DynamicGridGenerator.instance.nextNode))
                    {
                       



                    }




                }


            }
        }



        // The tests are checked in order -1, 1, columnSize, -columnSize. If columnSize were 1,
        // diffs of 1 and -1 would match Left and Right first, and Up and Down could never be set.
        if (diff == (-1))
        {
            if (DynamicGridGenerator.instance.canCheck)
            {


                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Right;

                




            }
            }
        else if (diff == 1)
        {
            if (DynamicGridGenerator.instance.canCheck)
            {



                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Left;
                

            }
            }
        else if (diff == DynamicGridGenerator.instance.columnSize)
        {
            if (DynamicGridGenerator.instance.canCheck)
            {


                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Up;

             

                

            }
            }
        else if (diff == (-DynamicGridGenerator.instance.columnSize))
        {
            if (DynamicGridGenerator.instance.canCheck)
            {

                DynamicGridGenerator.instance.dir = DirectionManager.Direction.Down;
               

                

            }
        }
         

    }
    /// <summary>
    /// Calls the handler for the current dir and then always runs checkwin, even when dir is none.
    /// Callers here set dir first through DirectionCheck.
    /// </summary>
    public void OnSwipe()
    {
        switch (DynamicGridGenerator.instance.dir)
        {
            case DirectionManager.Direction.none:


                break;
            case DirectionManager.Direction.Right:


                OnRight();


                break;
            //Left
            case DirectionManager.Direction.Left:

                OnLeft();

                break;
            //Up
            case DirectionManager.Direction.Up:

                OnUp();

                break;
            //Down
            case DirectionManager.Direction.Down:

                OnDown();

                break;


        }
        checkwin();
    }
    #endregion
    #region ReverseTheRetryFunc
    /// <summary>
    /// Reverses one rightward step. secondNum names the node the mouth moves back onto, and
    /// firstNum names the node whose entry is dropped from movedPath. Child indexes of a node
    /// object are fixed: child 0 holds the Image that is enabled and rescaled, and children 1, 6
    /// and 14 are passed to changeMousePosition. Children 8 to 11 are the point markers held here
    /// as Right, Top, Bottom and Left on the next node. Both Find results are used without null
    /// checks, so both nodes must exist and be active.
    /// </summary>
    public void OnRetryRight(int secondNum , int firstNum)
    {

        GameObject NodeNext = GameObject.Find("node_" + secondNum.ToString());
        GameObject NodeCurrent = GameObject.Find("node_" + firstNum.ToString());

        // The marker objects are taken by child index, so the order of children in the node prefab
        // must not change.
        GameObject RightPointNext = NodeNext.transform.GetChild(8).gameObject;
        GameObject TopPointNext = NodeNext.transform.GetChild(9).gameObject;
        GameObject BottomPointNext = NodeNext.transform.GetChild(10).gameObject;
        GameObject LeftPointNext = NodeNext.transform.GetChild(11).gameObject;

        GameObject TopPointCurrent = NodeCurrent.transform.GetChild(8).gameObject;

        // The mouth object comes from the ScriptableData singleton. It is turned with angle 90 and
        // placed using child 1 of the node being returned to.
        mouseObj = ScriptableData.getInstance().mouseMouthObject;

        rotateMouseObject(mouseObj, 90);

        changeMousePosition(mouseObj, NodeNext.transform.GetChild(1).gameObject.transform, NodeNext.transform);



        // After these checks, all four markers on the next node and child 8 of the current node
        // are inactive, whatever their earlier state.
        if (RightPointNext.activeSelf)
        {
            RightPointNext.SetActive(false);
        }
        if (TopPointNext.activeSelf)
        {
            TopPointNext.SetActive(false);
        }
        if (BottomPointNext.activeSelf)
        {
            BottomPointNext.SetActive(false);
        }
        if (LeftPointNext.activeSelf)
        {
            LeftPointNext.SetActive(false);
        }
        if (TopPointCurrent.activeSelf)
        {
            TopPointCurrent.SetActive(false);
        }





        // Both nodes' fill Images are enabled and their child 0 activated. LeanTween then scales
        // each back to 1 on every axis over 0.1 seconds, whatever scale it had before.
        NodeCurrent.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
        NodeNext.transform.GetChild(0).gameObject.GetComponent<Image>().enabled=true;

        NodeCurrent.transform.GetChild(0).gameObject.SetActive(true);
        NodeNext.transform.GetChild(0).gameObject.SetActive(true);

        LeanTween.scale(NodeCurrent.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
        LeanTween.scale(NodeNext.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);


        #region Reset AllPath
        // The same enable-and-rescale runs for every object in nodes, so the reset covers the
        // whole grid and not just the two nodes above. Each node object must have a child 0
        // carrying an Image.
        for (int i = 0; i < DynamicGridGenerator.instance.nodes.Count; i++)
        {
            GameObject nodeObject = DynamicGridGenerator.instance.nodes[i];

        
            nodeObject.transform.GetChild(0).gameObject.GetComponent<Image>().enabled=true;
            LeanTween.scale(nodeObject.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
        }
        // List.Remove drops only the first matching entry, so if firstNum appears in movedPath
        // more than once, the later copies remain.
        if (DynamicGridGenerator.instance.movedPath.Contains(firstNum))
        {
            DynamicGridGenerator.instance.movedPath.Remove(firstNum);
        }
        #endregion


        // Extra reset when the node being returned to is the start node held by
        // ScriptableData.firstNode. The comparison is by object, so it holds only for that exact
        // GameObject.
        if (NodeNext==ScriptableData.getInstance().firstNode)
        {
            RightPointNext = NodeCurrent.transform.GetChild(8).gameObject;
           
            RightPointNext.SetActive(false);
            if (RightPointNext.activeSelf)
            {
                RightPointNext.SetActive(false);
            }


            mouseObj=ScriptableData.getInstance().mouseMouthObject;

            // The mouse background is child 0 of mouseMainObject and is shown again here. The
            // mouth is set back to angle 0 and placed using child 6 of the start node.
            mouseBg = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(0).gameObject;
            mouseBg.SetActive(true);
            // Close Mouth
            rotateMouseObject(mouseObj, 0);
            changeMousePosition(mouseObj, NodeNext.transform.GetChild(6).gameObject.transform, NodeNext.transform);

            NodeCurrent.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
            NodeNext.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;

            NodeCurrent.transform.GetChild(0).gameObject.SetActive(true);
            NodeNext.transform.GetChild(0).gameObject.SetActive(true);

            LeanTween.scale(NodeCurrent.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);
            LeanTween.scale(NodeNext.transform.GetChild(0).gameObject, new Vector3(1, 1, 1), 0.1f);


            // The tail is child 1 of mouseMainObject. It is placed using the start node's child
            // 14, with mouseMainObject as the parent argument, and turned to angle 0.
            GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(1).gameObject;

            changeMousePosition(mouseTail, NodeNext.transform.GetChild(14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
            rotateMouseObject(mouseTail, 0);

            #region Reset AllPath
           

            // Both step numbers are removed here. If they were the only entries, movedPath becomes
            // empty, and the next hover in OnMouseOver measures from firstNodeNum again.
            if (DynamicGridGenerator.instance.movedPath.Contains(secondNum))
            {
                DynamicGridGenerator.instance.movedPath.Remove(secondNum);
            }
            if (DynamicGridGenerator.instance.movedPath.Contains(firstNum))
            {
                DynamicGridGenerator.instance.movedPath.Remove(firstNum);
            }
            #endregion
        }
       
    }
    #endregion
}
