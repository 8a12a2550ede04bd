using System.Collections.Generic;

/// <summary>
/// The raffle of Show Ball, from the twelve prizes of CartelaSB (cells column * 3 + row): line and
/// V 3, cruz 8, triangulo 10, duplo V and quadrado 40, M or W and two lines 100, MW 200, duplo
/// triangulo 500, perimetro 750 and the full card 1500, for 30 balls; extras are offered for the
/// prizes from cruz up.
/// </summary>
public class ShowBallRaffleManager : RaffleManager
{
    protected override void Configure()
    {
        StartNumbersAmount = 30;
        BingoReward = 1500;
        BuildDefaultBidLevels(80);
        BuildDefaultLuckModes();

        List<Level> levels = BuildAndAddLevels(7);
        Prize[] linhas = new Prize[3];
        for (int row = 0; row < 3; row++)
            linhas[row] = Add(levels[0], "Linha " + (row + 1), 3, new int[] { row, row + 3, row + 6, row + 9, row + 12 });
        Prize v = Add(levels[0], "V", 3, new int[] { 0, 12, 4, 10, 8 });
        Prize v2 = Add(levels[0], "V2", 3, new int[] { 6, 4, 10, 2, 14 });

        AddExtraOpenerPrize(Add(levels[1], "Cruz", 8, new int[] { 6, 1, 4, 7, 10, 13, 8 }));
        AddExtraOpenerPrize(Add(levels[1], "Triangulo", 10, new int[] { 6, 4, 10, 2, 5, 8, 11, 14 }));
        AddExtraOpenerPrize(Add(levels[1], "Triangulo 2", 10, JoinPatterns(linhas[0], v)));
        AddExtraOpenerPrize(Add(levels[2], "Duplo V", 40, JoinPatterns(v, v2)));
        AddExtraOpenerPrize(Add(levels[2], "Quadrado", 40, new int[] { 3, 6, 9, 4, 10, 5, 8, 11 }));
        AddExtraOpenerPrize(Add(levels[3], "M", 100, new int[] { 0, 1, 2, 4, 8, 10, 12, 13, 14 }));
        AddExtraOpenerPrize(Add(levels[3], "W", 100, new int[] { 0, 1, 2, 4, 6, 10, 14, 13, 12 }));
        foreach (Prize[] pair in new[] { new[] { linhas[0], linhas[1] }, new[] { linhas[0], linhas[2] }, new[] { linhas[1], linhas[2] } })
            AddExtraOpenerPrize(Add(levels[3], "Dupla - " + pair[0].Name + " " + pair[1].Name, 100, JoinPatterns(pair)));
        AddExtraOpenerPrize(Add(levels[4], "MW", 200, new int[] { 0, 6, 12, 1, 4, 10, 13, 2, 8, 14 }));
        AddExtraOpenerPrize(Add(levels[5], "Duplo Triangulo", 500, new int[] { 0, 3, 6, 9, 12, 4, 10, 2, 5, 8, 11, 14 }));
        AddExtraOpenerPrize(Add(levels[6], "Perimetro", 750, new int[] { 0, 3, 6, 9, 12, 1, 13, 2, 5, 8, 11, 14 }));

        bingoPrize = new Prize();
        bingoPrize.Name = "Bingo";
        bingoPrize.Pattern = JoinPatterns(linhas);
        AddExtraOpenerPrize(bingoPrize);
    }

    private static Prize Add(Level level, string name, int reward, int[] pattern)
    {
        Prize prize = new Prize();
        prize.Name = name;
        prize.Pattern = pattern;
        prize.Reward = reward;
        level.AddPrize(prize);
        return prize;
    }
}
