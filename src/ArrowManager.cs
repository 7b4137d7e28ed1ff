/*
 * Turns an arrow each frame to face a target, and shows or hides a bag object on request; in mode
 * 3 the component switches itself off.
 */
using UnityEngine;

public class ArrowManager : MonoBehaviour
{
    public Transform target;
    public GameObject arrow;
    public GameObject bag;
    float step;
    float speed = 200f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalConstant.Mode == 3)
        {
            this.enabled = false;
            return;
        }
        Vector3 targetDir = target.position - arrow.transform.position;

        step = speed * Time.deltaTime;
        // step is in radians, so at 200 per second a 60 fps frame allows about 3.3 radians, more
        // than a half turn, and the arrow in effect snaps to the target.
        Vector3 newDir = Vector3.RotateTowards(arrow.transform.forward, targetDir, step, 0);
        arrow.transform.rotation = Quaternion.LookRotation(newDir);
    }
    public void BagOn()
    {
        bag.SetActive(true);
    }
    public void BagOf()
    {
        bag.SetActive(false);
    }
}
