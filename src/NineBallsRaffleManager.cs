using System.Collections.Generic;

/// <summary>
/// The raffle of Nine Balls and Silver Ball, whose cards (cartelaNine) have three rows of five
/// cells: a line pays 4, two lines 100 and the full card 1000, for 33 balls.
/// </summary>
public class NineBallsRaffleManager : RaffleManager
{
    protected override void Configure()
    {
        StartNumbersAmount = 33;
        BingoReward = 1000;
        BuildDefaultBidLevels(40);
        BuildDefaultLuckModes();

        List<Level> levels = BuildAndAddLevels(2);
        Level level1 = levels[0], level2 = levels[1];

        Prize[] linhas = new Prize[3];
        for (int row = 0; row < 3; row++)
        {
            // The rows run across the columns: row 0 is cells 0, 3, 6, 9 and 12.
            linhas[row] = new Prize();
            linhas[row].Name = "Linha " + (row + 1);
            linhas[row].Pattern = new int[] { row, row + 3, row + 6, row + 9, row + 12 };
            linhas[row].Reward = 4;
            level1.AddPrize(linhas[row]);
        }

        foreach (Prize[] pair in new[] { new[] { linhas[0], linhas[1] }, new[] { linhas[0], linhas[2] }, new[] { linhas[1], linhas[2] } })
        {
            Prize duasLinhas = new Prize();
            duasLinhas.Name = "2 Linhas - " + pair[0].Name + " " + pair[1].Name;
            duasLinhas.Pattern = JoinPatterns(pair);
            duasLinhas.Reward = 100;
            level2.AddPrize(duasLinhas);
            AddExtraOpenerPrize(duasLinhas);
        }

        bingoPrize = new Prize();
        bingoPrize.Name = "Bingo";
        bingoPrize.Pattern = JoinPatterns(linhas);
        AddExtraOpenerPrize(bingoPrize);
    }
}
