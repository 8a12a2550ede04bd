// The host's part: the scenes of login, player registration and the prepaid code.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // WebGLAuth is in the scene too; off WebGL it turns itself off and CommonAuth logs in.
    static void Login()
    {
        KioskConfig();
        var auth = Make<KioskAuth.CommonAuth>("Login");
        var menuFrame = Child(auth.gameObject, "menuFrame");
        Set(auth, "menuFrame", menuFrame);
        Set(auth, "usuario", Child(menuFrame, "usuario").AddComponent<InputField>());
        Set(auth, "senha", Child(menuFrame, "senha").AddComponent<SubmitInputField>());
        Button(menuFrame, "btnEntrar", "ENTRAR", auth.OnAuthenticateClick);
        Button(menuFrame, "btnCadastro", "CADASTRE-SE", auth.PaginaCadastro);

        var selecionaPonto = Child(auth.gameObject, "selecionaPonto");
        Set(auth, "selecionaPonto", selecionaPonto);
        var ponto = Child(selecionaPonto, "ponto").AddComponent<Dropdown>();
        ponto.captionText = Label(ponto.gameObject, "pontoLabel", "");
        ponto.AddOptions(new List<string> { "SELECIONE" });
        ponto.onValueChanged.AddListener(v => auth.SelecionarPonto());
        Set(auth, "ponto", ponto);
        Button(selecionaPonto, "btnSelecionar", "CONFIRMAR", auth.OnRegisterClick);

        var alerta = Child(auth.gameObject, "erro_alerta");
        alerta.SetActive(false);
        Set(auth, "erro_alerta", alerta);
        Set(auth, "erro", Label(alerta, "erro", ""));

        var web = Make<KioskAuth.WebGLAuth>("WebGLAuth");
        Button(web.gameObject, "btnEntrarWebGL", "ENTRAR", web.OnAuthenticateClick);
    }

    static void TelaCadastro()
    {
        var cadastro = Make<ScriptCadastro>("TelaCadastro");
        cadastro.dropdown = Child(cadastro.gameObject, "dropdown").AddComponent<TMP_Dropdown>();
        cadastro.dropdown.AddOptions(new List<string> { "CPF", "E-mail", "Telefone", "Chave aleatória" });
        cadastro.painelAviso = Child(cadastro.gameObject, "painelAviso");
        cadastro.painelAviso.AddComponent<Image>();
        cadastro.painelAviso.SetActive(false);
        cadastro.msgAviso = Child(cadastro.painelAviso, "msgAviso").AddComponent<TextMeshProUGUI>();
        Button(cadastro.gameObject, "btnCadastrar", "CADASTRAR", cadastro.Cadastrar);
        Button(cadastro.gameObject, "btnSair", "SAIR", cadastro.Sair);
    }

    // The older registration panel; no code opens it, so it has a scene of its own.
    static void CadUser()
    {
        var cad = Make<CadUser>("painelCadastro");
        cad.painelCadastro = cad.gameObject;
        cad.painelMensagem = Child(cad.gameObject, "painelMensagem");
        Child(cad.painelMensagem, "pCor").AddComponent<Image>();
        cad.txtMensagem = Label(cad.painelMensagem, "txtMensagem", "");
        cad.painelMensagem.SetActive(false);
        Button(cad.gameObject, "btnEnviar", "ENVIAR", cad.Cadastrar);
        Button(cad.gameObject, "btnVoltar", "VOLTAR", cad.Voltar);
    }

    // The prepaid code popup; no code opens it, so it has a scene of its own, shown at load.
    static void PrePago()
    {
        var popup = Make<Popup>("PopupPrePago");
        var content = Child(popup.gameObject, "content");
        Set(popup, "popupManager", Make<PopupManager>("PopupManager"));
        Set(popup, "content", content);
        Set(popup, "animationTime", 0.5f);
        Set(popup, "hidePosition", new Vector3(0, -1200, 0));

        var pre = content.AddComponent<PrePago>();
        pre.inputCodigo = Child(content, "inputCodigo").AddComponent<InputField>();
        pre.txtCodigo = Label(pre.inputCodigo.gameObject, "txtCodigo", "");
        pre.inputCodigo.textComponent = pre.txtCodigo;
        pre.codigoInvalido = Child(content, "codigoInvalido");
        pre.imgInvalido = pre.codigoInvalido.AddComponent<Image>();
        pre.txtInvalido = Label(pre.codigoInvalido, "txtInvalido", "");
        pre.codigoInvalido.SetActive(false);
        pre.btnValidar = Button(content, "btnValidar", "VALIDAR", pre.validarPrePago);
        pre.btnCancelar = Button(content, "btnCancelar", "CANCELAR", popup.Hide);
    }
}
