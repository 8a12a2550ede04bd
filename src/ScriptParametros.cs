/*
 * Admin screen for game parameters. Start finds the UI elements and loads stored values with
 * Database.GetAdmin, and CarregaValores copies them into two sliders and nine number fields.
 * Slider changes refresh the labels through onValueChanged. The three acumulado values each have
 * an initial, a current and a maximum field. Keys handled every frame do the rest: N writes
 * everything back with Salva, Y reloads from the database, and B closes the screen through Sai.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScriptParametros : MonoBehaviour
{
    public Slider sldDif;
    public Slider sldPerce;
    public Text txtRet;
    public Text txtPer;
    public Text txtSigla;
    public InputField txtAcu1Min;
    public InputField txtAcu2Min;
    public InputField txtAcu3Min;
    public InputField txtAcu1Atu;
    public InputField txtAcu2Atu;
    public InputField txtAcu3Atu;
    public InputField txtAcu1Max;
    public InputField txtAcu2Max;
    public InputField txtAcu3Max;
    public Database dbase;

    void Start()
    {
        sldDif = GameObject.Find("slDificul").GetComponent<Slider>();
        sldPerce = GameObject.Find("sldPer").GetComponent<Slider>();
        txtRet = GameObject.Find("TextRet").GetComponent<Text>();
        txtPer = GameObject.Find("TextPerAcu").GetComponent<Text>();
        txtSigla = GameObject.Find("TextSigla").GetComponent<Text>();
        txtAcu1Min = GameObject.Find("TextAcum1Min").GetComponent<InputField>();
        txtAcu2Min = GameObject.Find("TextAcum2Min").GetComponent<InputField>();
        txtAcu3Min = GameObject.Find("TextAcum3Min").GetComponent<InputField>();
        txtAcu1Atu = GameObject.Find("TextAcum1Atu").GetComponent<InputField>();
        txtAcu2Atu = GameObject.Find("TextAcum2Atu").GetComponent<InputField>();
        txtAcu3Atu = GameObject.Find("TextAcum3Atu").GetComponent<InputField>();
        txtAcu1Max = GameObject.Find("TextAcum1Max").GetComponent<InputField>();
        txtAcu2Max = GameObject.Find("TextAcum2Max").GetComponent<InputField>();
        txtAcu3Max = GameObject.Find("TextAcum3Max").GetComponent<InputField>();
        dbase = new Database();
        // GetAdmin runs before CarregaValores reads dbase's fields, and runs again on the Y key.
        dbase.GetAdmin();
        // Both listeners ignore the value passed in and reread both sliders. They are added before
        // CarregaValores, so the slider assignments there can refresh the labels as well.
        sldDif.onValueChanged.AddListener((float value) => { onValueChanged(); });
        sldPerce.onValueChanged.AddListener((float value) => { onValueChanged(); });
        CarregaValores();

    }

    void CarregaValores()
    {
        txtSigla.text = dbase.pegaSigla();
        sldDif.value = (float)dbase.dificul();
        sldPerce.value = (float)dbase.acupor;
        // The retention label is 100 minus the truncated difficulty, so a slider at 8 shows "92%".
        float value = (100 - (int)sldDif.value);
        txtRet.text = value.ToString() + "%";
        // F2 formats with two decimals in the current culture, the same culture Double.Parse in
        // Salva reads back.
        txtPer.text = dbase.acupor.ToString("F2");

        txtAcu1Min.text = dbase.acum1ini.ToString("F2");        
        txtAcu2Min.text = dbase.acum2ini.ToString("F2");
        txtAcu3Min.text = dbase.acum3ini.ToString("F2");
        txtAcu1Max.text = dbase.acum1max.ToString("F2");
        txtAcu2Max.text = dbase.acum2max.ToString("F2");
        txtAcu3Max.text = dbase.acum3max.ToString("F2");
        // Current values come from GetAcumulado with indexes 0, 1 and 2, matching the three rows.
        txtAcu1Atu.text = dbase.GetAcumulado(0).ToString("F2");
        txtAcu2Atu.text = dbase.GetAcumulado(1).ToString("F2");
        txtAcu3Atu.text = dbase.GetAcumulado(2).ToString("F2");

    }

    /// <summary>
    /// Writes the current values first, then the initial ones, the maximums and the two sliders.
    /// Double.Parse throws on empty or non-numeric text; setters before it have already been
    /// applied and the rest are not made.
    /// </summary>
    public void Salva()
    {
        dbase.SetAcumulado(0, Double.Parse(txtAcu1Atu.text));
        dbase.SetAcumulado(1, Double.Parse(txtAcu2Atu.text));
        dbase.SetAcumulado(2, Double.Parse(txtAcu3Atu.text));
        dbase.SetAcum1Ini(Double.Parse(txtAcu1Min.text));
        dbase.SetAcum2Ini(Double.Parse(txtAcu2Min.text));
        dbase.SetAcum3Ini(Double.Parse(txtAcu3Min.text));
        dbase.SetAcum1Max(Double.Parse(txtAcu1Max.text));
        dbase.SetAcum2Max(Double.Parse(txtAcu2Max.text));
        dbase.SetAcum3Max(Double.Parse(txtAcu3Max.text));
        dbase.SetAcuPor(sldPerce.value);
        // The difficulty is stored as the truncated integer of the slider value.
        dbase.SetDificul((int)sldDif.value);
    }

    public void onValueChanged()
    {
        float value = (100 - (int)sldDif.value);
        txtRet.text = value.ToString() + "%";
        txtPer.text = sldPerce.value.ToString("F2");
    }

    /// <summary>
    /// After 0.1 s it destroys every object tagged "parametros" and restores curScene to mainScene.
    /// </summary>
    public IEnumerator Sai()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject[] allObjetcs = GameObject.FindGameObjectsWithTag("parametros");
        foreach (var objeto in allObjetcs)
        {
            Destroy(objeto);
        }
        variaveis.curScene = variaveis.mainScene;
    }

    public void OnKeys()
    {
        // N saves, Y discards edits by reloading, and B leaves without saving.
        if (Input.GetKeyDown(KeyCode.N))
        {
            Salva();
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
            dbase.GetAdmin();
            CarregaValores();
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            StartCoroutine(Sai());
        }
    }

    public void DrawTexts()
    {
    }

    void Update()
    {
        DrawTexts();
        OnKeys();
    }
}
