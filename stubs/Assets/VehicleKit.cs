// Stand-in for the vehicle and traffic kit (control mode, AI vehicles, nodes, vehicle and bike cameras).
using UnityEngine;

public enum ControlMode { simple, touch }

public enum VehicleStatus { AI, Player }

public enum WayMove { Left, Right }

public class GameControl : MonoBehaviour
{
    public static GameControl manager;
    public ControlMode controlMode;

    void Awake()
    {
        manager = this;
    }

    internal static void Reset()
    {
        manager = null;
    }
}

public class AIContoller : MonoBehaviour
{
    public static AIContoller manager;
    public VehicleCamera vehicleCamera;

    void Awake()
    {
        manager = this;
    }

    internal static void Reset()
    {
        manager = null;
    }
}

public class AIVehicle : MonoBehaviour
{
    public VehicleStatus vehicleStatus;
    public WayMove wayMove;
    public string myStatue;
    public Transform currentNode;
    public Transform nextNode;
    public GameObject LastCamera;
}

public class Node : MonoBehaviour
{
    public Transform previousNode;
    public Transform nextNode;
    public float widthDistance;
}

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;
    public float Angle;
}

public class BikeCamera : MonoBehaviour
{
    public Transform target;
}

/// <summary>
/// Empty here, so nothing drives a vehicle in this stub, unlike the kit's vehicle controller, which
/// moves the car from input.
/// </summary>
public class VehicleControl : MonoBehaviour
{
}

public class BikeAnimation : MonoBehaviour
{
}

public class CreateAI : MonoBehaviour
{
}

public class DestroyGameObject : MonoBehaviour
{
    public float clearDistance;
}
