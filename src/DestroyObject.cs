/*
 * Destroys its GameObject time seconds after Start, which is 3 by default.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
    public float time = 3.0f;

    void Start()
    {
        Destroy(gameObject, time);
    }

}
