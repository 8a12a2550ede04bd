// The host's part: the bingo scenes of Nine Balls (NineBals), Silver Ball (SilverBall) and Faraó
// (Farao), each with its four cards of fifteen cells, its buttons, `pagamento`, `sndPainel`,
// ServerGame on the controller's object, the ball prefabs (tag `clone`) and the operator's
// statistics overlay; and `RaffleSettings`. The engine fills the remaining texts and panels.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Each scene name is tied to the builder that makes that scene's objects when it is loaded by
    /// that name.
    /// </summary>
    static void RegisterBingo()
    {
        SceneManager.Register("Nine Balls", NineBalls);
        SceneManager.Register("Silver Ball", SilverBallGame);
        SceneManager.Register("Faraó", FaraoGame);
        SceneManager.Register("RaffleSettings", RaffleSettingsScene);
    }

    static void NineBalls()
    {
        // BingoGame runs before the cards, so the config, buttons and controller exist when each
        // card is assigned to the controller's fields.
        var game = BingoGame<NineBals>("NineBalls");
        for (int i = 1; i <= 4; i++)
        {
            // The card object's name differs per game. "Cartela" + i is the controller field that
            // receives it.
            var card = BingoCard<cartelaNine, CtrlNine>(game, "cartelaNine" + i, "Cartela" + i);
            // This makes three arrows named seta0 to seta2, each with an Animator.
            Set(card, "setas", Children(card.gameObject, "seta", 3, typeof(Animator)));
        }
        Set(game, "txtcAposta", Labels(game.gameObject, "txtcAposta", 4));
        Set(game, "txtPremios", Labels(game.gameObject, "txtPremios", 3));
        Set(game, "extraGratis", Children(game.gameObject, "extraGratis", 9));
        // The extraPos children are stored as their Transforms, not as GameObjects.
        Set(game, "extraPos", Array.ConvertAll(Children(game.gameObject, "extraPos", 9), g => g.transform));
        Set(game, "bola", Ball("bola", typeof(Animator), typeof(Rigidbody2D)));
        Set(game, "bola2", Ball("bola2", typeof(Animator), typeof(Rigidbody2D)));
        // With a count of one, the child is named plain "bolao", and [0] takes it out of the
        // array.
        Set(game, "bolao", Children(game.gameObject, "bolao", 1, typeof(Animator))[0]);
    }

    static void SilverBallGame()
    {
        var game = BingoGame<SilverBall>("SilverBall");
        for (int i = 1; i <= 4; i++)
        {
            var card = BingoCard<CartelaSilver, ctlSilver>(game, "Cartela" + i, "Cartela" + i);
            // Silver Ball cells also get a SpriteRenderer, in addition to the Animator and state
            // script that BingoCard gives them.
            foreach (var cell in card.ped) cell.AddComponent<SpriteRenderer>();
        }
        Set(game, "txtcAposta", Labels(game.gameObject, "txtcAposta", 4));
        // The eight extraGratis and eight cancelada objects pair with eight extraPos positions.
        Set(game, "extraGratis", Children(game.gameObject, "extraGratis", 8));
        Set(game, "cancelada", Children(game.gameObject, "cancelada", 8));
        Set(game, "extraPos", Array.ConvertAll(Children(game.gameObject, "extraPos", 8), g => g.transform));
        // Five ball prefabs are made, each with an Animator and a myPathSilver path.
        foreach (var name in new[] { "bola", "bola2", "bola3", "bola4", "bola5" })
            Set(game, name, Ball(name, typeof(Animator), typeof(myPathSilver)));
        Set(game, "animExtra", Ball("animExtra"));
        Set(game, "bolao", Children(game.gameObject, "bolao", 1, typeof(Animator))[0]);
    }

    static void FaraoGame()
    {
        var game = BingoGame<Farao>("Farao");
        for (int i = 1; i <= 4; i++)
        {
            var card = BingoCard<cartelaFarao, Ctrl>(game, "cartela" + i + "Farao", "Cartela" + i);
            var angel = Child(card.gameObject, "angel");
            angel.AddComponent<Animator>();
            // The angel child gets its Animator before AngelScript, and the card's angel field
            // holds the script.
            card.angel = angel.AddComponent<AngelScript>();
        }
        var apTab = Child(game.gameObject, "apTab");
        apTab.AddComponent<Animator>();
        apTab.AddComponent<ApostaCtrl>();
        game.apTab = apTab;
        Set(game, "extraGratis", Children(game.gameObject, "extraGratis", 9));
        foreach (var name in new[] { "bola", "bola2", "bola3" })
        {
            // Farao balls carry a Rigidbody2D and a "numero" child with a Text for the drawn
            // number.
            var ball = Ball(name, typeof(Rigidbody2D));
            Child(ball, "numero").AddComponent<Text>();
            Set(game, name, ball);
        }
        Set(game, "bolao", Children(game.gameObject, "bolao", 1)[0]);
    }

    /// <summary>The controller with ServerGame on its object, its buttons (keys B, F, G, N, V, Y+N; the controller's handlers, when they are named otherwise), `pagamento`, `sndPainel` and the statistics overlay.</summary>
    static T BingoGame<T>(string name, params string[] handlers) where T : MonoBehaviour
    {
        // Every bingo scene gets its own SystemConfig before anything else.
        KioskConfig();
        var root = new GameObject(name);
        root.AddComponent<ServerGame>();
        var game = root.AddComponent<T>();
        // n walks the override list in button order. When names are given there must be six of
        // them, in the order Joga, Turbo, Aposta, Troca, Auto, Menu, or indexing fails.
        int n = 0;
        foreach (var (button, text, handler, label) in new[] { ("btnJoga", "txtJoga", "btJoga", "Joga"), ("btnTurbo", "txtTurbo", "btTurbo", "Turbo"),
            ("btnAposta", null, "btAposta", "Aposta"), ("btnTroca", null, "btTroca", "Troca"), ("btnAuto", "txtAuto", "btAuto", "Joga\nAuto"), ("btnMenu", null, "btMenu", "Menu") })
        {
            // The lambda captures this loop's own variable, so each button sends its own handler
            // name to the controller by SendMessage.
            var called = handlers.Length > 0 ? handlers[n++] : handler;
            var b = Button(root, button, label, () => game.SendMessage(called));
            Set(game, button, b.gameObject);
            // Only buttons with a text field get their child Text assigned.
            if (text != null) Set(game, text, b.GetComponentInChildren<Text>());
        }
        var pagamento = Child(root, "pagamento");
        Set(game, "pgtCredito", Label(pagamento, "pgtCredito", ""));
        Set(game, "pgtDinheiro", Label(pagamento, "pgtDinheiro", ""));
        Child(root, "sndPainel").AddComponent<AudioSource>();
        Make<StatisticsUI>("StatisticsUI");
        return game;
    }

    /// <summary>A card named as the controller's onClick knows it, with fifteen cells (an Animator, the cell's state script, its number).</summary>
    static TCard BingoCard<TCard, TCell>(MonoBehaviour game, string name, string field) where TCard : MonoBehaviour where TCell : MonoBehaviour
    {
        var card = Child(game.gameObject, name);
        var script = card.AddComponent<TCard>();
        // The cells are named after the card with an index. For card "cartelaNine1" they run from
        // cartelaNine1_0 to cartelaNine1_14.
        var cells = Children(card, name + "_", 15, typeof(Animator), typeof(TCell));
        Set(script, "ped", cells);
        // Each cell gets a child label named "n", empty until the game fills it.
        Set(script, "num", Array.ConvertAll(cells, c => Label(c, "n", "")));
        // ctl starts as fifteen null slots.
        Set(script, "ctl", new TCell[15]);
        // The controller's field receives the card GameObject, not the script.
        Set(game, field, card);
        return script;
    }

    static GameObject[] Children(GameObject parent, string prefix, int count, params Type[] components)
    {
        var list = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Several children are numbered from 0, and a single child keeps the bare prefix.
            // ("seta", 3) gives seta0, seta1 and seta2, while ("bolao", 1) gives bolao.
            list[i] = Child(parent, count > 1 ? prefix + i : prefix);
            foreach (var c in components) list[i].AddComponent(c);
        }
        return list;
    }

    static Text[] Labels(GameObject parent, string prefix, int count)
    {
        var list = new Text[count];
        // Labels always numbers its children, even when only one is made.
        for (int i = 0; i < count; i++) list[i] = Label(parent, prefix + i, "");
        return list;
    }

    /// <summary>A ball prefab: out of the scene, copied by Instantiate; its copies carry the tag `clone`.</summary>
    static GameObject Ball(string name, params Type[] components)
    {
        // The tag is set before MakeAsset, so the prefab carries "clone" when it is copied.
        var ball = new GameObject(name) { tag = "clone" };
        foreach (var c in components) ball.AddComponent(c);
        return Runtime.MakeAsset(ball);
    }

    /// <summary>The operator's raffle settings: a field for each parameter and the three buttons.</summary>
    static void RaffleSettingsScene()
    {
        var settings = Make<RaffleSettings>("RaffleSettings");
        foreach (var mode in new[] { "badMode", "mediumMode", "neutralMode", "luckMode", "moderateMode" })
        {
            // Each mode gets three InputFields, mode0 to mode2, which fill gamesAmount,
            // prizesProbability and maxRateChange in that order.
            var fields = Children(settings.gameObject, mode, 3, typeof(InputField));
            Set(settings, mode, new RaffleSettings.Mode { gamesAmount = fields[0].GetComponent<InputField>(),
                prizesProbability = fields[1].GetComponent<InputField>(), maxRateChange = fields[2].GetComponent<InputField>() });
        }
        // Each button calls its RaffleSettings method directly.
        Button(settings.gameObject, "btnSalvar", "SALVAR E JOGAR", settings.SaveAndPlayButton);
        Button(settings.gameObject, "btnLimpar", "LIMPAR DADOS", settings.ClearDataButton);
        Button(settings.gameObject, "btnVoltar", "VOLTAR", settings.ReturnButton);
    }
}
