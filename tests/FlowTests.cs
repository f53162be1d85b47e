/*
 * Runs the game's flow from level to level: the generator fills a level, the exit opens and sends
 * the player on, the boss fight runs to its end, and the pause menu works. Helpers build each
 * scripted object by hand and run one frame so that its start-up code runs. Scene build indices
 * tell where the flow has gone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FlowTests : GameTest
{
    /// <summary>
    /// Wraps positions in the Floats holder that EnemyGen's spot tables are made of.
    /// </summary>
    static Floats Spots(params float[] positions) => new Floats { positions = positions };

    /// <summary>
    /// Builds an inactive prefab of enemy script T with damage 2. The damage field is shared by
    /// name across unrelated scripts, so it is set through dynamic.
    /// </summary>
    static GameObject EnemyPrefab<T>() where T : MonoBehaviour
    {
        dynamic script = Spawn<T>(0f);
        script.damage = 2;
        script.gameObject.SetActive(false);
        Engine.Prefab(script.gameObject);
        return script.gameObject;
    }

    /// <summary>
    /// Gathers every ENEMY-layer collider within 1000 of the origin, which covers all the spots
    /// used here.
    /// </summary>
    static Collider2D[] Enemies() => Physics2D.OverlapCircleAll(new Vector2(0f, 0f), 1000f, 1 << LayerMask.NameToLayer("ENEMY"));

    [Fact]
    public void EnemyGenSpendsItsPointsAtFreeSpotsOnEachLevelButSceneSeven()
    {
        Hero("Warrior");
        var gen = new GameObject("Enemy Generation").AddComponent<EnemyGen>();
        gen.points = 6;
        gen.turretsmax = 2;
        gen.minionsmax = 10;
        gen.enemy = new[] { EnemyPrefab<Turret>(), EnemyPrefab<Turret>(), EnemyPrefab<Paladin>(), EnemyPrefab<Dwarf>(), EnemyPrefab<Skeleton>(), EnemyPrefab<Vampire>(), EnemyPrefab<Zombie>() };
        float[] minions = Enumerable.Range(110, 10).Select(x => (float)x).ToArray();
        // Only index 1 of each table is filled. Loading scene 2 must therefore draw its turret and
        // minion spots from that entry.
        gen.turretX = new[] { null, Spots(100f, 101f) };
        gen.turretY = new[] { null, Spots(5f, 5f) };
        gen.minionX = new[] { null, Spots(minions) };
        // new float[10] gives ten zeros, so every minion spot is at y 0. The x values run from 110
        // to 119.
        gen.minionY = new[] { null, Spots(new float[10]) };
        Engine.Frame();
        SceneManager.LoadScene(2);
        Engine.Frame();

        Collider2D[] spawned = Enemies();
        // An enemy's cost is its maxhealth / 10. The costs must add up to exactly the 6 points.
        Assert.Equal(6f, spawned.Sum(e => e.GetComponent<EnemyBasic>().maxhealth / 10f));
        // Every x is distinct, so no spot holds two enemies.
        Assert.Equal(spawned.Length, spawned.Select(e => e.transform.position.x).Distinct().Count());
        foreach (Collider2D enemy in spawned)
        {
            float cost = enemy.GetComponent<EnemyBasic>().maxhealth / 10f;
            dynamic script = enemy.GetComponent<Turret>() ?? (object)enemy.GetComponent<Paladin>() ?? enemy.GetComponent<Dwarf>()
                ?? (object)enemy.GetComponent<Skeleton>() ?? (object)enemy.GetComponent<Vampire>() ?? enemy.GetComponent<Zombie>();
            // Damage becomes 1 + cost. A cost-1 enemy ends at 2, its prefab's value, and a cost-3
            // enemy ends at 4.
            Assert.Equal(1f + cost, (float)script.damage);
            Assert.Contains(enemy.transform.position.x, script is Turret ? new[] { 100f, 101f } : minions);
        }
        // After filling the level, points reads 7.
        Assert.Equal(7, gen.points);

        // Scene 7 gets no enemies, and points stays at 7.
        SceneManager.LoadScene(7);
        Engine.Frame();
        Assert.Empty(Enemies());
        Assert.Equal(7, gen.points);
    }

    static NextLevel Exit()
    {
        // Builds a trigger exit at x 3. For level L the exit goes to (xpos[L-1], ypos[L-1]) and
        // the player to (xplayer[L-1], yplayer[L-1]). Index 5 of the player tables holds the boss
        // scene's spot.
        var exit = Box("Next Level", 3f, 0.5f, 1f, 1f, true).AddComponent<NextLevel>();
        exit.xpos = new[] { 10f, 20f, 30f, 40f, 0f };
        exit.ypos = new[] { 1f, 2f, 3f, 4f, 0f };
        exit.xplayer = new[] { 11f, 21f, 31f, 41f, 0f, 61f };
        exit.yplayer = new[] { 1f, 2f, 3f, 4f, 0f, 6f };
        Engine.Frame();
        return exit;
    }

    [Fact]
    public void LevelExitOpensOnceNoEnemyRemainsAndLeadsToARandomLevel()
    {
        PlayerController player = Hero("Warrior");
        NextLevel exit = Exit();
        EnemyBasic enemy = Enemy(-5f, 0.5f, 10f);
        // An enemy still lives, so touching the exit leaves the game in scene 7.
        player.transform.position = new Vector3(3f, 0.5f, 0f);
        Engine.Frame();
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);

        // The player steps off the exit for a frame, so the later move back onto it is a fresh
        // entry.
        player.transform.position = new Vector3(-2f, 0.5f, 0f);
        Object.Destroy(enemy.gameObject);
        Engine.Frame();
        player.rigid.velocity = new Vector2(0f, 5f);
        player.transform.position = new Vector3(3f, 0.5f, 0f);
        Engine.Frame();
        int level = SceneManager.GetActiveScene().buildIndex;
        Assert.InRange(level, 1, 4);
        // Level 3, for example, puts the player at (31, 3) and the exit at (30, 3). The upward 5
        // set before is cleared to 0.
        Assert.Equal(new Vector3(10f * level + 1f, level, 0f), player.transform.position);
        Assert.Equal(new Vector3(10f * level, level, 0f), exit.transform.position);
        Assert.Equal(0f, player.rigid.velocity.y);
    }

    [Fact]
    public void LevelExitAfterManyLevelsLeadsToTheBossAndTheGameGoesOn()
    {
        PlayerController player = Hero("Warrior");
        NextLevel exit = Exit();
        // With finlevels at 30, the first touch already leads to scene 6. The player is placed at
        // the sixth spot, (61, 6), the exit is destroyed and the game has not quit.
        exit.finlevels = 30;
        player.transform.position = new Vector3(3f, 0.5f, 0f);
        Engine.Frame();
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(new Vector3(61f, 6f, 0f), player.transform.position);
        Assert.True(exit == null);
        Assert.False(Engine.quit);
    }

    [Fact]
    public void EachHitOnTheBossMovesItSpinsItFasterAndTurnsTheRoomTillTheFourthEndsIt()
    {
        PlayerController player = Hero("Warrior");
        GameObject ui = GameObject.Find("UI");
        var room = new GameObject("Room").AddComponent<Rotate>();
        room.degpersec = 600f;
        var boss = Box("Boss", 1f, 0.5f).AddComponent<Boss>();
        boss.room = room.gameObject;
        boss.degpersec = 60f;
        // The boss's four teleport spots are at x 1.0, 1.1, 1.2 and 1.3, all at height 0.5.
        boss.teleport = new[] { 1f, 1.1f, 1.2f, 1.3f }.Select(x => new ordinates { x = x, y = 0.5f }).ToArray();
        Engine.Hold(KeyCode.Keypad1);
        Frames(30);
        // The first hit puts the room in stage 1, turned to 90 degrees.
        Assert.Equal(1, room.stage);
        Assert.Equal(90f, room.transform.eulerAngles.z, 2);

        // A later hit moves the boss to its second spot, x 1.1. The room is then in stage 2, at
        // 270 degrees.
        Frames(70);
        Assert.Equal(2, room.stage);
        Assert.Equal(1.1f, boss.transform.position.x);
        Assert.Equal(270f, room.transform.eulerAngles.z, 2);
        float angle = boss.transform.eulerAngles.z;
        Engine.Frame();
        // The boss now spins 2 degrees a frame, faster than it did before.
        Assert.Equal(2f, boss.transform.eulerAngles.z - angle, 2);

        // The fourth hit loads scene 10 and destroys the player, the UI and the boss.
        Frames(120);
        Assert.Equal(10, SceneManager.GetActiveScene().buildIndex);
        Assert.True(player == null && ui == null && boss == null);
        Assert.True(Cursor.visible);
    }

    static QuickMenu PauseMenu()
    {
        var quick = new GameObject("Quick Menu").AddComponent<QuickMenu>();
        quick.menu = new GameObject("Menu");
        quick.menu.transform.parent = quick.transform;
        quick.menu.SetActive(false);
        quick.buttons = new GameObject("Buttons");
        quick.controls = new GameObject("Controls");
        // The chained assignment gives Buttons and Controls the same parent, Menu. Menu hides both
        // while the game is not paused.
        quick.buttons.transform.parent = quick.controls.transform.parent = quick.menu.transform;
        Engine.Frame();
        return quick;
    }

    [Fact]
    public void EscapePausesAndResumesAndResumeResumes()
    {
        PlayerController player = Hero("Warrior");
        QuickMenu quick = PauseMenu();
        // Escape stays held for three frames, yet the game stays paused, so only a new press
        // toggles the pause. With time stopped, the held D does not move the player.
        Engine.Hold(KeyCode.Escape, KeyCode.D);
        Frames(3);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(quick.menu.activeSelf && Cursor.visible);
        Assert.Equal(0f, player.transform.position.x);

        // One frame with Escape released lets the next Escape count as a new press, and that press
        // resumes the game.
        Engine.Hold(KeyCode.D);
        Engine.Frame();
        Engine.Hold(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(quick.menu.activeSelf || Cursor.visible);

        // Releasing every key lets Escape pause again. The Resume button then undoes the pause
        // just as Escape did.
        Engine.Hold();
        Engine.Frame();
        Engine.Hold(KeyCode.Escape);
        Engine.Frame();
        quick.Resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(quick.menu.activeSelf || Cursor.visible);
    }

    [Fact]
    public void ControlsSwitchesPanelsAndBackToMenuLeavesNothingKept()
    {
        Hero("Warrior");
        // These objects are found before the scene changes, so their destruction can be checked
        // afterwards.
        GameObject player = GameObject.Find("Player"), ui = GameObject.Find("UI");
        NextLevel exit = Exit();
        var gen = new GameObject("Enemy Generation").AddComponent<EnemyGen>();
        QuickMenu quick = PauseMenu();
        // Each call to Controls swaps which of the two panels is active.
        quick.Controls();
        Assert.True(quick.controls.activeSelf);
        Assert.False(quick.buttons.activeSelf);
        quick.Controls();
        Assert.True(quick.buttons.activeSelf);
        Assert.False(quick.controls.activeSelf);

        // BackToMenu sets the time scale back to 1 even from a pause. It loads scene 0 and
        // destroys every object the run kept.
        Time.timeScale = 0f;
        quick.BackToMenu();
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(player == null && ui == null && exit == null && gen == null && quick == null);
    }
}
