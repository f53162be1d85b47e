/*
 * Keeps itself, the player and the UI alive across scene loads. Each hero button records a name
 * and loads scene 7. When that scene arrives, the name goes to PlayerController, the player and UI
 * are switched on, and the selector destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharSelect : MonoBehaviour {

    private string hero;
    public GameObject player;
    public GameObject ui;

    // Use this for initialization
    void Start() {
        DontDestroyOnLoad(this.gameObject);
        DontDestroyOnLoad(player);
        DontDestroyOnLoad(ui);
    }

    public void Warrior () {
        // LoadScene completes on a later frame, so hero is set before OnLevelWasLoaded reads it.
        SceneManager.LoadScene(7);
        hero = "Warrior";
    }

    public void Rogue() {
        SceneManager.LoadScene(7);
        hero = "Rogue";
    }

    public void Mage() {
        SceneManager.LoadScene(7);
        hero = "Mage";
    }

    public void Berserker() {
        SceneManager.LoadScene(7);
        hero = "Berserker";
    }

    void OnLevelWasLoaded(int level)
    {
        if (level == 7)
        {
            player.GetComponent<PlayerController>().hero = hero;
            player.SetActive(true);
            ui.SetActive(true);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Leaving for scene 0 destroys the kept objects, which would otherwise persist into the menu.
    /// </summary>
    public void BackToMenu() {
        SceneManager.LoadScene(0);
        Destroy(player);
        Destroy(ui);
        Destroy(this.gameObject);
    }
}
