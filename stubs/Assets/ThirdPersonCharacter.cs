// Stand-in for the standard characters (ThirdPersonCharacter, HeadLookController).
using UnityEngine;

public class ThirdPersonCharacter : MonoBehaviour
{
    public float m_MoveSpeedMultiplier = 1f;

    // no animation or physics here: the move is applied to the transform
    public void Move(Vector3 move, bool crouch, bool jump)
    {
        transform.position += move * m_MoveSpeedMultiplier * Time.deltaTime;
    }
}

public class HeadLookController : MonoBehaviour
{
}
