/*
 * Ranged enemy that acts while the player is visible and its ray on the layer mask, within LOS,
 * first hits the player. It then throws a projectile toward the player's side once per cooldown.
 * The spawned object needs an OldBarrel component, which receives this enemy's damage.
 */
using UnityEngine;

public class Dwarf : MonoBehaviour
{   
    Transform target;
    public float LOS;
    public float startCooldown;
    public float projspeed;
    public SpriteRenderer sprite;

    float cooldown;
    public float damage;
    Vector3 ToTarget;
    Vector3 TargetVector;
    RaycastHit2D hit;
    public LayerMask layer;

    public Rigidbody2D projectile;


    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {   if (target.GetComponent<PlayerController>().visible){
        TargetVector = target.position - transform.position;
        ToTarget = Vector3.Normalize(TargetVector);
        hit = Physics2D.Raycast(transform.position, ToTarget, LOS, layer);
        Debug.DrawRay(transform.position, ToTarget * LOS, Color.red);

        if (hit.transform != null && hit.transform.tag == "Player")
        {
            if (cooldown <= 0)
            {
                Rigidbody2D instance;
                // Only the sign of x picks the side. The shot spawns one unit out along
                // transform.right and moves horizontally, ignoring the vertical offset. flipX true
                // means facing right.
                if (ToTarget.x < 0)
                {
                    sprite.flipX = false;
                    instance = Instantiate(projectile, transform.position - transform.right * 1, transform.rotation);
                    instance.velocity = (-transform.right * projspeed);
                }
                else
                {
                    sprite.flipX = true;
                    instance = Instantiate(projectile, transform.position + transform.right * 1, transform.rotation);
                    instance.velocity = (transform.right * projspeed);
                }
                instance.gameObject.GetComponent<OldBarrel>().damage = damage;
                cooldown = startCooldown;
            }
        }
        }
        // Counts down even while the player is hidden and stops at the first non-positive value:
        // 0.01 minus a 0.016 frame leaves -0.006.
        cooldown -= (cooldown <= 0) ? 0 : Time.deltaTime;
    }
}
