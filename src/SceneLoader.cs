/*
 * Waits 30 seconds after the object starts, then loads the scene "Main".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneLoader : MonoBehaviour {
    IEnumerator Start() {
        yield return new WaitForSeconds(30);
        SceneManager.LoadScene("Main");
    }
}
