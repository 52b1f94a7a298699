/*
 * Holds one node's grid coordinate in a public field.
 */
using UnityEngine;

public class Position : MonoBehaviour
{
    public Vector2 posofnode;
}
