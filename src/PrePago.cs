/*
 * Validates a prepaid code typed by the user against a server and shows the outcome in a coloured
 * status panel. validarPrePago starts buscaPrePago, which sends the code and this device's ID as a
 * GET request and reads the reply. Either path ends in showInvalido, which shows a yellow waiting
 * state for two seconds, then a red or green result for three seconds before hiding the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PrePago : MonoBehaviour
{
    public string dispositivo;
    public Color[] corAviso;
    public Image imgInvalido;
    public InputField inputCodigo;
    public Text txtCodigo, txtInvalido;
    public Button btnValidar;
    public Button btnCancelar;
    public GameObject codigoInvalido;
    public Popup scriptPopup;

    void Start()
    {
        scriptPopup = FindObjectOfType(typeof(Popup)) as Popup;
        // The device ID is cached here and sent with each lookup as idprod.
        dispositivo = GlobalDatabase.Instance.DeviceID;
        GameObject Codigo = codigoInvalido;
        Text txtPre = txtCodigo.GetComponent<Text>();
        Button valida = btnValidar.GetComponent<Button>();
        Button cancela = btnCancelar.GetComponent<Button>();
        InputField InPut = inputCodigo.GetComponent<InputField>();
        Image imgTxtInvalido = imgInvalido.GetComponent<Image>();
    }

    void Update()
    {

    }

    public void validarPrePago()
    {
        // An empty code never reaches the server; it goes straight to the red invalid message
        // after the two-second waiting phase.
        if (txtCodigo.text.Length < 1)
        {
            StartCoroutine(showInvalido(0, 0));
        }
        else
        {
            // The button stays disabled until buscaPrePago finishes, so a second lookup cannot
            // start in the meantime.
            btnValidar.interactable = false;
            Debug.Log(txtCodigo.text);
            StartCoroutine(buscaPrePago(txtCodigo.text));
        }
    }

    public IEnumerator buscaPrePago(string codigo)
    {
        string urlCliente = Configs.Instance.Server.Address + "busca_pre_pago.php?codigo_pre=" + WWW.EscapeURL(codigo ?? string.Empty) + "&idprod=" + WWW.EscapeURL(dispositivo ?? string.Empty) + "&tipo=1";
        WWW www = new WWW(urlCliente);

        yield return www;

        if (www.error == null)
        {
            string txt = www.text;
            // Only the first '#'-separated field is used: the literal "null" means an unknown
            // code, otherwise it is parsed as an integer amount, e.g. "50#..." gives valor 50.
            string[] ret = txt.Split('#');
            Debug.Log("Retorno Sincronizar: " + txt);
            if (ret[0] == "null")
            {
                StartCoroutine(showInvalido(0, 0));
            }
            else
            {
                int valor = int.Parse(ret[0]);
                StartCoroutine(showInvalido(1, valor));
                Debug.Log("Valor inserido: " + valor);
            }
        }
        else
        {
            // On a request error no message is shown; the button is only re-enabled.
            Debug.Log("WWW Error: " + www.error);
        }
        btnValidar.interactable = true;
    }

    public IEnumerator showInvalido(int tipo, int valor)
    {
        codigoInvalido.SetActive(true);
        imgInvalido.color = new Color32(247, 211, 27, 255);
        txtInvalido.text = "Validando aguarde...";
        yield return new WaitForSeconds(2);
        // tipo 0 means invalid; any other value is treated as success.
        if (tipo == 0)
        {
            imgInvalido.color = Color.red;
            txtInvalido.text = "Código inválido!";
            inputCodigo.text = string.Empty;
            yield return new WaitForSeconds(3);
        }
        else
        {
            imgInvalido.color = Color.green;
            // The amount is shown as whole reais, e.g. 50 gives "Cartão inserido R$ 50,00".
            txtInvalido.text = "Cartão inserido R$ " + valor + ",00";
            inputCodigo.text = string.Empty;
            yield return new WaitForSeconds(3);
            // The popup closes only on success, after the green message has been shown for three
            // seconds.
            scriptPopup.Hide();
        }
        codigoInvalido.SetActive(false);
    }
}
