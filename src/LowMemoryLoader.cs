/*
 * Moves between scenes through a small loading scene. Load stores the target in a static field and
 * opens that scene, whose Start loads the target asynchronously while animating dots.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LowMemoryLoader : MonoBehaviour
{
    [SerializeField] private Text loadingText;

    private static string scene;

    public static void Load(string scene)
    {
        Debug.Log("LOAD FROM LOWMEMORYLOADER: " + scene);
        LowMemoryLoader.scene = scene;

        SceneManager.LoadScene("LowMemoryLoader");        
    }

    private System.Collections.IEnumerator Start()
    {
        var loadAsync = SceneManager.LoadSceneAsync(scene);
        int points = 0;

        while (!loadAsync.isDone)
        {
            loadingText.text = GetLoadingText(points);
            yield return new WaitForSeconds(0.2f);
            // Cycles from 0 to 3 dots, one step every 0.2 s; for example, 3 shows "Carregando...".
            points = (points + 1) % 4;
        }

        SceneManager.UnloadSceneAsync("LowMemoryLoader");
    }

    private string GetLoadingText(int points)
    {
        string text = "Carregando";

        for (int i = 0; i < points; i++)
            text += ".";

        return text;
    }
}
