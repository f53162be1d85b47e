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
        CharSelect select = Program.CharSelectScene();
        Engine.Frame();
        typeof(CharSelect).GetMethod(hero).Invoke(select, null);
        Engine.Frame();
        Program.Ground(0f, 0f, 100f);
        Engine.Frame();
        return GameObject.Find("Player").GetComponent<PlayerController>();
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
}
