/*
 * Spawns a bullet at the main camera's position and facing each time F is pressed, gives it a
 * velocity of speed along its own forward axis, and destroys it after two seconds.
 */
using UnityEngine;

public class ShootingController : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform bulletSpawn;

    public float speed = 10.0f;

    void Start()
    {
        // This overrides any spawn point set in the inspector.
        bulletSpawn = Camera.main.transform;

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            Fire();
        }
    }
    void Fire()
    {
        // Create the Bullet from the Bullet Prefab
        var bullet = Instantiate(
            bulletPrefab,
            bulletSpawn.position,
            bulletSpawn.rotation);

        bullet.GetComponent<Rigidbody>().velocity = bullet.transform.TransformDirection(new Vector3(0, 0, speed));

        // Destroy the bullet after 2 seconds
        Destroy(bullet, 2.0f);
    }
}
