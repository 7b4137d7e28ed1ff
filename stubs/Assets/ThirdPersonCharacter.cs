// Stand-in for the standard characters (ThirdPersonCharacter, HeadLookController).
using UnityEngine;

public class ThirdPersonCharacter : MonoBehaviour
{
    public float m_MoveSpeedMultiplier = 1f;

    // no animation here: the move, cut to length 1, is applied to the transform unless the body is kinematic
    public void Move(Vector3 move, bool crouch, bool jump)
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body != null && body.isKinematic) return;
        if (move.magnitude > 1f) move = move.normalized;
        transform.position += move * m_MoveSpeedMultiplier * Time.deltaTime;
    }
}

public class HeadLookController : MonoBehaviour
{
}
