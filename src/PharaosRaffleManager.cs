/*
 * Configures a raffle over card cells 0 to 14, with 33 starting numbers, a bingo reward of 1000,
 * 40 default bid levels and the default luck modes. Level one pays 4 for each of three single
 * sides. Level two pays 70 for each pair of sides, and level three pays 200 for all three. Every
 * prize from level two upward, plus the full-card bingo prize, is also passed to
 * AddExtraOpenerPrize.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PharaosRaffleManager : RaffleManager
{
    protected override void Configure()
    {
        StartNumbersAmount = 33;
        BingoReward = 1000;
        BuildDefaultBidLevels(40);
        BuildDefaultLuckModes();

        // The levels are read by index, so BuildAndAddLevels must return at least three of them.
        List<Level> levels = BuildAndAddLevels(3);
        Level level1 = levels[0], level2 = levels[1], level3 = levels[2];

        Prize ladoA = new Prize();
        ladoA.Name = "Lado A";
        ladoA.Pattern = new int[] { 0, 1, 2, 3, 4 };
        ladoA.Reward = 4;
        level1.AddPrize(ladoA);

        Prize ladoB = new Prize();
        ladoB.Name = "Lado B";
        ladoB.Pattern = new int[] { 0, 8, 9, 13, 14 };
        ladoB.Reward = 4;
        level1.AddPrize(ladoB);

        Prize ladoC = new Prize();
        ladoC.Name = "Lado C";
        ladoC.Pattern = new int[] { 4, 5, 11, 12, 14 };
        ladoC.Reward = 4;
        level1.AddPrize(ladoC);

        Prize prize2Sides_AB = new Prize();
        prize2Sides_AB.Name = "2 Lados - AB";
        // The sides overlap on cells 0 (A and B), 4 (A and C) and 14 (B and C), so a joined
        // pattern can name those cells from both sides.
        prize2Sides_AB.Pattern = JoinPatterns(ladoA, ladoB);
        prize2Sides_AB.Reward = 70;
        level2.AddPrize(prize2Sides_AB);
        AddExtraOpenerPrize(prize2Sides_AB);

        Prize prize2Sides_AC = new Prize();
        prize2Sides_AC.Name = "2 Lados - AC";
        prize2Sides_AC.Pattern = JoinPatterns(ladoA, ladoC);
        prize2Sides_AC.Reward = 70;
        level2.AddPrize(prize2Sides_AC);
        AddExtraOpenerPrize(prize2Sides_AC);

        Prize prize2Sides_BC = new Prize();
        prize2Sides_BC.Name = "2 Lados - BC";
        prize2Sides_BC.Pattern = JoinPatterns(ladoB, ladoC);
        prize2Sides_BC.Reward = 70;
        level2.AddPrize(prize2Sides_BC);
        AddExtraOpenerPrize(prize2Sides_BC);

        Prize prize3Sides = new Prize();
        prize3Sides.Name = "3 Lados";
        prize3Sides.Pattern = JoinPatterns(ladoA, ladoB, ladoC);
        prize3Sides.Reward = 200;
        level3.AddPrize(prize3Sides);
        AddExtraOpenerPrize(prize3Sides);

        // bingoPrize is added to no level and sets no Reward here; the 1000 payout is held in
        // BingoReward above.
        bingoPrize = new Prize();
        bingoPrize.Name = "Bingo";
        bingoPrize.Pattern = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };
        AddExtraOpenerPrize(bingoPrize);
    }
}
