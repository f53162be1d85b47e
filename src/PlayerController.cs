/*
 * Drives the player. Each frame it reads keyboard input for walking, sprinting, jumping, a
 * hero-specific ability and a melee attack, and LateUpdate draws the health and ability bars. The
 * hero string, set before Start runs, picks the starting health, damage and attack speed. Damage
 * is a static field that the attack hitbox script reads when it hits, so ability and Berserker
 * changes take effect on the next hit. Timers count down at the end of Update, and a count of
 * overlapped jumpable triggers decides whether a jump is allowed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public float standJump;
    float jumpSpeed;
    public float moveSpeed;
    public float sprintJump;
    public float sprintSpeed;
    public string hero;
    public Rigidbody2D rigid;
    public SpriteRenderer sprite;
    Animator animator;
    public Text healthText;
    public Text abilityText;
    public Image abilityImage;
    public Image healthImage;

    string direction = "Right";
    /// <summary>
    /// Number of jumpable triggers currently overlapped. It is a count rather than a flag, so
    /// standing across two surfaces and leaving one still allows jumping.
    /// </summary>
    int jumpTouch;
    float duration;
    /// <summary>
    /// Full length of the running ability cooldown, used to scale the ability bar.
    /// </summary>
    float initCooldown = 1f;
    bool cont;
    float cooldown;
    float maxhealth;
    float currenthealth;
    float percentage = 1f;
    public static float damage;
    float attackSpeed;
    float attackCooldown;
    float Speed = 10f;
    bool struck;
    bool attacking;
    [HideInInspector] public bool visible = true;

    int magecount;
    Vector2 currentpos;
    Vector2 end;

    public GameObject attackCollider;

    void Start()
    {
        transform.Translate(Vector2.up * jumpSpeed * Time.deltaTime);
        animator = GetComponent<Animator>();
        Cursor.visible = false;

        // The Warrior gets 60 health, 4 damage and 1 second between attacks. The other heroes
        // trade health for damage, down to the Berserker's 30 and 7.
        if (hero == "Warrior")
        {
            maxhealth = 60f;
            damage = 4f;
            attackSpeed = 1f;
        }
        else if (hero == "Rogue")
        {
            maxhealth = 40f;
            damage = 5f;
            attackSpeed = 0.9f;
        }
        else if (hero == "Mage")
        {
            maxhealth = 40f;
            damage = 6f;
            attackSpeed = 1f;
        }
        else if (hero == "Berserker")
        {
            maxhealth = 30f;
            damage = 7f;
            attackSpeed = 0.8f;
        }

        currenthealth = maxhealth;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.transform.tag == "jumpable")
        {
            jumpTouch--;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "jumpable")
        {
            jumpTouch++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        bool jump = Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.Space);
        bool right = Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow);
        bool left = Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow);
        bool shift = Input.GetKey(KeyCode.LeftShift);
        bool abilities = Input.GetKey(KeyCode.Keypad0);
        bool attack = Input.GetKey(KeyCode.Keypad1);

        // jumpSpeed here is the value set in the previous frame, because the sprint check below
        // assigns it afterwards.
        if (jump && jumpTouch > 0)
        {
            rigid.velocity = new Vector2(rigid.velocity.x, jumpSpeed);
        }

        if (shift)
        {
            animator.SetBool("Sprint", true);
            Speed = sprintSpeed;
            jumpSpeed = sprintJump;
        }
        else
        {
            animator.SetBool("Sprint", false);
            Speed = moveSpeed;
            jumpSpeed = standJump;
        }

        if (right)
        {
            rigid.velocity = new Vector2(Speed, rigid.velocity.y);

            sprite.flipX = false;
            attackCollider.transform.localPosition = new Vector3(0.5f, 0, 0);

            animator.SetBool("Move", true);
        }

        else if (left)
        {
            rigid.velocity = new Vector2(-Speed, rigid.velocity.y);
            sprite.flipX = true;
            attackCollider.transform.localPosition = new Vector3(-0.5f, 0, 0);
            animator.SetBool("Move", true);

        }

        // The ability key is held, not pressed, so each ability fires on the first frame its
        // cooldown allows.
        if (abilities && cooldown <= 0f && !cont)
        {
            if (hero == "Warrior")
            {
                if (!sprite.flipX)
                {
                    rigid.velocity = new Vector2(2f * sprintSpeed, rigid.velocity.y);
                    direction = "Right";
                }
                else if (sprite.flipX)
                {
                    rigid.velocity = new Vector2(-2f * sprintSpeed, rigid.velocity.y);
                    direction = "Left";
                }
                cont = true;
                // Damage is static and tripled for the charge, then divided by 3 when it ends; a
                // running charge goes on through the branch below, not through this one again.
                damage *= 3;
                attackColliderScript.col.enabled = true;
                animator.SetBool("Move", true);
                animator.SetBool("Sprint", true);

            }

            else if (hero == "Rogue")
            {
                sprite.color = new Color(1f, 1f, 1f, 0.5f);
                visible = false;
                // The Rogue stays faded and invisible to enemies while cooldown is at or above 30,
                // that is, for the first 3 of its 33 seconds.
                cooldown = 33f;
                initCooldown = 30f;

            }

            else if (hero == "Mage")
            {
                magecount = 0;
                MagePower(transform.position);
                // Each enemy struck adds 2.5 seconds, so three hits give 30 + 7.5 = 37.5.
                cooldown = 30f + 2.5f * magecount;
                initCooldown = 30f + 2.5f * magecount;
            }

            else if (hero == "Berserker")
            {
                // The Berserker spends 1 health per use and can repeat this every second, which
                // raises the attack damage computed below.
                currenthealth -= 1;
                cooldown = 1f;
                initCooldown = 1f;
            }
        }
        else
        {
            if (hero == "Warrior")
            {
                if (cont)
                {
                    // The charge ends once horizontal speed falls below 4, as when something stops
                    // it; only then does its 30 second cooldown start.
                    if (Mathf.Abs(rigid.velocity.x) < 4f)
                    {
                        cont = false;
                        attackColliderScript.col.enabled = false;
                        damage /= 3;
                        cooldown = 30f;
                        initCooldown = 30f;
                    }
                }
                // While charging, velocity and the hitbox are reapplied every frame, so they
                // override the direction input handled above.
                if (cont)
                {
                    if (direction == "Right")
                    {
                        rigid.velocity = new Vector2(2f * sprintSpeed, rigid.velocity.y);
                        sprite.flipX = false;
                        attackColliderScript.col.offset = new Vector2(0.3f, 0);
                    }
                    else if (direction == "Left")
                    {
                        rigid.velocity = new Vector2(-2f * sprintSpeed, rigid.velocity.y);
                        sprite.flipX = true;
                        attackColliderScript.col.offset = new Vector2(-0.3f, 0);
                    }
                    attackColliderScript.col.enabled = true;
                    animator.SetBool("Move", true);
                    animator.SetBool("Sprint", true);
                }
            }
            else if (hero == "Rogue" && cooldown < 30f)
            {
                sprite.color = new Color(1f, 1f, 1f, 1f);
                visible = true;
            }
        }


        // With no direction held, horizontal motion stops at once, except during a charge.
        if (!left && !right && !cont)
        {
            rigid.velocity = new Vector2(0f, rigid.velocity.y);
            animator.SetBool("Move", false);
            animator.SetBool("Sprint", false);
        }

        if (attack && attackCooldown <= 0f)
        {
            if (hero == "Berserker")
            {
                // Berserker damage rises by 3 per missing health: 30 max and 20 current give 7 +
                // 10 * 3 = 37.
                damage = 7f + (maxhealth - currenthealth) * 3;
            }
            attackColliderScript.col.enabled = true;
            attackColliderScript.spriterend.enabled = true;
            attacking = true;
            // The hitbox stays on for 0.1 seconds, and the next swing waits attackSpeed plus that
            // time, 1.1 seconds for the Warrior.
            duration = 0.1f;
            attackCooldown = attackSpeed + duration;


        }
        else if (duration <= 0f && attacking)
        {
            attackColliderScript.col.enabled = false;
            attackColliderScript.spriterend.enabled = false;
            attacking = false;


        }

        // Each timer only counts down while positive, so it stops near zero rather than running
        // far below it.
        cooldown -= cooldown > 0f ? Time.deltaTime : 0f;
        attackCooldown -= attackCooldown >= 0f ? Time.deltaTime : 0f;
        duration -= duration >= 0f ? Time.deltaTime : 0f;
    }

    void MagePower(Vector3 currentpos)
    {
        struck = false;
        // Finds colliders on the ENEMY layer within 5 units of the given point. Each strike
        // recurses from the struck enemy's position, up to 4 strikes in total.
        Collider2D[] objhit = Physics2D.OverlapCircleAll(currentpos, 5f, 1 << LayerMask.NameToLayer("ENEMY"));

        foreach (Collider2D entity in objhit)
        {
            // The struck flag stops each call after its first target, so the chain continues only
            // through the recursion.
            if (entity.GetComponent<SpriteRenderer>().color != new Color(1f, 1f, 1f, 0.1f) && magecount < 4 && !struck) {
                // The test above passes over enemies whose sprite colour is exactly white at alpha
                // 0.1.
                struck = true;
                entity.GetComponent<EnemyBasic>().TakeDamage(damage);
                magecount++;
                MagePower(entity.GetComponent<Transform>().position);
            }
        }
    }

    public void TakeDamage(float damage)
    {
        // Health may go negative. At zero or below, game-over scene 11 loads and the UI root, the
        // parent of the ability image, is destroyed along with the player.
        currenthealth -= damage;

        if (currenthealth <= 0f)
        {
            SceneManager.LoadScene(11);
            Destroy(abilityImage.transform.parent.gameObject);
            Cursor.visible = true;
            Destroy(this.gameObject);
        }
    }

    void LateUpdate()
    {

        healthText.text = "Health\n" + currenthealth.ToString();
        // The health bar width is the health ratio: 30 of 60 gives half width.
        percentage = currenthealth / maxhealth;
        healthImage.GetComponent<RectTransform>().localScale = new Vector3(percentage, 1f, 1f);

        if (cooldown < 0f)
        {
            cooldown = 0f;
        }
        // The ability bar fills as the cooldown runs out: 10 left of 30 gives 1 - 1/3, two thirds
        // full. During Rogue invisibility the bar is shown full.
        percentage = cooldown / initCooldown;
        if (hero == "Rogue" && cooldown >= 30f)
        {
            percentage = 0f; 
        }
        abilityImage.GetComponent<RectTransform>().localScale = new Vector3(1 - percentage, 1f, 1f);

        if (cooldown <= 0f && !cont)
        {
            abilityText.text = "Ready!";
        }
        else if (cont || (hero == "Rogue" && cooldown >= 30f))
        {
            abilityText.text = "Active";
        }
        else
        {
            abilityText.text = "Cooldown\n" + Mathf.Round(cooldown);
        }
    }

    void OnLevelWasLoaded(int level)
    {
        // The triggers of the previous scene are gone, so the jump count restarts from zero.
        jumpTouch = 0;
    }
}
