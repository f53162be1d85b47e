/*
 * Ranged enemy active only while the player is visible and its ray on the layer mask reaches the
 * player within LOS. Inside runrange it flees; otherwise it fires a bolt toward the player's side
 * once per cooldown, with LOS as its only distance limit. Each shot copies damage into the spawned
 * Bolt and uses one ammo. The enemy destroys itself when ammo reaches zero.
 */
using UnityEngine;

public class Skeleton : MonoBehaviour
{
    Transform target;
    public float LOS;
    public float speed;
    public float startCooldown;
    public float runrange;
    public float projspeed;
    public int ammo;
    public float damage;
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
        if (target.GetComponent<PlayerController>().visible)
        {
            TargetVector = target.position - transform.position;
            ToTarget = Vector3.Normalize(TargetVector);
            hit = Physics2D.Raycast(transform.position, ToTarget, LOS, layer);


            if (hit.transform != null && hit.transform.tag == "Player")
            {
                if (TargetVector.magnitude < runrange)
                {
                    // Facing and velocity point away from the player: a player on the left gives
                    // flipX true and +speed.
                    if (ToTarget.x < 0)
                    {
                        sprite.flipX = true;
                        rigid.velocity = new Vector2(speed, rigid.velocity.y);
                    }
                    else
                    {
                        sprite.flipX = false;
                        rigid.velocity = new Vector2(-speed, rigid.velocity.y);
                    }
                }
                else
                {

                    if (cooldown <= 0)
                    {
                        Rigidbody2D instance;
                        // Only the x sign picks the side. The bolt spawns one unit out along
                        // transform.right and flies horizontally, and left shots also mirror the
                        // bolt's sprite.
                        if (ToTarget.x < 0)
                        {
                            sprite.flipX = false;
                            instance = Instantiate(projectile, transform.position - transform.right * 1, transform.rotation);
                            instance.transform.GetComponent<SpriteRenderer>().flipX = true;
                            instance.velocity = (-transform.right * projspeed);
                        }
                        else
                        {
                            sprite.flipX = true;
                            instance = Instantiate(projectile, transform.position + transform.right * 1, transform.rotation);
                            instance.velocity = (transform.right * projspeed);
                        }
                        instance.gameObject.GetComponent<Bolt>().damage = damage;
                        cooldown = startCooldown;
                        ammo--;
                        // Exact test: ammo 2 allows two shots and destroys the enemy on the
                        // second.
                        if (ammo == 0)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
            }
        }
        // Sits outside the visibility check, so the cooldown keeps running while the player is
        // hidden.
        cooldown -= (cooldown <= 0) ? 0 : Time.deltaTime;
    }
}
