/*
 * Runs a bonus round of twelve strawberries laid out in a 4×3 grid. Start gives each strawberry a
 * shuffled prize index, and the player opens them one at a time, either by touch or by moving a
 * selector with keys. Each winning strawberry adds its value, times the bet and the bonus
 * multiplier, to moraPremio, and the first ending strawberry closes the round. Update polls every
 * frame: monitora releases the abrindo lock after a win animation ends, drawTexts refreshes the
 * labels and onKey reads input. On an ending pick, paga moves the total to main in chunks, then
 * Sai destroys the round and returns control to main.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScriptMorangoShow : MonoBehaviour
{

// VAR MORANGO
    public GameObject seletor;

    /// <summary>
    /// Current world position of the selector; onKey moves it in 1.6-unit steps and advances
    /// morIndex with it.
    /// </summary>
    public Vector2 morPos;

    /// <summary>
    /// stX and stY are the top-left cell, where the selector starts and where it wraps back to.
    /// </summary>
    public float stX;

    float stY;

    /// <summary>
    /// Column limit: once x is no longer below mX, the next step starts a new row. mY plus 1.6 is
    /// the threshold for the last row.
    /// </summary>
    public float mX;

    float mY;


    /// <summary>
    /// Index 0–11 of the selected strawberry, counted row by row, so row 1 column 2 is 1×4+2 = 6.
    /// </summary>
    public int morIndex;

    // VAR Textos
    public Text txtCredito;
    public Text txtBonus;

    public Text txtPremio;

    public Text[] premios = new Text[12];

    public Animator[] morango = new Animator[12];
    /// <summary>
    /// Marks opened strawberries, so opening the same one again changes nothing.
    /// </summary>
    public bool[] aberto = new bool[12];

    /// <summary>
    /// One entry per strawberry, used as an index into moraPrizeValues; an entry of 6 or more pays
    /// nothing and ends the round.
    /// </summary>
    public int[] moraPrizes;
    public int[] moraPrizeValues;

    /// <summary>
    /// Running total not yet handed to main; paga counts it down to zero.
    /// </summary>
    public int moraPremio;
    public MainScript main;

    /// <summary>
    /// Set when a strawberry opens and cleared by monitora only after a win animation ends, so keys
    /// and touch are ignored meanwhile. After an ending pick it stays set until the round is
    /// destroyed.
    /// </summary>
    public bool abrindo;

    /// <summary>
    /// Value of the last winning strawberry, which monitora writes under it.
    /// </summary>
    public int curPremio;
    public Database dbase = new Database();

    public AudioSource sndFim;
    public AudioSource sndPremio;
    public AudioSource sndMusic;
    /// <summary>
    /// Counts every call to abreMorango, including taps on a strawberry that is already open.
    /// </summary>
    public int escolhas;

    InterfaceController interfController;

    /// <summary>
    /// In-place Fisher–Yates shuffle. Random.Range with int bounds excludes the maximum, so r falls
    /// in [i, Length-1] and every ordering is equally likely.
    /// </summary>
    void shuffle(int[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            int tmp = texts[i];
            int r = UnityEngine.Random.Range(i, texts.Length);

            texts[i] = texts[r];
            texts[r] = tmp;
        }
    }

    //START
    void Start()
    {
        interfController = new InterfaceController();
        Application.targetFrameRate = 24;
        main = GameObject.Find("Main Camera").GetComponent<MainScript>();
        // Value by prize index: 0 pays 2, 1 pays 5, up to 5 paying 100; 6 pays 0 and is the ending
        // strawberry.
        moraPrizeValues = new int[] { 2, 5, 10, 20, 50, 100, 0 };
        // Default layout: eleven paying strawberries and one ending one.
        moraPrizes = new int[] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 6 };
        
        // When downDificult(0) is true, the single-ending layout is kept whatever the multiplier.
        if (dbase.downDificult(0))
        {
            moraPrizes = new int[] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 6 };
        }
        else if (main.bonusToCall[0] == 2)
        {
            // Range(0, 10) gives 0–9, so rand > 6 means 7, 8 or 9, a 30% chance. That layout keeps
            // the 100 prize; the other drops it in favour of a second 20. Both have three ending
            // strawberries.
            int rand = UnityEngine.Random.Range(0, 10);
            if (rand > 6)
            {
                moraPrizes = new int[] { 0, 0, 1, 1, 2, 2, 3, 6, 4, 6, 5, 6 };
            }
            else
            {
                moraPrizes = new int[] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 6, 6, 6 };
            }
        }
        else if (main.bonusToCall[0] > 2)
        {
            // A multiplier above 2 leaves five ending strawberries and seven paying ones.
            moraPrizes = new int[] { 0, 0, 1, 1, 2, 2, 3, 6, 6, 6, 6, 6 };
        }

        sndFim = GameObject.Find("sndFim").GetComponent<AudioSource>();
        sndPremio = GameObject.Find("sndPremio").GetComponent<AudioSource>();
        sndMusic = GameObject.Find("bgm").GetComponent<AudioSource>();
        // Background music keeps playing only with interface type 0.
        if (dbase.GetTipoInterf() != 0)
        {
            sndMusic.Stop();
        }
        // The shuffle runs after the layout is chosen, so prize positions change every round.
        shuffle(moraPrizes);
        for (int index = 0; index < 12; index++)
        {
            // Scene objects must be named morango_0…morango_11 and txtPremio_0…txtPremio_11; the
            // array index matches morIndex.
            morango[index] = GameObject.Find("morango_" + index).GetComponent<Animator>();
            premios[index] = GameObject.Find("txtPremio_" + index).GetComponent<Text>();
            premios[index].text = string.Empty;
        }

        seletor = GameObject.Find("morsel");
        seletor.SetActive(main.keyboard);
        txtBonus.text = "0";
        // Grid geometry: columns at x = -2.324, -0.724, 0.876 and 2.476 (the last is not below
        // 2.47), rows at y = 1.279, -0.321 and -1.921. That makes 4×3 = 12 cells.
        stX = -2.324f;
        stY = 1.279f;
        mX = 2.47f;
        mY = -1.925f;

        morPos.x = stX;
        morPos.y = stY;

        seletor.transform.position = morPos;
        morIndex = 0;
    }



    void abreMorango()
    {
        escolhas++;
        // On the first pick, an ending prize is swapped with the first paying entry among indexes
        // 0–10. Every layout has paying entries there, so the first pick pays.
        if (escolhas == 1 && moraPrizes[morIndex] >= 6)
        {
            bool cl = false;
            for (int i = 0; i < 11 && !cl; i++)
            {
                if (moraPrizes[i] < 6)
                {
                    int temp = moraPrizes[morIndex];
                    moraPrizes[morIndex] = moraPrizes[i];
                    moraPrizes[i] = temp;
                    cl = true;
                    Debug.Log("NÃO DEIXOU PERDER NA PRIMEIRA ESCOLHA");
                }
            }
        }
        // A repeat tap on an opened strawberry only increments escolhas.
        if (!aberto[morIndex])
        {
            aberto[morIndex] = true;
            abrindo = true;
            if (moraPrizes[morIndex] >= 6)
            {
                sndFim.Play();
                morango[morIndex].SetInteger("state", 2);
                // paga runs only when something was won and calls Sai itself; with nothing won,
                // the round goes straight to Sai.
                if (moraPremio > 0)
                {
                    StartCoroutine(paga());
                }
                else
                {
                    StartCoroutine(Sai());
                }
            }
            else
            {
                sndPremio.Play();
                morango[morIndex].SetInteger("state", 1);
                // Example: prize index 3 (20) with apBet 2 and bonusToCall[0] 3 gives 20×2×3 =
                // 120.
                int valorMorango = moraPrizeValues[moraPrizes[morIndex]] * main.apBet * main.bonusToCall[0];
                moraPremio = moraPremio + valorMorango;
                curPremio = valorMorango;
                Debug.Log("Valor no Morango: " + valorMorango);


            }
        }
    }

    /// <summary>
    /// Hands moraPremio to main.IncreasePremio in decreasing chunks, one every 0.05 s, then starts
    /// Sai. It is started only with a positive total.
    /// </summary>
    public IEnumerator paga()
    {
        int i = moraPremio;
        while (true)
        {
            int inc;
            // Chunk size depends on what remains. Example 175: 100 → 75, 50 → 25, 10 → 15, 10 → 5,
            // then 1 five times, for nine steps in all.
            if (i > 500)
            {
                inc = 500;
            }
            else if (i > 100)
            {
                inc = 100;
            }
            else if (i > 50)
            {
                inc = 50;
            }
            else if (i > 10)
            {
                inc = 10;
            }
            else
            {
                inc = 1;
            }
            try
            {
                main.IncreasePremio(inc);
                i = i - inc;
                // Writing each step back to moraPremio lets the label show the remaining amount.
                moraPremio = i;
                txtBonus.text = moraPremio.ToString();
                if (i < 1)
                {
                    break;
                }
                yield return new WaitForSeconds(0.05f);
            }
            finally { }
        }
        StartCoroutine(Sai());
    }
    void monitora()
    {
        // The win animation is over when layer 0 is past normalizedTime 1 and not in a transition.
        // Only state 1 (win) releases the lock; state 2 (end) never does.
        if (morango[morIndex].GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f && !morango[morIndex].IsInTransition(0) && morango[morIndex].GetInteger("state") == 1)
        {
            txtBonus.text = moraPremio.ToString();
            // The value is written only once per strawberry, even though this check passes on
            // every later frame.
            if (premios[morIndex].text == string.Empty)
            {
                premios[morIndex].text = curPremio.ToString();
            }
            abrindo = false;
        }
    }

    void setMorPos()
    {
        seletor.transform.position = morPos;
    }

    void drawTexts()
    {

        txtPremio.text = main.GetPremio().ToString();
        txtCredito.text = main.credito.ToString();
    }

    /// <summary>
    /// Waits 2.5 s, then destroys every object tagged "morango", restores curScene to mainScene and
    /// tells main the round has ended.
    /// </summary>
    public IEnumerator Sai()
    {
        yield return new WaitForSeconds(2.5f);
        GameObject[] allObjetcs = GameObject.FindGameObjectsWithTag("morango");
        foreach (var objeto in allObjetcs)
        {
            Destroy(objeto);
        }
        variaveis.curScene = variaveis.mainScene;
        main.ExitMorango("morango");
    }

    void abre_no_touch(int n)
    {
        StartCoroutine(fix_no_touch(n));
    }

    /// <summary>
    /// Touch entry: after a 0.1 s delay it opens strawberry n unless an opening is still in
    /// progress.
    /// </summary>
    IEnumerator fix_no_touch(int n)
    {
        yield return new WaitForSeconds(0.1f);
        if (!abrindo)
        {
            morIndex = n;
            abreMorango();
        }
    }

    void onKey()
    {
        // Key codes come from the interf table row for the current interface type: column 10
        // opens, and each of columns 1–5 moves the selector forward.
        if (!abrindo && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 10]))
        {
            abreMorango();
        }

        if (!abrindo && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 1])
        || !abrindo && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 2])
        || !abrindo && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 3])
        || !abrindo && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 4])
        || !abrindo && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 5])
          )
        {
            // Moves right, drops to the next row at the last column, and wraps to cell 0 after the
            // last row. Row test: -0.321 > -0.325 moves down, -1.921 is not, so it wraps.
            if (morPos.x < mX)
            {
                morPos.x = morPos.x + 1.6f;
                morIndex++;
            }
            else
            {
                if (morPos.y > mY + 1.6f)
                {
                    morPos.x = stX;
                    morPos.y = morPos.y - 1.6f;
                    morIndex++;
                }
                else
                {
                    morPos.x = stX;
                    morPos.y = stY;
                    morIndex = 0;
                }
            }
            setMorPos();
        }
    }

    void Update()
    {
        monitora();
        drawTexts();
        onKey();
    }
}
