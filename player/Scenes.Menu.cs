// The game menu scenes (GameMenu with the bingo games, GameMenuSlot without), the low-memory
// loader, the games list of GamesManager, and the game scenes the menu opens (empty for now).
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using GameName = GamesManager.GameName;

public static partial class Scenes
{
    /// <summary>The carousel's slot items: the game's name, with "-lines" where the item sets them.</summary>
    static readonly string[] SlotItems = { "Halloween-20", "HalloIV", "HalloweenEx-30", "Bucaneiros",
        "FrutinhaEx", "Pantanal", "Tiger", "AmazoniaFantasy" };

    /// <summary>The bingo games: carousel item and button name, scene name.</summary>
    static readonly (string Item, string Scene)[] BingoItems = { ("HotBingo", "Hot Bingo"), ("Turbo90", "Turbo 90"),
        ("ShowBall", "Show Ball"), ("SilverBall", "Silver Ball"), ("NineBalls", "Nine Balls"), ("Farao", "Faraó") };

    static List<GamesManager.Game> GamesList()
    {
        var classico = new[] { GameName.HalloIV, GameName.HalloweenEx, GameName.Halloween, GameName.Bucaneiros, GameName.FrutinhaEx, GameName.Pantanal };
        return System.Enum.GetValues(typeof(GameName)).Cast<GameName>().Select(name =>
        {
            var game = new GamesManager.Game();
            Set(game, "name", name);
            Set(game, "sceneName", classico.Contains(name) ? "GameClassico"
                : name == GameName.Tiger || name == GameName.AmazoniaFantasy ? name.ToString() : "GameNovo");
            Set(game, "image", Blank<Sprite>(name.ToString()));
            Set(game, "slotGame", true);
            return game;
        }).ToList();
    }

    static void GameMenu(Settings settings, bool cardGames)
    {
        KioskConfig();
        var root = new GameObject(cardGames ? "GameMenu" : "GameMenuSlot");
        Label(root, "creditos", "");
        Label(root, "dispositivo", "");
        Make<AudioManager>("AudioManager").gameObject.AddComponent<AudioSource>();
        Make<ScoreManager>("ScoreManager");
        Make<SwipeDetector>("SwipeDetector");
        var control = Make<MenuControl>("MenuControl");

        // The Level Menu 2D carousel: slot items 0-7, then the bingo items.
        var carousel = Child(root, "LevelMenu2D");
        var menu = carousel.AddComponent<LevelMenu2D>();
        carousel.AddComponent<AutoInitScript>();
        menu.itemsList = SlotItems.Concat(cardGames ? BingoItems.Select(b => b.Item) : new string[0])
            .Select(n => { var item = Child(carousel, n); item.AddComponent<ClickTouchScript>(); return item; }).ToArray();
        menu.nextButtonObject = Child(carousel, "btnNext");
        menu.backButtonObject = Child(carousel, "btnBack");
        menu.nextButtonObject.AddComponent<ClickTouchScript>();
        menu.backButtonObject.AddComponent<ClickTouchScript>();

        var gameList = Make<UIGameList>("UIGameList");
        var locked = Child(root, "uiGameLockedMessage");
        locked.AddComponent<CanvasGroup>();
        Set(gameList, "uiGameLockedMessage", locked.AddComponent<UIGameLockedMessage>());
        locked.SetActive(false);
        Set(gameList, "games", SlotItems.Select(n => new UIGameList.Game
        {
            name = (GameName)System.Enum.Parse(typeof(GameName), n.Split('-')[0]),
            root = carousel.transform.Find(n),
        }).ToList());
        menu.onItemClick += (i, item) => gameList.GameClicked(item.name);

        var script = Make<MenuScript>("MenuScript");
        var price = Child(root, "creditPriceUI");
        Set(price.AddComponent<CreditPriceUI>(), "priceText", Label(price, "priceText", ""));
        script.creditPriceUI = price;
        script.objetosMenu = Child(root, "objetosMenu");
        script.btnKiosk = Button(root, "btnKiosk", "PIX", script.AreaPix).gameObject;
        script.kioskButton = Button(root, "kioskButton", "KIOSK", control.LoadKiosk).gameObject;
        Button(root, "btnSacarCredito", "SACAR", script.SacarCredito);
        script.painelPix = Deposito(settings, root);

        if (cardGames)
        {
            var bingo = Child(root, "bingo");
            var utils = bingo.AddComponent<MenuUtils>();
            foreach (var b in BingoItems)
            {
                var scene = b.Scene;
                Button(bingo, "btn" + b.Item, scene.ToUpper(), () => utils.LoadScene(scene));
            }
        }
        var commands = Make<SceneCommands>("SceneCommands");
        Button(commands.gameObject, "btnSair", "SAIR", commands.Exit);
    }

    /// <summary>The PIX panel: deposit by QR code, withdrawal; its service addresses point at the server.</summary>
    static GameObject Deposito(Settings settings, GameObject root)
    {
        var pix = Child(root, "painelPix");
        var dep = pix.AddComponent<ScriptDeposito>();
        Set(dep, "postUrl", settings.Server + "pix/gerar-pix");
        Set(dep, "postUrlQrcode", settings.Server + "pix/gerar-qrcode");
        Set(dep, "postUrlTransfere", settings.Server + "pix/transfere-pix");

        dep.txtValorDeposito = Tmp(pix, "txtValorDeposito", "0,00");
        foreach (var v in new[] { 5, 10, 50 })
            Button(pix, "btnMais" + v, "+" + v, () => dep.AdicionarDinheiro(v));
        Button(pix, "btnLimpar", "LIMPAR", dep.LimparValor);
        Button(pix, "btnGerarQRCode", "GERAR QR CODE", dep.GerarQRCode);
        Button(pix, "btnSaque", "SACAR", dep.EntrarPainelSaque);
        Button(pix, "btnFechar", "FECHAR", dep.Fechar);

        dep.painelQRCode = Child(pix, "painelQRCode");
        dep.imageRenderer = Child(dep.painelQRCode, "imgQRCode").AddComponent<Image>();
        dep.inputPaylodCopiaCola = Child(dep.painelQRCode, "inputPaylodCopiaCola").AddComponent<TMP_InputField>();
        Button(dep.painelQRCode, "btnCopiar", "COPIAR", dep.CopyText);

        dep.painelAviso = Child(pix, "painelAviso");
        dep.painelAviso.AddComponent<Image>();
        dep.txtAviso = Tmp(dep.painelAviso, "txtAviso", "");
        dep.painelAviso.SetActive(false);
        dep.painelAvisoSaque = Child(pix, "painelAvisoSaque");
        dep.painelAvisoSaque.AddComponent<Image>();
        dep.txtMsg = Tmp(dep.painelAvisoSaque, "txtMsg", "");
        dep.painelAvisoSaque.SetActive(false);

        dep.painelSacar = Child(pix, "painelSacar");
        dep.txtSaldo = Tmp(dep.painelSacar, "txtSaldo", "");
        dep.txtValorSaque = Tmp(dep.painelSacar, "txtValorSaque", "");
        Button(dep.painelSacar, "btnSacarPix", "SACAR", dep.Sacar);
        Button(dep.painelSacar, "btnVoltarSaque", "VOLTAR", dep.SairPainelSaque);
        dep.painelSacar.SetActive(false);

        pix.SetActive(false);
        return pix;
    }

    static void LowMemoryLoader() { Make<LowMemoryLoader>("LowMemoryLoader"); }

    static TMP_Text Tmp(GameObject parent, string name, string text)
    {
        var t = Child(parent, name).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }
}
