// The slot game scenes, driven by the Hallo interface keys of TERM01's row (interface 0):
// P credit, G bet, Y/J/H/M/N lines, F maximum bet, V auto, B play, R pay, 4 readings.
using System.Linq;
using UnityEngine;
using Xunit;

public class SlotTests
{
    /// <summary>
    /// Default player prefs: the username and the device id TERM01 that every operator call below
    /// addresses with id=TERM01.
    /// </summary>
    const string Term01 = "{\"username\":\"operador\",\"dispositivo\":\"TERM01\"}";

    /// <summary>
    /// Sets the skin manager's game and line count before loading the scene, so the scene starts
    /// with them. It then reseeds both the game's generator and Unity's Random after the load,
    /// which replaces any seeding done while the scene started.
    /// </summary>
    static Harness Open(string scene, int lines = 25, Skin.GameName game = Skin.GameName.Halloween, string prefs = Term01)
    {
        var h = new Harness(prefs);
        h.Type("wait 1");
        Skin.Manager.Instance.CurrentGame = game;
        Skin.Manager.Instance.GameLines = lines;
        h.Type("scene " + scene);
        // The game draws with its own System.Random: a fixed seed gives every run the same spins.
        GeneratorNew2.GetInstance().rand = new System.Random(1);
        UnityEngine.Random.InitState(1);
        h.Type("wait 1");
        return h;
    }

    /// <summary>
    /// Looked up on every read, so it always returns the MainScript of whichever scene is loaded at
    /// that moment.
    /// </summary>
    static MainScript Main { get { return UnityEngine.Object.FindObjectOfType<MainScript>(); } }

    /// <summary>
    /// Reads the credit from the on-screen text rather than the database, so it only changes once
    /// the display has been refreshed.
    /// </summary>
    static int Credit(Harness h) { return int.Parse(GameObject.Find("TextCredito").GetComponent<UnityEngine.UI.Text>().text); }

    /// <summary>Waits until the spin has stopped and its prize has been counted into the credit.</summary>
    static void Settle(Harness h)
    {
        h.Type("wait 2");
        // Waits one step at a time while a spin runs or a prize is still being counted, for at
        // most 100 steps. If neither clears, it returns anyway and the caller's assertions fail.
        // The last wait lets the credit text catch up.
        for (int i = 0; i < 100 && (Main.jogando || Main.GetPremio() > 0); i++) h.Type("wait 1");
        h.Type("wait 1");
    }

    [Fact]
    public void SpinTakesTheBetShowsTheGridAndCountsTheWins()
    {
        using var h = Open("GameClassico");
        // With zero credit, B starts no spin: jogando stays false and the credit stays 0.
        h.Type("key B", "wait 1");
        Assert.False(Main.jogando);
        Assert.Equal(0, Credit(h));

        // Each P adds 100 credit, giving 300. G and J then set a bet of 3 on 5 lines, so each spin
        // costs 3 × 5 = 15.
        h.Type("key P", "key P", "key P", "wait 2", "key G", "key J", "wait 1");
        Assert.Contains("TextAposta2: 3", h.Show());
        Assert.Contains("TextLinha: 5", h.Show());
        int credit = 300;
        for (int spin = 0; spin < 3; spin++)
        {
            h.Type("key B");
            // The bet is taken the moment B is pressed, before the spin settles.
            Assert.Equal(credit - 15, Credit(h));
            Settle(h);
            var gen = GeneratorNew2.GetInstance();
            for (int i = 0; i < 15; i++)
            {
                var sprite = GameObject.Find("slot_" + i).GetComponent<SpriteRenderer>().sprite.name;
                // Cell i maps to column i / 3 and row i % 3; for example, slot_7 maps to
                // slotVal[2,1]. The number after the last '/' in the sprite name, divided by 5,
                // must equal that symbol.
                Assert.Equal(gen.slotVal[i / 3, i % 3], int.Parse(sprite.Split('/').Last()) / 5);
            }
            // nBonus holds the settled spin's win, so the running credit becomes the previous
            // value minus 15 plus the win.
            credit += gen.nBonus - 15;
            Assert.Equal(credit, Credit(h));
        }
        Assert.Equal(credit, GlobalDatabase.Instance.Credits);
        Assert.DoesNotContain(h.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void TheReadingsCountTheBetOnceAndThePrizePaid()
    {
        using var h = Open("GameClassico");
        h.Type("key P", "key P", "key P", "wait 2");
        // Value 4 releases a jackpot. The seven waits give the scene time to receive it before the
        // spin.
        h.Operator("destrava?id=TERM01&value=4");
        h.Type("wait 7", "key B");
        // The bet is measured from the credit drop rather than assumed.
        int bet = 300 - Credit(h);
        h.Type("wait 4", "key B", "wait 3");
        // With the 300 start, prize = credit − (300 − bet). For example, a bet of 25 and a credit
        // of 10275 give a prize of 10000.
        int prize = Credit(h) - 300 + bet;
        Assert.True(prize > 0);
        h.Type("key Alpha4", "wait 1.5");
        // The trailing newline makes each reading match the whole number, so a bet counted twice
        // would not pass.
        Assert.Contains("txtAposta: " + bet + "\n", h.Show());
        Assert.Contains("txtPremios: " + prize + "\n", h.Show());
    }

    [Fact]
    public void ABlockedDeviceLeavesTheSlotForBloqueado()
    {
        using var h = Open("AmazoniaFantasy", game: Skin.GameName.AmazoniaFantasy);
        h.Operator("device?id=TERM01&status=OFF");
        h.Type("wait 7");
        Assert.Equal("Bloqueado", h.ActiveScene);
    }

    [Fact]
    public void BetLinesMaximumBetAndAutoPlay()
    {
        using var h = Open("GameNovo");
        // Six P presses give 600. Two G presses and Y show a bet of 4, and N raises it to 100,
        // which is 4 across 25 lines.
        h.Type("key P", "key P", "key P", "key P", "key P", "key P", "wait 2");
        h.Type("key G", "key G", "key Y", "wait 1");
        Assert.Contains("TextAposta: 4", h.Show());
        h.Type("key N", "wait 1");
        Assert.Contains("TextAposta: 100", h.Show());

        h.Type("key F", "wait 0.5");
        Assert.Equal(10, Main.apBet);
        // F sets apBet to its maximum of 10 and at once takes 10 × 25 = 250.
        Assert.Equal(600 - 250, Credit(h));
        Settle(h);

        // From the maximum, G wraps apBet around to 1.
        h.Type("key G", "wait 1");
        Assert.Equal(1, Main.apBet);
        int apostado = new Database().GetApostado();
        h.Type("key V", "wait 1");
        Assert.True(GameObject.Find("auto") != null);
        h.Type("wait 8");
        // During the auto play, the betting total must grow by at least 2 × 25 × 2 = 100.
        Assert.True(new Database().GetApostado() >= apostado + 2 * 25 * 2);
        // V toggles auto play and is pressed at most 10 times until it is off. Afterwards the
        // credit must stay fixed and the auto marker must be gone.
        for (int i = 0; i < 10 && Main.jogaAuto; i++) h.Type("key V", "wait 0.5");
        Assert.False(Main.jogaAuto);
        Settle(h);
        int credit = Credit(h);
        h.Type("wait 5");
        Assert.Equal(credit, Credit(h));
        Assert.Null(GameObject.Find("auto"));
    }

    [Fact]
    public void PayOutByKeyByHoldingTheButtonAndByTheServer()
    {
        using var h = Open("GameClassico");
        // The first R opens the payment panel with the credit; the second R pays it out into Saida
        // and closes the panel.
        h.Type("key P", "key P", "wait 2", "key R");
        Assert.Contains("pgtCredito: CREDITOS: 200", h.Show());
        h.Type("key R");
        Assert.Equal(0, Credit(h));
        Assert.Equal(200, GlobalDatabase.Instance.Saida);
        Assert.DoesNotContain("pgtCredito", h.Show());

        // Holding btnPgt for 3.5 acts like R. The first hold shows 100 and the second pays it,
        // bringing Saida to 200 + 100 = 300.
        h.Type("key P", "wait 2", "hold btnPgt 3.5");
        Assert.Contains("pgtCredito: CREDITOS: 100", h.Show());
        h.Type("hold btnPgt 3.5");
        Assert.Equal(0, Credit(h));
        Assert.Equal(300, GlobalDatabase.Instance.Saida);

        h.Type("key P", "wait 2");
        // The same payout request is sent twice, yet Saida rises only by the 100 on screen, from
        // 300 to 400.
        h.Operator("credit?id=TERM01&amount=-7");
        h.Operator("credit?id=TERM01&amount=-7");
        h.Type("wait 13");
        Assert.Equal(0, Credit(h));
        Assert.Equal(400, GlobalDatabase.Instance.Saida);
    }

    [Fact]
    public void CreditInByKeysBillButtonsAndTheServer()
    {
        using var h = Open("Tiger");
        h.Type("key P", "wait 2");
        Assert.Equal(100, Credit(h));
        // This joystick button adds 500.
        h.Type("key Joystick1Button2", "wait 2");
        Assert.Equal(600, Credit(h));
        // A server amount of 10 becomes 1000 credit, so Entrada sums all three sources: 100 + 500
        // + 1000 = 1600.
        h.Operator("credit?id=TERM01&amount=10");
        h.Type("wait 7");
        Assert.Equal(1600, Credit(h));
        Assert.Equal(1600, GlobalDatabase.Instance.Entrada);
    }

    [Fact]
    public void JackpotsReleasedByTheServerArePaid()
    {
        using var h = Open("GameClassico", lines: 30);
        h.Type("key P", "key P", "key P", "wait 2");
        foreach (var value in new[] { 4, 2, 3, 1 })
        {
            // Each release is checked on a freshly loaded scene.
            h.Type("scene GameClassico", "wait 1");
            h.Operator("destrava?id=TERM01&value=" + value);
            h.Type("wait 7");
            int before = Credit(h);
            // Maps the released value to the pool read: 4 to 2, 2 to 0, 3 to 1 and 1 to 3.
            var acum = new Database().GetAcumulado(value == 4 ? 2 : value == 2 ? 0 : value == 3 ? 1 : 3);
            h.Type("key B", "wait 2", "key B", "wait 3");
            // The pool is held in currency and scaled by 100 into credit. Math.Round rounds halves
            // to even, so a pool of 12.345 adds 1234.
            Assert.Equal(before - Main.apBet * Main.lineBet + GeneratorNew2.GetInstance().nBonus + (int)System.Math.Round(acum * 100), Credit(h));
            // Each release code is consumed by the spin that pays it.
            Assert.Equal(0, new Database().GetDestrava());
        }
    }

    [Fact]
    public void TheFourthPoolPastItsThresholdIsReleasedAtThirtyLinesWithoutAnUnlockCode()
    {
        using var h = Open("GameClassico", lines: 30);
        // Pushes pool 4 far past its threshold so that one spin at 30 lines releases it, after
        // which the pool must be back at 0.
        new Database().SetIncSlot(4, 1000000);
        // The spin's draw that the pool's release asks for: the first of the seeded generator.
        GeneratorNew2.GetInstance().nsorte = new System.Random(1).Next(100);
        h.Type("key P", "wait 2", "key B", "wait 3");
        Assert.Equal(0, new Database().GetIncSlot(4));
    }

    [Fact]
    public void ASpinWithCreditFromTheMenuAndNoEntradaYetPlays()
    {
        // The credit comes only from the prefs, so the database has no Entrada when the spin
        // starts.
        using var h = Open("GameNovo", prefs: "{\"username\":\"operador\",\"dispositivo\":\"TERM01\",\"Credits\":300}");
        new Database().SetMatematicaSlot(2);
        h.Type("key B", "wait 5");
        Assert.Equal("GameNovo", h.ActiveScene);
    }

    [Fact]
    public void AJackpotReleasedWhileOneLineIsPlayedLandsOnThatLine()
    {
        using var h = Open("GameClassico");
        // Y plays a single line. After the release the spin must report one line and still pay
        // over 10000.
        h.Type("key P", "wait 2", "key Y", "wait 1");
        h.Operator("destrava?id=TERM01&value=4");
        h.Type("wait 7");
        int before = Credit(h);
        h.Type("key B", "wait 2", "key B", "wait 3");
        Assert.Equal(1, GeneratorNew2.GetInstance().linhas);
        Assert.True(Credit(h) > before + 10000);
    }

    [Theory]
    [InlineData("Tiger")]
    [InlineData("AmazoniaFantasy")]
    public void SenaAndBombaRun(string scene)
    {
        using var h = Open(scene, game: scene == "Tiger" ? Skin.GameName.Tiger : Skin.GameName.AmazoniaFantasy);
        h.Type("key P", "key P", "key P", "wait 2");
        // Each of the two settled spins raises this pool by exactly 1. The display shows the value
        // with ",00".
        int sena = new Database().GetAcumAtuSena();
        h.Type("key B");
        Settle(h);
        h.Type("key B");
        Settle(h);
        Assert.Equal(sena + 2, new Database().GetAcumAtuSena());
        Assert.StartsWith("ImgSenaBomba/Bolas/", Main.bolao.sprite.name);
        Assert.Contains("TxtAcumSena: " + (sena + 2) + ",00", h.Show());
    }

    [Fact]
    public void OperatorMenuAsksForCreditAndPaymentOnWhatsApp()
    {
        using var h = Open("GameNovo");
        // The opened address must embed the device id and the amount chosen in the dropdown.
        h.Type("click btnOperador", "click btnMenuCredito", "type dropdownValor R$ 5,00", "click btnEnviarCredito");
        Assert.Equal("https://api.whatsapp.com/send?phone=5502100000000000&text=Olá%20operador%20meu%20id%20é( TERM01 )%20gostaria%20de%20inserir%20R$ 5,00%20em%20crédito(s)", Application.OpenedURLs.Last());
        // After 4.5 waits the payment request is sent, and its address ends with the total
        // wording.
        h.Type("wait 4.5", "click btnMenuPagamento", "click btnEnviarPagamento");
        Assert.EndsWith("TERM01 )%20gostaria%20de%20fazer%20um%20pagamento%20no%20valor:%20Total", Application.OpenedURLs.Last());
    }

    [Fact]
    public void ReadingsKeyMenuKeyAndThePrizeKeptThroughAChangeOfScene()
    {
        using var h = Open("GameClassico");
        // Alpha4 leaves the game for the readings scene, which shows the device id; B there leads
        // to GameMenu.
        h.Type("key Alpha4", "wait 1.5");
        Assert.Equal("leitura", h.ActiveScene);
        Assert.Contains("txtSerial: ID DISPOSITIVO: TERM01", h.Show());
        h.Type("key B", "wait 1");
        Assert.Equal("GameMenu", h.ActiveScene);

        h.Type("scene GameClassico", "wait 1", "key P", "wait 2");
        h.Operator("destrava?id=TERM01&value=4");
        h.Type("wait 7", "key B", "wait 2");
        // The spin's prize is kept under this pref while it is still being counted into the
        // credit.
        int premio = PlayerPrefs.GetInt("hallo-premio");
        Assert.True(premio > 0 && Credit(h) < 50 + premio);
        // Leaving mid-count keeps the pref unchanged. The stored credit stays 50, which is the 100
        // credited minus the spin's bet.
        h.Type("key Escape", "wait 1");
        Assert.Equal("GameMenu", h.ActiveScene);
        Assert.Equal(premio, PlayerPrefs.GetInt("hallo-premio"));
        Assert.Equal(50, GlobalDatabase.Instance.Credits);
    }
}
