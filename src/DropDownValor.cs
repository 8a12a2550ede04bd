/*
 * Fills a dropdown with fixed real amounts and keeps the chosen label in valorC. On request it
 * opens a WhatsApp chat link to the configured number, with a message that carries MainScript's
 * device id and that label. A coroutine then shows sending and sent states on the button for two
 * seconds each and restores it. Last, it hides this object and opens MainScript's operator menu.
 * MainScript and ConfigGlobal are looked up once in Start, so both must be in the scene by then.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class DropDownValor : MonoBehaviour
{
    public Dropdown dropdownValor;
    public List<string> valorSelecionado;
    public string valorC;
    public string dispositivo;
    MainScript _mainscript;

    public bool chekSolicitacao;
    public Button btnEnviar;
    public Text txtBtnEnviar;
    ConfigGlobal _configGlobal;

    void Start()
    {
        _mainscript = FindObjectOfType(typeof(MainScript)) as MainScript;
        _configGlobal = FindObjectOfType(typeof(ConfigGlobal)) as ConfigGlobal;

        valorSelecionado = new List<string>();
        dropdownValor.options.Clear();
        valorSelecionado.Add("R$ 1,00");
        valorSelecionado.Add("R$ 2,00");
        valorSelecionado.Add("R$ 5,00");
        valorSelecionado.Add("R$ 10,00");
        valorSelecionado.Add("R$ 20,00");
        valorSelecionado.Add("R$ 50,00");
        valorSelecionado.Add("R$ 100,00");

        
        // Matches the first option, because the dropdown starts at index 0 and fires no change
        // event until the user picks something else.
        valorC = "R$ 1,00";
        foreach (var val in valorSelecionado)
            {
                dropdownValor.options.Add(new Dropdown.OptionData() { text = val });
            }

                dropdownValor.onValueChanged.AddListener((int val) =>
        {
            // The listener ignores its index argument and the handler reads dropdownValor.value
            // itself.
            DropDownValorSelecionado(dropdownValor);
        });
    }
    void DropDownValorSelecionado(Dropdown dropdown)
    {
         int index = dropdownValor.value;
        valorC = dropdownValor.options[index].text;
    }

    public void EnviarSolicitacao()
    {
       dispositivo = _mainscript.dispositivo;

      // Country code and number are joined with no separator, so ConfigGlobal must hold them in
      // the form the link expects.
      string ur = "https://api.whatsapp.com/send?phone=" + _configGlobal.codeContry + _configGlobal.numberPhone + "&text=Olá%20operador%20meu%20id%20é( " + dispositivo +" )%20gostaria%20de%20inserir%20"+ valorC + "%20em%20crédito(s)";
       Application.OpenURL(ur);
    StartCoroutine(EnviandoSolicitacao());

    }

    IEnumerator EnviandoSolicitacao()
    {

        txtBtnEnviar.text = "ENVIANDO...";
        yield return new WaitForSeconds(2f);
        btnEnviar.GetComponent<Image>().color = Color.green; 
        txtBtnEnviar.text = "ENVIADA";
        yield return new WaitForSeconds(2f);

        txtBtnEnviar.text = "ENVIAR SOLICITAÇÃO";
        btnEnviar.GetComponent<Image>().color = Color.white; 
        gameObject.SetActive(false);
        _mainscript.AbreMenuOperador();
    }

}
