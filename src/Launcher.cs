/*
 * Boot screen that syncs settings with the server and routes to the next scene. Start shows the
 * version, restores pending prizes, allows only landscape rotation and runs SincronizarParametros.
 * That coroutine applies the system type, screen type and games password from the reply, then
 * sends registered devices to CheckConnectionProcess and all others to Login.
 * CheckConnectionProcess opens the main scene only when the device is online and its version
 * matches the server's; otherwise it shows the update screen or loads Bloqueado.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Launcher : MonoBehaviour {
	
	public GameObject telaAtu;
	public Text txtVersion;

	public string APP_VERSION = string.Empty;

	private string urlAtu;
	public Database dbase;
	public TMP_Text mensagemUpdate;


    

    // Use this for initialization
    void Start () {

        APP_VERSION = Application.version;
        dbase = new Database();

        StartCoroutine(SincronizarParametros());

		txtVersion.text = "Version:" + APP_VERSION;

		telaAtu.SetActive(false);

		WatchDog.RestorePremio();

		AdjustScreen();
    }

	private void AdjustScreen()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.orientation = ScreenOrientation.AutoRotation;
	}

	/// <summary>
	/// Builds the download address from the product name with spaces removed and lower-cased; "My
	/// Kiosk" becomes app/mykiosk.apk on the server.
	/// </summary>
	public void AtualizarApp(){
		string txt = Application.productName;
		txt = txt.Replace (" ", string.Empty); 

		urlAtu = Configs.Instance.Server.Address + "app/" + txt.ToLower() + ".apk";

		Application.OpenURL (urlAtu);
	}

    private IEnumerator CheckConnectionProcess()
    {
		string url = Configs.Instance.Server.Address + "verificar_status.php?idprod=" + WWW.EscapeURL(GlobalDatabase.Instance.DeviceID) + "&dono=" + WWW.EscapeURL(GlobalDatabase.Instance.Username);
		WWW www = new WWW(url);
        yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			// Any network error sends the device to Bloqueado instead of letting it continue
			// offline.
			SceneManager.LoadScene("Bloqueado");
			yield break;
		}

		string[] response = www.text.Split('#');

        if (response[0].Equals("ON"))
        {
            // The version must match exactly after trimming the server's field; "1.2" against
            // "1.2.0" shows the update screen.
            if (APP_VERSION == response[1].Trim())
            {
                
                SceneUtils.LoadMainScene();
            }
            else
            {
                Debug.Log(APP_VERSION);
                Debug.Log("Versão incompativel");
                telaAtu.SetActive(true);
            }
        }
        else
        {
            SceneManager.LoadScene("Bloqueado");
        }
       
    }

    private IEnumerator SincronizarParametros()
    {
        string url = Configs.Instance.Server.Address + "verificar_parametros.php?idprod=" + GlobalDatabase.Instance.DeviceID;
        WWW www = new WWW(url);
        yield return www;

        // A failed request or an "NA#" reply leaves the current settings unchanged and goes
        // straight to the routing step.
        if (string.IsNullOrEmpty(www.error))
        {
            string content = www.text;
            string[] response = content.Split("#"[0]);
            
            Debug.Log(content);
            if (content == "NA#")
            {
                if (GlobalDatabase.Instance.IsRegistered)
                {
                    StartCoroutine(CheckConnectionProcess());
                }
                else
                {
                    SceneManager.LoadScene("Login");
                }

            }
            else
            {
                // Settings are read by fixed position in the '#'-separated reply, so the reply
                // must contain at least 74 fields.
                dbase.SetTipoSys(int.Parse(response[64]));
                dbase.SetTipoTela(int.Parse(response[65]));

                PlayerPrefs.SetString("GamesPassword", response[73]);
                SystemConfig.Instance.GamesPassword = PlayerPrefs.GetString("GamesPassword", "8520");


                // For both settings, only 0 disables the feature and any other value enables it.
                if (dbase.GetTipoSys() == 0)
                {
                    SystemConfig.Instance.KioskStart = false;
                }
                else
                {
                    SystemConfig.Instance.KioskStart = true;
                }



                if (dbase.GetTipoTela() == 0)
                {
                    SystemConfig.Instance.EnableCardGames = false;
                }
                else
                {
                    SystemConfig.Instance.EnableCardGames = true;
                }

                if (GlobalDatabase.Instance.IsRegistered)
                {
                    StartCoroutine(CheckConnectionProcess());
                }
                else
                {
                    SceneManager.LoadScene("Login");
                }
            }



        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
            if (GlobalDatabase.Instance.IsRegistered)
                StartCoroutine(CheckConnectionProcess());
            else
                SceneManager.LoadScene("Login");

        }
      
    }



}
