/*
 * Draws a stroke that follows the pointer while the primary button is held. Each press
 * instantiates a new line prefab with its start point, and dragging appends a world point whenever
 * the pointer moves more than 0.1 units from the last point. Both the LineRenderer and the
 * EdgeCollider2D are updated, so the stroke can collide. Earlier lines stay in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwipeTrail : MonoBehaviour
{
    public static SwipeTrail instance;

    public GameObject linePrefab;

    public GameObject currentLine;

    public LineRenderer line;
    public EdgeCollider2D col;

    public List<Vector2> fingerPositions;

   
    // Start is called before the first frame update
    void Start()
    {
        // The first SwipeTrail to start keeps the static reference.
        if (instance == null)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            CreateLine();
        }
        if (Input.GetMouseButton(0))
        {
            Vector2 tempFingerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // On the press frame GetMouseButtonDown runs first and fills the list, so this index
            // is valid.
            if (Vector2.Distance(tempFingerPos, fingerPositions[fingerPositions.Count - 1]) > .1f)
            {
                UpdateLine(tempFingerPos);
            }
        }

    }

    void CreateLine()
    {
        currentLine = Instantiate(linePrefab, Vector3.zero, Quaternion.identity);
        line = currentLine.GetComponent<LineRenderer>();
        col = currentLine.GetComponent<EdgeCollider2D>();
        fingerPositions.Clear();
        // Two copies of the start point fill indices 0 and 1 and give the collider two points.
        // Later points append at positionCount, which assumes the prefab starts with positionCount
        // 2.
        fingerPositions.Add(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        fingerPositions.Add(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        line.SetPosition(0, fingerPositions[0]);
        line.SetPosition(1, fingerPositions[1]);
        col.points = fingerPositions.ToArray();
    }

    void UpdateLine(Vector2 newFingerPos)
    {
        // An exactly repeated point is skipped.
        if (!fingerPositions.Contains(newFingerPos))
        {
            fingerPositions.Add(newFingerPos);
            line.positionCount++;
            line.SetPosition(line.positionCount - 1, newFingerPos);
            col.points = fingerPositions.ToArray();
        }
        else
        {
            Debug.Log("Contains");
        }
        
    }

   
    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.gameObject.name + "Collision entered");
    }
}
