/*
 * Only holds a public Camera reference and has no behaviour of its own.
 */
using UnityEngine;

public class MegaRampFinishedPoint : MonoBehaviour
{
    public Camera mainCamera;
}
