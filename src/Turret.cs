/*
 * Stationary shooter that, while the player is visible, turns toward the player. It fires along
 * its own right axis when aimed, in sight and off cooldown. The prefab's name decides whether the
 * damage goes into a Bolt or a Cannonball component.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    Transform target;
    public float speed;
    public float range;
    public float projspeed;
    public float startCooldown;

    float cooldown;
    float angle;
    bool tolerance;
    Quaternion newRotate;
    Vector3 ToTarget;
    RaycastHit2D hit;
    public LayerMask layer;

    public Rigidbody2D projectile;
    public float damage;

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
            ToTarget = Vector3.Normalize(target.position - transform.position);
            // Atan2 gives the heading in degrees from -180 to 180: a player straight above yields
            // 90, so rotating by it points transform.right at the player.
            angle = Mathf.Atan2(ToTarget.y, ToTarget.x) * Mathf.Rad2Deg;
            newRotate = Quaternion.AngleAxis(angle, Vector3.forward);
            // Moves a fraction of the remaining turn each frame. Speed 5 at a 0.02 s frame covers
            // 10% of the gap, so the turn eases in, and Slerp's clamped t keeps it from
            // overshooting.
            transform.rotation = Quaternion.Slerp(transform.rotation, newRotate, Time.deltaTime * speed);
            hit = Physics2D.Raycast(transform.position, ToTarget, range, layer);
            // Compares the whole rotations, so a mirrored heading does not count; the turret fires
            // only when it is within a degree of its target.
            if (Quaternion.Angle(transform.rotation, newRotate) < 1f) { tolerance = true; }
            else { tolerance = false; }
            Debug.DrawRay(transform.position, ToTarget * range, Color.green);

            if (hit.transform != null && tolerance && hit.transform.tag == "Player" && cooldown <= 0)
            {
                Rigidbody2D instance = Instantiate(projectile, transform.position + transform.right * 1.5f, transform.rotation);
                // Any other prefab name takes the Cannonball path.
                if (projectile.name == "Bolt")
                {
                    instance.gameObject.GetComponent<Bolt>().damage = damage;
                }
                else
                {
                    instance.gameObject.GetComponent<Cannonball>().damage = damage;
                }
                instance.velocity = (transform.right * projspeed);
                cooldown = startCooldown;
            }
        }
        cooldown -= (cooldown <= 0) ? 0 : Time.deltaTime;
    }
}
