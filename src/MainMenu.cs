/*
 * Menu buttons: StartGame loads build scene 8, Controls loads scene 9, and ApplicationQuit closes
 * the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    public void ApplicationQuit()
    {
        Application.Quit();
    }

    public void StartGame()
    {
        SceneManager.LoadScene(8);
    }

    public void Controls()
    {
        SceneManager.LoadScene(9);
    }
}
