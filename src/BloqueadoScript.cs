/*
 * Polls a server status page for this device and user, and reacts when the reply's first
 * '#'-separated field is "ON": it starts SystemBlocker and reloads the main scene. The wait
 * between polls starts at seconds and grows by 5 after each round. When the wait reaches 120 it
 * drops back to 20.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BloqueadoScript : MonoBehaviour
{
    public int seconds = 5;

    private void Start()
    {
        StartCoroutine(realtimeServer());
    }

    void Restaurar()
    {
        PlayerPrefs.DeleteAll();
        SceneUtils.LoadMainScene();
    }

    private IEnumerator realtimeServer()
    {
        // Device and user are read once, so every request in the loop uses the values present when
        // the coroutine started.
        string dev = GlobalDatabase.Instance.DeviceID;
        string user = GlobalDatabase.Instance.Username;

        while (true)
        {
            string url = Configs.Instance.Server.Address + "verificar_status.php?idprod=" + dev + "&dono=" + user;

            Debug.Log("Retorno: " + dev);

            WWW www = new WWW(url);
            yield return www;
            if (www.error == null)
            {
                string res = www.text;
                // "#"[0] is the char '#', so the reply is split on that one character.
                // vectorResult[0] is the text before the first '#', or the whole reply if there is
                // none.
                string[] vectorResult = res.Split("#"[0]);
                Debug.Log("Retorno: " + res);

                if (vectorResult[0] == "ON")
                {
                    SystemBlocker.Start();
                    SceneUtils.LoadMainScene();
                }

            }
            else
            {
                Debug.Log("WWW Error: " + www.error);
            }

            yield return new WaitForSeconds(seconds);
            // With the default 5 the waits run 5, 10, …, 115. Then seconds becomes 120 and is
            // reset to 20, so later cycles run 20 to 115. A start value that is not a multiple of
            // 5 never equals 120 and keeps growing.
            seconds += 5;

            if(seconds == 120)
            {
                seconds = 20;
            }
        }
    }
}
