/*
 * Offers two payment modes in a dropdown: the full total, or an amount the user types. The chosen
 * index is kept in a field. enviarPagamento reads that index to build a WhatsApp chat link for the
 * configured number, with MainScript's device id and either "Total" or the typed amount. A custom
 * amount that is empty sends nothing and turns the label red. After a send, a coroutine shows
 * sending and sent button states, resets the button, hides this menu and opens the operator menu.
 * MainScript and ConfigGlobal are found once in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class MenuPagamento : MonoBehaviour
{

    public Dropdown dropDownOptions;
    public string opcoesPagamento;
    public List<string> opcoes;
    public InputField inputValorReceber;
    public GameObject inputValorReceberObj;
    public GameObject txtValorReceber;
    public Text txtReceber;

    private string  valor;
    int index;

    string dispositivo;
    MainScript _mainScript;
    ConfigGlobal _configGlobal;

    public Button btnEnviar;
    public Text txtBtnEnviar;

    void Start()
    {
        _mainScript = FindObjectOfType(typeof(MainScript)) as MainScript;
        _configGlobal = FindObjectOfType(typeof(ConfigGlobal)) as ConfigGlobal;

        // The amount field and its label stay hidden until the second option, index 1, is chosen.
        inputValorReceberObj.SetActive(false);
        txtValorReceber.SetActive(false);

        opcoes = new List<string>();
        dropDownOptions.options.Clear();

        opcoes.Add("Receber valor total");
        opcoes.Add("Definir um valor");

        foreach (var pagamento in opcoes)
        {
            dropDownOptions.options.Add(new Dropdown.OptionData() { text = pagamento });
        }

        dropDownOptions.onValueChanged.AddListener((int opcao)=> 
        {
            DropDownOpcoes(dropDownOptions);
        });
    }  

       void DropDownOpcoes(Dropdown dropdown)
    {
     
             // index is shared with enviarPagamento. Before any change it keeps its default 0, so
             // an untouched menu asks for the full total.
             index = dropDownOptions.value;
           Debug.Log(index);
                if(index == 0)
                {
                inputValorReceberObj.SetActive(false);
                txtValorReceber.SetActive(false);
                }    
                else
                {
                inputValorReceberObj.SetActive(true);
                txtValorReceber.SetActive(true);
                }

                 opcoesPagamento = dropDownOptions.options[index].text;

    }

    public void enviarPagamento()
    {
        // For example, typing 15,50 yields "R$ 15,50". Any other index yields "Total".
        if(index == 1)
         {
           valor = "R$ " + inputValorReceber.text;    
         }

         else
         {
            valor = "Total";
         }

        // Index 0 needs no input, while index 1 needs non-empty text. Both branches build the same
        // message from valor.
        if (index == 0)
        {
            dispositivo = _mainScript.dispositivo;

            string ur = "https://api.whatsapp.com/send?phone=" + _configGlobal.codeContry + _configGlobal.numberPhone + "&text=Olá%20operador%20meu%20id%20é( " + dispositivo + " )%20gostaria%20de%20fazer%20um%20pagamento%20no%20valor:%20" + valor;
            Application.OpenURL(ur);
            StartCoroutine(EnviandoPagamento());
        }
        else if(index == 1 && inputValorReceber.text != string.Empty)
        {
             dispositivo = _mainScript.dispositivo;

            string ur = "https://api.whatsapp.com/send?phone=" + _configGlobal.codeContry + _configGlobal.numberPhone + "&text=Olá%20operador%20meu%20id%20é( " + dispositivo + " )%20gostaria%20de%20fazer%20um%20pagamento%20no%20valor:%20" + valor;
            Application.OpenURL(ur);
            StartCoroutine(EnviandoPagamento());
        }
         else
         {
             // Nothing is sent and the button coroutine does not start. Only the label colour
             // signals the missing amount.
             txtReceber.GetComponent<Text>().color = Color.red;
         }
    }

    /// <summary>
    /// Same timing as the credit request: two seconds showing "ENVIANDO...", two seconds green and
    /// "ENVIADA", then reset and return to the operator menu.
    /// </summary>
    IEnumerator EnviandoPagamento()
    {
        txtBtnEnviar.text = "ENVIANDO...";
        yield return new WaitForSeconds(2f);
        btnEnviar.GetComponent<Image>().color = Color.green; 
        txtBtnEnviar.text = "ENVIADA";
        yield return new WaitForSeconds(2f);

        txtBtnEnviar.text = "SOLICITAR  PAGAMENTO";
        btnEnviar.GetComponent<Image>().color = Color.white; 
        gameObject.SetActive(false);
        _mainScript.AbreMenuOperador();
    }

}
