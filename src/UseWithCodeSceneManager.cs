/*
 * On Start, only logs a warning listing the platforms where UniWebView works.
 */
using UnityEngine;
using UnityEngine.UI;
 

public class UseWithCodeSceneManager : MonoBehaviour {
    public InputField urlInput;

    void Start() {

        Debug.LogWarning("UniWebView only works on iOS/Android/WP8. Please switch to these platforms in Build Settings.");
    }
}
