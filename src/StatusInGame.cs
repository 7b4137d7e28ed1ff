using UnityEngine;

public class StatusInGame : MonoBehaviour
{
    public float hp = 100;

    // Use this for initialization
    void Start()
    {
        GlobalConstant.enemyHealth = hp;

    }


}
