/*
 * Counts a destroyed bottle toward the kill target, spawns a particle effect at Pos for two
 * seconds, and removes the bottle.
 */
using UnityEngine;

public class BottleEffectController : MonoBehaviour
{
    public GameObject paticleEffect;
    public Transform Pos;
    GameObject effect;

    public void BottleBlast()
    {
        GlobalConstant.totalKill++;
        effect = Instantiate(paticleEffect, Pos.position,Quaternion.Euler(-90,0,0));
        // Reaching or passing targetKill marks the game as won.
        if (GlobalConstant.totalKill >= GlobalConstant.targetKill)
        {
            GlobalConstant.isGameSuccess = true;
        }
        Destroy(effect,2);
        Destroy(gameObject);
    }

}
