// The operator's screens: readings with the server's last entries and exits, Security,
// ScriptParametros (N saves, Y reloads, B leaves) and StatisticsUIslot.
using UnityEngine;
using Xunit;

/// <summary>
/// Reaches the operator screens from TERM01 or KIOSK01 harnesses and checks readings against server
/// credits, the security wipe, how a failing button is handled, saving and reloading parameters,
/// and slot statistics, through the Show text, logs and PlayerPrefs.
/// </summary>
public class OperatorTests
{
    [Fact]
    public void ReadingsOpenTheServersLastEntriesAndExitsAndBReturns()
    {
        using var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"TERM01\"}");
        // A credit of 10 and a -7 are queued on the server before the host's 8-second wait, so
        // both are read by then.
        h.Operator("credit?id=TERM01&amount=10");
        h.Operator("credit?id=TERM01&amount=-7");
        h.Type("wait 8", "scene GameClassico", "wait 1", "key Alpha4", "wait 1.5");
        Assert.Contains("txtEntrada: 1000", h.Show());
        Assert.Contains("txtBalanco: 1000", h.Show());
        h.Type("key Y", "wait 1");
        // Y opens the entries, where the newest is the R$ 10,00; after B, N opens the exits, where
        // it reads PAGAMENTO REMOTO.
        Assert.Contains("txtValor0: R$ 10,00", h.Show());
        h.Type("key B", "wait 1", "key N", "wait 1");
        Assert.Contains("txtValor0: PAGAMENTO REMOTO", h.Show());
        h.Type("key B", "wait 1");
        Assert.Equal("leitura", h.ActiveScene);
    }

    [Fact]
    public void SecurityTakesOnlyTheConfigurationPasswordAndWipesTheData()
    {
        using var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"KIOSK01\"}");
        h.Type("wait 1", "scene Main", "wait 1", "click btnZerar", "type senhaSeguranca reset", "click btnValidar");
        Assert.Contains("erro: SENHA INVÁLIDA!", h.Show());
        // As the settings save it.
        PlayerPrefs.SetString("ConfigurationPassword", "4321");
        // A wrong password keeps the dispositivo key; the saved 4321 wipes it and returns to Main.
        h.Type("type senhaSeguranca 1234", "click btnValidar");
        Assert.True(PlayerPrefs.HasKey("dispositivo"));
        h.Type("type senhaSeguranca 4321", "click btnValidar", "wait 1");
        Assert.False(PlayerPrefs.HasKey("dispositivo"));
        Assert.Equal("Main", h.ActiveScene);
    }

    [Fact]
    public void AnExceptionInAButtonIsLoggedAndOpensTheExceptionScene()
    {
        using var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"TERM01\"}");
        // "abc" in maxRate makes saving throw; the exception is logged under its type and the
        // Exception scene opens.
        h.Type("wait 1", "scene RaffleSettings", "type maxRate abc", "click btnSalvar");
        Assert.Contains("Exception: FormatException: The input string 'abc' was not in a correct format.", h.Logs);
        Assert.Equal("Exception", h.ActiveScene);
    }

    [Fact]
    public void ParametersSaveWithNReloadWithYAndLeaveWithB()
    {
        using var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"TERM01\",\"hallo-dificul\":95}");
        // N saves 33 and 1234.5; the fields are then changed to 99 and 7, and Y restores the saved
        // values, shown with two decimals.
        h.Type("wait 1", "scene parametros", "wait 0.5", "type TextAcum1Atu 33", "type TextAcum3Max 1234.5", "key N", "type TextAcum1Atu 99", "type TextAcum3Max 7", "key Y");
        Assert.Contains("TextAcum1Atu: [33.00]", h.Show());
        Assert.Contains("TextAcum3Max: [1234.50]", h.Show());
        Assert.Equal("33", PlayerPrefs.GetString("hallo-Acum1"));
        h.Type("key B", "wait 0.5");
        Assert.DoesNotContain("TextAcum1Atu", h.Show());
    }

    [Fact]
    public void SlotStatisticsCountTheStoredCreditAsOut()
    {
        using var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"TERM01\",\"hallo-entrada\":1000,\"hallo-saida\":300,\"Credits\":200}");
        h.Type("wait 1", "scene estatisticas");
        // Worked: the saida of 300 plus the 200 stored credits gives Saida 500, and 500 / 1000
        // entrada gives 50.00%.
        Assert.Contains("spentText: Saida: 500", h.Show());
        Assert.Contains("rateText: Taxa: 50.00%", h.Show());
    }
}
