using UnityEngine;

public class BikeRiderDeathController : MonoBehaviour
{
    public StatusInGame status;
    public bool isDead;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // isDead is a one-shot flag: it is cleared and hp is set to 0 in the same frame.
        if (isDead)
        {
            isDead = false;
            status.hp = 0;
        }
    }
}
