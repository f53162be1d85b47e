/*
 * Rolling projectile that damages and destroys itself on hitting the player, and reverses its x
 * velocity on each collision after the first.
 */
using UnityEngine;

public class Barrel : MonoBehaviour
{
    public float damage;
    
    private Rigidbody2D rigid;
    private int collidecount;
    private float velocity;

    void Update()
    {
        // Cached each frame, so the collision handler reverses the speed read in the last Update
        // rather than the current one.
        rigid = GetComponent<Rigidbody2D>();
        velocity = rigid.velocity.x;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        rigid = GetComponent<Rigidbody2D>();
        if (other.transform.tag == "Player")
        {
            other.collider.GetComponent<PlayerController>().TakeDamage(damage);
            Destroy(gameObject);
        }
        if (collidecount != 0)
        {
            rigid.velocity = new Vector2(-velocity, rigid.velocity.y);
        }
        collidecount++;
    }

}
