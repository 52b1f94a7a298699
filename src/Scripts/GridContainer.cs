using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GridContainer : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {//entering
       
       
    }
    private void OnTriggerStay2D(Collider2D collision)
    {//staying

    }
    private void OnTriggerExit2D(Collider2D collision)
    {//ending

    }

    private void OnMouseOver()
    {
    }
}
