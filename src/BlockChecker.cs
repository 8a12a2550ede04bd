/*
 * Polls the configured server every 5 seconds with this device's ID and username, and loads the
 * Bloqueado scene when access is refused. Start runs the polling loop for as long as the object
 * exists, and the two identifiers are read only once, in Awake.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BlockChecker : MonoBehaviour
{
    private string dispositivo;
    private string username;

    private void Awake()
    {
        dispositivo = GlobalDatabase.Instance.DeviceID;
        username = GlobalDatabase.Instance.Username;

    }

    private IEnumerator Start()
    {


        while (true)
        {
            yield return new WaitForSeconds(5f);


            // The reply is a #-separated list, and only its first field is checked.
            string uri = Configs.Instance.Server.Address + "verificar_status.php?idprod=" + dispositivo + "&dono=" + username;
            WWW www = new WWW(uri);

            yield return www;

            // A reply whose first field is OFF blocks, and so does any failed request; any other
            // reply just waits for the next poll.
            if (string.IsNullOrEmpty(www.error))
            {
                string[] retorno = www.text.Split('#');

                if (retorno[0].Equals("OFF"))
                {
                    Block();
                }
            }
            else
            {
                Block();
            }
        }
    }

    private IEnumerator SincronizarParametros()
    {
        string url = Configs.Instance.Server.Address + "verificar_parametros.php?idprod=" + GlobalDatabase.Instance.DeviceID;

        WWW data = new WWW(url);

        yield return data;

        if (data.error == null)
        {
            string retorno = data.text;

            string[] meusParams = retorno.Split('#');

            Debug.Log(retorno);

            if (retorno == "NA#")
            {
            }
            else
            {
                PlayerPrefs.SetString("GamesPassword", (meusParams[73]));
                SystemConfig.Instance.GamesPassword = PlayerPrefs.GetString("GamesPassword", "8520");
            }
        }
        else
        {
            Debug.Log("WWW Error: " + data.error);
        }
    }

    private void Block()
    {
        SceneManager.LoadScene("Bloqueado");
    }
}
