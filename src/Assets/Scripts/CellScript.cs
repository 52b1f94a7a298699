using UnityEngine;
using UnityEngine.EventSystems;

public class CellScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnNodeClicked()
    {
        Debug.Log("Node Clicked");

        // True only on the frame the left mouse button goes down, so keyboard submits log nothing
        // more.
        if (Input.GetMouseButtonDown(0))
        {

            Debug.Log("Mouse Down");
            GameObject selectedObject = EventSystem.current.currentSelectedGameObject;
            string clickedName = selectedObject.name;
            Debug.Log("----" + clickedName);

        }
    }

}
