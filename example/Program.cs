// The start: does the host's part only. It builds what the character select scene holds, presses
// the hero button named by the first argument, adds scene 7's ground, then runs one frame for each
// line of standard input with that line's keys held.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerController player = SelectHero(args.Length > 0 ? args[0] : "Warrior", 40f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Engine.Hold(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<KeyCode>).ToArray());
            Engine.Frame();
            Console.WriteLine($"{player.transform.position} {player.healthText.text.Replace('\n', ' ')}, ability {player.abilityText.text.Replace('\n', ' ')}");
        }
    }

    /// <summary>
    /// Builds the character select scene, presses the hero's button and adds scene 7's ground.
    /// </summary>
    public static PlayerController SelectHero(string hero, float groundWidth)
    {
        CharSelect select = CharSelectScene();
        Engine.Frame();
        typeof(CharSelect).GetMethod(hero).Invoke(select, null);
        Engine.Frame();
        Ground(0f, 0f, groundWidth);
        return GameObject.Find("Player").GetComponent<PlayerController>();
    }

    /// <summary>
    /// The selector with the inactive player and UI it hands the hero to; the player stands with
    /// his feet at the origin.
    /// </summary>
    public static CharSelect CharSelectScene()
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.SetActive(false);
        player.transform.position = new Vector3(0f, 0.5f, 0f);
        var controller = player.AddComponent<PlayerController>();
        controller.rigid = player.AddComponent<Rigidbody2D>();
        controller.sprite = player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        player.AddComponent<BoxCollider2D>();
        controller.moveSpeed = 5f;
        controller.sprintSpeed = 8f;
        controller.standJump = 7f;
        controller.sprintJump = 9f;

        controller.attackCollider = new GameObject("Attack");
        controller.attackCollider.transform.parent = player.transform;
        controller.attackCollider.transform.localPosition = new Vector3(0.5f, 0f, 0f);
        controller.attackCollider.AddComponent<BoxCollider2D>().isTrigger = true;
        controller.attackCollider.AddComponent<SpriteRenderer>();
        controller.attackCollider.AddComponent<attackColliderScript>();

        var ui = new GameObject("UI");
        ui.SetActive(false);
        controller.healthText = UI<Text>(ui, "Health");
        controller.healthImage = UI<Image>(ui, "Health Bar");
        controller.abilityText = UI<Text>(ui, "Ability");
        controller.abilityImage = UI<Image>(ui, "Ability Bar");

        var select = new GameObject("Char Select").AddComponent<CharSelect>();
        select.player = player;
        select.ui = ui;
        return select;
    }

    static T UI<T>(GameObject root, string name) where T : Component
    {
        var element = new GameObject(name);
        element.AddComponent<RectTransform>();
        element.transform.parent = root.transform;
        return element.AddComponent<T>();
    }

    /// <summary>
    /// A solid floor on layer Obstacle with its top at height y, and a "jumpable" trigger along that
    /// top.
    /// </summary>
    public static GameObject Ground(float x, float y, float width)
    {
        var ground = new GameObject("Ground") { tag = "jumpable", layer = LayerMask.NameToLayer("Obstacle") };
        ground.transform.position = new Vector3(x, y - 0.5f, 0f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(width, 1f);
        var top = ground.AddComponent<BoxCollider2D>();
        top.isTrigger = true;
        top.offset = new Vector2(0f, 0.5f);
        top.size = new Vector2(width, 0.2f);
        return ground;
    }
}
