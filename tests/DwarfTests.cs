/*
 * Checks that a Dwarf that sees the player throws a clone of its barrel prefab. The clone carries
 * the Dwarf's damage and moves at projspeed toward the player on its left.
 */
using UnityEngine;
using Xunit;

public class DwarfTests : GameTest
{
    [Fact]
    public void DwarfThrowsABarrelWithItsDamageTowardThePlayer()
    {
        Hero("Warrior");
        Dwarf dwarf = Spawn<Dwarf>(5f);
        dwarf.LOS = 10f;
        dwarf.startCooldown = 2f;
        dwarf.projspeed = 4f;
        dwarf.damage = 6f;
        dwarf.projectile = Projectile<OldBarrel>("Barrel", false, 1f).GetComponent<Rigidbody2D>();
        Frames(2);
        GameObject barrel = GameObject.Find("Barrel(Clone)");
        Assert.Equal(6f, barrel.GetComponent<OldBarrel>().damage);
        Assert.Equal(-4f, barrel.GetComponent<Rigidbody2D>().velocity.x);
    }
}
