/*
 * Checks when a Skeleton and an OldSkeleton fire bolts at the player, and how the Skeleton's
 * limited ammo ends it.
 */
using UnityEngine;
using Xunit;

public class SkeletonTests : GameTest
{
    [Fact]
    public void SkeletonShootsItsBoltsAtTheVisiblePlayerUntilOutOfAmmo()
    {
        PlayerController player = Hero("Warrior");
        Skeleton skeleton = Spawn<Skeleton>(5f);
        skeleton.LOS = 10f;
        skeleton.runrange = 2f;
        skeleton.projspeed = 10f;
        skeleton.ammo = 2;
        skeleton.damage = 4f;
        skeleton.startCooldown = 0.5f;
        skeleton.projectile = Projectile<Bolt>("Bolt", true).GetComponent<Rigidbody2D>();
        // While the player is unseen, no bolt is fired.
        player.visible = false;
        Frames(5);
        Assert.True(GameObject.Find("Bolt(Clone)") == null);

        player.visible = true;
        Engine.Frame();
        GameObject bolt = GameObject.Find("Bolt(Clone)");
        // The player is to the left, so the bolt is flipped and flies at -projspeed.
        Assert.True(bolt.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(-10f, bolt.GetComponent<Rigidbody2D>().velocity.x);
        // The bolt hits for 4, taking 60 down to 56. A cooldown of 0.5 lets the second and last
        // shot follow, and once its ammo is spent the skeleton is destroyed within 10 more frames.
        Frames(25);
        Assert.True(bolt == null && skeleton != null);
        Assert.Equal("Health\n56", player.healthText.text);
        Frames(10);
        Assert.True(skeleton == null);
    }

    [Fact]
    public void OldSkeletonBacksAwayInsideRunrangeThenShoots()
    {
        Hero("Warrior");
        OldSkeleton skeleton = Spawn<OldSkeleton>(1.8f);
        skeleton.LOS = 10f;
        skeleton.range = 8f;
        skeleton.runrange = 3f;
        skeleton.speed = 2f;
        skeleton.projspeed = 10f;
        skeleton.ammo = 5;
        skeleton.startCooldown = 1f;
        skeleton.projectile = Projectile<Bolt>("Bolt", true).GetComponent<Rigidbody2D>();
        Frames(2);
        // At 1.8 the OldSkeleton is inside runrange 3, so it moves away at +2 and does not shoot
        // yet.
        Assert.Equal(2f, skeleton.rigid.velocity.x);
        Assert.True(GameObject.Find("Bolt(Clone)") == null);
        Frames(40);
        // Once it has backed away, it fires to the left at -10.
        Assert.Equal(-10f, GameObject.Find("Bolt(Clone)").GetComponent<Rigidbody2D>().velocity.x);
    }
}
