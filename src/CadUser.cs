/*
 * Collects a sign-up form, checks its fields in a fixed order, and posts them as a form to
 * add_usuario.php on the configured server. Cadastrar reads the inputs and shows the first rule
 * that fails. If every rule passes, it starts EnviaCadastro, which sets cadastrando so that no
 * second send can start while one is pending. Every outcome goes through ExibirMensagem, which
 * shows a colored panel for four seconds; an "Ok" outcome then clears the flag and closes the
 * form.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CadUser : MonoBehaviour {

    public GameObject painelCadastro;
    public GameObject painelMensagem;
    public InputField inputNome;
    public InputField inputCPF;
    public InputField inputChavePix;
    public InputField inputEmail;
    public InputField inputSenha;
    public InputField inputRepitaSenha;

    public Text txtMensagem;

    private string nome;
    private string cpf;
    private string chavePix;
    private string email;
    private string senha;
    private string repitaSenha;
    private bool cadastrando;

    public string DeviceID {
        get {
            // Takes the first four characters of the device identifier and upper-cases them;
            // Substring throws if the identifier is shorter than four.
            return SystemInfo.deviceUniqueIdentifier.Substring (0, 4).ToUpper ();
        }
    }

    // Use this for initialization
    void Start () {

        nome = "";
        cpf = "";
        chavePix = "";
        email = "";
        senha = "";
        repitaSenha = "";
    }

    // Update is called once per frame
    void Update () {

    }

    public void Cadastrar () {

        nome = inputNome.text;
        cpf = inputCPF.text;
        chavePix = inputChavePix.text;
        email = inputEmail.text;
        senha = inputSenha.text;
        repitaSenha = inputRepitaSenha.text;

        // Each check runs only after the earlier ones pass, so only the first failure is reported.
        // For example, a name of 8 characters with CPF "123" gets "CPF Inválido!" and the password
        // checks are never reached.
        if (nome != "" && cpf != "" && chavePix != "" && email != "" && senha != "" && repitaSenha != "") {
            if (nome.Length >= 7) {
                if (cpf.Length == 11) {
                    if (senha.Length >= 6 && repitaSenha.Length >= 6) {
                        if (email.Length >= 7) {
                            if (senha == repitaSenha) {

                                // While a send is in flight, a new valid submission is ignored
                                // with no message.
                                if (!cadastrando)
                                    StartCoroutine (EnviaCadastro (nome, cpf, chavePix, email, senha, repitaSenha));

                            } else
                                StartCoroutine (ExibirMensagem ("Error", "As senhas não conferem!"));
                        } else
                            StartCoroutine (ExibirMensagem ("Error", "O email precisa conter no mínimo 7 caracters!"));
                    } else
                        StartCoroutine (ExibirMensagem ("Error", "A senhas precisa conter no mínimo 6 caracteres!"));
                } else
                    StartCoroutine (ExibirMensagem ("Error", "CPF Inválido!"));
            } else
                StartCoroutine (ExibirMensagem ("Error", "O nome precisa conter no mínimo 7 caracteres!"));
        } else {

            StartCoroutine (ExibirMensagem ("Error", "Todos os campos são obrigatório!"));
        }
    }

    IEnumerator EnviaCadastro (string nome, string cpf, string chavePix, string email, string senha, string repitaSenha) {

        // The flag stays set after a successful send until the "Ok" message finishes in
        // ExibirMensagem.
        cadastrando = true;

        string url = Configs.Instance.Server.Address + "add_usuario.php";
        print (url);

        WWWForm form = new WWWForm ();
        form.AddField ("nome", nome);
        form.AddField ("cpf", cpf);
        form.AddField ("chavepix", chavePix);
        form.AddField ("email", email);
        form.AddField ("senha", senha);
        form.AddField ("repita_senha", repitaSenha);

        using (WWW www = new WWW (url, form)) {

            yield return www;

            if (www.error != null) {

                // Clears the flag right away so the user can retry after a network error.
                cadastrando = false;
                Debug.LogError ("Erro no envio do cadastro: " + www.error);
                StartCoroutine (ExibirMensagem ("Error", "Erro no envio do cadastro!"));
            } else {

                LimpaForm ();

                // Any reply without a transport error counts as "Ok". Only the text before the
                // first '#' is shown; for example, "Cadastro feito#12" displays "Cadastro feito".
                string[] dados = www.text.Split ("#" [0]);
                StartCoroutine (ExibirMensagem ("Ok", dados[0].Trim ()));
            }
        }
    }

    public void Voltar () {
        painelCadastro.SetActive (false);
    }

    void LimpaForm () {

        inputNome.text = "";
        inputCPF.text = "";
        inputChavePix.text = "";
        inputEmail.text = "";
        inputSenha.text = "";
        inputRepitaSenha.text = "";
    }

    string tipoMensagem = "";

    IEnumerator ExibirMensagem (string tipoMensagem, string mensagem) {

        txtMensagem.text = mensagem;
        painelMensagem.SetActive (true);

        // Finds the color indicator by its object name; if it is absent, the message appears
        // without a color change.
        GameObject GOpCor = GameObject.Find ("pCor");
        if (GOpCor != null) {
            if (tipoMensagem == "Ok")
                GOpCor.gameObject.GetComponent<Image> ().color = Color.green;
            else
                GOpCor.gameObject.GetComponent<Image> ().color = Color.red;
        }

        yield return new WaitForSeconds (4.0f);

        txtMensagem.text = "";
        painelMensagem.SetActive (false);

        // The registration panel closes only after a success, so the entered data stays visible
        // after an error, except that a success has already cleared the inputs through LimpaForm.
        if (tipoMensagem == "Ok") {

            cadastrando = false;
            painelCadastro.SetActive (false); //Close form
        }
    }

}
