using UnityEngine;

public partial class AICharacterControl
{
    Vector3 randomDirection;  // wander point
    Vector3 forceDiraction;   // push away from a hit
    Quaternion targetlook;    // facing toward the player
}
