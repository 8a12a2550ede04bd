/*
 * Picks the menu scene from SystemConfig: GameMenu when card games are enabled, otherwise
 * GameMenuSlot, loaded directly or asynchronously. LoadMainScene goes to "Main" in kiosk start
 * mode and to that menu otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneUtils {
    public static void LoadGameMenu(bool async = false) {
        string scene = SystemConfig.Instance.EnableCardGames ? "GameMenu" : "GameMenuSlot";

        if (async)
            SceneManager.LoadSceneAsync(scene);
        else
            SceneManager.LoadScene(scene);
    }

    public static void LoadMainScene() {
        if (SystemConfig.Instance.KioskStart)
            SceneManager.LoadScene("Main");
        else
            LoadGameMenu();
    }
}
