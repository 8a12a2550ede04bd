/*
 * Drives the deposit and withdrawal panels for the player's credit over PIX. A deposit amount is
 * built by AdicionarDinheiro, then GerarQRCode chains two POST requests: the first returns a
 * charge id, and the second uses it to fetch the copy-paste payload and a Base64 image that
 * becomes the QR code sprite. A withdrawal reads the credit from MenuScript, stored in cents,
 * subtracts a fixed fee and posts a transfer; on success the menu's credit is cleared. The flags
 * qrcodeGerado and saqueIniciado stop a second request from starting while one is in flight, and
 * two coroutines show timed notices.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;
using System.Text;

public class ScriptDeposito : MonoBehaviour
{
    public Image imageRenderer; // Referência ao componente Image

    /// <summary>
    /// Deposit amount in reais, built up by button presses; Start and LimparValor reset it to zero.
    /// </summary>
    private float valorDeposito = 0f;
    private double valorSaque = 0f;
    public TMP_InputField inputValorDeposito;
    public TMP_Text txtValorDeposito;
    public TMP_InputField inputPaylodCopiaCola;
    public GameObject painelQRCode;
    public GameObject painelLoading;
    public GameObject painelAviso;
    public GameObject painelAvisoSaque;
    public TMP_Text txtAviso;
    public GameObject painelSacar;
    public TMP_Text txtSaldo;
    public TMP_Text txtValorSaque;
    public TMP_Text txtMsg;

    /// <summary>
    /// True from the moment GerarQRCode starts the chain until it succeeds or either request fails.
    /// </summary>
    private bool qrcodeGerado = false;
    /// <summary>
    /// True while a transfer request is in flight; Sacar checks it to ignore repeated taps.
    /// </summary>
    private bool saqueIniciado = false;

    private string base64String = string.Empty; // Sua string Base64

    [SerializeField] private string postUrl = "https://admin.payments.example/public/api/pix/gerar-pix";
    [SerializeField] private string postUrlQrcode = "https://admin.payments.example/public/api/pix/gerar-qrcode";
    [SerializeField] private string postUrlTransfere = "https://admin.payments.example/public/api/pix/transfere-pix";

    private string payload = string.Empty;
    private MenuScript scriptMenu;

    /// <summary>
    /// Withdrawal fee in reais, subtracted from the balance by CalcularSaque.
    /// </summary>
    private double taxaSaque = 2f;

    // Defina a cultura que deseja usar
    public System.Globalization.CultureInfo ci;

    /// <summary>
    /// On platforms other than WebGL this returns the first four characters of
    /// SystemInfo.deviceUniqueIdentifier in upper case; on WebG it reads a PlayerPrefs entry
    /// instead.
    /// </summary>
    public string DeviceID
    {
        get
        {
            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                // No contexto WebGLPlayer, obtenha o DeviceID do PlayerPrefs
                string deviceID = PlayerPrefs.GetString("WebGL_DeviceID", string.Empty);
                if (string.IsNullOrEmpty(deviceID))
                {
                    PlayerPrefs.SetString("WebGL_DeviceID", deviceID);
                    PlayerPrefs.Save(); // Salve o DeviceID no PlayerPrefs
                }
                return deviceID;
            }
            else
            {
                // Em outros contextos, use o SystemInfo.deviceUniqueIdentifier
                return SystemInfo.deviceUniqueIdentifier.Substring(0, 4).ToUpper();
            }
        }
    }

    private void Awake()
    {
        // Runs before any Start, so Start and the credit helpers can rely on scriptMenu being
        // found.
        scriptMenu = FindObjectOfType(typeof(MenuScript)) as MenuScript;
    }

    void Start()
    {
        valorDeposito = 0f;
        valorSaque = scriptMenu.credito;

        saqueIniciado = false;
        qrcodeGerado = false;
        painelQRCode.SetActive(false);
        painelLoading.SetActive(false);

        // GetCredito formats with a point wherever the current culture writes one, and the replace
        // turns it into the Brazilian comma. For example, a credit of 1250 cents shows "R$ 12,50".
        txtSaldo.text = "R$ " + GetCredito().Replace(".", ",");
    }

    /// <summary>
    /// First step of the deposit chain. The stored username fills the nome, idprod and cpf fields,
    /// and the valor field is valorDeposito formatted by the current culture.
    /// </summary>
    System.Collections.IEnumerator SendPostRequest()
    {
        painelLoading.SetActive(true);

        // Adicione seus dados como pares chave-valor em um Dictionary
        Dictionary<string, string> campos = new Dictionary<string, string>
        {
			{ "token", "app" },
			{ "nome", "KIOSK: " + PlayerPrefs.GetString("username", string.Empty) },
			{ "idprod", PlayerPrefs.GetString("username", string.Empty) },
			{ "cpf", PlayerPrefs.GetString("username", string.Empty) },
			{ "valor", valorDeposito.ToString() }
		};

        WWWForm form = new WWWForm();
        foreach (var campo in campos)
        {
            form.AddField(campo.Key, campo.Value);
        }

        using (UnityWebRequest www = UnityWebRequest.Post(postUrl, form))
        {
            yield return www.SendWebRequest();

            // On failure, the loading panel is hidden and qrcodeGerado is cleared so GerarQRCode
            // can be tried again.
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.LogError("Erro na requisição POST: " + www.error);
                painelLoading.SetActive(false);
                qrcodeGerado = false;
            }
            else
            {
                // The loading panel stays visible here; only MostrarInfoQRcode hides it once the
                // second request has answered.
                MostrarInfoJSONIDQRCode(www.downloadHandler.text);


            }
        }
    }

    /// <summary>
    /// Second step of the deposit chain: posts the id from the first reply and gets back the
    /// payload and encodedImage.
    /// </summary>
    System.Collections.IEnumerator SendPostRequestQrcode(string id)
    {
        // Adicione seus dados como pares chave-valor em um Dictionary
        Dictionary<string, string> campos = new Dictionary<string, string>
        {
			{ "id", id }
		};

        WWWForm form = new WWWForm();
        foreach (var campo in campos)
        {
            form.AddField(campo.Key, campo.Value);
        }

        using (UnityWebRequest www = UnityWebRequest.Post(postUrlQrcode, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.LogError("Erro na requisição POST: " + www.error);
                painelLoading.SetActive(false);
                qrcodeGerado = false;
            }
            else
            {
                MostrarInfoQRcode(www.downloadHandler.text);


            }
        }
    }

    System.Collections.IEnumerator SendPostRequestTransferePix(string valor, string cpf)
    {
        // The flag is set before the request is sent, and both outcomes below clear it.
        saqueIniciado = true;

        StartCoroutine(MsgAvisoSaque("OK", 10f, "Pedido de saque solicitado! Aguarde..."));

        // Adicione seus dados como pares chave-valor em um Dictionary
        Dictionary<string, string> campos = new Dictionary<string, string>
        {
			{ "token", "app" },
			{ "cpf", PlayerPrefs.GetString("username", string.Empty) },
			{ "value", valor }
		};

        WWWForm form = new WWWForm();
        foreach (var campo in campos)
        {
            form.AddField(campo.Key, campo.Value);
        }

        using (UnityWebRequest www = UnityWebRequest.Post(postUrlTransfere, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                StartCoroutine(MsgAvisoSaque("Erro", 10f, "Saque não autorizado! Entre em contato com o sac."));
                saqueIniciado = false;
                Debug.LogError("Erro na requisição POST: " + www.error);
            }
            else
            {
                // After the server accepts, MenuScript clears the credit and the labels are zeroed
                // locally instead of being read back.
                scriptMenu.SacarCredito();
                txtSaldo.text = GetCreditosFormatado(0);
                txtValorSaque.text = "R$ 0,00";

                StartCoroutine(MsgAvisoSaque("OK", 10f, "Saque efetuado com sucesso! Aguarde aprovação..."));

                saqueIniciado = false;
            }
        }
    }

    /// <summary>
    /// The net amount is the balance minus the fee. If it is not positive, the "insufficient
    /// balance" notice shows; if it is below 10, the minimum notice shows. For example, 1100 cents
    /// gives 11.00 − 2.00 = 9.00, which triggers the minimum notice, while 1500 cents sends 13.00.
    /// </summary>
    public void Sacar()
    {
        string cpf = PlayerPrefs.GetString("username", string.Empty);
        if (double.Parse(CalcularSaque()) > 0)
        {
            
            if (double.Parse(CalcularSaque()) >= 10)
            {
                // While a transfer is in flight, taps do nothing and show no notice.
                if (!saqueIniciado)
                {
                    StartCoroutine(SendPostRequestTransferePix(CalcularSaque().ToString(), cpf));
                }
                
            }
            else
            {
                StartCoroutine(MsgAvisoSaque("Erro", 4f, "Saque permitido maior ou igual R$ 12,00"));
            }
        } else
        {
            StartCoroutine(MsgAvisoSaque("Erro", 4f, "Saldo insuficiente."));
        }

    }

    /// <summary>
    /// JsonUtility fills this one shape from both replies, setting only the fields each reply
    /// contains; @ lets a field be named after the reserved word object.
    /// </summary>
    [System.Serializable]
    public class JSONObject
    {
        public string @object;
        public string id;
        public string payload;
        public string encodedImage;
    }

    void MostrarInfoJSONIDQRCode(string json)
    {
        // Only the id is used from the first reply, and it starts the second request.
        JSONObject jsonData = JsonUtility.FromJson<JSONObject>(json);
        StartCoroutine(SendPostRequestQrcode(jsonData.id));
    }

    void MostrarInfoQRcode(string json)
    {
        JSONObject jsonData = JsonUtility.FromJson<JSONObject>(json);

        payload = jsonData.payload;
        inputPaylodCopiaCola.text = jsonData.payload;
        base64String = jsonData.encodedImage;
        ConvertBase64ToSprite();
        painelLoading.SetActive(false);
        painelQRCode.SetActive(true);
        // Clearing the flag lets a new QR code be generated for another amount.
        qrcodeGerado = false;
    }

    /// <summary>
    /// LoadImage resizes the 1×1 placeholder to the decoded image's size, so the sprite rect takes
    /// the loaded width and height, with a centred pivot. Invalid Base64 or image data is caught
    /// and logged, and the previous sprite is kept.
    /// </summary>
    void ConvertBase64ToSprite()
    {
        try
        {
            // Converta a string Base64 para bytes
            byte[] bytes = Convert.FromBase64String(base64String);

            // Crie uma nova textura
            Texture2D texture = new Texture2D(1, 1); // Cria uma textura vazia

            // Carregue a imagem na textura
            texture.LoadImage(bytes);

            // Crie um novo sprite a partir da textura
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

            // Atribua o sprite ao componente Image
            imageRenderer.sprite = sprite;
        }
        catch (Exception e)
        {
            Debug.LogError("Erro ao converter Base64 para sprite: " + e.Message);
        }
    }

    /// <summary>
    /// The "N2" format gives two decimals with group separators. For example, pressing 10 and then
    /// 5 shows "15,00" where the culture uses a decimal point.
    /// </summary>
    public void AdicionarDinheiro(float valor)
    {
        valorDeposito = valorDeposito + valor; // Atualiza o saldo
        Debug.Log(valorDeposito);
        txtValorDeposito.text = valorDeposito.ToString("N2").Replace(".", ",");
    }


    public void GerarQRCode()
    {

        // Deposits below 10 reais never reach the server; the flag then ignores further taps until
        // the chain ends.
        if (valorDeposito >= 10)
        {

            if (!qrcodeGerado)
            {
                qrcodeGerado = true;
                StartCoroutine(SendPostRequest());
            }

        }
        else
        {
            StartCoroutine(MsgAviso(string.Empty, 4f, "O valor mínimo para depósito é R$ 10,00."));
        }


    }

    /// <summary>
    /// The "copia" type gives a green panel and any other type a red one; the panel hides itself
    /// after the delay.
    /// </summary>
    IEnumerator MsgAviso(string tipo, float delay, string msg)
    {
        if (tipo == "copia")
        {
            painelAviso.GetComponent<Image>().color = Color.green;
            txtAviso.text = msg;
        }
        else
        {
            painelAviso.GetComponent<Image>().color = Color.red;
            txtAviso.text = msg;
        }

        painelAviso.SetActive(true);

        yield return new WaitForSeconds(delay);

        painelAviso.SetActive(false);
    }

    /// <summary>
    /// The "OK" type uses a green panel with black text; anything else uses red with white text.
    /// </summary>
    IEnumerator MsgAvisoSaque(string tipo, float delay, string msg)
    {
        if (tipo == "OK")
        {
            painelAvisoSaque.GetComponent<Image>().color = Color.green;
            txtMsg.color = Color.black;
            txtMsg.text = msg;
        }
        else
        {
            painelAvisoSaque.GetComponent<Image>().color = Color.red;
            txtMsg.color = Color.white;
            txtMsg.text = msg;
        }

        painelAvisoSaque.SetActive(true);

        yield return new WaitForSeconds(delay);

        painelAvisoSaque.SetActive(false);
    }

    /// <summary>
    /// Converts cents to reais with two decimals; the withdrawal success path calls it with 0 to
    /// show "0.00".
    /// </summary>
    string GetCreditosFormatado(double valor)
    {
        float credits = (float)valor / 100;
        return credits.ToString("N2");
    }

    public void CopyText()
    {
        // Define o texto da área de transferência como o conteúdo de inputPaylodCopiaCola
        GUIUtility.systemCopyBuffer = inputPaylodCopiaCola.text;
        StartCoroutine(MsgAviso("copia", 4f, "CÓDIGO COPIADO PARA ÁREA DE TRANFERÊNCIA."));
        Debug.Log("Texto copiado para a área de transferência: " + inputPaylodCopiaCola.text);
    }

    public void Fechar()
    {
        this.gameObject.SetActive(false);
    }

    public void LimparValor()
    {
        valorDeposito = 0F;
        txtValorDeposito.text = valorDeposito.ToString("N2").Replace(".", ",");
    }

    /// <summary>
    /// Refreshes both labels every time the panel opens. For example, a credit of 150 cents gives
    /// 1.50 − 2.00 = −0.50, so the panel shows "R$ 0,00".
    /// </summary>
    public void EntrarPainelSaque()
    {
        string cpf = PlayerPrefs.GetString("username", string.Empty);

        double credito = double.Parse(GetCredito());



        txtSaldo.text = "R$ " + GetCredito().Replace(".", ",");

        if (double.Parse(CalcularSaque()) <= 0)
        {
            txtValorSaque.text = "R$ 0,00";
        } else
        {
            txtValorSaque.text = "R$ " + CalcularSaque().Replace(".", ",");
        }
        painelSacar.SetActive(true);
    }

    public void SairPainelSaque()
    {
        painelSacar.SetActive(false);
    }

    private string GetCredito()
    {
        // The credit is treated as cents: it is formatted to two decimals, parsed back and divided
        // by 100. For example, 1250 becomes 12.50 and then "12.50".
        double credit = double.Parse(scriptMenu.credito.ToString("0.00"));
        credit = credit / 100;
        Debug.Log("CREDITO " + credit);
        return credit.ToString("0.00");
    }

    private string CalcularSaque()
    {
        double credit = double.Parse(scriptMenu.credito.ToString("0.00"));
        credit = credit / 100;
        // Same conversion as GetCredito, minus the fee. For example, 1500 cents gives 15.00 − 2.00
        // = "13.00".
        string saque = (credit - double.Parse(taxaSaque.ToString("0.00"))).ToString("0.00");
        return saque;
    }

    private void UpdateCI()
    {
        // Maps the Country preference to a culture; any other value leaves ci unchanged.
        string country = PlayerPrefs.GetString("Country", string.Empty);

        // Verifica o valor do PlayerPrefs e atualiza a cultura correspondente
        if (country == "Brazil")
        {
            ci = CultureInfo.CreateSpecificCulture("pt-BR");
        }
        else if (country == "Portugal")
        {
            ci = CultureInfo.CreateSpecificCulture("pt-PT");

        }
        else if (country == "Spain")
        {
            ci = CultureInfo.CreateSpecificCulture("es-ES");
        }
        else if (country == "France")
        {
            ci = CultureInfo.CreateSpecificCulture("fr-FR");
        }
        else if (country == "England")
        {
            ci = CultureInfo.CreateSpecificCulture("en-GB");
        }
        else if (country == "Germany")
        {
            ci = CultureInfo.CreateSpecificCulture("de-DE");
        }


    }
}
