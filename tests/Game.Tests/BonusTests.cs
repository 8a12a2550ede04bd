// The slot's bonus rounds, called by the slot as after a spin whose outcome named them,
// driven by the Hallo keys (Y J H M N pick, B opens or stops) and paid into the slot's prize.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// xUnit calls Dispose after each test, so each test's changes to the static scene state are
/// undone.
/// </summary>
public class BonusTests : System.IDisposable
{
    /// <summary>The rounds' state is static, as in the program: each test starts as a fresh program.</summary>
    public void Dispose()
    {
        // The current scene and the pumpkin flag are static, so they are put back to the main
        // scene and false.
        variaveis.curScene = variaveis.mainScene;
        variaveis.isAbobora = false;
    }

    const string Term01 = "{\"username\":\"operador\",\"dispositivo\":\"TERM01\"}";

    /// <summary>
    /// After P the slot holds 100 credits, the base that every credit assert adds to.
    /// </summary>
    static Harness Open(string scene = "GameClassico", Skin.GameName game = Skin.GameName.Halloween)
    {
        var h = new Harness(Term01);
        h.Type("wait 1");
        // Game and line count are set on the skin manager before the slot scene loads.
        Skin.Manager.Instance.CurrentGame = game;
        Skin.Manager.Instance.GameLines = 25;
        h.Type("scene " + scene, "wait 1", "key P", "wait 2");
        return h;
    }

    /// <summary>
    /// Looked up on each access, so it finds the slot's script again after a bonus scene gives it
    /// back.
    /// </summary>
    static MainScript Main { get { return Object.FindObjectOfType<MainScript>(); } }

    /// <summary>The spin's outcome: a prize and a bonus (index of bonusToCall) that the slot calls.</summary>
    static void Trigger(Harness h, int bonus, int premio)
    {
        Main.SetPremio(premio);
        // Bonus indices used here: 0 strawberries, 1 cauldron, 2 wheel, 3 dice, 5 jaguar.
        Main.bonusToCall[bonus] = 1;
        Main.CallBonus();
        // Gives the round's scene time to load.
        h.Type("wait 1.5");
    }

    /// <summary>
    /// Scenes load additively, so each loaded scene is checked by name.
    /// </summary>
    static bool Loaded(string name) { return Enumerable.Range(0, SceneManager.sceneCount).Any(i => SceneManager.GetSceneAt(i).name == name); }

    /// <summary>Waits until the round has given the slot back and the slot has paid the prize.</summary>
    static void Back(Harness h, string scene)
    {
        // Waits up to 60 seconds while the round's scene is loaded, a prize is unpaid or the bonus
        // is showing; a null scene skips the scene check.
        for (int i = 0; i < 60 && (scene != null && Loaded(scene) || Main.GetPremio() > 0 || Main.bonusShow); i++) h.Type("wait 1");
        h.Type("wait 1");
        Assert.False(scene != null && Loaded(scene));
        Assert.Equal(variaveis.mainScene, variaveis.curScene);
        Assert.DoesNotContain(h.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void ARoundOpensFromPlayWithTheShippedParameters()
    {
        using var h = Open();
        // A seeded generator makes the same spins, and so the same bonus, on each run.
        GeneratorNew2.GetInstance().rand = new System.Random(1);
        for (int spin = 0; spin < 100 && variaveis.curScene == variaveis.mainScene; spin++)
        {
            // Adds credit when the credit no longer covers the bet times the line bet.
            if (Main.credito < Main.apBet * Main.lineBet) h.Type("key P", "wait 2");
            h.Type("key B", "wait 3");
        }
        // At least one of the four bonus scenes must have opened.
        Assert.Contains(new[] { "caldeirao", "morango", "roleta", "dados" }, Loaded);
        Assert.DoesNotContain(h.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void WheelStopsOnTheGeneratorsSlotAndPaysItsMultiple()
    {
        using var h = Open();
        Trigger(h, 2, 10);
        Assert.True(Loaded("roleta"));
        Assert.Contains("TextPremio (2): 10", h.Show());
        var roleta = Object.FindObjectOfType<RoletaScript>();
        // The multiple is the generator's slot plus one: slot 2 gives 3, a prize of 30 and a
        // credit of 130.
        int multiplo = roleta.nextInt + 1;
        h.Type("key B", "wait 1");
        Assert.Equal(10 * multiplo, Main.GetPremio());
        Back(h, "roleta");
        Assert.Equal(100 + 10 * multiplo, Main.credito);
        // The round leaves the line count at 25.
        Assert.Contains("TextLinha: 25", h.Show());
    }

    [Fact]
    public void CauldronPaysItsValueAndA255OpensThePumpkinRound()
    {
        using var h = Open();
        Trigger(h, 1, 0);
        var caldeira = Object.FindObjectOfType<scriptCaldeira>();
        // Forcing the opened value to 255 before the pick makes J open the pumpkin round.
        caldeira.valorAberto = 255;
        h.Type("key J", "wait 4");
        Assert.True(variaveis.isAbobora);
        // Found again, because the pumpkin round has its own cauldron script.
        caldeira = Object.FindObjectOfType<scriptCaldeira>();
        int valor = caldeira.valorAberto;
        Assert.Contains(valor, new[] { 150, 200, 250, 500, 1000 });
        h.Type("key M", "wait 5");
        Assert.Equal(valor, Main.GetPremio());
        Back(h, null); // the pumpkin round unloads one of the two caldeirao scenes: the first stays, empty
        Assert.Null(GameObject.Find("caldCam"));
        Assert.Equal(100 + valor, Main.credito);
    }

    [Fact]
    public void StrawberriesPayUntilTheEndingFruit()
    {
        using var h = Open();
        Trigger(h, 0, 0);
        var morango = Object.FindObjectOfType<ScriptMorangoShow>();
        for (int i = 0; i < 12 && !morango.abrindo; i++) h.Type("key B", "wait 1.5", "key Y");
        // Only opened fruits whose prize index is below 6 add their value times the bet.
        int total = Enumerable.Range(0, 12).Where(i => morango.aberto[i] && morango.moraPrizes[i] < 6).Sum(i => morango.moraPrizeValues[morango.moraPrizes[i]] * Main.apBet);
        Assert.True(total > 0);
        Back(h, "morango");
        Assert.Equal(100 + total, Main.credito);
    }

    [Fact]
    public void DroppedDieLandsAndMultipliesThePrize()
    {
        using var h = Open();
        Trigger(h, 3, 10);
        // The face is the die's luck number plus one, read before the drop.
        int face = Object.FindObjectOfType<ScriptDados>().nsorte + 1;
        h.Type("key H", "wait 2");
        // The die has fallen below 0, where the physics stops it on the collider beneath.
        Assert.True(GameObject.Find("dado_3").transform.position.y < 0);
        Assert.Equal(10 * face, Main.GetPremio());
        Back(h, "dados");
        Assert.Equal(100 + 10 * face, Main.credito);
    }

    [Fact]
    public void ALineKeyAfterAWinSetsTheLinesAndTheDoubleUpDoublesOrClearsThePrize()
    {
        using var h = Open();
        Main.SetPremio(20);
        Main.canDouble = true;
        // With a win pending, Y sets one line and does not open the double-up.
        h.Type("key Y", "wait 1");
        Assert.Equal(variaveis.mainScene, variaveis.curScene);
        Assert.False(Loaded("dobra"));
        Assert.Contains("TextLinha: 1", h.Show());
        variaveis.curScene = variaveis.dobraScene;
        // The double-up scene is set as current and loaded alongside, then N picks.
        h.Type("scene +dobra", "key N", "wait 1.5");
        var dobra = Object.FindObjectOfType<ScriptDobra>();
        // State 1 on the picked strawberry means a win: the 20 doubles to 40, otherwise it goes to
        // 0.
        bool ganhou = dobra.morango[dobra.morIndex].GetInteger("state") == 1;
        Assert.Equal(ganhou ? 40 : 0, Main.GetPremio());
        h.Type("key B", "wait 3");
        Assert.Equal(variaveis.mainScene, variaveis.curScene);
        Assert.Null(GameObject.Find("dobraCam"));
        Assert.DoesNotContain(h.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void PayTableTurnsPagesAndYCloses()
    {
        using var h = Open();
        h.Type("click btnTabela", "wait 0.5");
        var paginas = Object.FindObjectOfType<TabelaScript>().animator;
        h.Type("key G");
        // G turns to page 1, and after 3.1 seconds the next page follows on its own.
        Assert.Equal(1, paginas.GetInteger("state"));
        h.Type("wait 3.1");
        Assert.Equal(2, paginas.GetInteger("state"));
        h.Type("key Y", "wait 1");
        Back(h, "tabela");
    }

    [Fact]
    public void ScratchCardAfterTheServerLocksTheChestBonusPaysItsLine()
    {
        using var h = Open();
        // The operator's bonus call opens the scratch card after a few seconds and calls
        // travar_bonus_bau.php on the server, as the call log shows.
        h.Operator("bonus?id=TERM01&status=1");
        h.Type("wait 7");
        Assert.True(Loaded("Raspadinha"));
        Assert.Contains("travar_bonus_bau.php", h.Operator("calls", false));
        var gen = GeneratorRaspadinha.GetInstance();
        // Dragging across the covers for 5.5 seconds leaves eight scratch scripts.
        h.Type("drag tampSlots(Clone) 5.5");
        Assert.Equal(8, Object.FindObjectsOfType<RasparScript>().Length);
        h.Type("click btnJogarRasp", "wait 1");
        Assert.Single(gen.premios);
        // The single prize pays the generator's bonus number times 100.
        int premio = gen.nBonus * 100;
        Back(h, "Raspadinha");
        Assert.Equal(100 + premio, Main.credito);
    }

    [Theory]
    [InlineData("AmazoniaFantasy", Skin.GameName.AmazoniaFantasy, "BonusOnca")]
    [InlineData("Tiger", Skin.GameName.Tiger, "BonusTiger")]
    public void JaguarWalksAndAddsTheGeneratorsPrize(string slot, Skin.GameName game, string scene)
    {
        using var h = Open(slot, game);
        Trigger(h, 5, 10);
        Assert.True(Loaded(scene));
        // Both skins use the jaguar script; its prize is read before the walk.
        int valor = Object.FindObjectOfType<BonusOnca>().valorPremio;
        h.Type("hold Y 0.2", "wait 10");
        Back(h, scene);
        // The credit gets the spin's 10 and the jaguar's prize.
        Assert.Equal(100 + 10 + valor, Main.credito);
    }

    [Fact]
    public void StrawberryWheelAndTableShowTheCurrentGamesSprites()
    {
        using var h = Open("Tiger", Skin.GameName.Tiger);
        h.Type("click btnTabela", "wait 0.5");
        Assert.StartsWith("Games/Tiger/Tabela/Tabelas_", GameObject.Find("tabela").GetComponent<SpriteRenderer>().sprite.name);
        h.Type("key Y", "wait 1");
        Trigger(h, 2, 10);
        Assert.Equal("Games/Tiger/Roleta/Roleta", GameObject.Find("roleta").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Games/Tiger/Roleta/Stop", GameObject.Find("btnParar").GetComponent<UnityEngine.UI.Image>().sprite.name);
        h.Type("click btnParar");
        // The Tiger skin's wheel is its own scene, which must unload before the next bonus.
        Back(h, "roletaTiger");
        Trigger(h, 0, 0);
        Assert.StartsWith("Games/Tiger/Morango/Spritesheet_", GameObject.Find("morango_0").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Games/Tiger/Morango/Background", GameObject.Find("fundoMorango").GetComponent<SpriteRenderer>().sprite.name);
    }
}
