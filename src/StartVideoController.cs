/*
 * Detaches this object to the scene root every time it is enabled.
 */
using UnityEngine;

public class StartVideoController : MonoBehaviour
{

    private void OnEnable()
    {

        transform.parent = null;
    }
}
