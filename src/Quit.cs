/*
 * Button handler that closes the running application.
 */
using UnityEngine;

public class Quit : MonoBehaviour {

    public void ApplicationQuit()
    {
        Application.Quit();
    }
}
