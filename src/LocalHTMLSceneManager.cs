/*
 * Only logs a warning at startup that the web view runs on mobile platforms alone.
 */
using UnityEngine;

public class LocalHTMLSceneManager : MonoBehaviour {
    public string fileName;
    public string htmlText;

    // Use this for initialization
    private void Start() {
        Debug.LogWarning("UniWebView only works on iOS/Android/WP8. Please switch to these platforms in Build Settings.");
    }
}
