/*
 * In-game pause menu that survives scene loads. Escape freezes or resumes time and shows or hides
 * the menu and cursor, and Resume does the same as closing it. Controls swaps the controls panel
 * with the buttons. BackToMenu tears down the objects kept across loads before returning to scene
 * 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuickMenu : MonoBehaviour {

    bool inmenu;
    bool incontrols;
    public GameObject menu;
    public GameObject buttons;
    public GameObject controls;

    void Start() {
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update () {

        bool paused = Input.GetKeyDown(KeyCode.Escape);


        if (paused)
        {
            if (!inmenu)
            {
                // Time.timeScale is global, so zero stops time-scaled movement and timers in every
                // script until it is set back.
                Time.timeScale = 0f;
                menu.SetActive(true);
                Cursor.visible = true;
            }
            else
            {
                Time.timeScale = 1f;
                menu.SetActive(false);
                Cursor.visible = false;
            }

            inmenu = !inmenu;
        }
    }

    public void Resume ()
    {
        Time.timeScale = 1f;
        menu.SetActive(false);
        inmenu = false;
        Cursor.visible = false;
    }

    public void Controls() {

        // The panel shown follows the value before the flip, so the first call shows the controls,
        // the next the buttons.
        if (!incontrols)
        {
            controls.SetActive(true);
            buttons.SetActive(false);
        }
        else
        {
            controls.SetActive(false);
            buttons.SetActive(true);
        }

        incontrols = !incontrols;

    }

    public void BackToMenu()
    {
        // Time is restored first so the menu scene does not start frozen.
        Time.timeScale = 1f;
        Destroy(GameObject.Find("Player"));
        Destroy(GameObject.Find("UI"));
        Destroy(GameObject.Find("Next Level"));
        Destroy(GameObject.Find("Enemy Generation"));
        SceneManager.LoadScene(0);
        Destroy(this.gameObject);
    }
}
