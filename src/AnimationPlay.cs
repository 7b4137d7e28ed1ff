/*
 * Starts the default clip of the Animation component on the same object when the object starts.
 */
using UnityEngine;

public class AnimationPlay : MonoBehaviour
{
    private Animation anim;

    private void Start()
    {
        anim = GetComponent<Animation>();
        anim.Play();
    }

    private void Update()
    {
    }
}
