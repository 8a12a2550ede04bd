// The kiosk home (Main) of KIOSK01: app tiles and browser, time sale, passwords, settings.
// Credit keys: 1, 2, 5, 0 and C (a 0.05 coin); the price is 1 an hour; games password 1397.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Opens the kiosk home of device KIOSK01 through the harness and checks the browser, timed
/// sessions, passwords and settings by typed clicks, keys and text. Results are read from the Show
/// text, the Unity logs, PlayerPrefs and the session and settings objects. Some tests start the
/// harness with a stored Country or TimePrice instead of calling Open, to check that these are read
/// at start-up.
/// </summary>
public class KioskTests
{
    /// <summary>
    /// Loads scene Main after one second of start-up; the caller disposes the harness.
    /// </summary>
    static Harness Open()
    {
        var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"KIOSK01\"}");
        h.Type("wait 1", "scene Main", "wait 1");
        return h;
    }

    [Fact]
    public void TilesOpenTheBrowserThatGoesBackForwardAndLoadsTheTypedAddressInASession()
    {
        using var h = Open();
        Assert.Contains("txtPreco: R$1.00", h.Show());
        h.Type("click app1");
        Assert.Contains("endereco: [http://www.youtube.com]", h.Show());
        // With no credit the typed address is not loaded, so no Browser log appears yet.
        h.Type("click endereco", "type endereco www.example.com", "key Return");
        Assert.DoesNotContain("Log: Browser: www.example.com", h.Logs);
        // Alpha1 buys time, and the same address then loads.
        h.Type("key Alpha1", "click endereco", "type endereco www.example.com", "key Return", "click btnAnterior");
        Assert.Contains("endereco: [http://www.youtube.com]", h.Show());
        // Back on the first page, the harness answers that the back button cannot be clicked.
        Assert.Equal("btnAnterior is not interactable\n", h.Type("click btnAnterior"));
        h.Type("click btnProximo", "click btnRecarregar");
        Assert.Contains("endereco: [www.example.com]", h.Show());
        // Three loads are logged: the typed one, the one reached by going forward, and the reload.
        Assert.Equal(3, h.Logs.Count(l => l == "Log: Browser: www.example.com"));
        h.Type("click btnInicio");
        Assert.DoesNotContain("endereco", h.Show());
        // Once btnInicio has closed the browser, Return loads nothing, so the count stays at 3.
        h.Type("key Return");
        Assert.Equal(3, h.Logs.Count(l => l == "Log: Browser: www.example.com"));
    }

    [Fact]
    public void TheStoredCountrysLanguageComesUpAfterARestart()
    {
        using var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"KIOSK01\",\"Country\":\"England\"}");
        h.Type("wait 1");
        Assert.Contains("txtPrecoHora: Price per hour", h.Show());
    }

    [Fact]
    public void ACoinBuysThreeMinutesThatEndTheSessionAndHideTheBrowser()
    {
        using var h = Open();
        var insertCredits = UnityEngine.Object.FindObjectOfType<InsertCreditsUI>().gameObject;
        // At 1 an hour, the 0.05 coin buys 0.05 × 60 = 3 minutes: still active at 170 seconds,
        // over by 181.
        h.Type("key C", "click app0", "wait 170");
        Assert.True(SessionManager.Instance.SessionActive);
        Assert.False(insertCredits.activeSelf);
        h.Type("wait 11");
        Assert.False(SessionManager.Instance.SessionActive);
        Assert.DoesNotContain("endereco", h.Show());
        Assert.True(insertCredits.activeSelf);
    }

    [Fact]
    public void TheSavedPriceIsReadAtTheStartAndTheBrowserShowsTheTimeLeft()
    {
        using var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"KIOSK01\",\"TimePrice\":2}");
        h.Type("wait 1");
        Assert.Contains("txtPreco: R$2.00", h.Show());
        // At 2 an hour, Alpha1 buys 30 minutes; 1800 - 59.5 = 1740.5 seconds shows as 00:29:00.
        h.Type("key Alpha1", "click app0", "wait 59.5");
        Assert.Contains("tempoRestante: 00:29:00", h.Show());
    }

    [Fact]
    public void PasswordsOpenTheSettingsTheGameMenuOrTheLinks()
    {
        using var h = Open();
        h.Type("type pesquisa cfg", "key Return");
        Assert.True(UnityEngine.Object.FindObjectOfType<ConfigUI>().Opened);
        // "jogos" in the search box opens the links; the games password then goes in on the
        // on-screen keypad.
        h.Type("click btnVoltarConfig", "type pesquisa jogos", "key Return", "click link0");
        Assert.Equal("https://www.google.com", Application.OpenedURLs.Last());
        h.Type("click btnTeclado", "click tecla1", "click tecla3", "click tecla9", "click tecla7", "click btnEntra", "wait 1");
        Assert.Equal("GameMenuSlot", h.ActiveScene);
    }

    [Fact]
    public void SettingsChangeAndSaveTheCountryPricePasswordsAndTheLanguageFollows()
    {
        using var h = Open();
        // England and two btnMais presses raise the price from 1 to 2, shown in pounds, and the
        // language changes at once.
        h.Type("type pesquisa cfg", "key Return", "click btnEngland", "click btnMais", "click btnMais");
        Assert.Contains("txtPrecoConfig: £2.00", h.Show());
        Assert.Contains("txtPrecoHora: Price per hour", h.Show());
        // Each password button is clicked before and after its text is typed; the two toggles end
        // as KioskStart 0 and EnableCardGames 1.
        h.Type("click btnSenhaJogos", "type teclado 2468", "click btnSenhaJogos",
            "click btnSenhaConfig", "type teclado abc", "click btnSenhaConfig", "click kioskStart", "click cardGames", "click btnSalvar");
        Assert.Contains("txtPreco: £2.00", h.Show());
        Assert.Equal(("England", 2f, "2468", "abc"), (PlayerPrefs.GetString("Country"), PlayerPrefs.GetFloat("TimePrice"), PlayerPrefs.GetString("GamesPassword"), PlayerPrefs.GetString("ConfigurationPassword")));
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("KioskStart"), PlayerPrefs.GetInt("EnableCardGames")));

        // The new password "abc" opens the settings; choosing Spain and going back without saving
        // leaves England stored.
        h.Type("type pesquisa abc", "key Return", "click btnSpain", "click btnVoltarConfig");
        Assert.Equal("England", PlayerPrefs.GetString("Country"));
        Assert.Contains("txtPrecoHora: Price per hour", h.Show());
    }
}
