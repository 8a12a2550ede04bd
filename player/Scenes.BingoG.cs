// The bingo scenes "Hot Bingo" (HotBingo), "Turbo 90" (TurboScript) and "Show Ball" (ShowBall3):
// the controller with ServerGame on its object, the payout screen `pagamento`, the buttons (their
// labels are the controller's txtJoga, txtTurbo, txtAuto), the four cards with their cells, and the
// ball prefabs with their path components (the controller tags each ball `clone`). The cards'
// numbers show as C<card>_<cell>, cells numbered column * 3 + row; a drawn ball shows its number.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterBingoG()
    {
        UnityEngine.SceneManagement.SceneManager.Register("Hot Bingo", () => LineBingo<HotBingo, CartelaHot, myPathHot>("HotBingo", 9, 9, 3));
        UnityEngine.SceneManagement.SceneManager.Register("Turbo 90", () => LineBingo<TurboScript, CartelaTurbo, myPathTurbo>("TurboScript", 2, 3, 6));
        UnityEngine.SceneManagement.SceneManager.Register("Show Ball", ShowBallScene);
    }

    /// <summary>The controller's object with ServerGame, `pagamento` and the six buttons.</summary>
    static T BingoController<T>(string name, string extra, string troca, string auto, string menu) where T : MonoBehaviour
    {
        var ctl = Make<T>(name);
        ctl.gameObject.AddComponent<ServerGame>();
        var pagamento = Child(ctl.gameObject, "pagamento");
        Set(ctl, "pgtCredito", Label(pagamento, "pgtCredito", ""));
        Set(ctl, "pgtDinheiro", Label(pagamento, "pgtDinheiro", ""));
        var botoes = Child(ctl.gameObject, "botoes");
        foreach (var (field, label, handler, text) in new[] { ("btnJoga", "Joga", "joga", "txtJoga"), ("btnTurbo", "Turbo", extra, "txtTurbo"),
            ("btnAposta", "APOSTA", "setAposta", null), ("btnTroca", "TROCA", troca, null), ("btnAuto", "Joga\nAuto", auto, "txtAuto"), ("btnMenu", "MENU", menu, null) })
        {
            var button = Button(botoes, field, label, () => ctl.SendMessage(handler));
            Set(ctl, field, button.gameObject);
            if (text != null) Set(ctl, text, button.GetComponentInChildren<Text>());
        }
        return ctl;
    }

    static GameObject Ball<TPath>(string name, Transform fim) where TPath : CaminhoBola
    {
        var ball = new GameObject(name);
        ball.AddComponent<Animator>();
        ball.AddComponent<TPath>().fim = fim;
        Child(ball, "numero").AddComponent<Text>();
        return Runtime.MakeAsset(ball);
    }

    static Transform Point(GameObject parent, string name, float x, float y)
    {
        var t = Child(parent, name).transform;
        t.position = new Vector3(x, y, 0f);
        return t;
    }

    static GameObject[] Objects(GameObject parent, string name, int count, Func<GameObject, GameObject> with = null)
    {
        return Enumerable.Range(0, count).Select(i => (with ?? (g => g))(Child(parent, name + i))).ToArray();
    }

    static Animator[] Animators(GameObject parent, string name, int count)
    {
        return Objects(parent, name, count, g => g).Select(g => g.AddComponent<Animator>()).ToArray();
    }

    /// <summary>Hot Bingo and Turbo 90: four line cards (corner, line, two lines, full card); a row's arrows at one end (Hot) or both.</summary>
    static void LineBingo<TCtl, TCard, TPath>(string name, int balls, int extras, int setas) where TCtl : MonoBehaviour where TCard : MonoBehaviour where TPath : CaminhoBola
    {
        var ctl = BingoController<TCtl>(name, "Extra", "numera", "btAuto", "showMenu");
        var root = ctl.gameObject;
        var start = Point(root, "startPos", 0f, 4f);
        Set(ctl, "startPos", start.gameObject);
        var fim = Point(root, "fim", 6f, 3f);
        var fim2 = Point(root, "fim2", -6f, 3f);
        Set(ctl, "fim", fim);
        Set(ctl, "fim2", fim2);
        var prefabs = Enumerable.Range(1, balls).Select(i => Ball<TPath>("bola" + i, fim)).ToArray();
        foreach (var (prefab, i) in prefabs.Select((p, i) => (p, i)))
        {
            Set(ctl, "bola" + (i + 1), prefab);
            if (prefab.GetComponent<TPath>() is myPathHot hot) hot.fimEsquerda = fim2;
        }
        Set(ctl, "Extras", Enumerable.Range(1, extras).Select(i => Ball<TPath>("extra" + i, fim)).ToArray());

        GameObject piao = null;
        if (ctl is HotBingo hotBingo)
        {
            piao = Child(root, "piao");
            piao.AddComponent<Animator>();
            var spinner = piao.AddComponent<Piao>();
            spinner.piao = piao;
            // A touch on the spinner stops it.
            piao.AddComponent<Button>().onClick.AddListener(() => spinner.SendMessage("btParar"));
            hotBingo.piao = spinner;
            piao.SetActive(false);
        }
        for (int c = 1; c <= 4; c++)
        {
            var card = Child(root, "Cartela" + c).AddComponent<TCard>();
            var go = card.gameObject;
            Set(card, "Numero", Enumerable.Range(0, 15).Select(i => Label(go, "C" + c + "_" + i, "")).ToArray());
            Set(card, "corFundo", Animators(go, "corFundo", 15));
            Set(card, "xMark", Objects(go, "xMark", 15));
            Set(card, "setas", Objects(go, "seta", setas, g => { g.AddComponent<Animator>(); return g; }));
            Set(card, "linhas", Objects(go, "linha", 3));
            if (piao != null) Set(card, "piao", piao);
            Set(ctl, "Cartela" + c, card);
            Set(ctl, "Cartela_" + c, go);
        }
    }

    static void ShowBallScene()
    {
        var ctl = BingoController<ShowBall3>("ShowBall3", "btTurbo", "Numera", "dAuto", "Menu");
        var root = ctl.gameObject;
        var start = Point(root, "stpos", 0f, 4f);
        Set(ctl, "stpos", start);
        var fim = Point(root, "fim1", 6f, 3f);
        Set(ctl, "fim1", fim);
        foreach (var b in new[] { "bola1", "bola2", "bola3", "bolaExtra1", "bolaExtra2", "bolaExtra3" })
            Set(ctl, b, Ball<myPathShowBall>(b, fim));
        var bolao = Child(root, "Bolao");
        bolao.AddComponent<Animator>();
        ctl.Bolao = bolao;
        ctl.xExtra = Objects(root, "xExtra", 10);
        ctl.txtPremios = Enumerable.Range(0, 12).Select(i => Label(root, "premio" + i, "")).ToArray();
        for (int c = 1; c <= 4; c++)
        {
            var card = Child(root, "Cartela" + c).AddComponent<CartelaSB>();
            var go = card.gameObject;
            card.num = Enumerable.Range(0, 15).Select(i => Label(go, "C" + c + "_" + i, "")).ToArray();
            card.txtPosP = Enumerable.Range(0, 15).Select(i => Label(go, "posP" + c + "_" + i, "")).ToArray();
            card.numBG = Animators(go, "numBG", 15);
            card.pedras = Objects(go, "pedra", 15);
            card.txtPremios = Enumerable.Range(0, 12).Select(i => Label(go, "txtPremio" + c + "_" + i, "")).ToArray();
            card.miniPremio = Objects(go, "miniPremio", 12).Select(g =>
            {
                var mini = g.AddComponent<miniPShow>();
                mini.pedras = Animators(g, "pedra", 15);
                return mini;
            }).ToArray();
            Set(ctl, "Cartela" + c, go);
            Set(ctl, "fundo" + c, Child(root, "fundoCartela" + c));
        }
    }
}
