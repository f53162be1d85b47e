/*
 * Melee enemy that casts a ray toward the player each frame. When the first thing hit on the given
 * layers is the visible player, it strikes on a cooldown if within range and otherwise walks
 * toward them. After losing sight, it keeps walking the way it faces for chaselength seconds.
 */
using UnityEngine;
using UnityEngine.UI;


public class Zombie : MonoBehaviour {

    Transform target;
    public float LOS;
    public float range;
    public int damage;
    public float speed;
    public float startCooldown;
    public float chaselength;
    public SpriteRenderer sprite;
    public Rigidbody2D rigid;
    float cooldown;
    float chase;
    bool chasing;
    Vector3 ToTarget;
    Vector3 TargetVector;
    RaycastHit2D hit;

    public LayerMask layer;

    // Use this for initialization
    void Start () {
        target = GameObject.Find("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {

        TargetVector = target.position - transform.position;
        ToTarget = Vector3.Normalize(TargetVector);

        // The ray is limited to LOS units, so a player farther away, or behind something on the
        // mask, is not seen.
        hit = Physics2D.Raycast(transform.position, ToTarget, LOS, layer);

        if (hit.transform != null && hit.transform.tag == "Player")
        {
            // An invisible Rogue is ignored, and velocity is left as it was.
            if (target.GetComponent<PlayerController>().visible)
            {
                if (TargetVector.magnitude < range)
                {
                    if (cooldown <= 0f)
                    {
                        target.GetComponent<PlayerController>().TakeDamage(damage);
                        cooldown = startCooldown;
                    }
                }
                else
                {
                    if (ToTarget.x < 0f)
                    {
                        // flipX false means facing left here, and the chase below relies on that
                        // pairing.
                        sprite.flipX = false;
                        rigid.velocity = new Vector2(-speed, rigid.velocity.y);
                        chasing = true;
                    }
                    else
                    {
                        sprite.flipX = true;
                        rigid.velocity = new Vector2(speed, rigid.velocity.y);
                        chasing = true;
                    }
                }
            }
        }
        else
        {
            if (chasing)
            {
                // The chase timer starts only on the frame sight is lost, so it runs once per loss
                // of sight.
                chase = chaselength;
                chasing = false;
            }

            if (chase > 0f)
            {
                if (sprite.flipX)
                {
                    rigid.velocity = new Vector2(speed, rigid.velocity.y);
                }
                else
                {
                    rigid.velocity = new Vector2(-speed, rigid.velocity.y);
                }
            }
            else
            {
                rigid.velocity = new Vector2(0f, rigid.velocity.y);
            }
        }


        chase -= chase > 0f ? Time.deltaTime : 0f;
        cooldown -= cooldown > 0f ? Time.deltaTime : 0f;
    }
}
