using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Random = UnityEngine.Random;

/// <summary>
/// Draws the balls of a 90-ball bingo round. The whole order of the 90 balls is drawn at the start:
/// the first StartNumbersAmount are the round's balls and the rest are the extras, each of which is
/// chosen again when it is bought. The draw is steered so that the prize the player's cards can
/// reach keeps the payout rate (gain / spent) under StatsParameters.MaxRate, moved by the current
/// luck mode. Spent and gain are kept in PlayerPrefs under the keys RouletteMath reads.
/// </summary>
public abstract class RaffleManager
{
    private const string PF_GLOBAL_TOTAL_SPENT = "GlobalTotalSpent";
    private const string PF_GLOBAL_TOTAL_GAIN = "GlobalTotalGain";
    private const string PF_GAME_COUNT = "Raffle_GameCount";
    private const int BALLS = 90;
    private const int DRAW_ATTEMPTS = 200;

    public class Prize
    {
        public string Name;
        /// <summary>Card cells, numbered 0 to 14.</summary>
        public int[] Pattern;
        public int Reward;
    }

    public class Level
    {
        public List<Prize> Prizes = new List<Prize>();

        public void AddPrize(Prize prize)
        {
            Prizes.Add(prize);
        }
    }

    /// <summary>A luck mode and the game count at which it ends.</summary>
    public class LuckModeRange
    {
        public StatsParameters.ModeParameters LuckMode;
        public int LastGame;
    }

    public static RaffleManager Instance { get; private set; }

    /// <summary>Raised when a round ends, with what it paid.</summary>
    public static event Action<int> OnGameFinished;

    public int StartNumbersAmount { get; protected set; }
    public int BingoReward { get; protected set; }
    public bool AccumulatedActive { get; set; }
    public int AccumulatedReward { get; set; }

    public int TotalSpent
    {
        get { return PlayerPrefs.GetInt(PF_GLOBAL_TOTAL_SPENT, 0); }
        private set { PlayerPrefs.SetInt(PF_GLOBAL_TOTAL_SPENT, value); }
    }

    public int InstantTotalGain
    {
        get { return PlayerPrefs.GetInt(PF_GLOBAL_TOTAL_GAIN, 0); }
        private set { PlayerPrefs.SetInt(PF_GLOBAL_TOTAL_GAIN, value); }
    }

    public float InstantGainRate
    {
        get { return TotalSpent > 0 ? (float)InstantTotalGain / TotalSpent : 0; }
    }

    public int GameCount
    {
        get { return PlayerPrefs.GetInt(PF_GAME_COUNT, 0); }
        private set { PlayerPrefs.SetInt(PF_GAME_COUNT, value); }
    }

    public LuckModeRange ActualLuckMode
    {
        get { return luckModes.FirstOrDefault(m => GameCount < m.LastGame) ?? luckModes.Last(); }
    }

    protected Prize bingoPrize;

    private readonly List<Level> levels = new List<Level>();
    private readonly List<Prize> extraOpenerPrizes = new List<Prize>();
    private readonly List<LuckModeRange> luckModes = new List<LuckModeRange>();
    private List<int> bidLevels = new List<int>();
    private List<List<int>> cards = new List<List<int>>();
    private List<int> raffled = new List<int>();
    private int stake = 1;
    private int cardsAmount = 1;
    private int extrasBought;
    private bool running;

    protected RaffleManager()
    {
        Configure();
        Instance = this;
    }

    protected abstract void Configure();

    /// <summary>The round costs, from 1 to the highest bet times cards.</summary>
    protected void BuildDefaultBidLevels(int maxBid)
    {
        bidLevels = Enumerable.Range(1, maxBid).ToList();
    }

    /// <summary>The five modes follow one another, each for its GamesAmount games.</summary>
    protected void BuildDefaultLuckModes()
    {
        luckModes.Clear();
        int lastGame = 0;
        foreach (var mode in new[] { StatsParameters.BadMode, StatsParameters.MediumMode, StatsParameters.NeutralMode, StatsParameters.LuckMode, StatsParameters.ModerateMode })
        {
            lastGame += Math.Max(1, mode.GamesAmount);
            luckModes.Add(new LuckModeRange { LuckMode = mode, LastGame = lastGame });
        }
    }

    protected List<Level> BuildAndAddLevels(int amount)
    {
        List<Level> built = new List<Level>();
        for (int i = 0; i < amount; i++)
            built.Add(new Level());
        levels.AddRange(built);
        return built;
    }

    protected int[] JoinPatterns(params Prize[] prizes)
    {
        return prizes.SelectMany(p => p.Pattern).Distinct().OrderBy(c => c).ToArray();
    }

    protected void AddExtraOpenerPrize(Prize prize)
    {
        extraOpenerPrizes.Add(prize);
    }

    public void SetCards(List<List<int>> cards)
    {
        this.cards = cards.Select(c => new List<int>(c)).ToList();
    }

    /// <summary>
    /// Charges the round and draws the order of all 90 balls; the first StartNumbersAmount are the
    /// round's.
    /// </summary>
    public List<int> StartRaffle(int bet, int cards)
    {
        if (running)
            FinishGame();
        running = true;
        extrasBought = 0;
        cardsAmount = Mathf.Clamp(cards, 1, Math.Max(1, this.cards.Count));
        stake = Math.Max(1, bet / cardsAmount);
        if (bidLevels.Count > 0)
            bet = Mathf.Clamp(bet, bidLevels.First(), bidLevels.Last());
        TotalSpent += bet;
        PlayerPrefs.Save();

        int allowed = AllowedGain(0);
        Prize target = null;
        int targetCard = 0;
        if (Random.value < ActualLuckMode.LuckMode.PrizesProbability)
        {
            var reachable = AllPrizes().Where(p => PrizeValue(p) <= allowed).ToList();
            if (reachable.Count > 0)
            {
                target = reachable[Random.Range(0, reachable.Count)];
                targetCard = Random.Range(0, cardsAmount);
            }
        }

        List<int> best = null;
        int bestValue = int.MaxValue;
        for (int attempt = 0; attempt < DRAW_ATTEMPTS; attempt++)
        {
            List<int> order = Shuffled();
            if (target != null && targetCard < this.cards.Count)
                PlaceFirst(order, target.Pattern.Select(cell => this.cards[targetCard][cell]));
            int value = RoundValue(order.Take(StartNumbersAmount));
            if (value <= allowed && (target == null || value >= PrizeValue(target)))
            {
                best = order;
                break;
            }
            if (value < bestValue)
            {
                best = order;
                bestValue = value;
            }
        }
        raffled = best;
        return new List<int>(raffled);
    }

    /// <summary>
    /// Charges an extra ball and draws it among the balls not yet out: a ball that raises the prize
    /// comes with the mode's probability and only within the rate allowed for extras, and only if it
    /// completes one of the extra-opener prizes (when the game names any).
    /// </summary>
    public int RaffleExtra(int price)
    {
        TotalSpent += price;
        PlayerPrefs.Save();
        int position = Math.Min(StartNumbersAmount + extrasBought, raffled.Count - 1);
        extrasBought++;
        List<int> drawn = raffled.Take(position).ToList();
        int current = RoundValue(drawn);
        int allowed = AllowedGain(StatsParameters.HighMaxRateOffset);
        var candidates = raffled.Skip(position).Select(ball => new { ball, value = RoundValue(drawn.Concat(new[] { ball })) }).ToList();
        var raising = candidates.Where(c => c.value > current && c.value <= allowed && OpensPrize(drawn, c.ball)).ToList();
        var plain = candidates.Where(c => c.value == current).ToList();
        var pool = raising.Count > 0 && (plain.Count == 0 || Random.value < ActualLuckMode.LuckMode.PrizesProbability) ? raising
            : plain.Count > 0 ? plain : candidates.OrderBy(c => c.value).Take(1).ToList();
        int chosen = pool[Random.Range(0, pool.Count)].ball;
        int from = raffled.IndexOf(chosen);
        raffled[from] = raffled[position];
        raffled[position] = chosen;
        return chosen;
    }

    public List<int> GetAllRaffledNumbers()
    {
        return new List<int>(raffled);
    }

    /// <summary>Ends the round with the prize it paid, and moves on one game in the luck modes.</summary>
    public void FinishGame(int prize)
    {
        if (!running)
            return;
        running = false;
        InstantTotalGain += prize;
        GameCount = GameCount + 1 >= luckModes.Last().LastGame ? 0 : GameCount + 1;
        PlayerPrefs.Save();
        if (OnGameFinished != null)
            OnGameFinished(prize);
    }

    /// <summary>Ends the round with the prize its balls reached on the player's cards.</summary>
    public void FinishGame()
    {
        FinishGame(RoundValue(raffled.Take(StartNumbersAmount + extrasBought)));
    }

    /// <summary>What the round may still pay while the rate stays under MaxRate and the mode's change.</summary>
    protected int AllowedGain(float offset)
    {
        float maxRate = StatsParameters.MaxRate + ActualLuckMode.LuckMode.MaxRateChange + offset;
        return Mathf.FloorToInt(TotalSpent * maxRate) - InstantTotalGain;
    }

    private IEnumerable<Prize> AllPrizes()
    {
        return levels.SelectMany(l => l.Prizes).Concat(bingoPrize != null ? new[] { bingoPrize } : new Prize[0]);
    }

    private int PrizeValue(Prize prize)
    {
        if (prize == bingoPrize)
        {
            int value = BingoReward * stake;
            if (AccumulatedActive && TotalSpent - InstantTotalGain >= StatsParameters.MinBalanceForAccumulated)
                value += AccumulatedReward;
            return value;
        }
        return prize.Reward * stake;
    }

    /// <summary>The best prize of each playing card for these balls, added up.</summary>
    protected int RoundValue(IEnumerable<int> balls)
    {
        HashSet<int> drawn = new HashSet<int>(balls);
        int total = 0;
        for (int c = 0; c < cardsAmount && c < cards.Count; c++)
        {
            List<int> card = cards[c];
            total += AllPrizes().Where(p => p.Pattern.All(cell => cell < card.Count && drawn.Contains(card[cell])))
                .Select(PrizeValue).DefaultIfEmpty(0).Max();
        }
        return total;
    }

    private bool OpensPrize(List<int> drawn, int ball)
    {
        if (extraOpenerPrizes.Count == 0)
            return true;
        for (int c = 0; c < cardsAmount && c < cards.Count; c++)
        {
            List<int> card = cards[c];
            if (extraOpenerPrizes.Any(p => p.Pattern.Contains(card.IndexOf(ball)) && p.Pattern.All(cell => cell < card.Count && (card[cell] == ball || drawn.Contains(card[cell])))))
                return true;
        }
        return false;
    }

    private static List<int> Shuffled()
    {
        List<int> order = Enumerable.Range(1, BALLS).ToList();
        for (int i = order.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            int swap = order[i];
            order[i] = order[j];
            order[j] = swap;
        }
        return order;
    }

    /// <summary>Moves the numbers into random places among the round's first balls.</summary>
    private void PlaceFirst(List<int> order, IEnumerable<int> numbers)
    {
        foreach (int number in numbers)
        {
            int from = order.IndexOf(number);
            if (from < 0 || from < StartNumbersAmount)
                continue;
            int to = Random.Range(0, StartNumbersAmount);
            while (numbers.Contains(order[to]))
                to = Random.Range(0, StartNumbersAmount);
            order[from] = order[to];
            order[to] = number;
        }
    }
}
