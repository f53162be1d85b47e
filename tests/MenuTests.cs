/*
 * Presses the main-menu and character-select buttons by calling their methods, then checks the
 * scene each one loads, the quit flag, and which objects outlive the change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuButtonsLoadTheirScenesAndQuit()
    {
        var menu = new GameObject("Menu").AddComponent<MainMenu>();
        menu.StartGame();
        Engine.Frame();
        Assert.Equal(8, SceneManager.GetActiveScene().buildIndex);
        menu.Controls();
        Engine.Frame();
        Assert.Equal(9, SceneManager.GetActiveScene().buildIndex);

        new GameObject("Quit").AddComponent<Quit>().ApplicationQuit();
        Assert.True(Engine.quit);
        // Reset clears the quit flag, so the second quit is checked on its own.
        Engine.Reset();
        menu.ApplicationQuit();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CharSelectHandsTheHeroOverOrGoesBack()
    {
        CharSelect select = Program.CharSelectScene();
        GameObject player = select.player, ui = select.ui;
        Engine.Frame();
        select.Rogue();
        Engine.Frame();
        // Picking the Rogue loads scene 7 and gives the player the hero's name. The player and UI
        // stay active, and only the select script is destroyed.
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Rogue", player.GetComponent<PlayerController>().hero);
        Assert.True(player.activeSelf && ui.activeSelf);
        Assert.True(select == null);

        Engine.Reset();
        select = Program.CharSelectScene();
        player = select.player;
        ui = select.ui;
        Engine.Frame();
        // Going back loads scene 0 and destroys the player, the UI and the select script together.
        select.BackToMenu();
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(player == null && ui == null && select == null);
    }
}
