/*
 * Captures the current EventSystem into a public field each frame the mouse is over this object's
 * collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeDirection : MonoBehaviour
{

    public EventSystem es;

    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;

    private void OnMouseOver()
    {
        es = EventSystem.current;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
