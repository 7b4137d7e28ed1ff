using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Hides every scene mesh once, then turns on renderers whose colliders lie within radius of this
/// object.
/// </summary>
public class CullingObject : MonoBehaviour
{
    public GameObject SceneObject;
    public GameController gamecontroller;
    public float radius = 100f;
    private Collider[] objects;
    public List<MeshRenderer> AllOnObject;
    public MeshRenderer[] allSceneObject;

    // Start is called before the first frame update
    void Start()
    {
        // Runs once, 3 seconds after Start; a GameController must exist by then.
        Invoke("GetAllMeshRender",3);
    }
    void GetAllMeshRender()
    {
        gamecontroller = FindObjectOfType<GameController>();
        SceneObject = gamecontroller.CompleteScene;
        allSceneObject = SceneObject.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < allSceneObject.Length; i++)
        {
            allSceneObject[i].enabled = false;
        }
        StartCoroutine(FindNearestObject());
    }
    public void activeObject()
    {
        objects = Physics.OverlapSphere(transform.position, radius);
        //find the all the mesh renderer in old container which is enabled that we active in every frame manually//
        AllOnObject = objects.Where(e => e.GetComponent<MeshRenderer>() != null).Select(d => d.GetComponent<MeshRenderer>()).ToList();
        //find the nearest object and active the mesh renderer component for that object//
        if (AllOnObject.Count > 0)
        {
            foreach (MeshRenderer obj in AllOnObject)
            {

                // Renderers are only turned on here, never off again, so meshes stay visible after
                // the player moves away.
                obj.enabled = true;
            }
        }
    }
    /// <summary>
    /// Repeats the same check every frame without end, and only while running as a coroutine.
    /// </summary>
    public IEnumerator FindNearestObject()
    {
        while (true)
        {

            //find neary object with range//
            objects = Physics.OverlapSphere(transform.position, radius);
            //find the all the mesh renderer in old container which is enabled that we active in every frame manually//
            AllOnObject = objects.Where(e => e.GetComponent<MeshRenderer>() != null).Select(d => d.GetComponent<MeshRenderer>()).ToList();
            //find the nearest object and active the mesh renderer component for that object//
            if (AllOnObject.Count > 0)
            {
                foreach (MeshRenderer obj in AllOnObject)
                {
                    
                    obj.enabled = true;
                }
            }
            yield return null;
        }
    }
}
