/*
 * Drives each hero's attack and ability through held keys and counted frames, then checks the
 * static damage, the attack collider, the HUD texts and the scene loaded. Every test builds its
 * hero through Hero, so play starts in scene 7 with full health. Keypad1 swings the basic attack
 * and Keypad0 uses the hero's ability. Comparing an object with null tells whether it has been
 * destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CombatTests : GameTest
{
    [Fact]
    public void AttackSwingsBrieflyHurtsWhatItTouchesThenWaits()
    {
        Hero("Mage");
        // The Mage hits for 6, so this enemy's 12 health takes two swings. It survives the first
        // swing and dies only after the wait ends and a second swing lands.
        EnemyBasic enemy = Enemy(1f, 0.5f, 12f);
        Engine.Hold(KeyCode.Keypad1);
        Engine.Frame();
        Assert.True(attackColliderScript.col.enabled);
        // The attack collider is on for fewer than 8 frames and is off again before the next
        // swing.
        Frames(7);
        Assert.False(attackColliderScript.col.enabled);
        Frames(55);
        Assert.True(enemy != null);
        Frames(10);
        Assert.True(enemy == null);
    }

    [Fact]
    public void WarriorChargesOnItsWayWithTripleDamageUntilStopped()
    {
        PlayerController player = Hero("Warrior");
        Box("Wall", 4f, 0.5f);
        Engine.Hold(KeyCode.Keypad0);
        Engine.Frame();
        // Holding A along with Keypad0 does not turn the charge. Velocity stays at +2 ×
        // sprintSpeed, toward the wall at x 4.
        Engine.Hold(KeyCode.Keypad0, KeyCode.A);
        Frames(2);
        // During the charge, the Warrior's base damage of 4 is tripled to 12.
        Assert.Equal(12f, PlayerController.damage);
        Assert.Equal(2f * player.sprintSpeed, player.rigid.velocity.x);
        Assert.True(attackColliderScript.col.enabled);
        Assert.Equal("Active", player.abilityText.text);

        Engine.Hold(KeyCode.Keypad0);
        // The wall stops the player at x 3. The charge then ends, damage falls back to 4, and the
        // 30 cooldown shows.
        Frames(30);
        Assert.Equal(4f, PlayerController.damage);
        Assert.Equal(3f, player.transform.position.x, 3);
        Assert.Equal("Cooldown\n30", player.abilityText.text);
    }

    [Fact]
    public void RogueIsUnseenForThreeSeconds()
    {
        PlayerController player = Hero("Rogue");
        Engine.Hold(KeyCode.Keypad0);
        Frames(2);
        Assert.False(player.visible);
        // While unseen, the Rogue's sprite keeps its colour at half alpha.
        Assert.Equal(0.5f, player.sprite.color.a);
        Assert.Equal("Active", player.abilityText.text);

        // After 180 more frames the Rogue is seen again and the sprite is plain white.
        Frames(180);
        Assert.True(player.visible);
        Assert.Equal(Color.white, player.sprite.color);
        Assert.Equal("Cooldown\n30", player.abilityText.text);
    }

    [Fact]
    public void MageChainStrikesEnemiesFromEachOneStruckFourTimesAtMost()
    {
        PlayerController player = Hero("Mage");
        EnemyBasic beyond = Enemy(8f, 0.5f, 18f);
        EnemyBasic near = Enemy(4f, 0.5f, 6f);
        EnemyBasic farther = Enemy(8f, 10f, 1f);
        // The enemy on layer 0 stands nearer the player than any other, yet it is never struck, so
        // the chain only reaches enemies on the ENEMY layer.
        EnemyBasic otherLayer = Enemy(-2f, 0.5f, 1f);
        otherLayer.gameObject.layer = 0;
        Engine.Hold(KeyCode.Keypad0);
        Engine.Frame();
        // At 6 damage a strike, near needs one strike and beyond needs three, which makes four in
        // all. The farther enemy is 9.5 above beyond and the layer-0 enemy is on another layer.
        // Each holds only 1 health and still lives, so neither was reached.
        Assert.True(near == null && beyond == null);
        Assert.True(farther != null && otherLayer != null);
        Assert.Equal("Cooldown\n40", player.abilityText.text);
    }

    [Fact]
    public void BerserkerPaysHealthOnceASecondForDamage()
    {
        PlayerController player = Hero("Berserker");
        Engine.Hold(KeyCode.Keypad0);
        // The Berserker starts at 30 health and has paid 1 after 30 frames. It pays 1 more only
        // after 60 further frames.
        Frames(30);
        Assert.Equal("Health\n29", player.healthText.text);
        Frames(60);
        Assert.Equal("Health\n28", player.healthText.text);

        Engine.Hold(KeyCode.Keypad1);
        Engine.Frame();
        // While the ability runs, an attack sets damage to 13, up from the Berserker's base of 7.
        Assert.Equal(13f, PlayerController.damage);
    }

    [Fact]
    public void DeathLoadsSceneElevenAndRemovesPlayerAndUi()
    {
        PlayerController player = Hero("Berserker");
        GameObject ui = GameObject.Find("UI");
        // 29 damage leaves 1 of the Berserker's 30 health, so the player lives on. The next 1
        // point reaches zero.
        player.TakeDamage(29f);
        Engine.Frame();
        Assert.True(player != null);
        player.TakeDamage(1f);
        Engine.Frame();
        Assert.Equal(11, SceneManager.GetActiveScene().buildIndex);
        Assert.True(player == null && ui == null);
        Assert.True(Cursor.visible);
    }
}
