/*
 * Checks that turrets fire their projectile at the player at projspeed and pass on their damage.
 */
using UnityEngine;
using Xunit;

public class TurretTests : GameTest
{
    /// <summary>
    /// Builds a turret with fixed stats: speed 10, range 10, projspeed 8, cooldown 5 and damage 3.
    /// </summary>
    static Turret Turret(float x, Rigidbody2D projectile)
    {
        Turret turret = Spawn<Turret>(x);
        turret.speed = 10f;
        turret.range = 10f;
        turret.projspeed = 8f;
        turret.startCooldown = 5f;
        turret.damage = 3f;
        turret.projectile = projectile;
        return turret;
    }

    [Fact]
    public void TurretsTurnToThePlayerAndFireTheirProjectileWithTheirDamage()
    {
        Hero("Warrior");
        Turret bolts = Turret(6f, Projectile<Bolt>("Bolt", true).GetComponent<Rigidbody2D>());
        Turret(-6f, Projectile<Cannonball>("Cannonball", true).GetComponent<Rigidbody2D>());
        // The cannonball turret on the player's left fires within 5 frames, rightward at close to
        // 8.
        Frames(5);
        Assert.True(GameObject.Find("Bolt(Clone)") == null);
        Assert.Equal(3f, GameObject.Find("Cannonball(Clone)").GetComponent<Cannonball>().damage);
        Assert.True(GameObject.Find("Cannonball(Clone)").GetComponent<Rigidbody2D>().velocity.x > 7.9f);

        GameObject bolt = null;
        // The bolt turret on the player's right fires later, leftward. By then its rotation has
        // come round to about 180 degrees.
        for (int i = 0; i < 30 && bolt == null; i++)
        {
            Engine.Frame();
            bolt = GameObject.Find("Bolt(Clone)");
        }
        Assert.Equal(3f, bolt.GetComponent<Bolt>().damage);
        Assert.True(bolt.GetComponent<Rigidbody2D>().velocity.x < -7.5f);
        Assert.InRange(bolts.transform.eulerAngles.z, 170f, 190f);
    }
}
