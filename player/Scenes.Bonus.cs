// The host's part: the slot's bonus scenes, loaded additively over the slot game. Each scene's
// objects carry the tag its script destroys on leaving (caldeirao, morango, roleta, dado, tabela,
// rapadinha, bonusOnca); the scripts find the slot's MainScript on "Main Camera".
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterBonus()
    {
        SceneManager.Register("caldeirao", Caldeirao);
        SceneManager.Register("morango", Morango);
        // The three wheel scenes share one builder, and both jaguar/tiger bonus names share Onca.
        foreach (var name in new[] { "roleta", "roletaTiger", "roletaSapo" }) SceneManager.Register(name, Roleta);
        SceneManager.Register("dados", Dados);
        SceneManager.Register("dobra", Dobra);
        SceneManager.Register("tabela", Tabela);
        SceneManager.Register("Raspadinha", Raspadinha);
        SceneManager.Register("BonusOnca", Onca);
        SceneManager.Register("BonusTiger", Onca);
        // Loading this name creates no objects.
        SceneManager.Register("Sinuca", () => { }); // MainScript loads it; its game is not in this version
    }

    /// <summary>A bonus object with the tag its script destroys when the round ends.</summary>
    static GameObject Tagged(GameObject parent, string name, string tag)
    {
        // A null parent makes a root object. Every object, child or not, is tagged on its own
        // here, so the tag reaches every object the round leaves behind.
        var go = parent == null ? new GameObject(name) : Child(parent, name);
        go.tag = tag;
        return go;
    }

    static void Sounds(GameObject parent, params string[] names)
    {
        // Each sound is a named child of the parent holding only an AudioSource.
        foreach (var name in names) Child(parent, name).AddComponent<AudioSource>();
    }

    static void Caldeirao()
    {
        var cam = Tagged(null, "caldCam", "caldeirao");
        cam.AddComponent<scriptCaldeira>();
        cam.AddComponent<AudioSource>();
        Sounds(cam, "soundEscolha");
        // Five cauldrons (caldera_0 to caldera_4) and five numbers (num_0 to num_4) are all made
        // as children of the camera object.
        for (int i = 0; i < 5; i++)
        {
            var caldeira = Tagged(cam, "caldera_" + i, "caldeirao");
            caldeira.AddComponent<SpriteRenderer>();
            caldeira.AddComponent<Animator>();
            caldeira.AddComponent<caldCtrl>();
            var numero = Tagged(cam, "num_" + i, "caldeirao");
            numero.AddComponent<Animator>();
            numero.AddComponent<numCtrl>();
        }
    }

    static void Morango()
    {
        var cam = Tagged(null, "morangoCam", "morango");
        cam.AddComponent<ScriptMorangoShow>();
        Sounds(cam, "sndFim", "sndPremio", "bgm");
        Child(cam, "morsel");
        var items = new System.Collections.Generic.List<SpriteRenderer>();
        for (int i = 0; i < 12; i++)
        {
            var fruta = Tagged(cam, "morango_" + i, "morango");
            // The twelve fruits form four columns and three rows, 1.6 apart. For example, i = 5
            // gives column 1 and row 1, so x = -0.724 and y = -0.321.
            fruta.transform.position = new Vector3(-2.324f + i % 4 * 1.6f, 1.279f - i / 4 * 1.6f, 0f);
            fruta.AddComponent<Animator>();
            var sprite = fruta.AddComponent<SpriteRenderer>();
            // Each fruit shows a blank sprite under that name.
            sprite.sprite = Blank<Sprite>("mo_Morango/Spritesheet");
            items.Add(sprite);
            // Each fruit has a matching empty prize label, txtPremio_0 to txtPremio_11.
            Label(cam, "txtPremio_" + i, "");
        }
        // The skin changer gets the background renderer and the twelve fruit renderers in grid
        // order.
        var changer = Child(cam, "skin").AddComponent<Skin.MorangoChanger>();
        Set(changer, "background", Child(cam, "fundoMorango").AddComponent<SpriteRenderer>());
        Set(changer, "items", items);
    }

    static void Roleta()
    {
        var cam = Tagged(null, "roletaCam", "roleta");
        var script = cam.AddComponent<RoletaScript>();
        var roleta = Tagged(cam, "roleta", "roleta");
        roleta.AddComponent<RoletaCtrl>();
        Label(cam, "TextPremio (2)", "");
        // PARAR sends "Parar" to the wheel script's object.
        var parar = Button(cam, "btnParar", "PARAR", () => script.SendMessage("Parar"));
        var changer = cam.AddComponent<Skin.RoletaChanger>();
        // The changer receives the wheel's SpriteRenderer and the stop button's Image.
        Set(changer, "roleta", roleta.AddComponent<SpriteRenderer>());
        Set(changer, "stop", parar.gameObject.AddComponent<Image>());
    }

    static void Dados()
    {
        var cam = Tagged(null, "dadosCam", "dado");
        cam.AddComponent<ScriptDados>();
        Sounds(cam, "soundEscolha");
        for (int i = 1; i <= 5; i++)
        {
            var dado = Tagged(cam, "dado_" + i, "dado");
            // The five dice sit at x = -4, -2, 0, 2 and 4, with y = 2, above the floor.
            dado.transform.position = new Vector3(i * 2f - 6f, 2f, 0f);
            dado.AddComponent<SpriteRenderer>();
            dado.AddComponent<Animator>();
            // The Rigidbody2D and BoxCollider2D let each die fall onto the floor's collider.
            dado.AddComponent<Rigidbody2D>();
            dado.AddComponent<BoxCollider2D>();
            dado.AddComponent<DadosNum>();
            dado.AddComponent<DadoCollide>();
        }
        var chao = Tagged(cam, "chao", "dado");
        chao.transform.position = new Vector3(0f, -3f, 0f);
        // The floor is 12 wide around x = 0, so it spans -6 to 6 and covers every die.
        chao.AddComponent<BoxCollider2D>().size = new Vector2(12f, 1f);
    }

    static void Dobra()
    {
        // Dobra uses the "morango" tag, the same tag as the strawberry bonus.
        var cam = Tagged(null, "dobraCam", "morango");
        cam.AddComponent<ScriptDobra>();
        Sounds(cam, "sndFim", "sndPremio");
        for (int i = 0; i < 4; i++)
        {
            // Each of the four morango_ objects gets an Animator, beside a plain dobrou_ marker
            // with the same index.
            Tagged(cam, "morango_" + i, "morango").AddComponent<Animator>();
            Child(cam, "dobrou_" + i);
        }
    }

    static void Tabela()
    {
        var tabela = Tagged(null, "tabela", "tabela");
        tabela.AddComponent<Animator>();
        var sprite = tabela.AddComponent<SpriteRenderer>();
        sprite.sprite = Blank<Sprite>("tb_Tabela/Tabelas");
        tabela.AddComponent<TabelaScript>();
        Set(tabela.AddComponent<Skin.TabelaChanger>(), "tabela", sprite);
    }

    static void Raspadinha()
    {
        // The tiles come first: their Start loads their sprites and border before the card's Start sets them.
        var posTampa = new Transform[9];
        for (int i = 0; i < 9; i++)
        {
            var slot = Tagged(null, "rslot_" + i, "rapadinha");
            // The nine tiles are placed by column: i / 3 is the column and i % 3 is the row. For
            // example, i = 0 sits at (-2, 2), i = 4 at (0, 0) and i = 8 at (2, -2).
            slot.transform.position = new Vector3(i / 3 * 2f - 2f, 2f - i % 3 * 2f, 0f);
            slot.AddComponent<SpriteRenderer>();
            // Every tile receives the full sprite set loaded from the Raspadinha/01_slots
            // resources.
            Set(slot.AddComponent<SlotRasp>(), "sprites", Resources.LoadAll<Sprite>("Raspadinha/01_slots"));
            Child(slot, "borda").AddComponent<Animator>();
            // The posTampa markers, one per tile, are collected for the card script.
            posTampa[i] = Child(slot, "posTampa_" + i).transform;
        }
        var cam = Tagged(null, "raspCam", "rapadinha");
        cam.AddComponent<GeneratorRaspadinha>();
        var main = cam.AddComponent<ScriptMainRasp>();
        Set(main, "posTampa", posTampa);
        Child(cam, "tabCam").AddComponent<Camera>();
        Sounds(cam, "Sons");
        // The four effect clips are blanks, ordered borda, raspar, ganho, fim.
        Set(main, "efeitos", new[] { Blank<AudioClip>("borda"), Blank<AudioClip>("raspar"), Blank<AudioClip>("ganho"), Blank<AudioClip>("fim") });
        var ganho = Child(cam, "txtGanho");
        Set(main, "txtGanho", ganho.AddComponent<TMPro.TextMeshProUGUI>());
        ganho.AddComponent<Animator>();
        Button(cam, "btnJogarRasp", "JOGAR", main.jogar);

        // The cover is built as an asset outside the scene. Its RasparScript erases the
        // SpriteRenderer on that same object.
        var tampa = new GameObject("tampSlots");
        Set(tampa.AddComponent<RasparScript>(), "spriteRendererToErase", tampa.AddComponent<SpriteRenderer>());
        tampa.AddComponent<AudioSource>();
        Set(main, "tampSlots", Runtime.MakeAsset(tampa));
    }

    static void Onca()
    {
        var cam = Tagged(null, "oncaCam", "bonusOnca");
        var onca = cam.AddComponent<BonusOnca>();
        var pos = Child(cam, "posOnca");
        // The jaguar's position object sits at x = 2.73 and carries both its renderer and its
        // Animator.
        pos.transform.position = new Vector3(2.73f, 0f, 0f);
        Set(onca, "posOnca", pos);
        Set(onca, "imgOnca", pos.AddComponent<SpriteRenderer>());
        Set(onca, "animatorOnca", pos.AddComponent<Animator>());
        // velocidade is assigned as 2.
        Set(onca, "velocidade", 2f);
    }
}
