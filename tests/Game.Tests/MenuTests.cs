// The game menu, credit in and out, PIX deposit and withdrawal.
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The closing brace is left off so each test can append its own keys before closing the JSON.
    /// </summary>
    const string Term01 = "{\"username\":\"operador\",\"dispositivo\":\"TERM01\"";
    const string Kiosk01 = "{\"username\":\"operador\",\"dispositivo\":\"KIOSK01\"";

    [Fact]
    public void ChoosingAGameSetsTheSkinAndLoadsItsScene()
    {
        using var h = new Harness(Term01 + "}");
        // The item name picks both the skin and the number of lines; clicking it from the menu
        // loads the game scene at once.
        h.Type("wait 1", "click Halloween-20");
        Assert.Equal("GameClassico", h.ActiveScene);
        Assert.Equal(20, Skin.Manager.Instance.GameLines);
        Assert.Equal(Skin.GameName.Halloween, Skin.Manager.Instance.CurrentGame);

        // N moves the carousel, and B then plays the selected item with a single press.
        h.Type("scene GameMenu", "key N", "wait 0.5", "key B");
        Assert.Equal("GameClassico", h.ActiveScene);
        Assert.Equal(Skin.GameName.HalloIV, Skin.Manager.Instance.CurrentGame);

        // After M, clicking ShowBall only selects it; its own button is what loads the scene.
        h.Type("scene GameMenu", "key M", "wait 0.5", "click ShowBall");
        Assert.Equal("GameMenu", h.ActiveScene);
        h.Type("click btnShowBall");
        Assert.Equal("Show Ball", h.ActiveScene);

        // Low memory sends the load through the low-memory loader, which writes the log line
        // checked below; finally restores 8192 so other tests see normal memory.
        SystemInfo.systemMemorySize = 1024;
        // The first click on Tiger selects it and the second, half a second later, plays it.
        try { h.Type("scene GameMenu", "click Tiger", "wait 0.5", "click Tiger", "wait 1"); }
        finally { SystemInfo.systemMemorySize = 8192; }
        Assert.Equal("Tiger", h.ActiveScene);
        Assert.Contains("Log: LOAD FROM LOWMEMORYLOADER: Tiger", h.Logs);
    }

    [Fact]
    public void TheThirtyLineItemPlaysOnThirtyLines()
    {
        using var h = new Harness(Term01 + "}");
        // The same select-then-play pattern, this time on the 30-line item.
        h.Type("wait 1", "click HalloweenEx-30", "wait 0.5", "click HalloweenEx-30");
        Assert.Equal("GameClassico", h.ActiveScene);
        Assert.Equal(30, Skin.Manager.Instance.GameLines);
    }

    [Fact]
    public void BillsCreditTheMachineInTheCountrysCurrency()
    {
        using var h = new Harness(Term01 + ",\"Country\":\"Portugal\"}");
        // Credits are kept in cents: the bill adds 500 to both Credits and Entrada, and Portugal
        // formats the amount as 5,00 €.
        h.Type("wait 1", "key P", "key Joystick1Button4", "wait 2");
        Assert.Equal(500, GlobalDatabase.Instance.Credits);
        Assert.Equal(500, GlobalDatabase.Instance.Entrada);
        Assert.Contains("creditos: 5,00 €", h.Show());
    }

    [Fact]
    public void RemoteCreditArrivesAndADeviceTurnedOffIsBlocked()
    {
        using var h = new Harness(Term01 + "}");
        h.Type("wait 1");
        // A remote amount of 10 arrives as 1000 cents; the six-second wait gives the menu time to
        // fetch it from the server.
        h.Operator("credit?id=TERM01&amount=10");
        h.Type("wait 6");
        Assert.Equal(1000, GlobalDatabase.Instance.Credits);
        Assert.Equal(1000, GlobalDatabase.Instance.Entrada);
        // Once the server reports the device as OFF, the next check moves it to the Bloqueado
        // scene.
        h.Operator("device?id=TERM01&status=OFF");
        h.Type("wait 6");
        Assert.Equal("Bloqueado", h.ActiveScene);
    }

    [Fact]
    public void BillsAndRemoteCreditAddUpAndCashOutTakesThemAll()
    {
        using var h = new Harness(Term01 + ",\"Credits\":2000}");
        h.Type("wait 1", "key Joystick1Button4", "wait 2");
        h.Operator("credit?id=TERM01&amount=10");
        h.Type("wait 6");
        // 2000 stored + 500 from the bill + 1000 remote = 3500 cents, shown as R$ 35,00.
        Assert.Contains("creditos: R$ 35,00", h.Show());
        h.Type("key Joystick1Button4", "wait 2", "click btnSacarCredito");
        // One more bill brings the total to 4000, and cash-out moves all of it from Credits into
        // Saida.
        Assert.Equal((0, 4000), (GlobalDatabase.Instance.Credits, GlobalDatabase.Instance.Saida));
    }

    [Fact]
    public void PixDepositShowsTheCodeAndWithdrawalWaitsForThePayment()
    {
        using var h = new Harness(Kiosk01 + ",\"Credits\":5000}");
        // One +5 press is below the 10 minimum, so no code is generated.
        h.Type("wait 1", "scene GameMenu", "click btnKiosk", "click btnMais5", "click btnGerarQRCode");
        Assert.Contains("txtAviso: O valor mínimo para depósito é R$ 10,00.", h.Show());
        // A second +5 reaches 10, and the payload carries the user and the amount.
        h.Type("click btnMais5", "click btnGerarQRCode", "wait 1");
        Assert.Contains("inputPaylodCopiaCola: [PIX-STANDIN:pix1:operador:10]", h.Show());
        // The QR image is 8 pixels wide, which shows the generated texture was assigned to the
        // renderer.
        Assert.Equal(8, UnityEngine.Object.FindObjectOfType<ScriptDeposito>().imageRenderer.sprite.texture.width);

        // While no deposit has been paid, the withdrawal is refused and the credits stay at 5000.
        h.Type("click btnSaque", "click btnSacarPix", "wait 1");
        Assert.Contains("txtMsg: Saque não autorizado! Entre em contato com o sac.", h.Show());
        Assert.Equal(5000, GlobalDatabase.Instance.Credits);

        // After the operator marks the PIX as paid, the withdrawal takes all 5000 credits and
        // records them in Saida.
        h.Operator("pix/paid?id=operador");
        h.Type("scene GameMenu", "click btnKiosk", "click btnSaque", "click btnSacarPix", "wait 1");
        Assert.Equal(0, GlobalDatabase.Instance.Credits);
        Assert.Equal(5000, GlobalDatabase.Instance.Saida);
    }

    [Fact]
    public void ThePriceFollowsTheCarouselAndEscapeGoesBackToTheMainScene()
    {
        using var h = new Harness(Kiosk01 + ",\"Credits\":100,\"hallo-centavos_bingo\":10}");
        h.Type("wait 1", "scene GameMenu");
        // The price label follows the item selected in the carousel; M moves to the item whose
        // price is stored as 10.
        Assert.Contains("priceText: 1¢", h.Show());
        h.Type("key M", "wait 0.5");
        Assert.Contains("priceText: 10¢", h.Show());

        // A drag of 500 pixels to the right with the mouse held moves the carousel to item 9.
        Input.mousePosition = new Vector3(400, 500, 0);
        Input.Press(KeyCode.Mouse0, 5);
        h.Type("wait 0.05");
        Input.mousePosition = new Vector3(900, 500, 0);
        h.Type("wait 0.5");
        Assert.Equal(9, LevelMenu2D.I.CurrentItem);

        h.Type("key Escape");
        Assert.Equal("Main", h.ActiveScene);
    }

    [Fact]
    public void WithoutTheServerTheMenuLogsItsCallsAndBlocksAfterFortySeconds()
    {
        // Port 9 on localhost accepts nothing, so every server call fails.
        using var h = new Harness(Term01 + ",\"tipo-sys\":1}", address: "http://127.0.0.1:9/");
        h.Type("wait 1", "scene GameMenu", "click btnKiosk", "click btnMais10", "click btnGerarQRCode", "wait 1");
        // The failed POST is logged as an error and does not throw.
        Assert.Contains(h.Logs, l => l.StartsWith("Error: Erro na requisição POST"));
        h.Type("wait 30");
        // 32 s after start the menu is still open; by 47 s it has moved to Bloqueado.
        Assert.Equal("GameMenu", h.ActiveScene);
        h.Type("wait 15");
        Assert.Equal("Bloqueado", h.ActiveScene);
        // None of the failing calls leaked an exception into the log.
        Assert.DoesNotContain(h.Logs, l => l.StartsWith("Exception"));
    }
}
