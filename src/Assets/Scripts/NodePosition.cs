/*
 * Builds a list of grid coordinates from the row and column counts of a DynamicGridGenerator on
 * the same GameObject, which Awake fetches, so filling must come after Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class NodePosition : MonoBehaviour
{
    public List<Vector2> posNode = new List<Vector2>();
    DynamicGridGenerator dg;
    private void Awake()
    {
        dg = GetComponent<DynamicGridGenerator>();
    }

    public void posAssigneinlist()
    {
        // Row-major order: 2 rows and 3 columns give (0,0),(0,1),(0,2),(1,0),(1,1),(1,2); the list
        // is not cleared, so repeat calls append again.
        for (int i = 0; i < dg.rowSize; i++)
        {
            for (int j = 0; j < dg.columnSize; j++)
            {
                Vector2 pos;
                pos.x = i;
                pos.y = j;
                posNode.Add(pos);
            }
        }
    }
}
