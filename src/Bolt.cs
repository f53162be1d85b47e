/*
 * Projectile that damages the player on contact and is destroyed by the player or by any collider
 * tagged jumpable; other triggers pass through.
 */
using UnityEngine;

public class Bolt : MonoBehaviour
{
    public float damage;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Player")
        {
            other.GetComponent<PlayerController>().TakeDamage(damage);
            Destroy(gameObject);
        } else if (other.transform.tag == "jumpable")
        {
            Destroy(gameObject);
        }
    }

}
