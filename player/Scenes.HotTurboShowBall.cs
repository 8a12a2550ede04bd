// The bingo scenes "Hot Bingo" (HotBingo), "Turbo 90" (TurboScript) and "Show Ball" (ShowBall3):
// the controller as BingoGame makes it (Scenes.Bingo.cs), the four cards with their cells, and the
// ball prefabs with their path components. The cards' numbers show as C<card>_<cell>, cells
// numbered column * 3 + row; a drawn ball shows its number.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterHotTurboShowBall()
    {
        // Hot Bingo gets 9 balls, 9 extras and 3 arrows per card. Turbo 90 gets 2 balls, 3 extras
        // and 6 arrows.
        UnityEngine.SceneManagement.SceneManager.Register("Hot Bingo", () => LineBingo<HotBingo, CartelaHot, myPathHot>("HotBingo", 9, 9, 3));
        UnityEngine.SceneManagement.SceneManager.Register("Turbo 90", () => LineBingo<TurboScript, CartelaTurbo, myPathTurbo>("TurboScript", 2, 3, 6));
        UnityEngine.SceneManagement.SceneManager.Register("Show Ball", ShowBallScene);
    }

    static GameObject Ball<TPath>(string name, Transform fim) where TPath : CaminhoBola
    {
        // The path component's fim is set to the shared end point, and the ball gets a "numero"
        // child Text.
        var ball = Ball(name, typeof(Animator), typeof(TPath));
        ball.GetComponent<TPath>().fim = fim;
        Child(ball, "numero").AddComponent<Text>();
        return ball;
    }

    static Transform Point(GameObject parent, string name, float x, float y)
    {
        var t = Child(parent, name).transform;
        t.position = new Vector3(x, y, 0f);
        return t;
    }

    static Animator[] Animators(GameObject parent, string prefix, int count)
    {
        // The children are made with an Animator each, and the array holds those Animators.
        return Array.ConvertAll(Children(parent, prefix, count, typeof(Animator)), g => g.GetComponent<Animator>());
    }

    /// <summary>Hot Bingo and Turbo 90: four line cards (corner, line, two lines, full card); a row's arrows at one end (Hot) or both.</summary>
    static void LineBingo<TCtl, TCard, TPath>(string name, int balls, int extras, int setas) where TCtl : MonoBehaviour where TCard : MonoBehaviour where TPath : CaminhoBola
    {
        // The six handler names replace the defaults in button order: Joga, Turbo, Aposta, Troca,
        // Auto, Menu.
        var ctl = BingoGame<TCtl>(name, "joga", "Extra", "setAposta", "numera", "btAuto", "showMenu");
        var root = ctl.gameObject;
        Set(ctl, "startPos", Point(root, "startPos", 0f, 4f).gameObject);
        // The end points sit at x = 6 and x = -6, both at y = 3.
        var fim = Point(root, "fim", 6f, 3f);
        var fim2 = Point(root, "fim2", -6f, 3f);
        Set(ctl, "fim", fim);
        Set(ctl, "fim2", fim2);
        for (int i = 1; i <= balls; i++)
        {
            var prefab = Ball<TPath>("bola" + i, fim);
            // Only myPathHot has a left end, so only its balls get fim2.
            if (prefab.GetComponent<TPath>() is myPathHot hot) hot.fimEsquerda = fim2;
            Set(ctl, "bola" + i, prefab);
        }
        // The extras are named extra1 to extraN and all head to fim.
        Set(ctl, "Extras", Enumerable.Range(1, extras).Select(i => Ball<TPath>("extra" + i, fim)).ToArray());

        GameObject piao = null;
        // The spinner exists only in Hot Bingo. It starts inactive, and every card receives the
        // same object.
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
            // Each card's numbers are named C<card>_0 to C<card>_14.
            Set(card, "Numero", Labels(go, "C" + c + "_", 15));
            Set(card, "corFundo", Animators(go, "corFundo", 15));
            Set(card, "xMark", Children(go, "xMark", 15));
            Set(card, "setas", Children(go, "seta", setas, typeof(Animator)));
            Set(card, "linhas", Children(go, "linha", 3));
            if (piao != null) Set(card, "piao", piao);
            Set(ctl, "Cartela" + c, card);
            // The controller receives both the card script and its GameObject, under two field
            // names.
            Set(ctl, "Cartela_" + c, go);
        }
    }

    static void ShowBallScene()
    {
        // Show Ball's handler names, in the same button order as above.
        var ctl = BingoGame<ShowBall3>("ShowBall3", "joga", "btTurbo", "setAposta", "Numera", "dAuto", "Menu");
        var root = ctl.gameObject;
        ctl.stpos = Point(root, "stpos", 0f, 4f);
        var fim = Point(root, "fim1", 6f, 3f);
        ctl.fim1 = fim;
        // All six ball prefabs, the extras included, head to fim1.
        foreach (var b in new[] { "bola1", "bola2", "bola3", "bolaExtra1", "bolaExtra2", "bolaExtra3" })
            Set(ctl, b, Ball<myPathShowBall>(b, fim));
        ctl.Bolao = Children(root, "Bolao", 1, typeof(Animator))[0];
        ctl.xExtra = Children(root, "xExtra", 10);
        ctl.txtPremios = Labels(root, "premio", 12);
        for (int c = 1; c <= 4; c++)
        {
            var card = Child(root, "Cartela" + c).AddComponent<CartelaSB>();
            var go = card.gameObject;
            card.num = Labels(go, "C" + c + "_", 15);
            card.txtPosP = Labels(go, "posP" + c + "_", 15);
            card.numBG = Animators(go, "numBG", 15);
            card.pedras = Children(go, "pedra", 15);
            card.txtPremios = Labels(go, "txtPremio" + c + "_", 12);
            // Each of the twelve miniPremio children gets its own fifteen pedra Animators.
            card.miniPremio = Array.ConvertAll(Children(go, "miniPremio", 12, typeof(miniPShow)), g =>
            {
                var mini = g.GetComponent<miniPShow>();
                mini.pedras = Animators(g, "pedra", 15);
                return mini;
            });
            Set(ctl, "Cartela" + c, go);
            // The fundoCartela objects are made under the root, not under the cards.
            Set(ctl, "fundo" + c, Child(root, "fundoCartela" + c));
        }
    }
}
