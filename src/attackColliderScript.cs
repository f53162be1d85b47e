/*
 * Player attack hitbox. Start publishes its collider and sprite through static fields for
 * PlayerController to toggle. On touch, it damages an EnemyBasic by the player's static damage or
 * advances a Boss stage.
 */
using UnityEngine;

public class attackColliderScript : MonoBehaviour
{

    public static Collider2D col;
    public static SpriteRenderer spriterend;

    // Use this for initialization
    void Start()
    {
        col = GetComponent<Collider2D>();
        spriterend = GetComponent<SpriteRenderer>();
        col.enabled = false;
        spriterend.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D enemy)
    {

        if (enemy.GetComponent<EnemyBasic>() != null)
        {
            enemy.GetComponent<EnemyBasic>().TakeDamage(PlayerController.damage);
        }
        else if (enemy.GetComponent<Boss>() != null)
        {
            enemy.GetComponent<Boss>().NextStage();
        }
    }
}
