// The operator's screens: `entradas` and `saidas` (the server's last entries and exits, opened
// from `leitura`), `parametros` (ScriptParametros, its objects tagged "parametros") and
// `estatisticas` (StatisticsUIslot, the slot's figures).
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterOperator()
    {
        SceneManager.Register("entradas", () => Transacoes(Make<UltimasEntradas>("entradas").txtValor = new Text[10]));
        SceneManager.Register("saidas", () => Transacoes(Make<UltimasSaidas>("saidas").txtValor = new Text[10]));
        SceneManager.Register("parametros", Parametros);
        SceneManager.Register("estatisticas", () => Make<StatisticsUIslot>("estatisticas"));
    }

    /// <summary>The ten value labels of the last transactions.</summary>
    static void Transacoes(Text[] txtValor)
    {
        var lista = new GameObject("lista");
        for (int i = 0; i < txtValor.Length; i++) txtValor[i] = Label(lista, "txtValor" + i, "");
    }

    static void Parametros()
    {
        var script = Make<ScriptParametros>("parametros");
        var root = script.gameObject;
        root.tag = "parametros";
        (script.sldDif = Child(root, "slDificul").AddComponent<Slider>()).maxValue = 100;
        (script.sldPerce = Child(root, "sldPer").AddComponent<Slider>()).maxValue = 100;
        script.txtRet = Label(root, "TextRet", "");
        script.txtPer = Label(root, "TextPerAcu", "");
        script.txtSigla = Label(root, "TextSigla", "");
        for (int i = 1; i <= 3; i++)
            foreach (var kind in new[] { "Min", "Atu", "Max" })
                Set(script, "txtAcu" + i + kind, Child(root, "TextAcum" + i + kind).AddComponent<InputField>());
    }
}
