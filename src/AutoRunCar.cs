using UnityEngine;

public class AutoRunCar : MonoBehaviour
{

    public Node CurrentNode;
    public AIVehicle AIVehicleScript;

    // Start is called before the first frame update
    void Start()
    {
        // Sets the vehicle on the Left lane heading toward the next node of CurrentNode.
        AIVehicleScript.wayMove = WayMove.Left;
        AIVehicleScript.myStatue = "NextPoint";
        transform.LookAt(CurrentNode.previousNode);
        AIVehicleScript.currentNode = CurrentNode.transform;
        AIVehicleScript.nextNode = CurrentNode.nextNode;
        // This runs after LookAt, so the widthDistance offset is along the new right axis.
        transform.position = transform.TransformPoint(CurrentNode.widthDistance, 0, 0);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
