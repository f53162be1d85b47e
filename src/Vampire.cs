/*
 * Enemy with two modes switched by the bat flag. As a bat it waits until the player is visible,
 * reached by its ray on the layer mask within LOS, and no more than 3 units away horizontally. It
 * then turns into a vampire with an upright sprite, gravity 3 and a hitbox 0.3 high. As a vampire
 * it walks toward the player, stopping at ledges, and strikes within range once per cooldown.
 * Losing sight or visibility turns it back into a bat that rises on negative gravity.
 */
using UnityEngine;

public class Vampire : MonoBehaviour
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
        // Shared by Bat and Vamp, which both read this frame's hit.
        hit = Physics2D.Raycast(transform.position, ToTarget, LOS, layer);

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
        if (target.GetComponent<PlayerController>().visible && hit.transform != null && hit.transform.tag == "Player")
        {
            // A horizontal gap over 3 keeps it a bat: a player 4 units to the side is ignored even
            // in clear sight.
            if (System.Math.Abs(TargetVector.x) > 3) { return; }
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
        if (hit.transform != null && hit.transform.tag == "Player" && target.GetComponent<PlayerController>().visible)
        {
            // Horizontal velocity is left as it was while in range.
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

                    // Ledge check: if no Obstacle collider lies within two units diagonally down
                    // and ahead, the step is cancelled, so it waits at the edge instead of walking
                    // off.
                    floor = Physics2D.Raycast(transform.position, -transform.right - transform.up, 2, 1 << LayerMask.NameToLayer("Obstacle"));
                    if (floor.transform == null)
                    {
                        rigid.velocity = new Vector2(0, rigid.velocity.y);
                    }
                }
                else
                {
                    sprite.flipX = true;
                    rigid.velocity = new Vector2(speed, rigid.velocity.y);

                    floor = Physics2D.Raycast(transform.position, transform.right - transform.up, 2, 1 << LayerMask.NameToLayer("Obstacle"));
                    if (floor.transform == null)
                    {
                        rigid.velocity = new Vector2(0, rigid.velocity.y);
                    }
                }
            }
        }
        else
        {
            // Upside-down sprite, gravity scale -5 pushing it upward, horizontal motion stopped
            // and hitbox height halved to 0.15.
            bat = true;
            sprite.flipY = true;
            sprite.sprite = batsprite ;
            rigid.gravityScale = -5;
            rigid.velocity = new Vector2(0, rigid.velocity.y);
            hitbox.size = new Vector2(hitbox.size.x, 0.15f);
        }
        
    }
}
