/*
 * Inspector-filled list of one cargo set's pieces, which Loadanimation releases and counts.
 */
using UnityEngine;

public class objectsize : MonoBehaviour
{
    public GameObject[] size;
	void Start ()
    {
		
	}

	void Update ()
    {
		
	}
}
