// Stand-in for the HWR weapon system (WeaponController, WeaponSystem.Pool).
using UnityEngine;

namespace HWRWeaponSystem
{
    public class WeaponController : MonoBehaviour
    {
        public int[] purchaseWeaponList;
        public int CurrentWeapon;
        internal int launched;

        // no bullets here: counts the launches of the chosen weapon
        public void LaunchWeapon(int index)
        {
            CurrentWeapon = index;
            launched++;
        }
    }

    public static class WeaponSystem
    {
        public static ObjectPool Pool;

        internal static void Reset()
        {
            Pool = null;
        }
    }

    public class ObjectPool : MonoBehaviour
    {
        void Awake()
        {
            WeaponSystem.Pool = this;
        }

        public GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation, float lifeTime = 0)
        {
            GameObject obj = Object.Instantiate(prefab, position, rotation);
            if (lifeTime > 0)
            {
                Object.Destroy(obj, lifeTime);
            }
            return obj;
        }
    }
}
