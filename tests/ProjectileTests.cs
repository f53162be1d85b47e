/*
 * Launches each kind of projectile into a built scene and checks when it ends and how much health
 * the player has lost.
 */
using UnityEngine;
using Xunit;

public class ProjectileTests : GameTest
{
    [Fact]
    public void BoltEndsOnJumpableGround()
    {
        Hero("Warrior");
        // The bolt falls from height 1 and is still present at frame 20. It is gone by frame 30,
        // after it lands.
        Bolt bolt = Object.Instantiate(Projectile<Bolt>("Bolt", true, 1f), new Vector3(10f, 1f, 0f), Quaternion.identity);
        Frames(20);
        Assert.True(bolt != null);
        Frames(10);
        Assert.True(bolt == null);
    }

    [Fact]
    public void CannonballHurtsOnAHitAndOnLandingOnlyWhenThePlayerIsFirstInLineWithinItsRadius()
    {
        PlayerController player = Hero("Warrior");
        Cannonball prefab = Projectile<Cannonball>("Cannonball", true, 1f);
        prefab.damage = 5f;
        prefab.radius = 3f;
        prefab.layer = Sight;
        Obstacle(-2f, 1f, 0.2f, 2f);
        // The ball at 2 lands within radius 3 of the player, with a clear line, and hurts. The
        // ball at -3 has the wall at -2 in the way, and the ball at 10 lands beyond the radius. So
        // 60 drops to 55 only once.
        foreach (float x in new[] { 2f, -3f, 10f })
        {
            Object.Instantiate(prefab, new Vector3(x, 1f, 0f), Quaternion.identity);
        }
        Frames(30);
        Assert.Equal("Health\n55", player.healthText.text);

        // With no gravity and a speed of -10, this ball reaches the player directly and takes 5
        // more.
        Cannonball direct = Object.Instantiate(prefab, new Vector3(3f, 0.5f, 0f), Quaternion.identity);
        direct.GetComponent<Rigidbody2D>().gravityScale = 0f;
        direct.GetComponent<Rigidbody2D>().velocity = new Vector2(-10f, 0f);
        Frames(20);
        Assert.Equal("Health\n50", player.healthText.text);
    }

    [Fact]
    public void BarrelBouncesBackAfterItsFirstCollisionOldBarrelFromEvery()
    {
        PlayerController player = Hero("Warrior");
        Obstacle(6f, 1f, 1f, 2f);
        Barrel prefab = Projectile<Barrel>("Barrel", false, 1f);
        prefab.damage = 5f;
        Rigidbody2D barrel = Object.Instantiate(prefab, new Vector3(3f, 0.4f, 0f), Quaternion.identity).GetComponent<Rigidbody2D>();
        barrel.velocity = new Vector2(4f, 0f);
        OldBarrel old = Object.Instantiate(Projectile<OldBarrel>("Old Barrel", false, 1f), new Vector3(-3f, 0.4f, 0f), Quaternion.identity);
        old.rigid.velocity = new Vector2(-4f, 0f);
        // After 20 frames the Barrel still moves at +4 although it has landed, so its first
        // collision leaves its course alone. The OldBarrel's -4 has already become +4.
        Frames(20);
        Assert.Equal(4f, barrel.velocity.x);
        Assert.Equal(4f, old.rigid.velocity.x);

        Frames(40);
        // The wall at 6 sends the Barrel back at -4. On its way left it strikes the player once,
        // for 5, and is destroyed.
        Assert.Equal(-4f, barrel.velocity.x);
        Frames(70);
        Assert.True(barrel == null);
        Assert.Equal("Health\n55", player.healthText.text);
    }
}
