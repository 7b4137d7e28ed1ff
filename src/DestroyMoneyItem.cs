/*
 * Destroys its own GameObject whenever DestroyItem is called.
 */
using UnityEngine;

public class DestroyMoneyItem : MonoBehaviour
{
   
    public void DestroyItem()
    {
        Destroy(gameObject);
    }

}
