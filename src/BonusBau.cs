/*
 * Runs a chest bonus. A click or the mapped key opens the chest once and steps the button through
 * the baus sprites. It then shows the bonus value read from MainScript, pays it through SetPremio
 * and sets pgAgendado. Eight seconds later exitBau resets the text, position, sprite and sound,
 * zeroes the stored chest value and hides MainScript's chest panel. bauAberto blocks a reopen
 * until that reset finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BonusBau : MonoBehaviour
{
    public Database dbase;
    public Button btnBau;
    public Sprite[] baus;
    public ParticleSystem particleBau;
    public Text txtValor;
    public GameObject txtBtnBau;
    public GameObject txtValorHiden;
    public float valorBonus;
    public int creditos;
    public RectTransform bauTransform;
    public Vector3 restTransformBau;
    public AudioSource somBau;
    public AudioClip[] sonsBou;
    public bool bauAberto;
    private MainScript mainScript;
    private InterfaceController interfController;

    // Start is called before the first frame update
    void Start()
    {
        interfController = new InterfaceController();

        dbase = new Database();
        btnBau.GetComponent<Button>();
        particleBau.GetComponent<ParticleSystem>();
        txtValor.GetComponent<Text>();
        bauTransform.GetComponent<RectTransform>();
        // Saves the starting anchored position so exitBau can put the chest back.
        restTransformBau = bauTransform.anchoredPosition;
        bauAberto = false;
    }

    public void AbreBau()
    {
        if (!bauAberto)
        {
            txtBtnBau.SetActive(false);
            StartCoroutine(AnimaBau());
        }
    }

    IEnumerator AnimaBau()
    {
        // mainScript is only assigned here, and pagaBonus and exitBau use it, so they must run
        // after AnimaBau has started.
        mainScript = FindObjectOfType(typeof(MainScript)) as MainScript;
        valorBonus = (float)mainScript.valorBonusBau;
        bauAberto = true;
        creditos = dbase.GetCredito();
        // Each frame is shown for 0.2 s. With four sprites the opening takes 0.8 s before the
        // value appears.
        for (int i = 0; i < baus.Length; i++)
        {
            btnBau.image.sprite = baus[i];
            yield return new WaitForSeconds(0.2f);
        }

        txtValor.text = "YOU WIN ( " + valorBonus + " ) CREDITS";
        particleBau.Play();
        txtValorHiden.SetActive(true);
        pagaBonus();
    }

    public void pagaBonus()
    {
        somBau.clip = sonsBou[1];
        somBau.Play();

        // The cast drops the fraction: a bonus of 12.7 pays 12.
        mainScript.SetPremio((int)valorBonus);      

        mainScript.pgAgendado = true;
        StartCoroutine(exitBau());
    }

    IEnumerator exitBau()
    {
        yield return new WaitForSeconds(8);
        valorBonus = 0;
        creditos = 0;
        txtValor.text = string.Empty;
        txtValorHiden.SetActive(false);
        bauTransform.anchoredPosition = restTransformBau;
        btnBau.image.sprite = baus[0];
        somBau.clip = sonsBou[0];
        bauAberto = false;
        // Clears the persisted chest value after payout so the same bonus is not offered again.
        dbase.SetValorBau(0);
        txtBtnBau.SetActive(true);
        mainScript.painelBau.SetActive(false);        
    }

    public void Update()
    {
        // The key comes from column 10 of the interface table, in the row for the current
        // interface type stored in Database.
        if (Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 10]))
        {
            AbreBau();
        }
    }
}
