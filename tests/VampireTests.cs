/*
 * Checks how a vampire hanging as a bat drops into vampire form and strikes, and how it goes back
 * when it loses the player.
 */
using UnityEngine;
using Xunit;

public class VampireTests : GameTest
{
    /// <summary>
    /// A bat held up under a ceiling, 2 across from the player.
    /// </summary>
    static T Bat<T>() where T : MonoBehaviour
    {
        // The ceiling block spans x 0 to 4 and bottoms out at 4.5. The bat sits just below it at
        // 4.3, held up by gravity -5 and a thin hitbox 0.15 tall.
        Obstacle(2f, 5f, 4f, 1f);
        T bat = Spawn<T>(2f, 4.3f);
        dynamic vampire = bat;
        vampire.LOS = 10f;
        vampire.range = 1.5f;
        vampire.damage = 5;
        vampire.speed = 2f;
        vampire.startCooldown = 1f;
        vampire.batsprite = new Sprite();
        vampire.vampsprite = new Sprite();
        vampire.hitbox.size = new Vector2(1f, 0.15f);
        vampire.rigid.gravityScale = -5f;
        return bat;
    }

    [Fact]
    public void VampireDropsStrikesAndTurnsBackWhenThePlayerTurnsInvisible()
    {
        PlayerController player = Hero("Warrior");
        Vampire vampire = Bat<Vampire>();
        Frames(2);
        // On dropping, the vampire shows its vampire sprite, falls with gravity 3, and its hitbox
        // doubles to 0.3 tall.
        Assert.Equal(vampire.vampsprite, vampire.sprite.sprite);
        Assert.Equal(3f, vampire.rigid.gravityScale);
        Assert.Equal(0.3f, vampire.hitbox.size.y);
        Frames(60);
        // With cooldown 1, exactly one strike of 5 has landed within 60 frames.
        Assert.Equal("Health\n55", player.healthText.text);

        player.visible = false;
        Frames(2);
        // An unseen player sends it back up as a bat: the bat sprite flipped upside down, gravity
        // -5 and the thin hitbox.
        Assert.Equal(vampire.batsprite, vampire.sprite.sprite);
        Assert.True(vampire.sprite.flipY);
        Assert.Equal(-5f, vampire.rigid.gravityScale);
        Assert.Equal(0.15f, vampire.hitbox.size.y);
    }

    [Fact]
    public void OldVampireDropsThenRisesAsABatWhenSightIsLost()
    {
        PlayerController player = Hero("Warrior");
        OldVampire vampire = Bat<OldVampire>();
        Frames(2);
        Assert.Equal(3f, vampire.rigid.gravityScale);
        // At x -30 the player is beyond LOS 10, so the OldVampire rises again as a bat.
        player.transform.position = new Vector3(-30f, 0.5f, 0f);
        Frames(2);
        Assert.Equal(-5f, vampire.rigid.gravityScale);
        Assert.Equal(0.15f, vampire.hitbox.size.y);
    }
}
