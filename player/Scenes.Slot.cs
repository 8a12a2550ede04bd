// The host's part: the slot scenes (GameClassico, GameNovo, Tiger, AmazoniaFantasy) with the
// objects MainScript finds by name and tag, the operator menu of the slot, `leitura`, and the
// bonus scenes the slot loads additively (registered empty here; Scenes.Bonus.cs builds them, Sinuca stays empty).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterSlot()
    {
        foreach (var name in new[] { "GameClassico", "GameNovo", "Tiger", "AmazoniaFantasy" })
            UnityEngine.SceneManagement.SceneManager.Register(name, () => SlotGame(name));
        UnityEngine.SceneManagement.SceneManager.Register("leitura", () => { KioskConfig(); Make<VerLeitura>("leitura"); });
    }

    static void SlotGame(string scene)
    {
        KioskConfig();
        var main = Make<MainScript>("Main Camera");
        Make<GeneratorNew2>("Generator");
        Make<ConfigGlobal>("ConfigGlobal");
        var tela = new GameObject("tela");
        tela.AddComponent<SpriteRenderer>();
        tela.AddComponent<TelaTextura>();

        // Reels: slot_0..slot_14, three cells a reel (top, middle, bottom), and the spinning rolls.
        var reels = new GameObject("reels");
        for (int i = 0; i < 15; i++)
        {
            var cell = Child(reels, "slot_" + i);
            cell.transform.localPosition = new Vector3(i / 3 * 2f - 4f, 1f - i % 3, 0f);
            cell.AddComponent<SpriteRenderer>();
            Set(cell.AddComponent<Slot>(), "position", (Slot.Position)(i % 3));
        }
        var rolls = Child(reels, "rolls");
        for (int i = 0; i < 5; i++)
        {
            var roll = Child(rolls, "roll_" + i);
            roll.AddComponent<SpriteRenderer>();
            roll.AddComponent<Roll>();
        }
        Set(main, "rollsParent", rolls.transform);

        // Paylines: the cut marks (lcut_i) and the line objects drawn for the lines played.
        var lines = new GameObject("lines");
        var lineObjects = new GameObject[30];
        for (int i = 0; i < 30; i++)
        {
            Child(lines, "lcut_" + i);
            lineObjects[i] = Child(lines, "line_" + i);
            lineObjects[i].SetActive(false);
        }
        Set(main, "lineObjects", lineObjects);
        Set(main, "lines", lines);

        var hud = new GameObject("Canvas");
        foreach (var name in new[] { "TextCredito", "TextPremio", "TextAposta", "TextAposta2", "TextPago" })
            Label(hud, name, "");
        for (int i = 1; i <= 4; i++)
            Set(main, "txtAcum" + i, Label(hud, "TextAcum_" + i, ""));
        var txtAcumSena = Label(hud, "TxtAcumSena", "");
        Set(main, "txtAcumSena", txtAcumSena);
        txtAcumSena.gameObject.SetActive(scene == "Tiger" || scene == "AmazoniaFantasy");
        Set(main, "txtLinha", Label(hud, "TextLinha", ""));
        Child(hud, "auto");
        foreach (var name in new[] { "sndAcumulado", "sndBonus", "sndpremio", "sndEfects", "linha", "sndSlot" })
            Child(hud, name).AddComponent<AudioSource>();
        Set(main, "efeitoTiger", new[] { Blank<AudioClip>("efeitoTiger0"), Blank<AudioClip>("efeitoTiger1"), Blank<AudioClip>("efeitoTiger2") });

        var pagamento = Child(hud, "pagamento");
        Set(main, "pgtCredito", Label(pagamento, "pgtCredito", ""));
        Set(main, "pgtDinheiro", Label(pagamento, "pgtDinheiro", ""));
        Set(main, "pgtValida", Label(pagamento, "pgtValida", ""));
        SlotButton(pagamento, "btnCancelar", "CANCELAR", main, "cancelarPagamento");

        var buttons = Child(hud, "btnS");
        Set(main, "btnS", buttons);
        SlotButton(buttons, "btnJogar", "JOGAR", main, "Jogar");
        SlotButton(buttons, "btnAposta", "APOSTA +", main, "Aposta");
        SlotButton(buttons, "btnApostaMenos", "APOSTA -", main, "ApostaMenos");
        SlotButton(buttons, "btnLinhas", "LINHAS +", main, "Linhas");
        SlotButton(buttons, "btnLinhasMenos", "LINHAS -", main, "LinhasMenos");
        SlotButton(buttons, "btnMaximo", "APOSTA MÁXIMA", main, "apmClick");
        SlotButton(buttons, "btnAuto", "AUTO", main, "jAutoClick");
        SlotButton(buttons, "btnTabela", "TABELA", main, "Tabela_Click");
        SlotButton(buttons, "btnPagamento", "PAGAMENTO", main, "pagamentoClick");
        var btnPgt = Child(buttons, "btnPgt");
        btnPgt.AddComponent<BtnPgt>();
        Label(btnPgt, "btnPgtLabel", "PAGAR");
        Button(buttons, "btnOperador", "OPERADOR", main.AbreMenuOperador);

        var menuOperador = Child(hud, "menuOperador");
        Button(menuOperador, "btnMenuCredito", "SOLICITAR CRÉDITO", main.AbreMenuCredito);
        Button(menuOperador, "btnMenuPagamento", "SOLICITAR PAGAMENTO", main.AbreMenuPagamento);
        Button(menuOperador, "btnFecharOperador", "FECHAR", main.FechaMenuOperador);
        menuOperador.SetActive(false);
        Set(main, "menuOperador", menuOperador);

        var menuCredito = Child(hud, "menuCredito");
        var credito = menuCredito.AddComponent<DropDownValor>();
        Set(credito, "dropdownValor", Child(menuCredito, "dropdownValor").AddComponent<Dropdown>());
        var enviar = Button(menuCredito, "btnEnviarCredito", "ENVIAR SOLICITAÇÃO", credito.EnviarSolicitacao);
        Set(credito, "btnEnviar", enviar);
        Set(credito, "txtBtnEnviar", enviar.GetComponentInChildren<Text>());
        enviar.gameObject.AddComponent<Image>();
        Button(menuCredito, "btnVoltarCredito", "VOLTAR", main.FechaMenuCredito);
        menuCredito.SetActive(false);
        Set(main, "menuCredito", menuCredito);

        var menuPagamento = Child(hud, "menuPagamento");
        var pedido = menuPagamento.AddComponent<MenuPagamento>();
        Set(pedido, "dropDownOptions", Child(menuPagamento, "dropDownOptions").AddComponent<Dropdown>());
        var valorObj = Child(menuPagamento, "inputValorReceber");
        Set(pedido, "inputValorReceberObj", valorObj);
        Set(pedido, "inputValorReceber", valorObj.AddComponent<InputField>());
        var txtValor = Label(menuPagamento, "txtValorReceber", "VALOR A RECEBER");
        Set(pedido, "txtValorReceber", txtValor.gameObject);
        Set(pedido, "txtReceber", txtValor);
        var solicitar = Button(menuPagamento, "btnEnviarPagamento", "SOLICITAR  PAGAMENTO", pedido.enviarPagamento);
        Set(pedido, "btnEnviar", solicitar);
        Set(pedido, "txtBtnEnviar", solicitar.GetComponentInChildren<Text>());
        solicitar.gameObject.AddComponent<Image>();
        Button(menuPagamento, "btnVoltarPagamento", "VOLTAR", main.FechaMenuPagamento);
        menuPagamento.SetActive(false);
        Set(main, "menuPagamento", menuPagamento);

        if (scene == "Tiger" || scene == "AmazoniaFantasy")
        {
            // The Sena and Bomba: the ball drawn each spin, the six numbers (tags N00..N05) and the pool.
            var bolao = Make<Bolao>("Bolao");
            Set(bolao, "bolasSena", new Sprite[92]);
            Set(bolao, "numerosSenaB", new Sprite[90]);
            Set(bolao, "numerosSenaP", new Sprite[90]);
            Set(bolao, "numerosSenaV", new Sprite[90]);
            for (int i = 0; i < 6; i++)
            {
                var numero = Child(bolao.gameObject, "numSena_" + i);
                numero.tag = "N0" + i;
                numero.AddComponent<SpriteRenderer>();
            }
            if (scene == "Tiger") new GameObject("animTiger").AddComponent<Animator>();
        }
    }

    /// <summary>A button whose click the scene sends to one of MainScript's own handlers.</summary>
    static Button SlotButton(GameObject parent, string name, string label, MainScript main, string handler)
    {
        return Button(parent, name, label, () => main.SendMessage(handler));
    }
}
