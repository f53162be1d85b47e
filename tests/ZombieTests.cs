/*
 * Checks that a wall between the hero and the zombie keeps it still, that it then walks at its
 * speed toward the hero and strikes, and that it walks on briefly after the hero moves far away.
 */
using UnityEngine;
using Xunit;

public class ZombieTests : GameTest
{
    [Fact]
    public void ZombieChasesWhenInSightStrikesThenWalksOnForChaselength()
    {
        PlayerController player = Hero("Warrior");
        GameObject wall = Obstacle(2f, 3f, 0.2f, 6f);
        Zombie zombie = Spawn<Zombie>(3.5f);
        zombie.LOS = 10f;
        zombie.range = 1.5f;
        zombie.damage = 5;
        zombie.speed = 2f;
        zombie.startCooldown = 1f;
        zombie.chaselength = 0.5f;
        Frames(10);
        // The wall blocks line of sight, so the zombie does not move.
        Assert.Equal(0f, zombie.rigid.velocity.x);

        Object.Destroy(wall);
        Frames(2);
        // -2 is the zombie's speed of 2 along negative x.
        Assert.Equal(-2f, zombie.rigid.velocity.x);
        Frames(80);
        Assert.Equal("Health\n55", player.healthText.text);

        player.transform.position = new Vector3(-30f, 0.5f, 0f);
        Frames(20);
        Assert.Equal(-2f, zombie.rigid.velocity.x);
        Frames(20);
        // Once chaselength has run out, the zombie stops.
        Assert.Equal(0f, zombie.rigid.velocity.x);
    }
}
