namespace EvbeVia.TorveRo.Gameplay.Dobra
{
    /// <summary>
    /// The suit of a card; its name is also the name of the suit's background sprite.
    /// </summary>
    public enum Suit
    {
        Spade,
        Club,
        Heart,
        Diamond
    }
}
