/*
 * Runs the jaguar bonus. On start it reads credit and prize from MainScript and asks GeneratorNew2
 * for an extra amount based on the current prize and bet. A key press or moveOnca starts
 * startOnca, which walks the jaguar left until x passes -2.27 and reveals the amount once x drops
 * below 0.27. After two pauses it adds the amount to MainScript's prize. pagaSai then destroys
 * every object tagged bonusOnca and exits through ExitBOnca with a scene name chosen from
 * nomeDaCena. andando keeps a second walk from starting.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BonusOnca : MonoBehaviour
{
    private int numImgOnca, valorTotal;
    public GameObject posOnca;
    public Text txtCredito, txtPremio, txtValorPremio;
    public MainScript scriptMain;
    public GeneratorNew2 gen;
    public Sprite[] spriteOnca;
    public SpriteRenderer imgOnca;
    public Animator animatorOnca;
    public int credito, premio, valorPremio;  
    public float velocidade = 0.05f;
    private bool andando;
    private Database dbase;
    private InterfaceController interfController;

    void Start()
    {
        interfController = new InterfaceController();

        dbase = new Database();
        Application.targetFrameRate = 30;
        gen = GeneratorNew2.GetInstance();
        scriptMain = FindObjectOfType(typeof(MainScript)) as MainScript;
        credito = scriptMain.credito;
        premio = scriptMain.GetPremio();
        // The extra amount is fixed here, before the walk, from the prize and bet at scene start.
        valorPremio = gen.GenerateOnca(scriptMain.GetPremio(),scriptMain.apBet);        
        txtCredito.text = credito.ToString();
        txtPremio.text = premio.ToString();
        txtValorPremio.text = valorPremio.ToString();
        imgOnca.GetComponent<SpriteRenderer>();
        animatorOnca.GetComponent<Animator>();
        txtCredito.GetComponent<Text>();
        txtPremio.GetComponent<Text>();
        txtValorPremio.GetComponent<Text>();
        txtValorPremio.gameObject.SetActive(false);
        animatorOnca.enabled = false;
        andando = false;
    }

    void Update()
    {        
        onKey();
    }

    public void onKey()
    {
        // GetKey fires on every frame the key is held. andando is set on the coroutine's first
        // line, before its first yield, so only one walk starts.
        if (Input.GetKey(interfController.interf[dbase.GetTipoInterf(), 1]) && !andando)
        {
            StartCoroutine(startOnca());
        }
    }

    public void moveOnca()
    {
        if (!andando)
        {
            StartCoroutine(startOnca());
        }
    }

    public IEnumerator startOnca()
    {
        andando = true;
        valorTotal = 0;
        animatorOnca.enabled = true;
        // Vector2.left becomes (-1, 0, 0) here, so Translate only moves along x.
        Vector3 newPosOnca = Vector2.left;

        while (posOnca.transform.position.x > -2.27f)
        {
            // Each step moves velocidade * deltaTime to the left. At the default 0.05 and 30 fps
            // that is about 0.0017 units a step, so how long the walk takes follows the frame
            // timing.
            posOnca.transform.Translate(newPosOnca * velocidade * Time.deltaTime);

            if (posOnca.transform.position.x < 0.27)
            {
                txtValorPremio.gameObject.SetActive(true);
            }

            // At the 30 fps cap a frame lasts about 33 ms, so this 0.01 s wait resumes on the next
            // frame.
            yield return new WaitForSeconds(0.01f);
        }

        animatorOnca.enabled = false;
        yield return new WaitForSeconds(3); //Tempo em que a onca dorme
        // GetPremio is read again after the pause. With a prize of 100 and an extra of 40, the
        // text shows 140.
        valorTotal = valorPremio + scriptMain.GetPremio();
        txtPremio.text = valorTotal.ToString();
        yield return new WaitForSeconds(4);//Tempo em que a onca some
        andando = false;
        pagaSai();
    }

    public void pagaSai()
    {
        GameObject[] curObjs = GameObject.FindGameObjectsWithTag("bonusOnca");

        foreach (GameObject ob in curObjs)
        {
            Destroy(ob);
        }

        valorPremio = 0;

        variaveis.curScene = variaveis.mainScene;
        // All three branches differ only in the name passed to ExitBOnca. Each calls ExitBOnca
        // with 255 before setting valorTotal as the prize.
        if (scriptMain.nomeDaCena == "Tiger")
        {
            scriptMain.ExitBOnca(255, "BonusTiger");
            scriptMain.SetPremio(valorTotal);
        }
        else if (scriptMain.nomeDaCena == "Duende")
        {
            scriptMain.ExitBOnca(255, "BonusDuende");
            scriptMain.SetPremio(valorTotal);
        }
        else
        {
            scriptMain.ExitBOnca(255, "BonusOnca");
            scriptMain.SetPremio(valorTotal);
        }
    }
}
