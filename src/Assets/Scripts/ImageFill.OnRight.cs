/*
 * Handles a rightward swipe on the path grid, either drawing the path one node further or taking
 * back part of a path already drawn. The shared state lives on DynamicGridGenerator.instance:
 * movedPath is the ordered list of visited node numbers, and currentNode, nextNode, lastNode and
 * firstNodeNum identify the nodes involved. A node already in movedPath is a backtrack: a
 * single-step undo when its left fill is showing, otherwise a cut through cutPathBackTo. A node
 * not in movedPath extends the path, but only from its tail or from the first node when the path
 * is empty. Each node object is found by the name "node_" plus its number, and its child indices
 * select the fill images, dot and mouse anchor points.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public partial class ImageFill : MonoBehaviour 
{
	/// <summary>
	/// The caller is expected to have set currentNode and nextNode for this swipe before calling.
	/// Node numbers are compared as row-major cells, where a difference of ±1 is a horizontal step
	/// and ±columnSize is a vertical one.
	/// </summary>
	void OnRight(){
		// The backtrack branch runs only while checking is enabled and the level is not won.
		// Swiping onto a node that is not yet visited falls through to the extend branch further
		// down.
		if (DynamicGridGenerator.instance.movedPath.Contains (DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck && !DynamicGridGenerator.instance.isWin) {
			GameObject currentObj =  GameObject.Find("node_"+DynamicGridGenerator.instance.nextNode);
			GameObject preObj =  GameObject.Find("node_"+DynamicGridGenerator.instance.currentNode);
			
			// Sets CanSwipe to false as soon as a move is accepted, so input stays blocked until
			// other code turns it back on.
			DynamicGridGenerator.instance.CanSwipe = false;
			// Child 9 is the fill that covers this node's left side. On nextNode it is showing
			// when the path entered it from the left, which makes this right swipe a retrace of
			// that edge. The colour comes from the mouse colour chosen by the saved "index"
			// preference.
			leftfillImage = currentObj.transform.GetChild(9).gameObject;
			leftfillImage.GetComponent<Image>().color = DynamicGridGenerator.instance.mouseColors[PlayerPrefs.GetInt("index")];
			GameObject leftfillImagepre = preObj.transform.GetChild(9).gameObject;
			// A single-step undo needs the left fill to be active. If it is not active, the
			// else-if below cuts the path back to nextNode instead.
			if (leftfillImage.activeSelf && DynamicGridGenerator.instance.canCheck && DynamicGridGenerator.instance.movedPath.Contains (DynamicGridGenerator.instance.nextNode)) {
				// The adjacency test requires the two grid positions to share a row or column and
				// to differ by at most 1 on each axis. For example, pre (2,3) and current (2,2)
				// give xDiff 0 and yDiff 1, so the move is accepted. A pair such as (2,3) and
				// (4,3) fails xDiff and nothing happens.
				if (preObj.GetComponent<Position> ().posofnode.x == currentObj.GetComponent<Position> ().posofnode.x || preObj.GetComponent<Position> ().posofnode.y == currentObj.GetComponent<Position> ().posofnode.y) {
					float xDiff = preObj.GetComponent<Position> ().posofnode.x - currentObj.GetComponent<Position> ().posofnode.x;
					if (xDiff == -1 || xDiff == 1 || xDiff == 0) {
						float yDiff = preObj.GetComponent<Position> ().posofnode.y - currentObj.GetComponent<Position> ().posofnode.y;
						if (yDiff == -1 || yDiff == 1 || yDiff == 0) {
							if (AudioManager.Instance) {
								AudioManager.Instance.MouseMove ();
							}
							// The undo hides the left fill on both nodes, so the shared edge stops
							// showing as drawn.
							if (leftfillImagepre.activeSelf) {
								leftfillImagepre.SetActive (false);
							}
							leftfillImage.SetActive (false);
							// Stepping back off lastNode shows the cheese again, because the
							// extend branch hid it when the path reached that node.
							if (DynamicGridGenerator.instance.currentNode == DynamicGridGenerator.instance.lastNode) {
								ScriptableData.getInstance ().cheeseObject.SetActive (true);
							}
							// Returning to the first node resets the mouse to its start pose. It
							// is placed on child 6 of the node and rotated 0, and its tail is
							// re-anchored on child 14 under mouseMainObject.
							if (DynamicGridGenerator.instance.nextNode == int.Parse (DynamicGridGenerator.instance.firstNodeNum)) {
								changeMousePosition (mouseObj, currentObj.transform.GetChild (6).gameObject.transform, currentObj.transform);
								rotateMouseObject (mouseObj, 0f);
								mouseBg.SetActive (true);
								GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild (1).gameObject;
								changeMousePosition (mouseTail, currentObj.transform.GetChild (14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
								rotateMouseObject (mouseTail, 0f);
							} else {
								// In other cases the mouse is turned to face the direction of the
								// step that led into nextNode. That direction is found from the
								// node stored just before nextNode in movedPath.
								int pathIndex = DynamicGridGenerator.instance.movedPath.IndexOf (DynamicGridGenerator.instance.nextNode);
								// This step is skipped when nextNode sits at the same index as
								// node number 0 in movedPath.
								if (pathIndex != DynamicGridGenerator.instance.movedPath.IndexOf (0)) {
									pathIndex--;
									GameObject nodeBeforeNext = GameObject.Find ("node_" + DynamicGridGenerator.instance.movedPath [pathIndex]);
									// The difference is the previous node minus nextNode. With
									// columnSize 5, a previous node of 7 and a next node of 8 give
									// -1 (right), 9 and 8 give 1 (left), 3 and 8 give -5 (down),
									// and 13 and 8 give 5 (up). Any other value leaves the mouse
									// unchanged.
									int difference = DynamicGridGenerator.instance.movedPath [pathIndex] - DynamicGridGenerator.instance.nextNode;
								
									if (difference == -1) {//right
										changeMousePosition (mouseObj, currentObj.transform.GetChild (1).gameObject.transform, nodeBeforeNext.transform);
										rotateMouseObject (mouseObj, 90f);
									} else if (difference == 1) {//left
										changeMousePosition (mouseObj, currentObj.transform.GetChild (2).gameObject.transform, nodeBeforeNext.transform);
										rotateMouseObject (mouseObj, -90f);
									} else if (difference == -DynamicGridGenerator.instance.columnSize) {//down
										changeMousePosition (mouseObj, currentObj.transform.GetChild (6).gameObject.transform, nodeBeforeNext.transform);
										rotateMouseObject (mouseObj, 0f);
									} else if (difference == DynamicGridGenerator.instance.columnSize) {//up
										changeMousePosition (mouseObj, currentObj.transform.GetChild (5).gameObject.transform, nodeBeforeNext.transform);
										rotateMouseObject (mouseObj, -180f);
									}
								}
							}
							// The dot on the node being left (child 0) is shown again and scaled
							// back to full size, undoing the 0.8 shrink the extend branch applied.
							preObj.transform.GetChild(0).gameObject.SetActive(true);
							preObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
							LeanTween.scale(preObj.transform.GetChild(0).gameObject,new Vector3(1f,1f,1f),0.1f);
							// Only currentNode is removed, so the path shrinks by one node and
							// nextNode becomes its tail.
							DynamicGridGenerator.instance.movedPath.Remove(DynamicGridGenerator.instance.currentNode);
						}
					}
				} 
				else if (preObj.GetComponent<Position> ().posofnode.x == currentObj.GetComponent<Position> ().posofnode.y || preObj.GetComponent<Position> ().posofnode.y == currentObj.GetComponent<Position> ().posofnode.x) {
					float xDiff = preObj.GetComponent<Position> ().posofnode.x - currentObj.GetComponent<Position> ().posofnode.y;
					if (xDiff == -1 || xDiff == 1 || xDiff == 0) {
						float yDiff = preObj.GetComponent<Position> ().posofnode.y - currentObj.GetComponent<Position> ().posofnode.x;
						if (yDiff == -1 || yDiff == 1 || yDiff == 0) {
							if (AudioManager.Instance) {
								AudioManager.Instance.MouseMove ();
							}
							if (leftfillImagepre.activeSelf) {
								leftfillImagepre.SetActive (false);
							}
							leftfillImage.SetActive (false);
							if (DynamicGridGenerator.instance.currentNode == DynamicGridGenerator.instance.lastNode) {
								ScriptableData.getInstance ().cheeseObject.SetActive (true);
							}
							// The first-node reset here is the same as in the block above.
							if (DynamicGridGenerator.instance.nextNode == int.Parse (DynamicGridGenerator.instance.firstNodeNum)) {
								changeMousePosition (mouseObj, currentObj.transform.GetChild (6).gameObject.transform, currentObj.transform);
								rotateMouseObject (mouseObj, 0f);
								mouseBg.SetActive (true);
								GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild (1).gameObject;
								changeMousePosition (mouseTail, currentObj.transform.GetChild (14).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
								rotateMouseObject (mouseTail, 0f);
						
							} else {
								int pathIndex = DynamicGridGenerator.instance.movedPath.IndexOf (DynamicGridGenerator.instance.nextNode);
								if (pathIndex != DynamicGridGenerator.instance.movedPath.IndexOf (0)) {
									pathIndex--;
									GameObject nodeBeforeNext = GameObject.Find ("node_" + DynamicGridGenerator.instance.movedPath [pathIndex]);
									int difference = DynamicGridGenerator.instance.movedPath [pathIndex] - DynamicGridGenerator.instance.nextNode;
								
									if (difference == -1) {//right
										changeMousePosition (mouseObj, currentObj.transform.GetChild (1).gameObject.transform, nodeBeforeNext.transform);
										rotateMouseObject (mouseObj, 90f);
									} else if (difference == 1) {//left
										changeMousePosition (mouseObj, currentObj.transform.GetChild (2).gameObject.transform, nodeBeforeNext.transform);
										rotateMouseObject (mouseObj, -90f);
									} else if (difference == -DynamicGridGenerator.instance.columnSize) {//down
										changeMousePosition (mouseObj, currentObj.transform.GetChild (6).gameObject.transform, nodeBeforeNext.transform);
										rotateMouseObject (mouseObj, 0f);
									} else if (difference == DynamicGridGenerator.instance.columnSize) {//up
										changeMousePosition (mouseObj, currentObj.transform.GetChild (5).gameObject.transform, nodeBeforeNext.transform);
										rotateMouseObject (mouseObj, -180f);
									}
								}
							}
							// The dot restore and the one-node removal match the block above.
							preObj.transform.GetChild(0).gameObject.SetActive(true);
							preObj.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = true;
							LeanTween.scale(preObj.transform.GetChild(0).gameObject,new Vector3(1f,1f,1f),0.1f);
							DynamicGridGenerator.instance.movedPath.Remove(DynamicGridGenerator.instance.currentNode);
						}
					}
				}
			} else if (DynamicGridGenerator.instance.movedPath.Contains (DynamicGridGenerator.instance.nextNode) && !leftfillImage.activeSelf && DynamicGridGenerator.instance.canCheck && !DynamicGridGenerator.instance.isWin) {
				int indexOfNextNode = DynamicGridGenerator.instance.movedPath.IndexOf (DynamicGridGenerator.instance.nextNode);
				cutPathBackTo (indexOfNextNode);
			}
		}  else if (!DynamicGridGenerator.instance.movedPath.Contains (DynamicGridGenerator.instance.nextNode) && DynamicGridGenerator.instance.canCheck && !DynamicGridGenerator.instance.isWin && DynamicGridGenerator.instance.currentNode!=DynamicGridGenerator.instance.lastNode) {
			if (DynamicGridGenerator.instance.movedPath.Count > 0) {
				int lastIndex = DynamicGridGenerator.instance.movedPath.Count - 1;
				// Extension must start from the path's tail. A swipe from any earlier node in
				// movedPath does nothing.
				if (DynamicGridGenerator.instance.movedPath [lastIndex] == DynamicGridGenerator.instance.currentNode) {
					GameObject preObj = GameObject.Find ("node_" + DynamicGridGenerator.instance.currentNode);
					GameObject currentObj = GameObject.Find ("node_" + DynamicGridGenerator.instance.nextNode);
				
					// All four fill children (8 to 11) of the source node are cached in fields.
					// Only the right fill (8) is coloured and used in this method.
					DynamicGridGenerator.instance.CanSwipe = false;
					rightfillImage = preObj.transform.GetChild (8).gameObject;
					rightfillImage.GetComponent<Image> ().color = DynamicGridGenerator.instance.mouseColors [PlayerPrefs.GetInt ("index")];
					leftfillImage = preObj.transform.GetChild (9).gameObject;
					upfillImage = preObj.transform.GetChild (10).gameObject;
					downfillImage = preObj.transform.GetChild (11).gameObject;
				
					// An already active right fill means this edge is already drawn, so the swipe
					// is ignored.
					if ((!rightfillImage.activeSelf)) {
						if (AudioManager.Instance) {
							AudioManager.Instance.MouseMove ();
						}
						rightfillImage = preObj.transform.GetChild (8).gameObject;
						rightfillImage.SetActive (true);
						// The mouse is hidden behind its background, turned to face right (90),
						// and moved onto anchor child 1 of the target node.
						mouseBg.SetActive (false);
						rotateMouseObject (mouseObj, 90f);
						changeMousePosition (mouseObj, currentObj.transform.GetChild (1).gameObject.transform, currentObj.transform);
						rightfillImage.SetActive (true);
						// When leaving the first node, the tail is pinned to that node's child 12
						// and turned to match the mouse.
						if (preObj == ScriptableData.getInstance ().firstNode) {
							GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild (1).gameObject;
							changeMousePosition (mouseTail, preObj.transform.GetChild (12).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
							rotateMouseObject (mouseTail, 90f);
						
						}
						// Both endpoints are appended only if missing. This keeps movedPath free
						// of duplicates, and on an empty path it adds the start node before the
						// target.
						if (rightfillImage.activeSelf) {
							if (!DynamicGridGenerator.instance.movedPath.Contains (DynamicGridGenerator.instance.currentNode)) {
								DynamicGridGenerator.instance.movedPath.Add (DynamicGridGenerator.instance.currentNode);
							}
							if (!DynamicGridGenerator.instance.movedPath.Contains (DynamicGridGenerator.instance.nextNode)) {
								DynamicGridGenerator.instance.movedPath.Add (DynamicGridGenerator.instance.nextNode);
							}
						}
						// Both nodes' dots are activated, shrunk to 0.8 over 0.1 seconds, and then
						// have their Image disabled, so the dots are hidden while covered by the
						// path.
						currentObj.transform.GetChild (0).gameObject.SetActive (true);
						preObj.transform.GetChild (0).gameObject.SetActive (true);
					
						LeanTween.scale (preObj.transform.GetChild (0).gameObject, new Vector3 (0.8f, 0.8f, 0.8f), 0.1f);
						LeanTween.scale (currentObj.transform.GetChild (0).gameObject, new Vector3 (0.8f, 0.8f, 0.8f), 0.1f);
						currentObj.transform.GetChild (0).gameObject.GetComponent<Image> ().enabled = false;
						preObj.transform.GetChild (0).gameObject.GetComponent<Image> ().enabled = false;
						// Reaching lastNode hides the cheese. The extra add here only takes effect
						// if nextNode was somehow not added above.
						if (DynamicGridGenerator.instance.nextNode == DynamicGridGenerator.instance.lastNode) {
							ScriptableData.getInstance ().cheeseObject.SetActive (false);
							if (!DynamicGridGenerator.instance.movedPath.Contains (DynamicGridGenerator.instance.nextNode)) {
								DynamicGridGenerator.instance.movedPath.Add (DynamicGridGenerator.instance.nextNode);
							}
						}
					
					}
				}
			} else if (DynamicGridGenerator.instance.movedPath.Count == 0 && DynamicGridGenerator.instance.currentNode == int.Parse (DynamicGridGenerator.instance.firstNodeNum)) {
			
				// An empty path may only be started from the first node. The body repeats the
				// tail-extension steps above, and movedPath ends up as [currentNode, nextNode].
				GameObject preObj = GameObject.Find ("node_" + DynamicGridGenerator.instance.currentNode);
				GameObject currentObj = GameObject.Find ("node_" + DynamicGridGenerator.instance.nextNode);
			
				DynamicGridGenerator.instance.CanSwipe = false;
				rightfillImage = preObj.transform.GetChild (8).gameObject;
				rightfillImage.GetComponent<Image> ().color = DynamicGridGenerator.instance.mouseColors [PlayerPrefs.GetInt ("index")];
				leftfillImage = preObj.transform.GetChild (9).gameObject;
				upfillImage = preObj.transform.GetChild (10).gameObject;
				downfillImage = preObj.transform.GetChild (11).gameObject;
				// As above, a right fill that is already active on the start node blocks the move.
				if ((!rightfillImage.activeSelf)) {
					if (AudioManager.Instance) {
						AudioManager.Instance.MouseMove ();
					}
					rightfillImage = preObj.transform.GetChild (8).gameObject;
					rightfillImage.SetActive (true);
					mouseBg.SetActive (false);
					rotateMouseObject (mouseObj, 90f);
					changeMousePosition (mouseObj, currentObj.transform.GetChild (1).gameObject.transform, currentObj.transform);
					rightfillImage.SetActive (true);
					if (preObj == ScriptableData.getInstance ().firstNode) {
						GameObject mouseTail = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild (1).gameObject;
						changeMousePosition (mouseTail, preObj.transform.GetChild (12).transform, DynamicGridGenerator.instance.mouseMainObject.transform);
						rotateMouseObject (mouseTail, 90f);
					
					}
					if (rightfillImage.activeSelf) {
						if (!DynamicGridGenerator.instance.movedPath.Contains (DynamicGridGenerator.instance.currentNode)) {
							DynamicGridGenerator.instance.movedPath.Add (DynamicGridGenerator.instance.currentNode);
						}
						if (!DynamicGridGenerator.instance.movedPath.Contains (DynamicGridGenerator.instance.nextNode)) {
							DynamicGridGenerator.instance.movedPath.Add (DynamicGridGenerator.instance.nextNode);
						}
					}
					currentObj.transform.GetChild (0).gameObject.SetActive (true);
					preObj.transform.GetChild (0).gameObject.SetActive (true);
				
					LeanTween.scale (preObj.transform.GetChild (0).gameObject, new Vector3 (0.8f, 0.8f, 0.8f), 0.1f);
					LeanTween.scale (currentObj.transform.GetChild (0).gameObject, new Vector3 (0.8f, 0.8f, 0.8f), 0.1f);
					currentObj.transform.GetChild (0).gameObject.GetComponent<Image> ().enabled = false;
					preObj.transform.GetChild (0).gameObject.GetComponent<Image> ().enabled = false;
					// If the first step already lands on lastNode, the cheese is hidden straight
					// away.
					if (DynamicGridGenerator.instance.nextNode == DynamicGridGenerator.instance.lastNode) {
						ScriptableData.getInstance ().cheeseObject.SetActive (false);
						if (!DynamicGridGenerator.instance.movedPath.Contains (DynamicGridGenerator.instance.nextNode)) {
							DynamicGridGenerator.instance.movedPath.Add (DynamicGridGenerator.instance.nextNode);
						}
					}
				
				}
			}
		}
	}
}
