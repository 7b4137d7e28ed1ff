/*
 * Attached to a cargo piece: on hitting an object tagged ground it lowers the shared remaining
 * count, drops its Rigidbody and moves under ObjectFall. The hit that brings the count to exactly
 * 0 sets isGameOver two seconds later.
 */
using UnityEngine;

public class gameover : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            GlobalConstant.totalcargoitems--;
            Destroy(gameObject.GetComponent<Rigidbody>());
            gameObject.transform.parent = GameObject.Find("ObjectFall").transform;
            if (GlobalConstant.totalcargoitems == 0)
            {
                Invoke("ok", 2f);
            }
        }
    }

    private void ok()
    {
        Debug.Log("aya");
        GlobalConstant.isGameOver = true;
    }
}
