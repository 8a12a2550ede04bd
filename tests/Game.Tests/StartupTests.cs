// The start-up path, from the Launcher scene on.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a harness with given preferences, version or server address and checks which
/// scene the start-up path reaches and what it logs or sends.
/// </summary>
public class StartupTests
{
    const string Term01 = "{\"username\":\"operador\",\"dispositivo\":\"TERM01\"}";

    [Fact]
    public void FirstStartWithoutParametersGoesToLogin()
    {
        // No stored preferences means no device, so start-up ends at Login.
        using var h = new Harness();
        h.Type("wait 1");
        Assert.Equal("Login", h.ActiveScene);
    }

    [Fact]
    public void RegisteredDeviceAppliesItsRowAndOpensItsMainScene()
    {
        // The TERM01 row turns kiosk start off, card games on and sets its games password.
        using (var h = new Harness(Term01))
        {
            h.Type("wait 1");
            Assert.Equal("GameMenu", h.ActiveScene);
            Assert.False(SystemConfig.Instance.KioskStart);
            Assert.True(SystemConfig.Instance.EnableCardGames);
            Assert.Equal("4826", SystemConfig.Instance.GamesPassword);
        }
        using (var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"KIOSK01\"}"))
        {
            h.Type("wait 1");
            // A different row opens Main instead of GameMenu and brings its own password.
            Assert.Equal("Main", h.ActiveScene);
            Assert.Equal("1397", SystemConfig.Instance.GamesPassword);
        }
    }

    [Fact]
    public void AnotherVersionShowsTheUpdateScreenThatOpensTheApk()
    {
        // A version other than the server's keeps the app on the Launcher's update screen.
        using var h = new Harness(Term01, version: "0.9");
        h.Type("wait 1");
        Assert.Equal("Launcher", h.ActiveScene);
        // An empty answer means the click found its button and raised no error.
        Assert.Equal("", h.Type("click btnAtualizar"));
        Assert.Equal(h.Address + "app/terminal.apk", Application.OpenedURLs.Single());
    }

    [Fact]
    public void BlockedDeviceWaitsUntilTheOperatorTurnsItOn()
    {
        using var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"BLOCK01\"}");
        // BLOCK01 starts blocked; it reaches GameMenu only after the server turns it on, and goes
        // back when turned off again.
        h.Type("wait 6");
        Assert.Equal("Bloqueado", h.ActiveScene);
        Assert.Contains("txtBloqueado: BLOQUEADO", h.Show());
        h.Operator("device?id=BLOCK01&status=ON");
        h.Type("wait 11");
        Assert.Equal("GameMenu", h.ActiveScene);

        h.Operator("device?id=BLOCK01&status=OFF");
        h.Type("wait 6");
        Assert.Equal("Bloqueado", h.ActiveScene);
    }

    [Fact]
    public void UnreachableServerIsLoggedWithoutACrash()
    {
        // Nothing listens on this address, so every request fails.
        using var h = new Harness(Term01, address: "http://127.0.0.1:9/");
        h.Type("wait 2");
        Assert.Equal("Bloqueado", h.ActiveScene);
        // The failed request is logged and start-up falls back to Bloqueado without throwing.
        Assert.Contains(h.Logs, l => l.StartsWith("Log: WWW Error"));
        Assert.DoesNotContain(h.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void AnExceptionKeepsThePrizeSendsTheLogAndShowsTheExceptionScene()
    {
        using var h = new Harness("{\"username\":\"operador\",\"dispositivo\":\"SHORT01\",\"Credits\":100}");
        // A prize left uncounted from an earlier run, set before start-up.
        PlayerPrefs.SetInt("hallo-premio", 500);
        h.Type("wait 1");
        Assert.Equal("Exception", h.ActiveScene);
        // The kept prize is added to the credit (100 + 500) and cleared from the preferences
        // before the Exception scene.
        Assert.Equal(600, GlobalDatabase.Instance.Credits);
        Assert.Equal(0, PlayerPrefs.GetInt("hallo-premio"));
        // The crash log reaches the server's readings for the device.
        Assert.Contains("crashlog platform=", h.Operator("readings?id=SHORT01", post: false));
        h.Type("click btnContinue");
        Assert.True(h.Host.Quit);
    }

    [Fact]
    public void ReadingsAreSentWhenEntradaAndCreditsChange()
    {
        using var h = new Harness(Term01);
        h.Type("wait 1");
        // Changing Entrada and credits must send both a reading and a database sync within 6
        // seconds.
        GlobalDatabase.Instance.IncreaseEntrada(1000);
        GlobalDatabase.Instance.Credits = 1000;
        h.Type("wait 6");
        var readings = h.Operator("readings?id=TERM01", post: false);
        Assert.Contains("leitura entrada=1000&saida=0&entrada_virtual=1000", readings);
        Assert.Contains("dbsync creditos=", readings);
    }

    [Fact]
    public void WithoutADongleTheLockPanelShows()
    {
        using var h = new Harness(Term01);
        // After 20 seconds with no dongle, the lock panel is shown with its message.
        h.Type("wait 20");
        Assert.True(GameObject.Find("painel").activeSelf);
        Assert.Contains("txtHardLock:", h.Show());
    }

    [Fact]
    public void TypedMistakesAreAnsweredNotFatal()
    {
        using var h = new Harness();
        // Bad commands come back as answers that start with an error text; none of them throws.
        Assert.StartsWith("unknown command", h.Type("jump"));
        Assert.StartsWith("no such key", h.Type("key Banana"));
        Assert.StartsWith("no visible object", h.Type("click nothing"));
        Assert.StartsWith("seconds expected", h.Type("wait soon"));
    }
}
