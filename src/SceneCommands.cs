/*
 * Loads a scene by name, or quits the application, when its public methods are called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneCommands : MonoBehaviour {
    public void GotoScene(string name) {
        SceneManager.LoadScene(name);
    }

    public void Exit() {
        Application.Quit();
    }
}
