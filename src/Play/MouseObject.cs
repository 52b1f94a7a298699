/*
 * Turns a pointer drag on this object into one of four swipe directions stored in dir. Two paths
 * feed it: OnMouseDown records a world-space start point for DragMouse, which uses 0.8 thresholds,
 * while the EventSystem drag callbacks use screen positions and 0.5 thresholds. Each path
 * normalizes the drag vector and tests axes in a fixed order, first match winning; diagonals only
 * log or return without changing dir. OnMouseUp resets dir to none.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class DirectionManager
{
  // An enum to hold the possible swipe directions.
  public enum Direction { none, Up, Down, Left, Right };
}

public class MouseObject : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
  /// <summary>
  /// Set by the first instance to wake; later instances do not replace it.
  /// </summary>
  public static MouseObject instance;
  public float SWIPE_THRESHOLD = 20f;
  private float speed = 1;
  private Vector2 firsPos;
  private Vector2 secondPos;
  private Vector2 currentSwipe;

  public DirectionManager.Direction dir;
  private LineRenderer line;
  private Vector3 mousePos;
  private Vector3 startPos, endPos;
  private GameObject mouseBg;
  private GameObject mouseObj;
  private Vector2 fingerDown, fingerUp;
  public bool detectSwipeOnlyAfterRelease = false;
  private GameObject objectToMove;
  int count = 0;
  bool ismouse = false;
  Vector3 screenPoint;
  Vector3 offset;
  bool isMouseRight;
  bool isMouseLeft;

  void Awake()
  {
    if (instance == null)
    {
      instance = this;
    }
  }
  void OnEnable()
  {

  }
  /// <summary>
  /// Requires at least three children: child 2 becomes both objectToMove and mouseObj, and child 1
  /// is the background, which is switched on.
  /// </summary>
  void Start()
  {
    objectToMove = gameObject.transform.GetChild(2).gameObject;
    dir = DirectionManager.Direction.none;
    mouseObj = gameObject.transform.GetChild(2).gameObject;
    mouseBg = gameObject.transform.GetChild(1).gameObject;
    mouseBg.SetActive(true);
  }

  void OnMouseEnter()
  {
  }

  void OnMouseExit()
  {
  }

  void OnMouseOver()
  {
    if (Input.GetMouseButtonDown(0))
    {
    }
    else if (Input.GetMouseButton(0))
    {
      
    }
    else if (Input.GetMouseButtonUp(0))
    {
    }
  }

  /// <summary>
  /// Unity sends this only when the object has a collider; it needs a camera tagged MainCamera for
  /// the world conversion and clears any earlier direction.
  /// </summary>
  void OnMouseDown()
  {
    firsPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    
    dir = DirectionManager.Direction.none;
  }

  /// <summary>
  /// firsPos must already hold the OnMouseDown point. Example: a drag of (1, 10) normalizes to
  /// about (0.10, 0.99) and sets Up; a drag of (3, 4) gives (0.6, 0.8), which passes no cardinal
  /// test because 0.8 is not above 0.8, so dir keeps its value.
  /// </summary>
  public void DragMouse()
  {
    secondPos =  Camera.main.ScreenToWorldPoint(Input.mousePosition);
    currentSwipe = new Vector2(secondPos.x - firsPos.x, secondPos.y - firsPos.y);
    currentSwipe.Normalize();
    // Normalize turns a zero or near-zero drag into the zero vector, so a drag with no movement
    // leaves dir unchanged.
    if (currentSwipe.magnitude == 0)
    {
      return;
    }
    if(currentSwipe.y > 0.8f  && currentSwipe.x > -0.8f && currentSwipe.x < 0.8f ) {
       dir = DirectionManager.Direction.Up;
       Debug.Log("--- Up Swipe"+currentSwipe.magnitude);
       return;
    }
    if(currentSwipe.y < -0.8f  && currentSwipe.x > -0.8f && currentSwipe.x < 0.8f )
    {
       Debug.Log("::down swipe");
       dir = DirectionManager.Direction.Down;
       return;
    }
    if (currentSwipe.x < -0.8f  && currentSwipe.y > -0.8f && currentSwipe.y < 0.8f )
    {
       Debug.Log("::left swipe");
       dir = DirectionManager.Direction.Left;
       return;
    }
    if (currentSwipe.x > 0.8f  && currentSwipe.y > -0.8f && currentSwipe.y < 0.8f )
    {
       Debug.Log("::right swipe");
       dir = DirectionManager.Direction.Right;
       return;
    }

    if (currentSwipe.y > 0.5 && currentSwipe.x < 0.5f)
    {
      Debug.Log(":: Up Left");
      return;
    }
    if (currentSwipe.y > 0.8f  && currentSwipe.x > 0.8f)
    {
      Debug.Log("::Up Right");
      return;
    }
    if (currentSwipe.y < 0.5f && currentSwipe.x < 0.5f)
    {
      Debug.Log(":: Down Left");
      return;
    }

    if (currentSwipe.y < 0.5f && currentSwipe.x > 0.5f)
    {
      Debug.Log(":: Down Right");
      return;
    }
    
  }

  void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
  {
    firsPos = eventData.position;

  }
  void IDragHandler.OnDrag(PointerEventData eventData)
  {
    secondPos = eventData.position;
    currentSwipe = secondPos - firsPos;
    currentSwipe.Normalize();
    
    if (currentSwipe.magnitude == 0)
    {
      return;
    }
    // On a unit vector, |x| under 0.5 means |y| over about 0.87, so this test and the next one
    // select mostly-up and mostly-down drags. Example: (0, -1) fails the Up test and sets Down.
    if(currentSwipe.y > 0.5f  && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f ) {
       dir = DirectionManager.Direction.Up;
       return;
    }
    if(currentSwipe.y < 0.5f  && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f ) {
       dir = DirectionManager.Direction.Down;
       return;
    }
    if (currentSwipe.x < 0.5f  && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f ) {
       dir = DirectionManager.Direction.Left;
       return;
    }
    if (currentSwipe.x > 0.5f  && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f ) {
       dir = DirectionManager.Direction.Right;
       return;
    }

    if (currentSwipe.y > 0.5 && currentSwipe.x < 0.5f) {
      return;
    }
    if (currentSwipe.y > 0.5f  && currentSwipe.x > 0.5f) {
      return;
    }
    if (currentSwipe.y < 0.5f && currentSwipe.x < 0.5f) {
      return;
    }

    if (currentSwipe.y < 0.5f)
    {
      if (currentSwipe.x > 0.5f)
      { 
        
        return;
      }
    }
    
    
  }
  void IEndDragHandler.OnEndDrag(PointerEventData eventData)
  {
     
  }
  
  public void OnMouseDrag()
  {
    Debug.Log("Drag");
  }

  /// <summary>
  /// Only this mouse-up path resets dir; OnEndDrag leaves the last direction in place.
  /// </summary>
  void OnMouseUp()
  {
     dir = DirectionManager.Direction.none;
  }
  
  

  void Update()
  {
    
  }
}
