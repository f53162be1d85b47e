/*
 * Ranged enemy that keeps its distance once its ray on the layer mask reaches the player within
 * LOS. Inside runrange it runs away; between runrange and range it fires a projectile toward the
 * player's side once per cooldown. Each shot uses one ammo, and the enemy destroys itself when the
 * count reaches zero.
 */
using UnityEngine;

public class OldSkeleton : MonoBehaviour
{
    Transform target;
    public float LOS;
    public float range;
    public int damage;
    public float speed;
    public float startCooldown;
    public float runrange;
    public float projspeed;
    public int ammo;
    public SpriteRenderer sprite;
    public Rigidbody2D rigid;

    float cooldown;
    Vector3 ToTarget;
    Vector3 TargetVector;
    RaycastHit2D hit;
    RaycastHit2D floor;
    public LayerMask layer;

    public Rigidbody2D projectile;

    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        TargetVector = target.position - transform.position;
        ToTarget = Vector3.Normalize(TargetVector);
        hit = Physics2D.Raycast(transform.position, ToTarget, LOS, layer);
        Debug.DrawRay(transform.position, ToTarget * LOS, Color.red);

        if (hit.transform != null && hit.transform.tag == "Player")
        {
            if (TargetVector.magnitude < runrange)
            {
                // Facing and velocity point away from the player: a player on the left gives flipX
                // true and +speed.
                if (ToTarget.x < 0)
                {
                    sprite.flipX = true;
                    rigid.velocity = new Vector2(speed , rigid.velocity.y);
                }
                else
                {
                    sprite.flipX = false;
                    rigid.velocity = new Vector2(-speed , rigid.velocity.y);
                }
            }
            else
            {
                if (TargetVector.magnitude < range)
                {
                    if (cooldown <= 0)
                    {
                        // The projectile spawns one unit to the player's side along
                        // transform.right and moves horizontally at projspeed.
                        if (ToTarget.x < 0)
                        {
                            sprite.flipX = false;
                            Rigidbody2D instance = Instantiate(projectile, transform.position - transform.right * 1, transform.rotation);
                            instance.velocity = (-transform.right * projspeed);
                        } else
                        {
                            sprite.flipX = true;
                            Rigidbody2D instance = Instantiate(projectile, transform.position + transform.right * 1, transform.rotation);
                            instance.velocity = (transform.right * projspeed);
                        }
                        cooldown = startCooldown;
                        ammo--;
                        // Exact comparison: ammo 3 allows three shots and destroys the enemy on
                        // the third.
                        if (ammo == 0){
                            Destroy(gameObject);
                        }
                    }
                }
            }
        }
        // Only counts down while positive, so the first shot can fire as soon as the player is in
        // range.
        cooldown -= (cooldown <= 0) ? 0 : Time.deltaTime;
    }
}
