using UnityEngine;

namespace Skin
{
    /// <summary>
    /// The names of GamesManager.GameName: the menu maps a game across with Enum.Parse.
    /// </summary>
    public enum GameName
    {
        HalloIV,
        HalloweenEx,
        Halloween,
        Bucaneiros,
        FrutinhaEx,
        AmazoniaFantasy,
        Brinde,
        Pantanal,
        Tiger,
        Era,
        Fortune,
        Brasileirao
    }

    /// <summary>
    /// What a game's screens show of that game.
    /// </summary>
    public class GameConfig
    {
        public GameName Name { get; private set; }

        public GameConfig(GameName name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// The game chosen in the menu and its lines, kept for the game scene that loads next.
    /// </summary>
    public class Manager
    {
        private static Manager instance;

        public static Manager Instance
        {
            get { return instance ?? (instance = new Manager()); }
        }

        public int GameLines { get; set; } = 25;

        public GameName CurrentGame { get; set; } = GameName.Halloween;

        public GameConfig CurrentGameConfig
        {
            get { return new GameConfig(CurrentGame); }
        }
    }
}
