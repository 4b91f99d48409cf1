/*
 * Fires a bullet from the fire point on a Z, Space or Fire1 press, at most once every 0.2 seconds
 * and only while time runs. Each bullet gets one impulse along the fire point's up direction.
 */
using UnityEngine;


public class ShootScript : MonoBehaviour
{
    public Transform firePoint;
    public GameObject bulletPrefab;
    public float nextFire;
    public float bulletForce = 20f;
    // Update is called once per frame
    void Update()
    {
        // Only key-down events count, so holding a key fires once.
        if(Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Fire1"))
        {
            if(Time.timeScale == 1)
            {
                if (Time.time > nextFire)
                {
                    Shoot();
                    nextFire = Time.time + 0.2F; 
                }
            }
        }
    }

    public void Shoot()
    {
        GameObject bullet = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
        Rigidbody2D rb2d = bullet.GetComponent<Rigidbody2D>();

        rb2d.AddForce(firePoint.up* bulletForce, ForceMode2D.Impulse);
    }
}
