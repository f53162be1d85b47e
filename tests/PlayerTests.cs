/*
 * Checks each hero's starting HUD and damage, then walking, sprinting, jumping and stopping
 * through held keys and the body's velocity.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Theory]
    [InlineData("Warrior", 60f, 4f)]
    [InlineData("Rogue", 40f, 5f)]
    [InlineData("Mage", 40f, 6f)]
    [InlineData("Berserker", 30f, 7f)]
    public void EachHeroStartsWithHisStatsOnTheHud(string hero, float health, float damage)
    {
        PlayerController player = Hero(hero);
        Assert.Equal("Health\n" + health, player.healthText.text);
        Assert.Equal(damage, PlayerController.damage);
        Assert.Equal("Ready!", player.abilityText.text);
        Assert.Equal(1f, player.abilityImage.transform.localScale.x);

        // A quarter of the hero's health is taken away, for example 15 of the Warrior's 60. That
        // leaves 45, and the health bar shrinks to 0.75 of its width.
        player.TakeDamage(health / 4f);
        Engine.Frame();
        Assert.Equal("Health\n" + health * 3f / 4f, player.healthText.text);
        Assert.Equal(0.75f, player.healthImage.transform.localScale.x);
    }

    [Fact]
    public void KeysWalkSprintJumpAndStop()
    {
        PlayerController player = Hero("Warrior");
        var animator = player.GetComponent<Animator>();
        Engine.Hold(KeyCode.D);
        Frames(2);
        Assert.Equal(player.moveSpeed, player.rigid.velocity.x);
        Assert.True(animator.GetBool("Move"));

        // Sprinting left flips the sprite and mirrors the attack collider to local x -0.5.
        Engine.Hold(KeyCode.LeftArrow, KeyCode.LeftShift);
        Frames(2);
        Assert.Equal(-player.sprintSpeed, player.rigid.velocity.x);
        Assert.True(player.sprite.flipX && animator.GetBool("Sprint"));
        Assert.Equal(-0.5f, player.attackCollider.transform.localPosition.x);

        // A jump with no direction key held gives upward speed, sets the horizontal speed to 0 and
        // clears Move.
        Engine.Hold(KeyCode.Space);
        Frames(2);
        Assert.True(player.rigid.velocity.y > 0f);
        Assert.Equal(0f, player.rigid.velocity.x);
        Assert.False(animator.GetBool("Move"));

        // In the air, away from the jumpable top, W does nothing.
        Engine.Hold();
        Frames(10);
        Engine.Hold(KeyCode.W);
        // The speed is read before the frame runs, so a lower value afterwards shows that gravity
        // alone acted.
        float before = player.rigid.velocity.y;
        Engine.Frame();
        Assert.True(player.rigid.velocity.y < before);
    }
}
