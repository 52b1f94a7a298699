/*
 * Holds the mouse-drawing state shared by the partial ImageFill class: the singleton plus cached
 * mouth, mouth background and tail objects, and the first node's number. Start reads these from
 * ScriptableData and DynamicGridGenerator. Move handlers such as OnLeft then use the helpers below
 * to place and turn the mouth and tail.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Mouse movement while fill control
/// </summary>
public partial class ImageFill : MonoBehaviour
{
    public static ImageFill instance; //! SINGLETON
    private int curretfirstnodeName;

    private int firstNode;
    private int secondNode;
    private int diff;
    private int columnCount;

    private GameObject mouseObj;
    private GameObject mouseBg;
    private GameObject tailObj;

    //Right
    private GameObject rightfillImage;

    //Left
    private GameObject leftfillImage;

    //Up
    private GameObject upfillImage;

    //Down
    private GameObject downfillImage;

    private float startTime;
    private float endTime;

    private Vector2 ans;

    private Position nextnodepos;

    private int curLevel;
    private int f, s;
    private GameObject fnode, snode;

    private List<GameObject> allNodes = new List<GameObject>();
    private int count;
    private int index;

    void Awake()
    {
        // Only the first instance becomes the singleton; later instances keep running but are not
        // stored.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        columnCount = DynamicGridGenerator.instance.columnSize; //max column count
        mouseObj = ScriptableData.getInstance().mouseMouthObject; //Mouse mouth
        mouseBg = ScriptableData.getInstance().mouseMouthObject.transform.parent.GetChild(0).gameObject; //Background of mouse mouth
        tailObj = DynamicGridGenerator.instance.mouseMainObject.transform.GetChild(2).gameObject; // tailObj

        // Takes the text after the first underscore, so "node_12" gives 12.
        string firstNodeName = ScriptableData.getInstance().firstNode.name.Split('_')[1];
        curretfirstnodeName = int.Parse(firstNodeName);
    }

    void OnMouseDrag()
    {
        // Drag input is only recorded while the grid is not stopped.
        if (!DynamicGridGenerator.instance.IsStop)
        {
            startTime = Time.time;
            DynamicGridGenerator.instance.isHolding = true;
        }
    }

    // Scale mouseobjectS
    private void rescaleObject()
    {
        LeanTween.scale(mouseObj, new Vector3(1.2f, 1.2f, 1.2f), 0.1f);
    }

    // Put mouse object on anchor under parent
    private void changeMousePosition(GameObject obj, Transform anchor, Transform parent)
    {
        // Position is set before SetParent, which keeps world position by default, so the object
        // stays on the anchor.
        obj.transform.position = anchor.position;
        obj.transform.SetParent(parent);
    }

    // Rotate mouse object about z
    private void rotateMouseObject(GameObject obj, float z)
    {
        // Sets absolute world angles, so the new rotation replaces the earlier one rather than
        // adding to it.
        obj.transform.eulerAngles = new Vector3(0, 0, z);
    }
}
