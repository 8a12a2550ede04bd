/*
 * Hides this menu's object on Escape or exitMenu, and opens web addresses in the system browser.
 */
using UnityEngine;

public class MenuWeb : MonoBehaviour {

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitMenu();
        }
    }

    public void enterInternet(string url)
    {
        Application.OpenURL("https://" + url);
    }

    public void exitMenu()
    {
        gameObject.SetActive(false);
    }
}
