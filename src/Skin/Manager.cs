using System.Collections.Generic;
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
        private const int SLOT_COUNT = 10;

        public GameName Name { get; private set; }

        /// <summary>
        /// The reel symbols, one SlotSprites a symbol, in the order of the generator's values.
        /// </summary>
        public List<SlotSprites> Slots { get; private set; }

        /// <summary>
        /// The frames a spinning reel shows.
        /// </summary>
        public List<Sprite> Rolls { get; private set; }

        /// <summary>
        /// The strawberry screen: its background and the sheet of the fruits' frames.
        /// </summary>
        public class MorangoSprites
        {
            public Sprite Background;
            public List<Sprite> Spritesheet;
        }

        /// <summary>
        /// The wheel screen: background, the wheel and the stop button.
        /// </summary>
        public class RoletaSprites
        {
            public Sprite Background;
            public Sprite Roleta;
            public Sprite Stop;
        }

        /// <summary>
        /// The pay table pages.
        /// </summary>
        public class TabelaSprites
        {
            public List<Sprite> Tabelas;
        }

        public MorangoSprites Morango { get; private set; }

        public RoletaSprites Roleta { get; private set; }

        public TabelaSprites Tabela { get; private set; }

        public GameConfig(GameName name)
        {
            Name = name;
            string path = "Games/" + name + "/";
            Morango = new MorangoSprites { Background = Resources.Load<Sprite>(path + "Morango/Background"), Spritesheet = new List<Sprite>(Resources.LoadAll<Sprite>(path + "Morango/Spritesheet")) };
            Roleta = new RoletaSprites { Background = Resources.Load<Sprite>(path + "Roleta/Background"), Roleta = Resources.Load<Sprite>(path + "Roleta/Roleta"), Stop = Resources.Load<Sprite>(path + "Roleta/Stop") };
            Tabela = new TabelaSprites { Tabelas = new List<Sprite>(Resources.LoadAll<Sprite>(path + "Tabela/Tabelas")) };

            Sprite[] sprites = new Sprite[SLOT_COUNT * 5];
            for (int i = 0; i < sprites.Length; i++)
                sprites[i] = Resources.Load<Sprite>("Games/" + name + "/Slots/" + i);

            Slots = new List<SlotSprites>();
            Rolls = new List<Sprite>();
            for (int index = 0; index < sprites.Length;)
            {
                SlotSprites slotSprites = new SlotSprites();
                slotSprites.Load(sprites, ref index);
                Slots.Add(slotSprites);
                Rolls.Add(Resources.Load<Sprite>("Games/" + name + "/Rolls/" + Rolls.Count));
            }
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
