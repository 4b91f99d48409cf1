/*
 * A pickup that, on touching the player, spawns a 4-second effect, adds one shield to the player's
 * static count and destroys itself. Touching a wall destroys it with no effect.
 */
using UnityEngine;


public class Powerup : MonoBehaviour
{
    public GameObject pickupEffect;
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Pickup();
        }
        if (other.CompareTag("Parede"))
        {
            Destroy(this.gameObject);
        }
    }
    private void Pickup()
    {
       GameObject effect = Instantiate(pickupEffect, transform.position, Quaternion.identity);
        Destroy(effect, 4f);
        Player.AddShield();
        Destroy(this.gameObject);
        
    }

   
}
