using UnityEngine;

public class GymController : MonoBehaviour
{
    #region to run the exercrise

    // vairbale of player current transform
    Transform playerCurrentPosition;
    public Transform[] exercisePositions;


    // variable of animator
    public Animator animator;
    // Start is called before the first frame update
    void Start()
    {
    }
    #endregion
}
