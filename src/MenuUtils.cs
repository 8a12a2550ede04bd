/*
 * Loads a scene by name, so UI events can switch scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuUtils : MonoBehaviour {

    void Start()
    {

    }

    void Update()
    {

    }

    public void LoadScene(string scena)
    {
        SceneManager.LoadScene(scena);
    }
}
