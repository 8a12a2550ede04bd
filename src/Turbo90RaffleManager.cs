/// <summary>
/// The raffle of Turbo 90 (and Hot Bingo, whose cards are the same): the cards, prizes and 33 balls
/// of Nine Balls (a line 4, two lines 100, the full card 1000), and the four corners, which pay 1;
/// the bet goes up to 20 on each of the four cards.
/// </summary>
public class Turbo90RaffleManager : NineBallsRaffleManager
{
    protected override void Configure()
    {
        base.Configure();
        BuildDefaultBidLevels(80);

        Prize canto = new Prize();
        canto.Name = "Canto";
        canto.Pattern = new int[] { 0, 2, 12, 14 };
        canto.Reward = 1;
        BuildAndAddLevels(1)[0].AddPrize(canto);
    }
}
