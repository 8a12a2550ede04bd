/*
 * Reloads, by its path, the first loaded scene from the SceneManager's list each time the
 * ResetObject button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

[RequireComponent(typeof(GUITexture))]
public class ForcedReset : MonoBehaviour
{
    private void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("ResetObject")) {
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).path);
        }
    }
}
