// The bingo raffle (RaffleManager) through the Nine Balls configuration: the draw, the steering
// of the prize against the payout rate, the extras and the luck modes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaffleTests
{
    /// <summary>
    /// Four cards of 15 consecutive numbers: 1–15, 16–30, 31–45 and 46–60.
    /// </summary>
    static readonly List<List<int>> Cards = Enumerable.Range(0, 4).Select(c => Enumerable.Range(1 + c * 15, 15).ToList()).ToList();

    /// <summary>
    /// Fresh points PlayerPrefs at a new temporary file and clears it, so the counters start at
    /// zero; it also sets static parameters shared by every mode, and creating the manager makes it
    /// RaffleManager.Instance.
    /// </summary>
    static NineBallsRaffleManager Fresh(float maxRate)
    {
        PlayerPrefs.UseFile(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".json"));
        PlayerPrefs.DeleteAll();
        StatsParameters.MaxRate = maxRate;
        foreach (var mode in new[] { StatsParameters.BadMode, StatsParameters.MediumMode, StatsParameters.NeutralMode, StatsParameters.LuckMode, StatsParameters.ModerateMode })
        {
            mode.PrizesProbability = 1;
            mode.MaxRateChange = 0;
        }
        var raffle = new NineBallsRaffleManager();
        raffle.SetCards(Cards);
        return raffle;
    }

    /// <summary>
    /// Card cells run column by column, so row r holds indices r, r+3, …, r+12; a line means all
    /// five of those numbers were drawn.
    /// </summary>
    static bool LineOn(List<int> balls, List<int> card)
    {
        return new[] { new[] { 0, 3, 6, 9, 12 }, new[] { 1, 4, 7, 10, 13 }, new[] { 2, 5, 8, 11, 14 } }
            .Any(row => row.All(cell => balls.Contains(card[cell])));
    }

    [Fact]
    public void DrawsDistinctBallsKeepsTheRateAndGoesThroughTheLuckModes()
    {
        var raffle = Fresh(0);
        Assert.Same(raffle, RaffleManager.Instance);
        Assert.Equal("Bad", raffle.ActualLuckMode.LuckMode.Name);
        for (int game = 0; game < 8; game++)
        {
            var balls = raffle.StartRaffle(4, 4);
            // Each draw returns all 90 balls, each once, in the order drawn.
            Assert.Equal(Enumerable.Range(1, 90), balls.OrderBy(b => b));
            // A rate of 0 allows no prize: no card gets a line in the 33 balls.
            Assert.DoesNotContain(Cards, card => LineOn(balls.Take(33).ToList(), card));
            raffle.FinishGame(0);
        }
        // Eight games at 4 each add up to 32 spent.
        Assert.Equal(32, raffle.TotalSpent);
        Assert.Equal(0f, raffle.InstantGainRate);
        // After eight games with no gain, the luck mode moves from Bad to Medium.
        Assert.Equal("Medium", raffle.ActualLuckMode.LuckMode.Name);

        int finished = -1;
        System.Action<int> listener = gain => finished = gain;
        RaffleManager.OnGameFinished += listener;
        raffle.StartRaffle(4, 4);
        raffle.FinishGame(30);
        // The second FinishGame after one start changes nothing: the gain of 30 is counted once
        // and only nine games are recorded.
        raffle.FinishGame(30);
        RaffleManager.OnGameFinished -= listener;
        Assert.Equal(30, finished);
        Assert.Equal(30, raffle.InstantTotalGain);
        Assert.Equal(9, raffle.GameCount);
    }

    [Fact]
    public void ARateWithRoomGivesPrizesAndExtrasCompleteThem()
    {
        var raffle = Fresh(10);
        // Three games at 40 with no gain leave room under a rate of 10, so the fourth draw gives a
        // card a line.
        for (int i = 0; i < 3; i++) { raffle.StartRaffle(40, 4); raffle.FinishGame(0); }
        var balls = raffle.StartRaffle(4, 4);
        Assert.Contains(Cards, card => LineOn(balls.Take(33).ToList(), card));

        int spent = raffle.TotalSpent;
        // An extra ball costs 2, is never one of the first 33, and is stored as the 34th number
        // drawn.
        var extra = raffle.RaffleExtra(2);
        Assert.Equal(spent + 2, raffle.TotalSpent);
        Assert.DoesNotContain(extra, balls.Take(33));
        Assert.Equal(extra, raffle.GetAllRaffledNumbers()[33]);
    }
}
