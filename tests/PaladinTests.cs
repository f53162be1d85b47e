/*
 * Checks how the Paladin moves on patrol and in a chase, and when the OldPaladin strikes.
 * Distances are read as position ranges after counted frames.
 */
using UnityEngine;
using Xunit;

public class PaladinTests : GameTest
{
    /// <summary>
    /// Paladin and OldPaladin are separate types with fields of the same names, so Armed sets them
    /// through dynamic.
    /// </summary>
    static T Armed<T>(T paladin, float speed) where T : MonoBehaviour
    {
        dynamic p = paladin;
        p.LOS = 10f;
        p.range = 1.5f;
        p.damage = 5;
        p.speed = speed;
        p.startCooldown = 1f;
        return paladin;
    }

    [Fact]
    public void PaladinPatrolTurnsAtLedgesAndWalls()
    {
        Hero("Warrior");
        Obstacle(40f, 0.5f);
        Paladin paladin = Armed(Spawn<Paladin>(45f), 3f);
        paladin.sprite.flipX = true;
        // Starting at 45 with flipX set, the paladin turns within 100 frames and is between 48.5
        // and 49.6. It stays at height 0.5, so it has not fallen.
        Frames(100);
        Assert.False(paladin.sprite.flipX);
        Assert.InRange(paladin.transform.position.x, 48.5f, 49.6f);
        Assert.Equal(0.5f, paladin.transform.position.y, 3);
        // It turns again and is back between 41.5 and 43, short of the wall at x 40.
        Frames(150);
        Assert.True(paladin.sprite.flipX);
        Assert.InRange(paladin.transform.position.x, 41.5f, 43f);
    }

    [Fact]
    public void PaladinChasingStopsAtTheLedgeAndIgnoresAnInvisiblePlayer()
    {
        PlayerController player = Hero("Warrior");
        Obstacle(7f, 1f, 2f, 2f);
        Paladin paladin = Armed(Spawn<Paladin>(7.5f, 2.5f), 3f);
        // On the 2 × 2 block, whose top is at y 2, the paladin chases the player to its left. It
        // halts near the block's left edge with no speed.
        Frames(60);
        Assert.False(paladin.sprite.flipX);
        Assert.Equal(0f, paladin.rigid.velocity.x);
        Assert.InRange(paladin.transform.position.x, 6f, 6.6f);

        // Once the player is unseen, the paladin turns and walks at +3, away from where the player
        // stands.
        player.visible = false;
        Frames(2);
        Assert.True(paladin.sprite.flipX);
        Assert.Equal(3f, paladin.rigid.velocity.x);
    }

    [Fact]
    public void OldPaladinChasesAndStrikesInRangeOncePerCooldown()
    {
        PlayerController player = Hero("Warrior");
        OldPaladin paladin = Armed(Spawn<OldPaladin>(4f), 2f);
        // With cooldown 1 and 5 damage, the first strike takes the Warrior from 60 to 55. No
        // second strike comes in the next 40 frames, and one lands within the 15 after.
        Frames(90);
        Assert.Equal("Health\n55", player.healthText.text);
        Frames(40);
        Assert.Equal("Health\n55", player.healthText.text);
        Frames(15);
        Assert.Equal("Health\n50", player.healthText.text);
    }
}
