// Nine Balls, Silver Ball and Faraó opened from the menu and played by their keys (TERM01:
// keyboard credit on, one credit a cent): P/X credit, B play (and decline an extra), F turbo (and
// buy an extra), G bet, Y/J/H/M cards, N new numbers, V auto, R pay, Y+N menu, 4 readings.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test logs in as TERM01 through a Harness, drives a game by key and wait commands, and reads
/// the results back from label texts found by object path, so the assertions follow the screen
/// rather than the scripts' fields.
/// </summary>
public class BingoTests
{
    const string Term01 = "{\"username\":\"operador\",\"dispositivo\":\"TERM01\"}";
    /// <summary>
    /// A card's 15 cells, split into its three rows: cell i lies in row i % 3, so 7 is in the
    /// second row with 1, 4, 10 and 13.
    /// </summary>
    static readonly int[][] Rows = { new[] { 0, 3, 6, 9, 12 }, new[] { 1, 4, 7, 10, 13 }, new[] { 2, 5, 8, 11, 14 } };
    /// <summary>
    /// Faraó scores these three sides instead of rows; they share corners, with 0, 4 and 14 each in
    /// two sides.
    /// </summary>
    static readonly int[][] Sides = { new[] { 0, 1, 2, 3, 4 }, new[] { 0, 8, 9, 13, 14 }, new[] { 4, 5, 11, 12, 14 } };

    /// <summary>
    /// Each Theory that takes this data runs once per name; the same name serves as the menu button
    /// suffix and as the root of the label paths.
    /// </summary>
    public static readonly TheoryData<string> Games = new TheoryData<string> { "NineBalls", "SilverBall", "Farao" };

    /// <summary>
    /// Waits for the menu, clicks its button for the game, then waits for the game scene.
    /// </summary>
    static Harness Open(string game)
    {
        var h = new Harness(Term01);
        h.Type("wait 1", "click btn" + game, "wait 1");
        return h;
    }

    /// <summary>The operator's settings that let the raffle give a prize whenever the rate allows one.</summary>
    static void Generous()
    {
        // These are static settings, so they are set again before each turbo round.
        StatsParameters.MaxRate = 10;
        foreach (var mode in new[] { StatsParameters.BadMode, StatsParameters.MediumMode, StatsParameters.NeutralMode, StatsParameters.LuckMode, StatsParameters.ModerateMode })
            mode.PrizesProbability = 1;
    }

    /// <summary>
    /// Card numbering differs by game: card 2 is "cartelaNine2", "Cartela2" or "cartela2Farao".
    /// </summary>
    static string Card(string game, int i) { return game == "NineBalls" ? "cartelaNine" + i : game == "SilverBall" ? "Cartela" + i : "cartela" + i + "Farao"; }

    /// <summary>
    /// Reads the first run of digits in a label; the leading "0" makes a label with none read 0, so
    /// "Aperte Jogar" gives 0 and "150" gives 150 from "0150".
    /// </summary>
    static int Number(string game, string label) { return int.Parse("0" + Regex.Match(GameObject.Find(game + "/" + label).GetComponent<Text>().text, @"\d+").Value); }

    static int Credit(string game) { return Number(game, "txtCredito"); }

    /// <summary>
    /// A cell object is named after its card plus "_" and the cell index, and its number sits in a
    /// child Text.
    /// </summary>
    static string CellText(string game, int card, int cell) { return GameObject.Find(Card(game, card) + "_" + cell).GetComponentInChildren<Text>().text; }

    /// <summary>The round's prize at bet 1 from the marked cells: lines (sides in Faraó) of every card, and the full card.</summary>
    static int MarkedPrize(string game)
    {
        int total = 0;
        for (int c = 1; c <= 4; c++)
        {
            // Animator state 1 or 2 counts as a marked cell.
            var marked = Enumerable.Range(0, 15).Select(i => GameObject.Find(Card(game, c) + "_" + i).GetComponent<Animator>().GetInteger("state")).Select(s => s == 1 || s == 2).ToArray();
            int lines = (game == "Farao" ? Sides : Rows).Count(line => line.All(i => marked[i]));
            // A full card pays 1000 on its own; otherwise the complete lines pick the prize. Two
            // full rows in Nine Balls pay 100. The three Faraó sides leave cells 6, 7 and 10 free,
            // so all three sides without a full card pay 200.
            total += marked.All(m => m) ? 1000 : (game == "Farao" ? new[] { 0, 4, 70, 200 } : new[] { 0, 4, 100, 1000 })[lines];
        }
        return total;
    }

    /// <summary>
    /// Turbo rounds until one ends with a prize (and, if asked, an extra ball on offer: a line and another one short on a
    /// card, one round in about twelve in Nine Balls); checks each round's charge, marks and prize.
    /// </summary>
    static int PlayUntilPrize(Harness h, string game, bool extra = false)
    {
        // The loop gives up after 150 rounds and throws, so a game that never pays fails instead
        // of hanging.
        for (int round = 0; round < 150; round++)
        {
            int credit = Credit(game);
            Generous();
            h.Type("key F");
            // Turbo at the opening stake with four cards must charge exactly 4 credits.
            Assert.Equal(credit - 4, Credit(game));
            h.Type("wait 5");
            // The round's balls are the first 33 raffled numbers; index 33 onward holds the
            // extras.
            var balls = RaffleManager.Instance.GetAllRaffledNumbers().Take(33).ToList();
            for (int c = 1; c <= 4; c++)
                for (int i = 0; i < 15; i++)
                    Assert.Equal(balls.Contains(int.Parse(CellText(game, c, i))), new[] { 1, 2 }.Contains(GameObject.Find(Card(game, c) + "_" + i).GetComponent<Animator>().GetInteger("state")));
            int prize = MarkedPrize(game);
            Assert.Equal(prize, Number(game, "txtPremio"));
            // When an extra is requested, only a round whose turbo button reads "Extra" is kept.
            if (prize > 0 && (!extra || h.Show().Contains("btnTurboLabel: Extra"))) return prize;
            // Settles the round, so the next turbo press starts a new round.
            Decline(h);
        }
        throw new Xunit.Sdk.XunitException("no prize in 150 rounds");
    }

    /// <summary>B: declines an extra (Silver Ball first shows the balls left), pays the prize and clears the board.</summary>
    static void Decline(Harness h)
    {
        // Presses Play at most three times, two seconds apart, and stops once the prize label asks
        // for Play again; Silver Ball can need the extra press.
        for (int i = 0; i < 3; i++)
            if (h.Type("key B", "wait 2", "show").Contains("txtPremio: Aperte Jogar")) break;
    }

    [Theory, MemberData(nameof(Games))]
    public void ARoundChargesDrawsMarksAndPays(string game)
    {
        using var h = Open(game);
        // With no credit, Play charges nothing and the credit stays 0.
        h.Type("key B", "wait 1");
        Assert.Equal(0, RaffleManager.Instance.TotalSpent);
        Assert.Equal(0, Credit(game));

        h.Type("key P", "wait 2");
        for (int round = 0; round < 2; round++)
        {
            // The prize is read before Decline, which pays it, so credit plus prize must be the
            // total after.
            int prize = PlayUntilPrize(h, game), credit = Credit(game);
            Decline(h);
            Assert.Equal(credit + prize, Credit(game));
            // The credit shown on screen and the database credit must agree after each payment.
            Assert.Equal(Credit(game), GlobalDatabase.Instance.Credits);
        }
        Assert.DoesNotContain(h.Logs, l => l.StartsWith("Exception"));
    }

    [Theory, MemberData(nameof(Games))]
    public void AnExtraBallIsBoughtWithTurboAndDeclinedWithPlay(string game)
    {
        using var h = Open(game);
        // Two credit presses give enough credit for the rounds plus an extra.
        h.Type("key P", "key P", "wait 2");
        PlayUntilPrize(h, game, extra: true);
        int credit = Credit(game), spent = RaffleManager.Instance.TotalSpent;
        // Silver Ball shows the extra's price in its own label; the other games show it in the
        // stake label.
        int price = Number(game, game == "SilverBall" ? "txtExtraPrice" : "txtValor");
        // Turbo while an extra is offered buys it, and the price counts as spending.
        h.Type("key F", "wait 2");
        Assert.Equal(credit - price, Credit(game));
        Assert.Equal(spent + price, RaffleManager.Instance.TotalSpent);
        // Index 33 is the first ball drawn after the round's 33.
        int ball = RaffleManager.Instance.GetAllRaffledNumbers()[33];
        // The new ball must appear among the "clone" objects, either as an Animator state or as a
        // Text.
        Assert.Contains(GameObject.FindGameObjectsWithTag("clone"), b => b.GetComponentInChildren<Animator>()?.GetInteger("state") == ball || b.GetComponentInChildren<Text>()?.text == ball.ToString());
        int prize = MarkedPrize(game);
        Assert.Equal(prize, Number(game, "txtPremio"));
        if (game == "SilverBall")
        {
            // Declined, the seven slots left show the balls that their extras would have drawn.
            h.Type("key B", "wait 0.5");
            var shown = GameObject.FindGameObjectsWithTag("clone").Select(b => b.GetComponentInChildren<Animator>()?.GetInteger("state")).ToList();
            // The seven balls after the bought one, indices 34 to 40, must all be among the shown
            // states.
            Assert.All(RaffleManager.Instance.GetAllRaffledNumbers().Skip(34).Take(7), n => Assert.Contains(n, shown));
        }

        Decline(h);
        // After payment the credit equals the credit before the purchase, minus the price, plus
        // the prize.
        Assert.Equal(credit - price + prize, Credit(game));
        Assert.Contains("btnTurboLabel: Turbo", h.Show());
    }

    [Fact]
    public void FaraoAfterARoundWithoutPrizeAndTooLittleCreditLetsTheStakeBeLowered()
    {
        using var h = Open("Farao");
        h.Type("key X", "wait 2");
        // Nine stake presses leave the stake label at 40, as the next assert checks.
        for (int i = 0; i < 9; i++) h.Type("key G");
        h.Type("wait 0.5");
        Assert.Equal(40, Number("Farao", "txtValor"));
        // Rate and prize probability at zero make a prizeless round certain.
        StatsParameters.MaxRate = 0;
        foreach (var mode in new[] { StatsParameters.BadMode, StatsParameters.MediumMode, StatsParameters.NeutralMode, StatsParameters.LuckMode, StatsParameters.ModerateMode })
            mode.PrizesProbability = 0;
        h.Type("key F", "wait 6");
        // The round leaves 10 credits, below the 40 stake.
        Assert.Equal(10, Credit("Farao"));
        h.Type("key B", "wait 1", "key G", "wait 0.5");
        // After that round, one stake press drops the stake to 4, which the 10 credits can cover.
        Assert.Equal(4, Number("Farao", "txtValor"));
    }

    [Theory, MemberData(nameof(Games))]
    public void ExtraBallsLeaveARemovedCardUnmarked(string game)
    {
        using var h = Open(game);
        // Three credit presses, then Y takes card 1 off the board.
        h.Type("key P", "key P", "key P", "wait 2", "key Y", "wait 0.5");
        var script = UnityEngine.Object.FindObjectOfType(game == "NineBalls" ? typeof(NineBals) : game == "SilverBall" ? typeof(SilverBall) : typeof(Farao));
        // Turbo rounds are played until one offers an extra, settling each earlier round first.
        for (int round = 0; round < 150 && !h.Show().Contains("btnTurboLabel: Extra"); round++)
        {
            if (round > 0) Decline(h);
            Generous();
            h.Type("key F", "wait 5");
        }
        // Nine more turbo presses buy extras, one each second.
        for (int i = 0; i < 9; i++) h.Type("key F", "wait 1");
        // A current ball past 33 shows extras were drawn.
        Assert.True((int)Field(script, "curBall") > 33);
        // The removed card 1 must have no cell set in its pattern array, extras included.
        Assert.DoesNotContain(true, (bool[])Field(Field(script, "cart_script1"), "curPatern"));
    }

    /// <summary>
    /// Reads an instance field by name through reflection, private ones included.
    /// </summary>
    static object Field(object target, string name) { return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(target); }

    [Theory, MemberData(nameof(Games))]
    public void BetCardsNewNumbersAndAutoPlay(string game)
    {
        using var h = Open(game);
        h.Type("key P", "wait 2", "key G", "wait 0.5");
        // The stake press doubles the stake from 4 to 8.
        Assert.Equal(8, Number(game, "txtValor"));
        h.Type("key Y", "key J", "key H", "key M", "wait 0.5");
        // At 8 for four cards each card costs 2, so a value of 2 means one card is left, and it is
        // card 4.
        Assert.Equal(2, Number(game, "txtValor"));
        Assert.NotNull(GameObject.Find(Card(game, 4)));
        Assert.Null(GameObject.Find(Card(game, 1)));
        h.Type("key Y", "wait 0.5");
        // Card 1 comes back: two cards at 2 each make 4.
        Assert.Equal(4, Number(game, "txtValor"));
        Assert.NotNull(GameObject.Find(Card(game, 1)));

        var numbers = Enumerable.Range(0, 15).Select(i => CellText(game, 4, i)).ToList();
        h.Type("key N", "wait 0.5");
        // N must change card 4's numbers.
        Assert.NotEqual(numbers, Enumerable.Range(0, 15).Select(i => CellText(game, 4, i)));

        // Auto for 20 seconds must play at least two rounds at 4 credits.
        h.Type("key V", "wait 20");
        Assert.True(RaffleManager.Instance.TotalSpent >= 8);
        // The second V stops auto; after 12 seconds the running round is over, so no spending
        // follows.
        h.Type("key V", "wait 12");
        int spent = RaffleManager.Instance.TotalSpent;
        h.Type("wait 12");
        Assert.Equal(spent, RaffleManager.Instance.TotalSpent);
    }

    [Theory, MemberData(nameof(Games))]
    public void CashOutInTwoStepsAndCreditByKeysAndRemotely(string game)
    {
        using var h = Open(game);
        h.Type("key P", "key X", "wait 2");
        // The two credit keys add 150 in all.
        Assert.Equal(150, Credit(game));
        // With keyboard credit turned off in PlayerPrefs, P adds nothing.
        PlayerPrefs.SetInt("hallo-creditos_por_teclado", 0);
        h.Type("key P", "wait 2");
        Assert.Equal(150, Credit(game));

        int saida = GlobalDatabase.Instance.Saida;
        // The first R only opens the payout panel with the amount; the second pays out, empties
        // the credit and adds 150 to the exits.
        h.Type("key R", "wait 0.5");
        Assert.Contains("pgtCredito: CREDITOS: 150", h.Show());
        h.Type("key R", "wait 0.5");
        Assert.Equal(0, Credit(game));
        Assert.Equal(saida + 150, GlobalDatabase.Instance.Saida);
        Assert.DoesNotContain("pgtCredito", h.Show());

        h.Operator("credit?id=TERM01&amount=10");
        h.Type("wait 4");
        // One credit a cent: an operator credit of 10 shows as 1000.
        Assert.Equal(1000, Credit(game));
        Assert.Equal(1000, GlobalDatabase.Instance.Credits);
        h.Operator("credit?id=TERM01&amount=-7");
        h.Type("wait 4");
        // As with R, the first negative call only shows the payout panel.
        Assert.Contains("pgtCredito: CREDITOS: 1000", h.Show());
        h.Operator("credit?id=TERM01&amount=-7");
        h.Type("wait 4");
        Assert.Equal(0, Credit(game));
        // The second call pays out 1000, so exits rise by 1150 over both payouts.
        Assert.Equal(saida + 1150, GlobalDatabase.Instance.Saida);
    }

    [Theory, MemberData(nameof(Games))]
    public void MenuAndReadingsPayThePendingPrizeFirst(string game)
    {
        using var h = Open(game);
        h.Type("key P", "wait 2");
        int prize = PlayUntilPrize(h, game), credit = Credit(game);
        // Holding Y and N together leaves for the menu, paying the pending prize into the database
        // credit first.
        h.Type("hold Y+N 0.2", "wait 1");
        Assert.Equal("GameMenu", h.ActiveScene);
        Assert.Equal(credit + prize, GlobalDatabase.Instance.Credits);

        h.Type("click btn" + game, "wait 1");
        prize = PlayUntilPrize(h, game);
        credit = Credit(game);
        // Key 4 opens the readings scene and likewise pays the pending prize first.
        h.Type("key Alpha4", "wait 2");
        Assert.Equal("leitura", h.ActiveScene);
        Assert.Equal(credit + prize, GlobalDatabase.Instance.Credits);
    }

    [Fact]
    public void NineBallsAutoStoppedByLowCreditStartsAgainWithV()
    {
        using var h = new Harness(Term01);
        h.Type("wait 1");
        // Set before the game opens, so Nine Balls starts with 5 credits: one auto round at 4
        // leaves 1, too little for another.
        GlobalDatabase.Instance.Credits = 5;
        h.Type("click btnNineBalls", "wait 1", "key V", "wait 15");
        Assert.Equal(1, Credit("NineBalls"));
        h.Type("key P", "wait 2");
        int credit = Credit("NineBalls");
        // After new credit, V starts auto again and the credit drops.
        h.Type("key V", "wait 6");
        Assert.True(Credit("NineBalls") < credit);
    }

    [Fact]
    public void StatisticsShowTheRaffleAndAHoldOpensItsSettings()
    {
        using var h = Open("NineBalls");
        // Play, settle, play again: two rounds of 4 give the 8 spent.
        h.Type("key P", "wait 2", "key B", "wait 8", "key B", "wait 2", "key B", "wait 8");
        var raffle = RaffleManager.Instance;
        var show = h.Show();
        Assert.Contains("gainText: Ganho: " + raffle.InstantTotalGain, show);
        Assert.Contains("spentText: Gasto: 8", show);
        // The rate shows as a truncated percent: 0.257 becomes "25%".
        Assert.Contains("rateText: Taxa: " + (int)(raffle.InstantGainRate * 100) + "%", show);
        Assert.Contains("luckModeText: Modo: 1 / 6", show);

        // Holding the mouse button 3.5 seconds opens the raffle settings, which show the current
        // credit.
        h.Type("hold Mouse0 3.5");
        Assert.Equal("RaffleSettings", h.ActiveScene);
        Assert.Contains("credits: [" + GlobalDatabase.Instance.Credits + "]", h.Show());
        // Saving writes the typed values and returns to the game scene.
        h.Type("type minBalanceForPachinkoLetterO 123", "type accumulatedReward 777", "click btnSalvar", "wait 1");
        Assert.Equal("Nine Balls", h.ActiveScene);
        Assert.Equal(123, StatsParameters.MinBalanceForPachinkoLetterO);

        h.Type("hold Mouse0 3.5");
        Assert.Contains("accumulatedReward: [777]", h.Show());
        // Voltar goes back to the game.
        h.Type("click btnVoltar", "wait 1");
        Assert.Equal("Nine Balls", h.ActiveScene);
        // Limpar zeroes the spending and deletes the saved statistics key.
        h.Type("hold Mouse0 3.5", "click btnLimpar");
        Assert.Equal(0, RaffleManager.Instance.TotalSpent);
        Assert.False(PlayerPrefs.HasKey("Stats_Saved"));
    }
}
