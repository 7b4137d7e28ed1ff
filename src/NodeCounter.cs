/*
 * Holds a checkpoint number and a Node reference, which NodeAssigneHandler fills in at Start.
 */
using UnityEngine;

public class NodeCounter : MonoBehaviour
{
    public int CheckPointNum;
    public Node node;
}
