/*
 * Bouncing projectile that damages and destroys itself on hitting the player. On every collision,
 * including the first, it reverses the x velocity cached in the last Update.
 */
using UnityEngine;

public class OldBarrel : MonoBehaviour {

    public float damage;
    public Rigidbody2D rigid;
    private float velocity;

    void Update() {
        rigid = GetComponent<Rigidbody2D> ();
        velocity = rigid.velocity.x;
    }

    void OnCollisionEnter2D(Collision2D other) {
        if(other.transform.tag == "Player") {
            other.collider.GetComponent<PlayerController>().TakeDamage(damage);
            Destroy(gameObject);
        }
        rigid.velocity = new Vector2(-velocity, rigid.velocity.y);
       }
 
}
