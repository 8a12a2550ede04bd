using System.Linq;
using UnityEngine;

/// <summary>
/// The raffle of Hot Bingo: the cards of Turbo 90, and the spinner (Piao) that a line within the
/// first 18 balls starts, whose prize multiplies the round's prizes by 2, 5 or 10.
/// </summary>
public class HotBingoRaffleManager : Turbo90RaffleManager
{
    private static readonly int[] PIAO_MULTS = { 2, 5, 10 };

    /// <summary>
    /// The spinner's prize, 0 to 2 for ×2, ×5 and ×10: with the luck mode's probability one of the
    /// multipliers under which the round's balls stay within the rate, else ×2.
    /// </summary>
    public int CurrentHotPiaoPrize
    {
        get
        {
            int value = RoundValue(GetAllRaffledNumbers().Take(StartNumbersAmount));
            int allowed = AllowedGain(0);
            int fitting = PIAO_MULTS.Count(m => value * m <= allowed);
            if (fitting <= 1 || Random.value >= ActualLuckMode.LuckMode.PrizesProbability)
                return 0;
            return Random.Range(0, fitting);
        }
    }
}
