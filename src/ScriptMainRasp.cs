/*
 * Runs one scratch-card round on screen. initSlot places nine scratch covers, looks up the nine
 * SlotRasp tiles and calls PreparaRasp, which gets a card from GeneratorRaspadinha, shows its
 * figures and records each line's figures in plna. Each opened cover calls calcpre, and the tenth
 * call highlights the winning line and starts TransferePremio. TransferePremio counts the prize up
 * and moves it into premio, then pagaSai hands the total to MainScript. jogar either opens all
 * remaining covers at once or, once podeJogar is false and jogando is false, starts a new round.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class ScriptMainRasp : MonoBehaviour
{
    public GeneratorRaspadinha gen;
    
    public MainScript scriptMain;

    public Database dbase;

    /// <summary>
    /// Counts calcpre calls: PreparaRasp adds one and each of the nine covers adds one, so the
    /// tenth call triggers the payout and resets the count to 0.
    /// </summary>
    public int quadrosRaspados;

    public Transform[] posTampa;
    private GameObject[] tampasSlosts;
    public GameObject tampSlots;

    public TMP_Text txtGanho;
    public TMP_Text txtCredito;
    public TMP_Text txtPremio;

    public AudioClip[] efeitos;
    public AudioSource audioPlay;

    /// <summary>
    /// valorGaho is the amount counted in txtGanho, premio the running total shown in txtPremio,
    /// and valorTotal the final total passed to MainScript.
    /// </summary>
    private int valorGaho;
    private int nBonus;
    private int credito;
    private int premio;
    private int valorTotal;
    private bool pagando;
    private bool jogando;

    

    

    /// <summary>
    /// Tiles in row-major order: slots[r, c] is the object named rslot_(3r + c).
    /// </summary>
    public SlotRasp[,] slots = new SlotRasp[3, 3];

    public int[,] plna = new int[9, 3];
    public int[,] slotTileValues = new int[3, 3];



    public int[,] slotLinhas = new int[9, 3];

    /// <summary>
    /// True while covers remain to be opened; jogar uses it to choose between opening every cover
    /// and starting a new round.
    /// </summary>
    bool podeJogar = true;

    void Awake()
    {
        scriptMain = FindObjectOfType(typeof(MainScript)) as MainScript;
        dbase = new Database();
        gen = GeneratorRaspadinha.GetInstance();
    }

    void Start()
    {
        audioPlay = GameObject.Find("Sons").GetComponent<AudioSource>();

        valorGaho = 0;
        premio = 0;
        txtPremio.text = string.Empty + premio.ToString();
        // The first round starts as soon as the scene starts.
        initSlot();

    }

    void Update()
    {

    }

    void PreparaRasp()
    {
        
        // gen.slotVal, gen.premios and gen.nBonus are valid only after this call returns.
        gen.GeneratorSlost();

        // Array.Copy treats both 3x3 arrays as nine elements in row-major order, so
        // slotTileValues[r, c] ends up equal to gen.slotVal[r, c].
        System.Array.Copy(gen.slotVal, 0, slotTileValues, 0, gen.slotVal.Length);
     
        for (int x = 0; x < 3; x++)
        {
            SetSlot(x, slotTileValues[x, 0], slotTileValues[x, 1], slotTileValues[x, 2]);
        }


        for (int x = 0; x<8; x++ )
        {
            for(int i=0; i<3; i++)
            {
                plna[x, i] = slotTileValues[i, slotLinhas[x, i]];
            }
        }

        nBonus = gen.nBonus;

        valorGaho = 0;
        StopAnimTxtGanho();
        StopAnimSlots();
        // Counts as the first of the ten calcpre calls needed before payout.
        calcpre();
    }

    /// <summary>
    /// While covers remain, opens each one still present. A cover destroyed by AbreRasp compares
    /// equal to null afterwards in Unity, so covers already scratched are skipped. Otherwise it
    /// starts a new round, unless a round started here is still waiting for its payout to end.
    /// </summary>
    public void jogar()
    {
        if (podeJogar)
        {
            for (int x = 0; x < 9; x++)
            {
                if (tampasSlosts[x] != null)
                {
                    tampasSlosts[x].GetComponent<RasparScript>().AbreRasp();

                }
            }
            podeJogar = false;
        }
        else
        {
            if (!jogando)
            {
                jogando = true;
                initSlot();
            }
            
        }

    }
    void initSlot()
    {
        
        podeJogar = true;
        // Each round instantiates nine new covers, one under each posTampa anchor, at unit local
        // scale.
        tampasSlosts = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            GameObject obj = Instantiate(tampSlots, posTampa[i].transform.position, Quaternion.identity);
            obj.transform.parent = posTampa[i].transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            tampasSlosts[i] = obj;
        }




        
        slots[0, 0] = GameObject.Find("rslot_0").GetComponent<SlotRasp>();
        slots[0, 1] = GameObject.Find("rslot_1").GetComponent<SlotRasp>();
        slots[0, 2] = GameObject.Find("rslot_2").GetComponent<SlotRasp>();
        slots[1, 0] = GameObject.Find("rslot_3").GetComponent<SlotRasp>();
        slots[1, 1] = GameObject.Find("rslot_4").GetComponent<SlotRasp>();
        slots[1, 2] = GameObject.Find("rslot_5").GetComponent<SlotRasp>();
        slots[2, 0] = GameObject.Find("rslot_6").GetComponent<SlotRasp>();
        slots[2, 1] = GameObject.Find("rslot_7").GetComponent<SlotRasp>();
        slots[2, 2] = GameObject.Find("rslot_8").GetComponent<SlotRasp>();
        Debug.Log("SLOTS" + slots.Length);

        slotLinhas[0, 0] = 0;
        slotLinhas[0, 1] = 0;
        slotLinhas[0, 2] = 0;
        slotLinhas[1, 0] = 1;
        slotLinhas[1, 1] = 1;
        slotLinhas[1, 2] = 1;
        slotLinhas[2, 0] = 2;
        slotLinhas[2, 1] = 2;
        slotLinhas[2, 2] = 2;
        slotLinhas[3, 0] = 0;
        slotLinhas[3, 1] = 1;
        slotLinhas[3, 2] = 2;
        slotLinhas[4, 0] = 0;
        slotLinhas[4, 1] = 1;
        slotLinhas[4, 2] = 2;
        slotLinhas[5, 0] = 0;
        slotLinhas[5, 1] = 1;
        slotLinhas[5, 2] = 2;
        slotLinhas[6, 0] = 0;
        slotLinhas[6, 1] = 1;
        slotLinhas[6, 2] = 2;
        slotLinhas[7, 0] = 2;
        slotLinhas[7, 1] = 1;
        slotLinhas[7, 2] = 0;
      
       


        // Setup has to finish first, because PreparaRasp writes tiles through slots and reads
        // slotLinhas.
        PreparaRasp();
    }

    /// <summary>
    /// Shows random figures 0-9 on every tile without touching the generated card.
    /// </summary>
    public void RandSlot()
    {
        for (int i = 0; i < 3; i++)
        {
            SetSlot(i, UnityEngine.Random.Range(0, 10), UnityEngine.Random.Range(0, 10), UnityEngine.Random.Range(0, 10));
        }
    }


    /// <summary>
    /// Sets the three tiles of first index n to sprite indices n2, n3 and n4.
    /// </summary>
    public void SetSlot(int n, int n2, int n3, int n4)
    {
        slots[n, 0].UpdateSprite(n2);
        slots[n, 1].UpdateSprite(n3);
        slots[n, 2].UpdateSprite(n4);
    }

    /// <summary>
    /// Payout starts only on the tenth call, which is one from PreparaRasp plus one per opened
    /// cover. It highlights each recorded winning line, and GeneratorSlost allows only one.
    /// </summary>
    public void calcpre()
    {
        quadrosRaspados++;
        if(quadrosRaspados >= 10){
            quadrosRaspados = 0;
            for (int i = 0; i < gen.premios.Count; i++)
            {
                

                Debug.Log("LINHA: " + gen.premios[i].linha + " VALOR: " + gen.premios[i].valor);

                this.ShowAnimSlotWin(plna, gen.premios[i].linha, gen.premios[i].valor);
                
            }
            StartAnimTxtGanho();
            
        }
        
    }

    public void ShowAnimSlotWin(int[,] plna, int linha, int figura)
    {
        Debug.Log("ANIMANDO");

        for (int i = 0; i < 3; i++)
        {
            if (linha < 3 || linha > 5)
            {
                Debug.Log("NUM> " + i + "Plana> "+plna[linha, i]);
                if (plna[linha, i] == figura)
                {
                    slots[i, slotLinhas[linha, i]].StartAnimaSlots();
                }
            }
            else
            {
                for(int x=0; x<3; x++){
                    slots[linha - 3, slotLinhas[linha,i]].StartAnimaSlots();
                }
                
            }
        }
        
    }

    private void StopAnimSlots()
    {
        
            for (int i = 0; i < 3; i++)
            {
                slots[i,0].StopAnimaSlots();
                slots[i,1].StopAnimaSlots();
                slots[i,2].StopAnimaSlots();
            }
        
    }

    private void StartAnimTxtGanho()
    {
        StartCoroutine(TransferePremio());
        Debug.Log("valor bônus "+nBonus);
    }
    /// <summary>
    /// Counts the win up in txtGanho by 1 every 0.1 s for nBonus steps, waits 2 s, then counts it
    /// back down while premio grows by 100 per step. It then plays the closing clip and reports the
    /// total through pagaSai. Example: nBonus 40 counts up to 40, leaves premio at 4000 and takes
    /// about 16 s (1 + 4 + 2 + 4 + 3 + 2).
    /// </summary>
    IEnumerator TransferePremio()
    {
        yield return new WaitForSeconds(1);
        txtGanho.gameObject.SetActive(true);
        txtGanho.GetComponent<Animator>().enabled = true;
        txtGanho.text = valorGaho.ToString("N2");
        audioPlay.clip = efeitos[2];
        pagando = true;
        for(int i = 0; i < nBonus; i++){
            yield return new WaitForSeconds(0.1f);
            valorGaho += 1;
            txtGanho.text = "R$ " +valorGaho.ToString("N2");
            audioPlay.Play();
        }
        yield return new WaitForSeconds(2);
        for(int i = 0; i < nBonus; i++){
            yield return new WaitForSeconds(0.1f);
            valorGaho -= 1;
            premio += 100;
            txtPremio.text = string.Empty + premio.ToString();
            txtGanho.text = "R$ " +valorGaho.ToString("N2");
            audioPlay.Play();
        }
        yield return new WaitForSeconds(3);
        audioPlay.clip = efeitos[3];
        audioPlay.Play();
        yield return new WaitForSeconds(2);
        // The total is saved before premio is reset, because pagaSai reports valorTotal.
        valorTotal = premio;
        premio = 0;
        valorGaho = 0;
        txtPremio.text = string.Empty + premio.ToString();
        StopAnimTxtGanho();
        // Clearing jogando lets jogar start another round.
        jogando = false;
        pagando = false;
        pagaSai();
    }

    private void StopAnimTxtGanho()
    {
        
            txtGanho.GetComponent<Animator>().enabled = false;
            txtGanho.gameObject.SetActive(false);
   
    }

    /// <summary>
    /// Destroys every object tagged rapadinha, switches variaveis.curScene back to
    /// variaveis.mainScene, then tells MainScript to leave this mode and credit valorTotal.
    /// </summary>
    public void pagaSai() {


        GameObject[] file = GameObject.FindGameObjectsWithTag("rapadinha");
        foreach (GameObject bb in file)
        {
            Destroy(bb);
        }

        variaveis.curScene = variaveis.mainScene;
        scriptMain.ExitRaspadinha(255, "Raspadinha");
        scriptMain.SetPremio(valorTotal);
        
    }
}
