using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a clean engine; the scene is built as the game holds it.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// The player of the character select scene, handed his hero through its button and started in
    /// scene 7, standing on ground.
    /// </summary>
    protected static PlayerController Hero(string hero)
    {
        PlayerController player = Program.SelectHero(hero, 100f);
        Engine.Frame();
        return player;
    }

    /// <summary>
    /// An object with a box: solid, or a trigger.
    /// </summary>
    protected static GameObject Box(string name, float x, float y, float width = 1f, float height = 1f, bool trigger = false)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0f);
        var box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return gameObject;
    }

    /// <summary>
    /// An enemy on layer ENEMY, tagged "enemy", with its health.
    /// </summary>
    protected static EnemyBasic Enemy(float x, float y, float health)
    {
        GameObject enemy = Box("Enemy", x, y);
        enemy.tag = "enemy";
        enemy.layer = LayerMask.NameToLayer("ENEMY");
        enemy.AddComponent<SpriteRenderer>();
        var basic = enemy.AddComponent<EnemyBasic>();
        basic.maxhealth = health;
        return basic;
    }

    /// <summary>
    /// What the enemies see: the player on layer Default, and obstacles.
    /// </summary>
    protected static readonly LayerMask Sight = 1 | 1 << LayerMask.NameToLayer("Obstacle");

    /// <summary>
    /// An enemy standing at x with a body and the script T, its sprite, body, hitbox and sight
    /// mask wired; the numbers are the test's own.
    /// </summary>
    protected static T Spawn<T>(float x, float y = 0.5f) where T : MonoBehaviour
    {
        GameObject enemy = Enemy(x, y, 10f).gameObject;
        var script = enemy.AddComponent<T>();
        Wire(script, "sprite", enemy.GetComponent<SpriteRenderer>());
        Wire(script, "rigid", enemy.AddComponent<Rigidbody2D>());
        Wire(script, "hitbox", enemy.GetComponent<BoxCollider2D>());
        Wire(script, "layer", Sight);
        return script;
    }

    /// <summary>
    /// A small projectile prefab with a body, a box and the script T, kept out of the scene and out
    /// of the rays.
    /// </summary>
    protected static T Projectile<T>(string name, bool trigger, float gravityScale = 0f) where T : MonoBehaviour
    {
        GameObject shot = Box(name, 0f, 0f, 0.3f, 0.3f, trigger);
        shot.layer = LayerMask.NameToLayer("Ignore Raycast");
        var body = shot.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        shot.AddComponent<SpriteRenderer>();
        var script = shot.AddComponent<T>();
        Wire(script, "rigid", body);
        Engine.Prefab(shot);
        return script;
    }

    static void Wire(object script, string field, object value)
    {
        script.GetType().GetField(field)?.SetValue(script, value);
    }

    protected static GameObject Obstacle(float x, float y, float width = 1f, float height = 1f)
    {
        GameObject wall = Box("Wall", x, y, width, height);
        wall.layer = LayerMask.NameToLayer("Obstacle");
        return wall;
    }
}
