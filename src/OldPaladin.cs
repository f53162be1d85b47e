/*
 * Melee enemy that patrols platforms and chases the player, with Update choosing the behaviour
 * each frame. Without line of sight, or with the player more than 5.7 units above, it patrols.
 * Within range it strikes once per cooldown; otherwise it faces the player and moves through
 * Patrol. Patrol probes for floor and walls ahead and turns around before moving.
 */
using UnityEngine;

public class OldPaladin : MonoBehaviour
{
    Transform target;
    public float LOS;
    public float range;
    public int damage;
    public float speed;
    public float startCooldown;
    public SpriteRenderer sprite;
    public Rigidbody2D rigid;

    float cooldown;
    Vector3 ToTarget;
    Vector3 TargetVector;
    RaycastHit2D hit;
    RaycastHit2D floor;
    RaycastHit2D wall;
    public LayerMask layer;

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

        if (hit.transform != null && hit.transform.tag == "Player")
        {
            if (TargetVector.y > 5.7f)
            {
                Patrol();
            }
            else
            {
                if (TargetVector.magnitude < range)
                {
                    // Horizontal velocity is not set while in range.
                    if (cooldown <= 0)
                    {
                        target.GetComponent<PlayerController>().TakeDamage(damage);
                        cooldown = startCooldown;
                    }
                }
                else
                {
                    if (ToTarget.x < 0)
                    {
                        sprite.flipX = false;
                        Patrol();
                    }
                    else
                    {
                        sprite.flipX = true;
                        Patrol();
                    }
                }
            }
        }
        else
        {
            Patrol();
        }
        cooldown -= (cooldown <= 0) ? 0 : Time.deltaTime;
    }

    void Patrol()
    {
        print("patrol");
        // flipX true means facing right. The floor probe runs two units diagonally down and
        // forward and the wall probe 1.5 units straight ahead, both on the Obstacle layer only.
        if (sprite.flipX)
        {
            
            floor = Physics2D.Raycast(transform.position, transform.right - transform.up , 2, 1 << LayerMask.NameToLayer("Obstacle"));
            wall = Physics2D.Raycast(transform.position, transform.right, 1.5f, 1 << LayerMask.NameToLayer("Obstacle"));

        }
        else
        {
            
            floor = Physics2D.Raycast(transform.position, -transform.right - transform.up, 2, 1 << LayerMask.NameToLayer("Obstacle"));
            wall = Physics2D.Raycast(transform.position, -transform.right, 1.5f, 1 << LayerMask.NameToLayer("Obstacle"));

        }
        // The turn happens before the velocity is set, so the enemy heads away from a ledge or
        // wall in the same frame. While chasing, this overrides the facing Update just chose until
        // the next frame turns it back.
        if (floor.transform == null || wall.transform != null)
        {
            sprite.flipX = !(sprite.flipX);
        }
        if (sprite.flipX)
        {
            rigid.velocity = new Vector2(speed , rigid.velocity.y);
        }
        else
        {
            rigid.velocity = new Vector2(-speed , rigid.velocity.y);
        }
    }
}
