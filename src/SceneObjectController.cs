/*
 * Every 0.2 seconds, a coroutine started in Start refreshes the list of "scene"-tagged objects
 * whose colliders overlap a sphere around the center point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SceneObjectController : MonoBehaviour
{

    private Collider[] objects;
    public List<GameObject> AllOnObject;
    public Transform areaCenterPoint;
    public float radius = 30.0f;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(FindNearestObject());
    }

    public IEnumerator FindNearestObject()
    {
        while (true)
        {
            objects = Physics.OverlapSphere(areaCenterPoint.transform.position, radius);

            // The list is rebuilt each pass, so objects that leave the sphere drop out; an object
            // with two colliders appears twice.
            AllOnObject = objects.Where(e => e.gameObject.CompareTag("scene")).Select(d => d.gameObject).ToList();

            yield return new WaitForSeconds(0.2f);
        }
    }

}
