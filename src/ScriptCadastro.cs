/*
 * Drives a registration form. Cadastrar copies the input fields, validates them in a fixed order
 * and, if all of them pass, starts the CadastrarUser coroutine, which posts them to the server.
 * Every outcome, whether a validation failure or a server reply, ends in the AvisoMsg coroutine.
 * AvisoMsg shows a coloured panel for delay seconds and then clears the checkin flag. While
 * checkin is set, further Cadastrar calls do nothing, so only one attempt runs at a time. tipoPix
 * is kept current by the dropdown listener rather than read from its input field.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class ScriptCadastro : MonoBehaviour
{

    /// <summary>
    /// Seconds that AvisoMsg keeps the warning panel visible before hiding it and unlocking the
    /// form.
    /// </summary>
    private float delay = 4f;

    public TMP_Dropdown dropdown;
    public TMP_InputField inputNome;
    public TMP_InputField inputCpf;
    public TMP_InputField inputTipoPix;
    public TMP_InputField inputChavePix;
    public TMP_InputField inputEmail;
    public TMP_InputField inputSenha;
    public TMP_InputField inputRepitaSenha;
    public GameObject painelAviso;
    public TMP_Text msgAviso;

    private string nome;
    private string cpf;
    private string tipoPix;
    private string chavePix;
    private string email;
    private string senha;
    private string repitaSenha;
    /// <summary>
    /// Set when Cadastrar starts an attempt and cleared only at the end of AvisoMsg; it is the lock
    /// that blocks repeated submissions.
    /// </summary>
    private bool checkin;
    private bool cadastrando;
    private bool checkForm;
    /// <summary>
    /// First four characters of the platform's device identifier, upper-cased.
    /// </summary>
    public string DeviceID => SystemInfo.deviceUniqueIdentifier.Substring(0,4).ToUpper();
    private void Awake()
    {
        // The registration screen runs in portrait; Sair switches back to landscape before
        // leaving.
        Screen.orientation = ScreenOrientation.Portrait;
    }

    void Start()
    {
        nome = "";
        cpf = "";
        chavePix = "";
        email = "";
        senha = "";
        repitaSenha = "";
        cadastrando = false;
        checkForm = true;
        checkin = false;
        dropdown.GetComponent<TMP_Dropdown>();
        // Adicione a chamada inicial quando o script for iniciado
        if (dropdown != null)
        {
            // Called once at start so tipoPix holds the option shown initially, because the
            // listener only fires on later changes.
            DropdownItemSelected(dropdown);
            dropdown.onValueChanged.AddListener(delegate { DropdownItemSelected(dropdown); });
        }
        else
        {
            Debug.LogError("Dropdown não foi inicializado corretamente.");
        }
    }
    void Update()
    {
        // In portrait, forces a 9:16 full-screen resolution from the current width, checked every
        // frame; with integer arithmetic a width of 720 gives 720*16/9 = 1280.
        if (Screen.width < Screen.height)
        {
            Screen.SetResolution(Screen.width, (Screen.width * 16 / 9), true);
        }
    }
    public void Cadastrar()
    {
        checkForm = true;
        // Presses are ignored while the previous attempt's message is still on screen, because
        // checkin is cleared only after AvisoMsg's delay.
        if (checkin == false)
        {
            checkin = true;
            nome = inputNome.text;
            cpf = inputCpf.text;
            chavePix = inputChavePix.text;
            email = inputEmail.text;
            senha = inputSenha.text;
            repitaSenha = inputRepitaSenha.text;
            // Checks run in form order and stop at the first failure, so only one error is shown
            // per attempt.
            if (nome == "")
            {
                checkForm = false;
                StartCoroutine(AvisoMsg("E", "Preencha o campo nome."));
                return;                
            }
            else if (nome.Length < 4)
            {
                // Names shorter than 4 characters fail, so "Ana" (3) is rejected and "João" (4)
                // passes.
                checkForm = false;
                checkForm = false;
                StartCoroutine(AvisoMsg("E", "O nome precisa ter mas que 3 caracteres."));
                return;
            }

            if (cpf == "")
            {
                checkForm = false;
                StartCoroutine(AvisoMsg("E", "Preencha o campo CPF."));
                return;
            }
            else if (!VerificarCPF(cpf))
            {
                checkForm = false;
                StartCoroutine(AvisoMsg("E", "CPF Inválido."));
                return;
            }

            if (chavePix == "")
            {
                checkForm = false;
                StartCoroutine(AvisoMsg("E", "Chave pix obrigatório"));
                return;
            }

            if (email == "")
            {
                checkForm = false;
                StartCoroutine(AvisoMsg("E", "Preencha o campo e-mail."));
                return;
            }
            else if (!ValidarEmail(email))
            {
                checkForm = false;
                StartCoroutine(AvisoMsg("E", "E-mail inválido."));
                return;
            }

            if (senha == "" || repitaSenha == "")
            {
                checkForm = false;
                StartCoroutine(AvisoMsg("E", "Compo senha e repita a senha obrigatório."));
                return;
            }
            else if (senha != repitaSenha)
            {
                checkForm = false;
                StartCoroutine(AvisoMsg("E", "Senha não coincidem."));
                return;
            }

            if (checkForm)
            {
                Debug.Log("Pode cadastrar");
                // tipoPix comes from the dropdown selection, not from inputTipoPix.
                StartCoroutine(CadastrarUser(nome, cpf, tipoPix, chavePix, email, senha, repitaSenha));
            }
            else
            {
                Debug.Log("Erro ao cadastrar");
            }

            Debug.Log(VerificarCPF(cpf));
        }
    }

    public void Sair()
    {
        // Restores landscape before loading Login, undoing the portrait orientation set in Awake.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
    }
    void DropdownItemSelected(TMP_Dropdown dropdown)
    {
        // Reads the selected option's label by index, so the dropdown must have at least one
        // option.
        int index = dropdown.value;
        Debug.Log(dropdown.options[index].text);
        tipoPix = dropdown.options[index].text;
    }

    IEnumerator CadastrarUser(string nome, string cpf, string tipoPix, string chavePix, string email, string senha, string repitaSenha)
    {
        cadastrando = true;

        //cria o formulario para enviar para o banco de dados
        string addressFinal = Configs.Instance.Server.Address + "add_usuario.php";

        print(addressFinal);

        WWWForm form = new WWWForm();

        // Fields are posted under the server-side names shown here; the PIX key goes as chavepix
        // and the confirmation as repita_senha.
        form.AddField("nome", nome);
        form.AddField("cpf", cpf);
        form.AddField("tipoPix", tipoPix);
        form.AddField("chavepix", chavePix);
        form.AddField("email", email);
        form.AddField("senha", senha);
        form.AddField("repita_senha", repitaSenha);

        //Realiza a ação de cadastro de usuario
        using (WWW www = new WWW(addressFinal, form))
        {
            // Suspends the coroutine until the request completes or fails.
            yield return www;

            // check for errors
            if (www.error == null)
            {
                // The reply is split on '#' and only the first trimmed segment is shown; for
                // example, "Cadastro realizado com sucesso!#x" shows the success text, which
                // AvisoMsg recognises.
                string[] mg = www.text.Split('#');
                Debug.Log(mg[0].Trim());

                StartCoroutine(AvisoMsg("E", mg[0].Trim()));
            }
            else
            {
                cadastrando = false;
                Debug.LogError("Erro no envio do cadastro: " + www.error);
                StartCoroutine(AvisoMsg("E", "Erro ao se cadastrar"));
            }

        }
    }

    void LimpaForm()
    {
        inputNome.text = "";
        inputCpf.text = "";
        inputChavePix.text = "";
        inputEmail.text = "";
        inputSenha.text = "";
        inputRepitaSenha.text = "";
    }

    bool ValidarEmail(string email)
    {
        string padraoEmail = @"^[a-zA-Z0-9._-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,4}$";

        return Regex.IsMatch(email, padraoEmail);
    }

    IEnumerator AvisoMsg(string tipo, string msg)
    {

        // Success is recognised only by this exact trimmed text, which overrides the caller's type
        // to green; every caller in this class passes "E".
        if(msg.Trim()== "Cadastro realizado com sucesso!")
        {
            tipo = "C";
        }
        //Rotina para a msg de aviso, depois do tempo do delay a msg some; vermelho é de erro e o verde é de acerto
        painelAviso.SetActive(true);

        if (tipo == "E")
        {            
            painelAviso.GetComponent<Image>().color = Color.red;
        }
        else if (tipo == "C")
        {            
            painelAviso.GetComponent<Image>().color = Color.green;
        }
        msgAviso.text = msg;

        yield return new WaitForSeconds(delay);

        // After the delay, a successful registration clears the inputs and returns to Login; any
        // other message just hides the panel.
        if (msg.Trim() == "Cadastro realizado com sucesso!")
        {
            LimpaForm();
            UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
        }

        painelAviso.SetActive(false);
        msg = "";
        // Clearing the lock here is what lets Cadastrar accept the next attempt.
        checkin = false;
    }
}
