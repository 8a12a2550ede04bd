// Hot Bingo, Turbo 90 and Show Ball, driven by their keys: P/X credit, B play (and decline
// the extras), F turbo or extra, G bet, Y/J/H/M cards, N new numbers, V auto, R pay out, Y+N menu,
// 4 readings. The raffle is let pay (MaxRate high, a prize each game) and seeded for the cases that
// need a given draw.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the three bingo scenes through the harness by typed keys and checks credit, bet, balls
/// and prizes as the Show text and the static game state report them. Open starts a harness for
/// TERM01, seeds Unity's random generator, waits for the scene to load its own raffle parameters,
/// then sets MaxRate and every listed mode's prize probability so each game pays. Credit and Number
/// read integers out of the Show text, and Balls counts ball clones in the scene. A Round
/// subscribes to RaffleManager.OnGameFinished and records the prize, ball count and card marks at
/// the moment the round ends. Settle keeps playing until that event fires, then waits for the prize
/// to reach the credit.
/// </summary>
public class HotTurboShowBallTests
{
    /// <summary>
    /// Preferences written by the harness before the host starts; TERM01 is also the id that the
    /// operator credit calls name.
    /// </summary>
    const string Term01 = "{\"username\":\"operador\",\"dispositivo\":\"TERM01\"}";

    /// <summary>
    /// The names go to "scene" as they are and, with spaces removed, make up the menu button names
    /// clicked in ReadingsAndMenuPayWhatIsPending.
    /// </summary>
    public static readonly TheoryData<string> Games = new TheoryData<string> { "Hot Bingo", "Turbo 90", "Show Ball" };

    /// <summary>
    /// Returns a started harness in the given scene with the raffle made to pay; the caller owns it
    /// and disposes it.
    /// </summary>
    static Harness Open(string scene, int seed = 1)
    {
        var h = new Harness(Term01);
        h.Type("wait 1");
        // Seeding before the scene loads makes the draws repeat for a given seed, which the tests
        // taking 38, 2, 11, 21, 10 and 9 rely on.
        UnityEngine.Random.InitState(seed);
        // A negative MaxRate marks "not loaded yet": the loop below polls for up to 100 tenths of
        // a second (10 seconds) until the scene replaces it.
        StatsParameters.MaxRate = -1;
        h.Type("scene " + scene, "wait 1");
        // Once the scene's ServerGame has taken the operator's parameters.
        for (int i = 0; i < 100 && StatsParameters.MaxRate < 0; i++) h.Type("wait 0.1");
        // Set only after the scene's own value has arrived, so that value cannot overwrite this
        // one.
        StatsParameters.MaxRate = 400;
        foreach (var mode in new[] { StatsParameters.BadMode, StatsParameters.MediumMode, StatsParameters.NeutralMode, StatsParameters.LuckMode, StatsParameters.ModerateMode })
        {
            // Each of the five listed modes gets the same settings, so the prize does not depend
            // on which mode the raffle picks.
            mode.PrizesProbability = 1;
            mode.MaxRateChange = 0;
        }
        return h;
    }

    static int Number(Harness h, string pattern)
    {
        // The label is followed lazily past any non-digits to an optional minus and digits, so
        // "Bola Extra: R$ 5" gives 5. Without a match the result is -1, which the polling loops
        // read as "not shown yet".
        var m = Regex.Match(h.Show(), pattern + @"\D*?(-?\d+)");
        return m.Success ? int.Parse(m.Groups[1].Value) : -1;
    }

    /// <summary>
    /// The optional "s" matches both "txtCredito: " and "txtCreditos: ", so one helper serves every
    /// scene.
    /// </summary>
    static int Credit(Harness h) { return Number(h, "txtCreditos?: "); }

    /// <summary>
    /// Ball objects without the "clone" tag are left out of the count.
    /// </summary>
    static int Balls() { return UnityEngine.Object.FindObjectsOfType<CaminhoBola>().Count(b => b.CompareTag("clone")); }

    /// <summary>
    /// An offer is detected only by the play button's label reading "Cancela".
    /// </summary>
    static bool Offered(Harness h) { return h.Show().Contains("btnJogaLabel: Cancela"); }

    /// <summary>A round's end as the raffle hears it: the prize, and whether the cards were marked with its balls.</summary>
    sealed class Round : System.IDisposable
    {
        /// <summary>
        /// Stays null until the round ends; the loops and Settle treat null as "round not over".
        /// </summary>
        public int? Prize;
        public int BallsOut;
        public bool Marked;

        /// <summary>
        /// Subscribes on construction, so a Round must be created before the key B that starts the
        /// game it is meant to observe.
        /// </summary>
        public Round() { RaffleManager.OnGameFinished += Finished; }

        void Finished(int prize)
        {
            Prize = prize;
            BallsOut = Balls();
            var raffle = RaffleManager.Instance;
            // Only the first StartNumbersAmount raffled numbers count as drawn here, so numbers
            // raffled after them need not be marked.
            var drawn = new HashSet<string>(raffle.GetAllRaffledNumbers().Take(raffle.StartNumbersAmount).Select(n => n.ToString()));
            // Cards that Find does not return are skipped, so fewer than four cards can still
            // pass; with no card at all, All returns true.
            Marked = Enumerable.Range(1, 4).Select(c => GameObject.Find("Cartela" + c)).Where(card => card != null).All(card =>
            {
                var script = card.GetComponents<MonoBehaviour>().First();
                var marks = (bool[])script.GetType().GetField("curPatern", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(script);
                // "Cartela3" becomes "C3_", the prefix of that card's cells C3_0 to C3_14.
                var name = card.name.Replace("Cartela", "C") + "_";
                // A cell passes when its number was not drawn or its mark is set, so one drawn but
                // unmarked number makes Marked false.
                return Enumerable.Range(0, 15).All(i => !drawn.Contains(card.transform.Find(name + i).GetComponent<UnityEngine.UI.Text>().text) || marks[i]);
            });
        }

        /// <summary>
        /// The event is static; unsubscribing keeps old rounds from recording the rounds of later
        /// tests.
        /// </summary>
        public void Dispose() { RaffleManager.OnGameFinished -= Finished; }
    }

    /// <summary>Plays on (B) until the round ends, then waits until the prize is in the credit.</summary>
    static void Settle(Harness h, Round round, int expected)
    {
        // Up to 40 seconds, pressing B each second; per the header, B both plays on and declines
        // an offered extra.
        for (int i = 0; i < 40 && round.Prize == null; i++) h.Type("wait 1", "key B");
        // While Prize is still null the sum is null and never equals the credit, so this loop then
        // runs all 30 seconds.
        for (int i = 0; i < 30 && Credit(h) != expected + round.Prize; i++) h.Type("wait 1");
        h.Type("wait 2");
    }

    [Theory]
    [MemberData(nameof(Games))]
    public void RoundsTakeTheBetMarkTheCardsAndPayThePrize(string scene)
    {
        using var h = Open(scene);
        // B with no credit must take nothing and draw no ball.
        h.Type("key B", "wait 3");
        Assert.Equal(0, Credit(h));
        Assert.Equal(0, Balls());

        h.Type("key P", "key P", "wait 2");
        int credit = Credit(h);
        Assert.Equal(200, credit);
        for (int game = 0; game < 2; game++)
        {
            using var round = new Round();
            h.Type("key B");
            // B takes the starting bet of 4 at once, before any ball settles the round.
            Assert.Equal(credit - 4, Credit(h));
            Settle(h, round, credit - 4);
            // The round must have drawn at least the raffle's starting count of balls.
            Assert.True(round.BallsOut >= RaffleManager.Instance.StartNumbersAmount);
            Assert.True(round.Marked);
            // Worked: from 200, a game with prize 10 leaves 200 - 4 + 10 = 206 as the credit for
            // the next game.
            credit += (int)round.Prize - 4;
            Assert.Equal(credit, Credit(h));
            h.Type("key B", "wait 1");
        }
        // The harness prefixes each log with its LogType, so any logged exception fails the test.
        Assert.DoesNotContain(h.Logs, l => l.StartsWith("Exception"));
    }

    [Theory]
    [InlineData("Hot Bingo", 38, "txte_price: ")]
    [InlineData("Turbo 90", 38, "Bola Extra: ")]
    [InlineData("Show Ball", 2, "txtEprice: ")]
    public void ExtrasAreBoughtThenDeclined(string scene, int seed, string price)
    {
        using var h = Open(scene, seed);
        // Four P presses give 400 credits, enough to buy an extra.
        h.Type("key P", "key P", "key P", "key P", "wait 2");
        using var round = new Round();
        h.Type("key B");
        for (int i = 0; i < 20 && !Offered(h); i++) h.Type("wait 1");
        Assert.True(Offered(h));
        // The price label can appear after the offer; polls up to 4 seconds until Number stops
        // returning -1.
        for (int i = 0; i < 40 && Number(h, price) < 0; i++) h.Type("wait 0.1");
        int credit = Credit(h), balls = Balls(), cost = Number(h, price);
        Assert.True(cost > 0);
        // F buys one extra: the credit drops by exactly the shown price and one more ball appears.
        h.Type("key F", "wait 2");
        Assert.Equal(credit - cost, Credit(h));
        Assert.Equal(balls + 1, Balls());
        if (scene == "Show Ball")
        {
            // Declined, the nine slots left show the balls that their extras would have drawn.
            h.Type("key B", "wait 0.5");
            var shown = UnityEngine.Object.FindObjectsOfType<CaminhoBola>().Select(b => b.cor).ToList();
            // The raffle's numbers at positions 31 to 39 must each match the cor of some ball in
            // the scene.
            Assert.All(RaffleManager.Instance.GetAllRaffledNumbers().Skip(31).Take(9), n => Assert.Contains(n, shown));
        }

        for (int i = 0; i < 5 && round.Prize == null; i++) h.Type("key B", "wait 1");
        Assert.NotNull(round.Prize);
        h.Type("wait 0.5");
        // Declining must still bring out more balls than the one extra that was bought.
        Assert.True(Balls() > balls + 1);
        for (int i = 0; i < 20 && Offered(h); i++) h.Type("wait 1");
        Assert.False(Offered(h));
    }

    /// <summary>
    /// Reads card's 15 cell texts in order.
    /// </summary>
    static string[] Numbers(int card)
    {
        var go = GameObject.Find("Cartela" + card);
        return Enumerable.Range(0, 15).Select(i => go.transform.Find("C" + card + "_" + i).GetComponent<UnityEngine.UI.Text>().text).ToArray();
    }

    [Theory]
    [MemberData(nameof(Games))]
    public void BetCardsNewNumbersAndAuto(string scene)
    {
        using var h = Open(scene);
        // After G the bet reads 8.
        h.Type("key P", "key P", "wait 2", "key G", "wait 1");
        Assert.Equal(8, Number(h, "txtAposta: "));
        // After these four card keys only card 4 is left in the scene and the bet reads 2; with Y
        // card 1 comes back and the bet reads 4, which is 2 for each card on the board.
        h.Type("key Y", "key J", "key H", "key M", "wait 1");
        Assert.Equal(2, Number(h, "txtAposta: "));
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(1, 4).Select(c => GameObject.Find("Cartela" + c) != null));
        h.Type("key Y", "wait 1");
        Assert.Equal(4, Number(h, "txtAposta: "));

        var numbers = Numbers(1);
        h.Type("key N", "wait 1");
        // N must deal card 1 new numbers, still 15 distinct ones.
        Assert.NotEqual(numbers, Numbers(1));
        Assert.Equal(15, Numbers(1).Distinct().Count());

        // V starts auto play, which must spend credit within 6 seconds; the second V stops it, and
        // a credit unchanged across 8 more seconds shows no further game started.
        h.Type("key V", "wait 6");
        Assert.True(Credit(h) < 200);
        h.Type("key V", "wait 15");
        int credit = Credit(h);
        h.Type("wait 8");
        Assert.Equal(credit, Credit(h));
    }

    [Theory]
    [MemberData(nameof(Games))]
    public void CashOutInTwoPressesAndCreditIn(string scene)
    {
        using var h = Open(scene);
        // Here P adds 100 and X adds 50, giving 150.
        h.Type("key P", "key X", "wait 2");
        Assert.Equal(150, Credit(h));
        // The first R only shows the amount; the second pays it out, clearing the credit and
        // adding 150 to Saida.
        h.Type("key R");
        Assert.Contains("pgtCredito: CREDITOS: 150", h.Show());
        h.Type("key R");
        Assert.Equal(0, Credit(h));
        Assert.Equal(150, GlobalDatabase.Instance.Saida);
        Assert.DoesNotContain("pgtCredito", h.Show());

        // An operator credit of 10 arrives as 1000 credits after the host polls the server.
        h.Operator("credit?id=TERM01&amount=10");
        h.Type("wait 4");
        Assert.Equal(1000, Credit(h));
        h.Operator("credit?id=TERM01&amount=-7");
        h.Operator("credit?id=TERM01&amount=-7");
        h.Type("wait 8");
        // After both -7 calls the credit is 0 and Saida has risen by exactly the 1000 held, from
        // 150 to 1150.
        Assert.Equal(0, Credit(h));
        Assert.Equal(1150, GlobalDatabase.Instance.Saida);
    }

    [Theory]
    [MemberData(nameof(Games))]
    public void ReadingsAndMenuPayWhatIsPending(string scene)
    {
        using var h = Open(scene);
        h.Type("key P", "key P", "wait 2", "key B", "wait 12");
        // Hot Bingo and Turbo 90 have paid by now; Show Ball's prize waits for a press.
        int credit = Credit(h), pending = scene == "Show Ball" ? Number(h, "txtPremio: ") : 0;
        Assert.True(scene != "Show Ball" || pending > 0);
        // Holding Y and N together for 0.2 seconds leaves for GameMenu; the stored credits must
        // already include any pending prize.
        h.Type("hold Y+N 0.2", "wait 1");
        Assert.Equal("GameMenu", h.ActiveScene);
        Assert.Equal(credit + pending, GlobalDatabase.Instance.Credits);

        h.Type("click btn" + scene.Replace(" ", ""), "wait 1", "key B", "wait 12");
        credit = Credit(h);
        pending = scene == "Show Ball" ? Number(h, "txtPremio: ") : 0;
        // Alpha4 leaves for the readings scene with the same accounting as the menu.
        h.Type("key Alpha4", "wait 2");
        Assert.Equal("leitura", h.ActiveScene);
        Assert.Equal(credit + pending, GlobalDatabase.Instance.Credits);
    }

    [Theory]
    [InlineData("Hot Bingo")]
    [InlineData("Turbo 90")]
    public void APrizePendingDuringAnOfferOrBeingCountedIsPaidBeforeLeaving(string scene)
    {
        // Each pass uses a fresh harness: one leaves by Alpha4 while the offer is shown, the other
        // by Y+N once the prize count shows a nonzero paid figure.
        foreach (var counting in new[] { false, true })
        {
            using var h = Open(scene, 38);
            using var round = new Round();
            h.Type("key P", "key P", "key P", "key P", "wait 2", "key B");
            int credit = Credit(h);
            for (int i = 0; i < 20 && !Offered(h); i++) h.Type("wait 1");
            if (counting) h.Type("wait 1", "key B");
            // Polls up to 200 times 0.03 seconds (6 seconds) for "PAGO: " or "\t\tPago: " followed
            // by a nonzero digit.
            for (int i = 0; counting && i < 200 && !Regex.IsMatch(h.Show(), "(PAGO|\t\tPago): [1-9]"); i++) h.Type("wait 0.03");
            h.Type(counting ? "hold Y+N 0.2" : "key Alpha4", "wait 2");
            Assert.Equal(counting ? "GameMenu" : "leitura", h.ActiveScene);
            Assert.True(round.Prize > 0);
            // The stored credits must be the credit after the bet plus the prize, counted exactly
            // once.
            Assert.Equal(credit + round.Prize, GlobalDatabase.Instance.Credits);
        }
    }

    [Theory]
    [InlineData("Hot Bingo", "txte_price: ")]
    [InlineData("Turbo 90", "Bola Extra: ")]
    public void ACancelWhileABoughtExtraIsDrawnPaysThePrizeOnce(string scene, string price)
    {
        using var h = Open(scene, 38);
        using var round = new Round();
        h.Type("key P", "key P", "key P", "key P", "wait 2", "key B");
        for (int i = 0; i < 20 && !Offered(h); i++) h.Type("wait 1");
        for (int i = 0; i < 40 && Number(h, price) < 0; i++) h.Type("wait 0.1");
        // Taken before the extra is bought, so the prize's effect on the counter is measured as a
        // difference.
        int premiado = PlayerPrefs.GetInt("hallo-premiado");
        // F buys an extra and B cancels 0.1 seconds later, while that extra is still being drawn.
        h.Type("key F", "wait 0.1", "key B", "wait 0.6");
        // For 30 seconds any later offer is bought with F rather than declined.
        for (int i = 0; i < 30; i++) { h.Type("wait 1"); if (Offered(h)) h.Type("key F"); }
        Assert.True(round.Prize > 0);
        // The counter must rise by the prize exactly once.
        Assert.Equal(round.Prize, PlayerPrefs.GetInt("hallo-premiado") - premiado);
    }

    [Theory]
    [InlineData("Hot Bingo")]
    [InlineData("Turbo 90")]
    public void ACashOutOrABlockWhileThePrizeIsCountedKeepsCreditAndPrizeOnce(string scene)
    {
        foreach (var block in new[] { false, true })
        {
            using var h = Open(scene, 38);
            using var round = new Round();
            h.Type("key P", "key P", "key P", "key P", "wait 2");
            // Nine G presses raise the bet before the round starts.
            for (int i = 0; i < 9; i++) h.Type("key G");
            h.Type("wait 0.5", "key B");
            // Credit after the bet and the Saida baseline, both taken before the prize exists.
            int credit = Credit(h), saida = GlobalDatabase.Instance.Saida;
            for (int i = 0; i < 20 && !Offered(h); i++) h.Type("wait 1");
            h.Type("wait 1", "key B");
            for (int i = 0; i < 200 && !Regex.IsMatch(h.Show(), "(PAGO|\t\tPago): [1-9]"); i++) h.Type("wait 0.03");
            h.Type(block ? new[] { "scene Bloqueado", "wait 1" } : new[] { "key R", "key R", "wait 15" });
            Assert.True(round.Prize > 0);
            // Credit plus prize must equal what was paid out since plus what is left, so the prize
            // is neither lost nor counted twice.
            Assert.Equal(credit + round.Prize, GlobalDatabase.Instance.Saida - saida + GlobalDatabase.Instance.Credits);
        }
    }

    [Fact]
    public void HotBingoSpinnerPausesTheDrawStopsAndMultipliesThePrizes()
    {
        // Seed 11 leaves the spinner alone for 9 seconds; seed 21 clicks it and waits 3.6 seconds.
        foreach (var (seed, touch) in new[] { (11, false), (21, true) })
        {
            using var h = Open("Hot Bingo", seed);
            h.Type("key P", "key P", "wait 2");
            using var round = new Round();
            h.Type("key B");
            // Polls up to 6 seconds for the draw to pause.
            for (int i = 0; i < 60 && !varcolorHot.pausa; i++) h.Type("wait 0.1");
            int balls = Balls();
            Assert.True(varcolorHot.pausa && balls <= 18);
            h.Type("wait 1");
            // No ball may come out during the pause.
            Assert.Equal(balls, Balls());
            if (touch) h.Type("click piao");
            h.Type(touch ? "wait 3.6" : "wait 9");
            Assert.False(varcolorHot.pausa);
            Assert.Contains(varcolorHot.mult, new[] { 2, 5, 10 });
            Assert.Null(GameObject.Find("piao"));

            // 196 is the 200 credit less the bet of 4.
            Settle(h, round, 196);
            Assert.True(Balls() >= 33);
            // The prize must be a whole multiple of the multiplier the spinner chose.
            Assert.True(round.Prize > 0 && round.Prize % varcolorHot.mult == 0);
            Assert.Equal(196 + round.Prize, Credit(h));
        }
    }

    [Fact]
    public void ShowBallFreeExtraBallAndFilarNearAFullCard()
    {
        using (var h = Open("Show Ball", 10))
        {
            h.Type("key P", "key P", "wait 2", "key B");
            for (int i = 0; i < 20 && !Offered(h); i++) h.Type("wait 1");
            // Buys extras with F, up to 10 times, until an object named "eg" appears; from then on
            // the shown price is 0 and the next F adds a ball without taking credit.
            for (int i = 0; i < 10 && GameObject.Find("eg") == null; i++) h.Type("key F", "wait 1.5");
            int credit = Credit(h), balls = Balls();
            Assert.Equal(0, Number(h, "txtEprice: "));
            h.Type("key F", "wait 1.5");
            Assert.Equal(credit, Credit(h));
            Assert.Equal(balls + 1, Balls());
        }
        using (var h = Open("Show Ball", 9))
        {
            h.Type("key P", "key P", "wait 2", "key B");
            for (int i = 0; i < 20 && !Offered(h); i++) h.Type("wait 1");
            // With seed 9 "coracao" is in the scene at the offer; F then brings up "Filar", takes
            // the price and adds no ball until eleven more presses end in animator state "a17".
            Assert.NotNull(GameObject.Find("coracao"));
            int credit = Credit(h), balls = Balls(), cost = Number(h, "txtEprice: ");
            h.Type("key F", "wait 1");
            Assert.NotNull(GameObject.Find("Filar"));
            Assert.Equal(credit - cost, Credit(h));
            Assert.Equal(balls, Balls());
            for (int i = 0; i < 11; i++) h.Type("key F", "wait 0.2");
            h.Type("wait 1");
            Assert.True(GameObject.Find("filaAni").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("a17"));
            Assert.Equal(balls + 1, Balls());
        }
    }
}
