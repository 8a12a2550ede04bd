/*
 * Logs a kiosk operator in against the server and registers this device to a point of sale.
 * Submitting the password field or pressing the button runs AuthenticateProcess. That coroutine
 * sends the login, reports failures in the alert panel and, on success, fills the dropdown with
 * the returned points and registers the device with the first one. RegisterProcess can also be
 * started from the dropdown button. It stores the username and device id in GlobalDatabase and
 * then picks the next scene from the server's answer.
 */
namespace KioskAuth
{
	using System.Collections;
	using System.Text;
	using UnityEngine;
	using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    public class CommonAuth : MonoBehaviour
	{
		[SerializeField]
		private GameObject menuFrame;

		[SerializeField]
		private GameObject selecionaPonto;

		[SerializeField]
		private InputField usuario;

		[SerializeField]
		private SubmitInputField senha;

		[SerializeField]
		private GameObject erro_alerta;

		[SerializeField]
		private Dropdown ponto;

		[SerializeField]
		private Text erro;
		private bool conected = false;

		private string username;

		private string password;

		public Database dbase;
		private string[] letrasNum;
		private string serialId;
		

		public GameObject painelCadastro;

        /// <summary>
        /// On platforms other than WebGL the id is the first four characters of the Unity device
        /// identifier, upper-cased. On WebGL a random four-character id is generated once and kept
        /// in PlayerPrefs under the same key WebGLAuth reads, so both screens share it across
        /// sessions.
        /// </summary>
        public string DeviceID
        {
			get {
                if (Application.platform != RuntimePlatform.WebGLPlayer)
                {
                    return SystemInfo.deviceUniqueIdentifier.Substring(0, 4).ToUpper();
                }

                string id = PlayerPrefs.GetString("WebGL_DeviceID", string.Empty);

                if (string.IsNullOrEmpty(id))
                {
                    id = GenerateRandomDeviceId();

                    PlayerPrefs.SetString("WebGL_DeviceID", id);
                    PlayerPrefs.Save();
                }

                return id;
            }
		}

		/// <summary>
		/// Each of the four characters is drawn uniformly from 36 digits and capitals, giving 36^4
		/// = 1,679,616 possible ids.
		/// </summary>
		private string GenerateRandomDeviceId()
		{
            string allowedChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            StringBuilder idBuilder = new StringBuilder();
			for (int i = 0; i < 4; i++)
			{
				char c = allowedChars[Random.Range(0, allowedChars.Length)];
                idBuilder.Append(c);
			}

			return idBuilder.ToString();
		}

		private void Start()
		{
			// serialId is cached here, so RegisterProcess always sends the id read at start-up.
			dbase = new Database();
			serialId = DeviceID;

			senha.OnInputSubmit += Senha_OnInputSubmit;
		}

		private void Senha_OnInputSubmit()
		{
			OnAuthenticateClick();
		}

		public void SelecionarPonto()
		{
			Debug.Log("Texto do item selecionado: " + ponto.itemText);
			Debug.Log("Index do item selecionado: " + ponto.value);
		}

		public void OnAuthenticateClick()
		{
			StartCoroutine(AuthenticateProcess());
		}

		private IEnumerator AuthenticateProcess()
		{
			username = usuario.text.ToString();
			password = senha.text.ToString();

            Debug.Log($"username: {username}");
            // Both values are URL-escaped, so characters such as & or # typed into the fields
            // cannot break the query string.
            string url = Configs.Instance.Server.Address + "verificausernew.php?login=" + WWW.EscapeURL(username) + "&passwd=" + WWW.EscapeURL(password);

            WWW www = new WWW(url);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				conected = false;
				erro.text = "SEM CONEXÃO COM O SERVIDOR!";
				erro_alerta.SetActive(true);

                Debug.Log("WWW Error: " + www.error);
				yield break;
			}
			else
			{
				conected = true;

            }

            string content = www.text;
            Debug.Log("WWW Ok!: " + content);

            Debug.Log("String: " + content);
            // The reply is '#'-separated. The first field is a status code and, for "C", the
            // remaining fields are point names.
            string[] retorno = content.Split('#');

			if (retorno[0].Equals("V"))
			{
				erro.text = "DIGITAR USUÁRIO E SENHA!";
				erro_alerta.SetActive(true);
			}
			else if (retorno[0].Equals("NC"))
			{
				erro.text = "USUÁRIO OU SENHA INVÁLIDOS!";
				erro_alerta.SetActive(true);
			}
			else if (retorno[0].Equals("C"))
			{
				erro_alerta.SetActive(false);
				StartCoroutine(FadeOut(menuFrame, 1f));

                // Points start at index 1. For a reply "C#PointA#PointB", both names are appended
                // after the existing options and PointA is registered right away.
                for (int i = 1; i < retorno.Length; i++)
                {
                    Dropdown.OptionData op = new Dropdown.OptionData(retorno[i]);

                    ponto.options.Add(op);
                }

                StartCoroutine(RegisterProcess(retorno[1]));
			}
		}

		public void OnRegisterClick()
		{
			Debug.Log("Ponto: " + ponto.options[ponto.value].text);
			string nomePonto = ponto.options[ponto.value].text;
            // "SELECIONE" is treated as the placeholder entry, so registration only runs once a
            // real point is chosen.
            if (nomePonto == "SELECIONE")
            {
                erro.text = "SELECIONE UM PONTO CADASTRADO NO SISTEMA!";
                erro_alerta.SetActive(true);
            }
            else
            {
                StartCoroutine(RegisterProcess(nomePonto));

            }

            
		}

		private IEnumerator RegisterProcess(string nomePonto)
		{
            string url = Configs.Instance.Server.Address + "cadastrar.php?idprod=" + WWW.EscapeURL(serialId) + "&dono=" + WWW.EscapeURL(username) + "&ponto=" + WWW.EscapeURL(nomePonto);

			WWW www = new WWW(url);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				erro.text = "SEM CONEXÃO COM O SERVIDOR!";
				erro_alerta.SetActive(true);
				conected = false;

				Debug.Log("WWW Error: " + www.error);
				yield break;
			}
			else
			{
				conected = true;
			}
			
			// The login data is stored globally before the reply is read, so it is kept whichever
			// scene loads next.
			erro_alerta.SetActive(false);
			//guarda os dados do login globalmente
			GlobalDatabase.Instance.Username = username;
			GlobalDatabase.Instance.DeviceID = serialId;

            string content = www.text;

            string[] retorno = content.Split('#');

			if (retorno[0].Equals("C"))
			{
				SceneManager.LoadScene("Main");
				yield break;
			}
			else if (retorno[0].Equals("U"))
			{
				// Counts come back in whole units and are stored multiplied by 100. A reply
				// "U#12#3" sets Entrada to 1200 and Saida to 300, then falls through to GameMenu.
				GlobalDatabase.Instance.Entrada = int.Parse(retorno[1]) * 100;
				GlobalDatabase.Instance.Saida = int.Parse(retorno[2]) * 100;
			}

			// Every status other than "C" ends here, including unrecognised codes.
			SceneManager.LoadScene("GameMenu");
		}

		/// <summary>
		/// Both helpers only start a one-second iTween move to a fixed position: y -0.1 for FadeIn
		/// after activating the object, and y -6.2 for FadeOut. They finish after one frame without
		/// waiting for the move.
		/// </summary>
		private IEnumerator FadeIn(GameObject obj, float speed)
		{
			obj.SetActive(true);
			iTween.MoveTo(obj, new Vector3(0f, -0.1f, 0f), 1f);
			yield return null;
		}

		private IEnumerator FadeOut(GameObject obj, float speed)
		{
			iTween.MoveTo(obj, new Vector3(0f, -6.2f, 0f), 1f);
			yield return null;
		}

		/// <summary>
		/// Builds a seven-character code in which each character is picked at random from the first
		/// 18 entries of letrasNum.
		/// </summary>
		public string SerialId()
		{
			System.Random r = new System.Random();
			string code = string.Empty;
			letrasNum = new string[20];
			letrasNum[0] = "1";
			letrasNum[1] = "A";
			letrasNum[2] = "2";
			letrasNum[3] = "B";
			letrasNum[4] = "3";
			letrasNum[5] = "C";
			letrasNum[6] = "4";
			letrasNum[7] = "D";
			letrasNum[8] = "5";
			letrasNum[9] = "F";
			letrasNum[10] = "6";
			letrasNum[11] = "G";
			letrasNum[12] = "7";
			letrasNum[13] = "H";
			letrasNum[14] = "8";
			letrasNum[15] = "I";
			letrasNum[16] = "9";
			letrasNum[17] = "J";
			letrasNum[18] = "k";
			letrasNum[19] = "L";

			for (int i = 0; i < 7; i++)
			{
				code += letrasNum[r.Next(0, 18)];
			}


			return code;
		}

		public void PaginaCadastro()
		{
			SceneManager.LoadScene("TelaCadastro");
		}
	}
}
