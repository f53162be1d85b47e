/*
 * Enemy with two modes switched by the bat flag. As a bat it waits until its ray on the layer mask
 * reaches the player within LOS and no more than 3 units away horizontally. It then becomes a
 * vampire with an upright sprite, gravity and a taller hitbox. As a vampire it walks toward the
 * player and strikes within range once per cooldown. Once the ray stops reaching the player, it
 * turns back into a bat that floats upward.
 */
using UnityEngine;

public class OldVampire : MonoBehaviour
{
    Transform target;
    public float LOS;
    public float range;
    public int damage;
    public float speed;
    public float startCooldown;
    public SpriteRenderer sprite;
    public Rigidbody2D rigid;
    public Sprite batsprite;
    public Sprite vampsprite;
    public BoxCollider2D hitbox;

    float cooldown;
    Vector3 ToTarget;
    Vector3 TargetVector;
    RaycastHit2D hit;
    RaycastHit2D floor;
    public LayerMask layer;
    private bool bat = true;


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
        // Computed before the mode dispatch, so Bat and Vamp both read this frame's ray.
        hit = Physics2D.Raycast(transform.position, ToTarget, LOS, layer);
        Debug.DrawRay(transform.position, ToTarget * LOS, Color.red);

        if (bat)
        {
            Bat();
        }
        else
        {
            Vamp();
        }

        cooldown -= (cooldown <= 0) ? 0 : Time.deltaTime;
    }

    private void Bat()
    {
        if (hit.transform != null && hit.transform.tag == "Player")
        {
            // Too far sideways, so it stays a bat this frame: a player 4 units to the left is
            // ignored even in clear sight.
            if (System.Math.Abs(TargetVector.x) > 3) { return; }
            // The two branches differ only in facing, with flipX false toward a player on the
            // left.
            if (ToTarget.x < 0)
            {
                sprite.flipX = false;
                sprite.flipY = false;
                sprite.sprite = vampsprite;
                rigid.gravityScale = 3;
                bat = false;
                hitbox.size = new Vector2(hitbox.size.x, 0.3f);
            }
            else
            {
                sprite.flipX = true;
                sprite.flipY = false;
                sprite.sprite = vampsprite;
                rigid.gravityScale = 3;
                bat = false;
                hitbox.size = new Vector2(hitbox.size.x, 0.3f);
            }
        }
    }

    private void Vamp()
    {
        if (hit.transform != null && hit.transform.tag == "Player")
        {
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
                    rigid.velocity = new Vector2(-speed, rigid.velocity.y);
                }
                else
                {
                    sprite.flipX = true;
                    rigid.velocity = new Vector2(speed, rigid.velocity.y);
                }
            }
        }
        else
        {
            bat = true;
            sprite.flipY = true;
            sprite.sprite = batsprite ;
            // A negative gravity scale makes the body accelerate upward. Horizontal motion stops
            // and the hitbox height halves from 0.3 to 0.15.
            rigid.gravityScale = -5;
            rigid.velocity = new Vector2(0, rigid.velocity.y);
            hitbox.size = new Vector2(hitbox.size.x, 0.15f);
        }
        
    }
}
