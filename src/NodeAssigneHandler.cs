/*
 * On Start, each NodeCounter gets the Node at the same index, so nodeCounters must be at least as
 * long as nodes.
 */
using UnityEngine;

public class NodeAssigneHandler : MonoBehaviour
{
    public Node[] nodes;
    public NodeCounter[] nodeCounters;
    void Start()
    {
        for(int i = 0; i < nodes.Length; i++)
        {
            nodeCounters[i].node = nodes[i]; 
        }
    }

}
