/*
 * Registers a browser build to a point of sale using a point code and password instead of a user
 * login. Start disables the object on every other platform and turns off kiosk start. The button
 * runs RegisterProcess, which checks the fields and calls the server with the persisted device id.
 * Unless the reply reports empty input or invalid credentials, it stores the results in
 * GlobalDatabase and loads the game menu.
 */
namespace KioskAuth
{
    using System.Text;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class WebGLAuth : MonoBehaviour
    {
        [SerializeField]
        private InputField pontoInput;

        [SerializeField]
        private InputField passwordInput;

        [SerializeField]
        private GameObject errorRoot;

        [SerializeField]
        private Text errorText;

        private const string PF_RANDOM_DEVICEID = "WebGL_DeviceID";

        /// <summary>
        /// Uses the same PlayerPrefs key and format as the WebGL id in CommonAuth, so an id created
        /// by either screen is reused by the other.
        /// </summary>
        private string DeviceID  
		{
			get {
                string id = PlayerPrefs.GetString(PF_RANDOM_DEVICEID, string.Empty);

                if (string.IsNullOrEmpty(id))
                {
                    id = GenerateRandomDeviceId();

                    PlayerPrefs.SetString(PF_RANDOM_DEVICEID, id);
                    PlayerPrefs.Save();
                }
                return id;
            }
		}

		private void Start()
		{
            if (Application.platform != RuntimePlatform.WebGLPlayer) {
                gameObject.SetActive(false);
				return;
			}

			SystemConfig.Instance.KioskStart = false;
		}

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

		public void OnAuthenticateClick()
			=> StartCoroutine(RegisterProcess());

		private IEnumerator RegisterProcess()
		{
			string ponto = pontoInput.text;
			string password = passwordInput.text;

            // Empty fields are rejected locally, and no request is sent.
            if (string.IsNullOrEmpty(ponto) || string.IsNullOrEmpty(password))
            {
                ShowEmptyAlert();
                yield break;
            }

            string url = Configs.Instance.Server.Address + "cadastrar_webgl.php?idprod=" + WWW.EscapeURL(DeviceID) + "&idponto=" + WWW.EscapeURL(ponto) + "&passwd=" + WWW.EscapeURL(password);

            WWW www = new WWW(url);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				errorText.text = "SEM CONEXÃO COM O SERVIDOR!";
				errorRoot.SetActive(true);

				Debug.Log("WWW Error: " + www.error);
				yield break;
			}

			errorRoot.SetActive(false);

			// DeviceID is stored before the reply is parsed, so it is set even when the server
			// answers "NC".
			GlobalDatabase.Instance.DeviceID = DeviceID;

            string content = www.text;


            string[] retorno = content.Split('#');

            if (retorno[0].Equals("V"))
            {
                ShowEmptyAlert();
                yield break;
            }
            else if (retorno[0].Equals("NC"))
            {
                errorText.text = "PONTO OU SENHA INVÁLIDOS!";
                errorRoot.SetActive(true);

                yield break;
            }
            else if (retorno[0].Equals("C"))
            {
                // On "C", the second field is the owner name returned by the server.
                GlobalDatabase.Instance.Username = retorno[1];
            }
            else if (retorno[0].Equals("U"))
            {
                // As in CommonAuth, values are multiplied by 100. Unrecognised status codes skip
                // both branches and still open the menu.
                GlobalDatabase.Instance.Entrada = int.Parse(retorno[1]) * 100;
                GlobalDatabase.Instance.Saida = int.Parse(retorno[2]) * 100;
            }

            SceneUtils.LoadGameMenu(false);
        }

		private void ShowEmptyAlert() {
			errorText.text = "DIGITAR PONTO E SENHA!";
			errorRoot.SetActive(true);
		}
	}
}
