// Login, player registration and the prepaid code, from the Login scene on.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// These are the player fields shared by the registration tests, joined with '|'; each test
    /// adds its own CPF and repeated password.
    /// </summary>
    const string Player = "type inputNome Maria Souza|type inputChavePix maria@example.com|type inputEmail maria@example.com|type inputSenha abc123";

    /// <summary>
    /// The split is on '|', so no command value may contain that character.
    /// </summary>
    static string[] Lines(string commands) { return commands.Split('|'); }

    [Fact]
    public void LoginFillsThePontosRegistersTheTerminalAndOpensTheHomeThenTheGameMenu()
    {
        // With no JSON, the harness starts without a stored user or device.
        using var h = new Harness();
        h.Type("scene Login", "type usuario operador", "type senha op1234", "click btnEntrar");
        var pontos = GameObject.Find("ponto").GetComponent<Dropdown>().options.Select(o => o.text);
        // The dropdown starts with a placeholder, followed by the points sent back for this user.
        Assert.Equal(new[] { "SELECIONE", "BAR CENTRAL", "LANCHONETE NORTE" }, pontos);
        h.Type("wait 0.5");
        // The expected device ID is the first four characters of the device's unique identifier,
        // upper-cased; the registration call and GlobalDatabase must both carry it.
        string serial = SystemInfo.deviceUniqueIdentifier.Substring(0, 4).ToUpper();
        // The registration call sends the first real point, with its space encoded as '+'.
        Assert.Contains("cadastrar.php?idprod=" + serial + "&dono=operador&ponto=BAR+CENTRAL", h.Operator("calls", post: false));
        Assert.Equal("operador", GlobalDatabase.Instance.Username);
        Assert.Equal(serial, GlobalDatabase.Instance.DeviceID);
        Assert.Equal("Main", h.ActiveScene);
        // Once the user and device are stored, the same login goes to GameMenu instead of Main.
        h.Type("scene Login", "type usuario operador", "type senha op1234", "click btnEntrar", "wait 0.5");
        Assert.Equal("GameMenu", h.ActiveScene);
    }

    [Fact]
    public void RegistrationFromLoginSendsThePlayerAndShowsTheServersAnswer()
    {
        using var h = new Harness();
        h.Type("scene Login", "click btnCadastro", "wait 0.1");
        // The dropdown choice sets the PIX key type, which is sent as tipoPix.
        h.Type(Lines(Player + "|type inputCpf 52998224725|type inputRepitaSenha abc123|type dropdown E-mail|click btnCadastrar|wait 0.2"));
        Assert.Contains("msgAviso: Cadastro realizado com sucesso!", h.Show());
        // The fields are URL-encoded, so a space becomes %20 and '@' becomes %40.
        Assert.Contains("add_usuario.php nome=Maria%20Souza&cpf=52998224725&tipoPix=E-mail&chavepix=maria%40example.com", h.Operator("calls", post: false));
        // About four seconds after the success message, the screen returns to Login.
        h.Type("wait 4");
        Assert.Equal("Login", h.ActiveScene);
    }

    [Fact]
    public void TheOlderPanelRegistersThroughItsOwnFields()
    {
        using var h = new Harness();
        // The CadUser panel uses inputCPF and btnEnviar, and its request has no tipoPix.
        h.Type(Lines("scene CadUser|" + Player + "|type inputCPF 39053344705|type inputRepitaSenha abc123|click btnEnviar|wait 0.2"));
        Assert.Contains("txtMensagem: Cadastro realizado com sucesso!", h.Show());
        Assert.Contains("add_usuario.php nome=Maria%20Souza&cpf=39053344705&chavepix=maria%40example.com", h.Operator("calls", post: false));
    }

    [Fact]
    public void PrepaidCodeShowsItsAmountOrThatItIsUnknown()
    {
        // The device ID stored here comes back in the prepaid query as idprod.
        using var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"TERM01\"}");
        h.Type("scene PrePago", "type inputCodigo XYZ99", "click btnValidar", "wait 2.2");
        Assert.Contains("txtInvalido: Código inválido!", h.Show());
        h.Type("wait 3", "type inputCodigo PRE50", "click btnValidar", "wait 2.2");
        // A known code is answered with its value in reais, with a comma for decimals.
        Assert.Contains("txtInvalido: Cartão inserido R$ 50,00", h.Show());
        Assert.Contains("busca_pre_pago.php?codigo_pre=PRE50&idprod=TERM01&tipo=1", h.Operator("calls", post: false));
    }

    [Fact]
    public void WrongPasswordAndAUserWithoutPontoShowTheirMessage()
    {
        using var h = new Harness();
        h.Type("scene Login", "type usuario operador", "type senha errada", "click btnEntrar", "wait 0.2");
        Assert.Contains("erro: USUÁRIO OU SENHA INVÁLIDOS!", h.Show());
        // A correct password for a user with no point gets the same error, and no terminal
        // registration is sent.
        h.Type("type usuario jogador", "type senha jog1234", "click btnEntrar", "wait 0.2");
        Assert.Contains("erro: USUÁRIO OU SENHA INVÁLIDOS!", h.Show());
        Assert.DoesNotContain("cadastrar.php", h.Operator("calls", post: false));
        Assert.Equal("Login", h.ActiveScene);
    }

    [Fact]
    public void InvalidCpfOrDifferingPasswordsShowTheMessageAndSendNothing()
    {
        using var h = new Harness();
        // This CPF differs from the valid one only in its last digit, and it is refused before any
        // request is made.
        h.Type(Lines("scene TelaCadastro|" + Player + "|type inputCpf 52998224724|type inputRepitaSenha abc123|click btnCadastrar"));
        Assert.Contains("msgAviso: CPF Inválido.", h.Show());
        h.Type("wait 4", "type inputCpf 52998224725", "type inputRepitaSenha abc124", "click btnCadastrar");
        Assert.Contains("msgAviso: Senha não coincidem.", h.Show());
        // A ten-digit CPF is refused on the older panel, which has its own message wording.
        h.Type(Lines("scene CadUser|" + Player + "|type inputCPF 5299822472|type inputRepitaSenha abc123|click btnEnviar"));
        Assert.Contains("txtMensagem: CPF Inválido!", h.Show());
        h.Type("wait 4", "type inputCPF 52998224725", "type inputRepitaSenha abc124", "click btnEnviar");
        Assert.Contains("txtMensagem: As senhas não conferem!", h.Show());
        // None of the four refused attempts reached the server.
        Assert.DoesNotContain("add_usuario.php", h.Operator("calls", post: false));
    }
}
