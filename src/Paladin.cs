/*
 * Melee enemy that patrols and chases, choosing its behaviour each frame from a ray on the layer
 * mask and the player's visible flag. Without sight, or with the player more than 6 units above,
 * it patrols. Within range it strikes once per cooldown; otherwise it faces the player and moves
 * via Patrol with targeted set. The targeted flag makes Patrol stop at ledges and walls instead of
 * turning around.
 */
using UnityEngine;

public class Paladin : MonoBehaviour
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
    private bool targeted;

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
        // Reset every frame, so Patrol holds still at an edge only for a chase started in this
        // Update.
        targeted = false;

        if (hit.transform != null && hit.transform.tag == "Player" && target.GetComponent<PlayerController>().visible)
        {
            if (TargetVector.y > 6)
            {
                Patrol();
            }
            else
            {
                // Horizontal velocity is not set while in range.
                if (TargetVector.magnitude < range)
                {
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
                        targeted = true;
                        Patrol();
                    }
                    else
                    {
                        sprite.flipX = true;
                        targeted = true;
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
        // flipX true means moving right. Velocity is set before probing, so a turn decided below
        // changes direction only from the next frame.
        if (sprite.flipX)
        {

            rigid.velocity = new Vector2(speed, rigid.velocity.y);
            floor = Physics2D.Raycast(transform.position, transform.right - transform.up, 2, 1 << LayerMask.NameToLayer("Obstacle"));
            wall = Physics2D.Raycast(transform.position, transform.right, 1.5f, 1 << LayerMask.NameToLayer("Obstacle"));
        }
        else
        {

            rigid.velocity = new Vector2(-speed, rigid.velocity.y);
            floor = Physics2D.Raycast(transform.position, -transform.right - transform.up, 2, 1 << LayerMask.NameToLayer("Obstacle"));
            wall = Physics2D.Raycast(transform.position, -transform.right, 1.5f, 1 << LayerMask.NameToLayer("Obstacle"));
        }
        // Blocked means no Obstacle collider two units diagonally down and ahead, or a wall within
        // 1.5 units ahead. A patrol turns around here, while a chase halts so the enemy waits at
        // the edge with the player beyond it.
        if (floor.transform == null || wall.transform != null)
        {
            if (!targeted)
            {
                sprite.flipX = !(sprite.flipX);
            }
            else
            {
                rigid.velocity = new Vector2(0, rigid.velocity.y);
            }
        }
    }
}
