/*
 * Tracks race progress, but only when GlobalConstant.Mode is 4; otherwise Start disables the
 * component. Entering "Node" triggers advances the steering target to the next node. For the
 * player, it also checks checkpoint order to set the wrong-way flag. At the finish point, the
 * player wins only when not going the wrong way and past checkpoint 100, while AI cars stop there.
 * Update publishes the player's rank, formats an AI's rank text, and measures the distance to the
 * current target.
 */
using UnityEngine.UI;
using UnityEngine;

public class InfoItem : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Race position; it is not assigned in this class, only read in Update.
    /// </summary>
    public int postionItem;
    public Text ShowInfoText;
    private int tempPostionItem;
    public bool isPlayer;
    string tagNode = "Node";
    string tagFinishPoint = "finishPoint";
    Transform nextNode;
    /// <summary>
    /// Highest checkpoint number accepted so far; for the player it only advances on valid nodes.
    /// </summary>
    public int crossCheckPointCounter;
    NodeCounter nodeCounter;
    public VehicleControl vehicleControl;
    public AIVehicle aIVehicle;
    public Rigidbody vehicleRigidbody;
    bool isFinishedCross = false;



    public float distance;
    // Use this for initialization
    void Start()
    {
        if (GlobalConstant.Mode != 4)
        {
            this.enabled = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(tagNode))
        {
            nodeCounter = other.gameObject.GetComponent<NodeCounter>();
            if (isPlayer == true)
            {
                // this code for player false way
                if (nodeCounter.CheckPointNum < crossCheckPointCounter ||
              (nodeCounter.CheckPointNum - crossCheckPointCounter) > 10)
                {
                    GlobalConstant.isWorngWay = true;


                }
                else
                {
                    GlobalConstant.isWorngWay = false;
                    crossCheckPointCounter = nodeCounter.CheckPointNum;
                }
            }
            // AI cars keep counting until they cross the finish, after which their counter is
            // frozen.
            if (isPlayer == false && isFinishedCross == false)
            {
                crossCheckPointCounter = nodeCounter.CheckPointNum;
            }
            if (nodeCounter.node.nextNode != null)
            {
                target = nodeCounter.node.nextNode;
            }
           
        }

        if (other.gameObject.CompareTag(tagFinishPoint))
        {
            if (isPlayer == true)
            {
                if (GlobalConstant.isWorngWay == false)
                {

                   
                    // The player wins only with the counter above 100, so a finish crossing early
                    // in the lap does nothing.
                    if (crossCheckPointCounter > 100)
                    {

                        AIContoller.manager.vehicleCamera.gameObject.SetActive(false);
                        aIVehicle.LastCamera.SetActive(true);
                        GlobalConstant.isGameSuccess = true;
                        aIVehicle.enabled = false;
                        vehicleRigidbody.drag = 1f;

                    }

                }
            }
            else
            {
                // An AI car at the finish hides its rank text, stops driving and gets drag 3 so it
                // slows down.
                isFinishedCross = true;
                ShowInfoText.enabled = false;
                aIVehicle.enabled = false;
                vehicleRigidbody.drag = 3f;

            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (GlobalConstant.Mode == 4)
        {
            if (isPlayer == true)
            {
                GlobalConstant.playerRank = postionItem;


            }
            // The text is rebuilt only when the position changes; since tempPostionItem starts at
            // 0, a position of 0 never writes text.
            if (isPlayer == false && tempPostionItem != postionItem)
            {
                tempPostionItem = postionItem;
                // Suffix examples: 1 gives "1st", 2 gives "2nd", 3 gives "3rd" and 5 gives "5th".
                if (postionItem == 1)
                {
                    ShowInfoText.text = postionItem + "st";
                }
                else if (postionItem == 2)
                {
                    ShowInfoText.text = postionItem + "nd";
                }
                else if (postionItem == 3)
                {
                    ShowInfoText.text = postionItem + "rd";
                }
                else
                {
                    ShowInfoText.text = postionItem + "th";
                }

            }
            if (target != null)
            {
                distance = Vector3.Distance(target.transform.position, transform.position);
            }
        }
    }
}
