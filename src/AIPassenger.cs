/*
 * Moves a passenger by NavMesh to a door point, then plays a step-by-step get-in-car sequence.
 * Depending on GlobalConstant.passengerInCar, the passenger either stays seated or gets out again
 * and is destroyed. Update steers the NavMeshAgent until a trigger tagged passengerSitPoint sets
 * isStop. From then on Update freezes physics and navigation and calls GetinCar every frame.
 * GetinCar advances one PlayerCarStatus step each time the current animator clip finishes, and
 * writes the next CarStatus value so the animator plays the matching clip.
 */
using UnityEngine;
using UnityEngine.AI;

public class AIPassenger : MonoBehaviour
{
	public Animator animator;
	public Transform doorPoint;
	public Rigidbody rigidBody;
	public NavMeshAgent navMeshAgent;
	public Transform sitPoint;
	public Transform triggerHandle;
	public float moveSpeed = 10;
	private bool gettingOnCar;
	private bool isStop;
	private bool closeDoor = false;
	/// <summary>
	/// Starts at Idle, the enum default, and changes only through playerCarStatus++ in GetinCar, so
	/// the enum order must match the order of the clips.
	/// </summary>
	PlayerCarStatus playerCarStatus;
	private bool isRun = false;
	/// <summary>
	/// CloseDoor keeps running every frame, so this flag makes sure the delayed destroy is
	/// scheduled only once.
	/// </summary>
	bool isDestroy = false;
	// Use this for initialization
	void Start()
	{

	}

	private void OnEnable()
	{
		if (GlobalConstant.passengerInCar)
		{
			rigidBody.isKinematic = false;
			navMeshAgent.enabled = true;
			animator.SetBool("walk", true);
		}
		else
		{
			rigidBody.isKinematic = false;
			animator.applyRootMotion = true;
		}

	}

	public void GetinCar()
	{
		switch (playerCarStatus)
		{
			case PlayerCarStatus.Idle:
				transform.parent = sitPoint.transform;
				animator.SetFloat("CarStatus", 1);
				transform.position = Vector3.MoveTowards(transform.position, triggerHandle.position, Time.deltaTime * 3);
				transform.rotation = Quaternion.RotateTowards(transform.rotation, triggerHandle.rotation, Time.deltaTime * 250);
				// Exact equality is reached because MoveTowards and RotateTowards return the
				// target itself once the remaining gap fits in one step; at 3 units per second and
				// 60 fps the passenger closes 0.05 units a frame.
				if (transform.position == triggerHandle.position && transform.rotation == triggerHandle.rotation)

				{
					animator.ForceStateNormalizedTime(0);
					playerCarStatus++;
				}
				break;
			case PlayerCarStatus.OpenDoor:
				// Each later case advances only when the clip ends (normalizedTime >= 1), and
				// moves the door or passenger only past a set fraction of it, here 20 percent.
				if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
				{
					animator.ForceStateNormalizedTime(0);
					animator.SetFloat("CarStatus", 2);
					playerCarStatus++;
				}
				else if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.2f)
				{
					// At 250 degrees per second the door reaches -45 degrees about Y in roughly
					// 0.18 seconds.
					doorPoint.localRotation = Quaternion.RotateTowards(doorPoint.transform.localRotation, Quaternion.Euler(0, -45, 0), Time.deltaTime * 250);
				}
				break;
			case PlayerCarStatus.inCar:
				if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
				{
					animator.ForceStateNormalizedTime(0);
					animator.SetFloat("CarStatus", 3);
					playerCarStatus++;
				}
				else if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.3f)
				{
					transform.position = Vector3.MoveTowards(transform.position, sitPoint.position, Time.deltaTime * 3);
					transform.rotation = Quaternion.RotateTowards(transform.rotation, sitPoint.rotation, Time.deltaTime * 250);
				}
				break;
			case PlayerCarStatus.RollDoor:
				if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
				{
					animator.ForceStateNormalizedTime(0);
					animator.SetFloat("CarStatus", 4);
					playerCarStatus++;
				}
				else if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
				{
					doorPoint.localRotation = Quaternion.RotateTowards(doorPoint.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 250);
				}
				break;
			case PlayerCarStatus.Sit:
				if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
				{
					// Disabling this component stops Update, so a passenger meant to stay in the
					// car stays seated here and the state never advances.
					if (GlobalConstant.passengerInCar)
					{
						GetComponent<AIPassenger>().enabled = false;
					}
					animator.applyRootMotion = false;
					Transform carTransform = transform.root;

					carTransform.GetComponent<Rigidbody>().isKinematic = false;
					carTransform.GetComponent<DestroyGameObject>().clearDistance = 50000;

					// isRun limits this to one pass: it starts the get-out clip and makes the car
					// kinematic, with a clear distance of 150.
					if (!GlobalConstant.passengerInCar && !isRun)
					{
						isRun = true;
						animator.SetFloat("CarStatus", 5);
						animator.ForceStateNormalizedTime(0);
						carTransform = transform.root;

						carTransform.GetComponent<Rigidbody>().isKinematic = true;
						carTransform.GetComponent<DestroyGameObject>().clearDistance = 150;
						playerCarStatus++;

					}
				}

				break;
			case PlayerCarStatus.OutCar:
				if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
				{
					animator.SetFloat("CarStatus", 6);
					animator.ForceStateNormalizedTime(0);
					playerCarStatus++;
				}
				else if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.3f)
				{
					transform.position = Vector3.MoveTowards(transform.position, triggerHandle.position, Time.deltaTime * 3);
					transform.rotation = Quaternion.RotateTowards(transform.rotation, triggerHandle.rotation, Time.deltaTime * 250);
				}
				else if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.1f)
				{
					doorPoint.localRotation = Quaternion.RotateTowards(doorPoint.localRotation, Quaternion.Euler(0, -45, 0), Time.deltaTime * 250);
				}
				break;
			case PlayerCarStatus.CloseDoor:
				// This state never advances, so past half the clip these steps repeat every frame
				// until the object is destroyed.
				if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f)
				{
					doorPoint.localRotation = Quaternion.RotateTowards(doorPoint.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 250);
					Transform carTransform = transform.root;

					carTransform.GetComponent<Rigidbody>().isKinematic = false;
					carTransform.GetComponent<Rigidbody>().velocity = Vector3.zero;
					GetComponent<CapsuleCollider>().enabled = true;
					GetComponent<Rigidbody>().isKinematic = true;
					transform.parent = null;
					if(!isDestroy)
                    {
						isDestroy = true;
						DestroyObject();
					}
				}
				break;
		}
	}

	void DestroyObject()
    {
		Destroy(gameObject, 10);
	}
	// Update is called once per frame
	void Update()
	{

		if (doorPoint != null)
		{
			if (!isStop)
			{
				// The destination is refreshed every frame, so the passenger follows the door
				// point if it moves.
				navMeshAgent.SetDestination(doorPoint.position);
			}
			else
			{
				rigidBody.isKinematic = true;
				navMeshAgent.enabled = false;
				GetComponent<CapsuleCollider>().enabled = false;
				
				GetinCar();
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "passengerSitPoint")
		{
			isStop = true;
			animator.SetBool("walk", false);
		}
	}

	public enum PlayerCarStatus
	{


		Idle, OpenDoor, inCar, RollDoor, Sit, OutCar, CloseDoor

	}
}
