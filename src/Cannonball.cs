/*
 * Projectile that damages the player on a direct hit. On striking a jumpable collider it deals
 * splash damage if the player is the first object on the layer mask within radius in the player's
 * direction.
 */
using UnityEngine;

public class Cannonball : MonoBehaviour
{
    public float damage;
    public float radius;
    public LayerMask layer;

    Transform target;
    Vector3 ToTarget;
    RaycastHit2D hit;


    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Player").transform;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Player")
        {
            other.GetComponent<PlayerController>().TakeDamage(damage);
            Destroy(gameObject);
        }
        else if (other.transform.tag == "jumpable")
        {
            ToTarget = Vector3.Normalize(target.position - transform.position);
            hit = Physics2D.Raycast(transform.position, ToTarget, radius, layer);
            if (hit.transform != null && hit.transform.tag == "Player")
            {
                hit.transform.GetComponent<PlayerController>().TakeDamage(damage);
            }
            // Destroyed whether or not the splash reached the player.
            Destroy(gameObject);
        }
    }
}
