/*
 * Handles clicks and drags on one node sprite. A drag shows the level's shared line from this
 * node's wedge to the cursor and moves the mouth and tail markers with it. A click on a node other
 * than the static currentNode looks up the link between the two nodes. Every node shares the state
 * it reaches through ScriptableData, and each input handler returns early while isFail is set.
 */
using UnityEngine;

public class EveryNodeScript : MonoBehaviour
{
    /// <summary>
    /// Static, so all node instances share one selected sprite.
    /// </summary>
    public static SpriteRenderer currentNode;
    
    private SpriteRenderer nodeSprite;

    private int state = 0;

    public void OnMouseDown()
    {

        if (ScriptableData.getInstance().isFail)
            return;

        nodeSprite = gameObject.GetComponent<SpriteRenderer>();
        if (currentNode == null || nodeSprite != currentNode)
        {
            GameObject thisNode = transform.parent.gameObject; //current
            if (currentNode)
            {
                Debug.Log("Is current node");
              
                GameObject otherNode = currentNode.transform.parent.gameObject; //Other

                // Parent objects are named with a number after the first underscore, and a name
                // without one throws. The smaller number goes first, so clicking 7 then 3, or 3
                // then 7, both look for linkLine_3_7.
                int aCoordinate = int.Parse(thisNode.name.Split('_')[1]);
                int bCoordinate = int.Parse(otherNode.name.Split('_')[1]);

              
                string linkId = "linkLine_" + Mathf.Min(aCoordinate, bCoordinate) + "_" + Mathf.Max(aCoordinate, bCoordinate);
                GameObject link = GameObject.Find(linkId);

                // The tail marker moves to child 1 of the other node's parent object.
                GameObject tailWedge = otherNode.gameObject.transform.parent.GetChild(1).gameObject;


                ScriptableData.getInstance().mouseTailObject.transform.position = tailWedge.transform.position;


            }
        }
    }

    private void ChangeLinePosition()
    {
        ScriptableData.getInstance().initLevel.line.SetPosition(1, transform.position);
        ScriptableData.getInstance().initLevel.line.SetPosition(0, transform.position);
    }

    public void changeState(int newState)
    {
        state = newState;
        // State 0 snaps to ScriptableData's currentColor with no tween, and 1 and 2 fade to blue
        // or green over 0.3 seconds. Other numbers are stored with no change of color.
        switch (state)
        {
            case 0:
                LeanTween.color(gameObject, ScriptableData.getInstance().currentColor, 0f);
                break;
            case 1:
                LeanTween.color(gameObject, new Color(0.2f, 0.6f, 0.8f, 1f), 0.3f);
                break;
            case 2:
                LeanTween.color(gameObject, new Color(0.0f, 1f, 0f, 1f), 0.3f);
                break;
        }
    }

    private bool isShowLine = true;

    private BoxCollider2D lineCollider;
    public void OnMouseDrag()
    {
        // Setup runs first because OnDrag uses the lineCollider that OnBeginDrag fetches. This
        // class never changes isShowLine, so the setup repeats on every drag frame.
        OnBeginDrag();
        OnDrag();
    }
    private void OnBeginDrag()
    {
        if (ScriptableData.getInstance().isFail)
            return;

        if (isShowLine)
        {
           
            ScriptableData.getInstance().initLevel.line.gameObject.SetActive(true);
            lineCollider = ScriptableData.getInstance().initLevel.line.transform.GetChild(0).GetComponent<BoxCollider2D>();
         
            GameObject wedge = gameObject.transform.parent.GetChild(2).gameObject;
            // The line starts at the wedge, which is child 2 of this sprite's parent. The mouth
            // marker sits on the sprite and the tail on child 1.
            ScriptableData.getInstance().initLevel.line.SetPosition(0, wedge.transform.position);
           

            ScriptableData.getInstance().mouseMouthObject.transform.position = transform.position;

            ScriptableData.getInstance().mouseMouthObject.transform.rotation = Quaternion.Euler(0,0,90);
            ScriptableData.getInstance().mouseTailObject.transform.rotation = Quaternion.Euler(0,0,90);

            GameObject tailWedge = gameObject.transform.parent.GetChild(1).gameObject;

            ScriptableData.getInstance().mouseTailObject.transform.position = tailWedge.transform.position;

        }
    }
    private void OnDrag()
    {

        if (ScriptableData.getInstance().isFail)
            return;

        Vector3 currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // ScreenToWorldPoint keeps the camera's z, so z is reset to 0 to put the line end and the
        // markers on the 2D plane.
        currentPos.z = 0.0f;

        lineCollider.gameObject.transform.position = currentPos;

        if (ScriptableData.getInstance().initLevel.line.gameObject.activeInHierarchy)
        {

            ScriptableData.getInstance().initLevel.line.SetPosition(1, currentPos);

      
            ScriptableData.getInstance().mouseMouthObject.transform.position = currentPos;

            ScriptableData.getInstance().mouseMouthObject.transform.rotation = Quaternion.Euler(0, 0, 90);
            ScriptableData.getInstance().mouseTailObject.transform.rotation = Quaternion.Euler(0, 0, 90);

        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {//colliding with something

        // Logs only when the line does not start exactly at this sprite's position and the other
        // object is tagged line.
        if (ScriptableData.getInstance().initLevel.line.GetPosition(0) != transform.position)
        {

            if (collision.gameObject.CompareTag("line"))
            {
                Debug.Log("Collided");
            }
        }

    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        //no longer colliding with stuff

        GameObject wedge = gameObject.transform.parent.GetChild(2).gameObject;
        // Leaving any collision pulls the line end back to this node's wedge.
        ScriptableData.getInstance().initLevel.line.SetPosition(1, wedge.transform.position);

        Debug.Log("Collision Exit");
    }

    private Vector3 GetPosition(GameObject obj)
    {
        Vector3 Pos = Vector3.zero;
        // Moves obj to the world origin and returns Vector3.zero without reading obj's earlier
        // position.
        obj.transform.position = Pos;
        return Pos;
    }

    void OnLineCollidedWithNode()
    {

    }

    void OnLineExitCollisionWithNode()
    {

    }
}
