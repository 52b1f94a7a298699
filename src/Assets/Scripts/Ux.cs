using UnityEngine;

public class Ux : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 180) * Time.deltaTime / 2f);
    }
}
