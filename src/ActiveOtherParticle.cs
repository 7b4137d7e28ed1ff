using UnityEngine;

public class ActiveOtherParticle : MonoBehaviour
{
    public GameObject Obj;
    // Start is called before the first frame update
    void Start()
    {
        // Obj is switched on once, 0.3 seconds after this component starts.
        Invoke("ActiveOther", 0.3f);
    }


    void  ActiveOther()
    {
        Obj.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
