/*
 * Runs a bingo round on up to four 15-number cards drawn from 1 to 90, with its state shared
 * through public fields and the static varcolorHot flags. setNumeros deals the cards and hands
 * them to raffleManager. joga charges the stake and starts sortea, which takes the draw order from
 * raffleManager and launches one doClone per ball until 33 are out. verExtra then offers extra
 * balls, bought through cExtra and doExtra, or starts doPagamento, which counts the prize into
 * credito and saves it through dbase. Update polls the server, reads the keyboard and redraws the
 * credit, bet and jackpot texts every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HotBingo : MonoBehaviour
{
    /// <summary>
    /// Starts as pt-BR and is replaced in Start from the saved country. It is used to format the
    /// jackpot and the cash-out amount as currency.
    /// </summary>
    public CultureInfo ci = CultureInfo.CreateSpecificCulture("PT-BR");

    public Transform game;

    public Piao piao;

    public GameObject fundo1;

    public GameObject fundo2;

    public GameObject fundo3;

    public GameObject fundo4;

    public GameObject Cartela_1;

    public GameObject Cartela_2;

    public GameObject Cartela_3;

    public GameObject Cartela_4;

    public Text txtBola;

    public Text txte_price;

    public GameObject frameExtra;

    public GameObject btnJoga;

    public GameObject btnTurbo;

    public GameObject btnAposta;

    public GameObject btnTroca;

    public GameObject btnAuto;

    public GameObject btnMenu;

    public GameObject pgtScreen;

    public Text pgtCredito;

    public Text pgtDinheiro;

    public bool sPgt;

    private ServerGame server;

    /// <summary>
    /// Holds the draw order indexed by sorteadas. setNumeros fills it with the 60 dealt numbers,
    /// while sortea and cancelaExtra replace it with the arrays from raffleManager.
    /// </summary>
    public int[] bolas = new int[60];

    /// <summary>
    /// Filled with 1..90 in Start and shuffled in place on each deal, so each deal starts from the
    /// previous order.
    /// </summary>
    public int[] numeros = new int[90];

    public string pais;

    public int cliques;

    public int comprou;

    /// <summary>
    /// Current jackpot value. Update shows it divided by 100 as currency, and SetAcumulado grows it
    /// by a share of each stake.
    /// </summary>
    public double acumMin;

    [Header("Objects")]
    public Database dbase;

    public double acupor;

    /// <summary>
    /// Credits inserted but not yet added to credito. They are kept as a fraction because each
    /// insert is divided by the centavos value, and FixEntrada adds the whole part.
    /// </summary>
    public double eFix;

    /// <summary>
    /// Countdown of preFix steps before inserted credits are flushed. Each poeCredito sets it back
    /// to 33, so the flush waits until inserts stop.
    /// </summary>
    public int waiter;

    /// <summary>
    /// Number of open cards (1 to 4), kept in step with cart1a..cart4a by abre_fecha. It multiplies
    /// aposta to give valorAposta.
    /// </summary>
    public int cartelas = 4;

    public bool cart1a;

    public bool cart2a;

    public bool cart3a;

    public bool cart4a;

    public bool modoAuto;

    public GameObject clone;

    public GameObject bola1;

    public GameObject bola2;

    public GameObject bola3;

    public GameObject bola4;

    public GameObject bola5;

    public GameObject bola6;

    public GameObject bola7;

    public GameObject bola8;

    public GameObject bola9;

    public GameObject startPos;

    public myPathHot cScript;

    public Transform lastClone;

    /// <summary>
    /// Alternates between 0 and 1 on each doClone to choose the side: the prefab pair, the animator
    /// and the path direction.
    /// </summary>
    public int vez;

    /// <summary>
    /// Number of balls drawn this round. doClone reads bolas at this index before incrementing it,
    /// so it is also the next index to draw.
    /// </summary>
    public int sorteadas;

    /// <summary>
    /// True while balls are being drawn. joga uses it to tell a press during a running draw from a
    /// press after a finished one.
    /// </summary>
    public bool naometoque;

    /// <summary>
    /// Set true whenever the board is ready for a new round and false while a draw runs.
    /// </summary>
    public bool novarodada;

    public GameObject globo;

    public GameObject boca;

    public GameObject bolao;

    public Animator bolaoAnim;

    public Animator cloneAnim;

    public Animator cloneAnim2;

    /// <summary>
    /// Set when a round starts and cleared by reset. While it is set, Joga clears the board instead
    /// of starting a new round.
    /// </summary>
    public bool limpar;

    public Transform fim;

    public Transform fim2;

    public Transform fim3;

    public Transform fim4;

    /// <summary>
    /// Makes sure only one repeating extraInf invoke runs during an extra offer.
    /// </summary>
    public bool invocou;

    /// <summary>
    /// Starting x positions of fim..fim4, recorded in Start so reset can move them back.
    /// </summary>
    public float posF;

    public float posF2;

    public float posF3;

    public float posF4;

    public GameObject extra;

    public Text txtAcumulado;

    public Text txtAposta;

    public CartelaHot Cartela1;

    public CartelaHot Cartela2;

    public CartelaHot Cartela3;

    public CartelaHot Cartela4;

    public int credito;

    public int aposta;

    public int valorAposta;

    /// <summary>
    /// True while an extra ball is on offer. While it is set, Joga acts as Cancela and Turbo acts
    /// as Extra.
    /// </summary>
    public bool TemExtra;

    public GameObject[] Extras;

    /// <summary>
    /// Extras bought this round. It selects the prefab in Extras, the slot passed to setCompra and,
    /// in cancelaExtra, the offset back to the first extra.
    /// </summary>
    public int extracnt;

    public Text txtBingo;

    public Text txtDupla;

    public Text txtLinha;

    public Text txtCanto;

    public Text txtInfo;

    public Text txtCredito;

    /// <summary>
    /// True from the start of a round until its payment ends. It blocks new rounds, bet changes,
    /// reshuffles and card toggles.
    /// </summary>
    public bool pagando;

    /// <summary>
    /// The running payment coroutine, kept so pagaPendente can finish it by hand before a scene
    /// change. sortea sets it to null at the start of each round.
    /// </summary>
    private IEnumerator pagamento;

    public GameObject tampa;

    public Text txtJoga;

    public Text txtAuto;

    public Text txtTurbo;

    /// <summary>
    /// Current total prize: each card's premio times aposta. SetPremio also writes it to
    /// PlayerPrefs.
    /// </summary>
    public int premio;

    /// <summary>
    /// Set in joga when the draw is paused (varcolorHot.mult times the stake) and cleared by reset.
    /// </summary>
    public int premioPiao;

    public bool turbo;

    [Header("AudioSource")]
    public AudioSource sndBola;

    public AudioSource sndExtra;

    public Transform extraFim1;

    public Transform extraFim2;

    public Transform extraFim3;

    public Transform extraFim4;

    public Transform extraFim5;

    public Transform extraFim6;

    public Transform extraFim7;

    public Transform extraFim8;

    public Transform extraFim9;

    public GameObject extraX1;

    public GameObject extraX2;

    public GameObject extraX3;

    public GameObject extraX4;

    public GameObject extraX5;

    public GameObject extraX6;

    public GameObject extraX7;

    public GameObject extraX8;

    public GameObject extraX9;

    public AudioSource beep;

    /// <summary>
    /// compro1..compro9 record which of the nine extra slots were bought this round. cancelaExtra
    /// reveals only the slots not bought.
    /// </summary>
    public bool compro1;

    public bool compro2;

    public bool compro3;

    public bool compro4;

    public bool compro5;

    public bool compro6;

    public bool compro7;

    public bool compro8;

    public bool compro9;

    public RaffleManager raffleManager;

    /// <summary>
    /// False until the first deal finishes. Every input handler that checks it ignores presses
    /// until then.
    /// </summary>
    private bool cardsStarted;

    /// <summary>
    /// Set when a round is paid for and cleared by reset. It keeps cards from being opened or
    /// closed in between.
    /// </summary>
    private bool Jogou;

    /// <summary>
    /// True while a bought extra is being drawn, plus one second after it. It blocks a second
    /// purchase and Cancela.
    /// </summary>
    private bool comproux;

    public Animator bola1anim;

    public Animator bola2anim;

    /// <summary>
    /// The four sorted card lists from the latest deal, in card order, as passed to
    /// raffleManager.SetCards.
    /// </summary>
    public List<List<int>> cards = new List<List<int>>();

    /// <summary>
    /// Runs when the player declines extras. It reloads bolas from raffleManager and places a still
    /// ball for each unbought slot at that slot's extraFim position, shown with its extraX marker.
    /// Example: after two extras, sorteadas is 35 and extracnt is 2, so inicio is 33 and slot 3
    /// shows bolas[36], the index a third doExtra would have used. Each ball is tagged "clone" so
    /// reset destroys it.
    /// </summary>
    private void cancelaExtra()
    {
        bolas = raffleManager.GetAllRaffledNumbers().ToArray();
        extra.SetActive(true);
        // Count of balls drawn before the first extra was bought.
        int inicio = sorteadas - extracnt;
        if (!compro1)
        {
            // Each unbought slot shows the ball it would have drawn. Slot k reads bolas[inicio
            // + k], the index doExtra would have written, so bolas must reach inicio + 9.
            int cor = bolas[inicio + 1];
            clone = Instantiate(Extras[0], extraFim1.position, extraFim1.rotation);
            AdjustCloneScale(clone);
            myPathHot score = clone.GetComponent<myPathHot>();
            score.cor = cor;
            clone.tag = "clone";
            extraX1.SetActive(true);
        }
        if (!compro2)
        {
            int cor2 = bolas[inicio + 2];
            clone = Instantiate(Extras[1], extraFim2.position, extraFim2.rotation);
            AdjustCloneScale(clone);
            myPathHot score2 = clone.GetComponent<myPathHot>();
            score2.cor = cor2;
            clone.tag = "clone";
            extraX2.SetActive(true);
        }
        if (!compro3)
        {
            int cor3 = bolas[inicio + 3];
            clone = Instantiate(Extras[2], extraFim3.position, extraFim3.rotation);
            AdjustCloneScale(clone);
            myPathHot score3 = clone.GetComponent<myPathHot>();
            score3.cor = cor3;
            clone.tag = "clone";
            extraX3.SetActive(true);
        }
        if (!compro4)
        {
            int cor4 = bolas[inicio + 4];
            clone = Instantiate(Extras[3], extraFim4.position, extraFim4.rotation);
            AdjustCloneScale(clone);
            myPathHot score4 = clone.GetComponent<myPathHot>();
            score4.cor = cor4;
            clone.tag = "clone";
            extraX4.SetActive(true);
        }
        if (!compro5)
        {
            int cor5 = bolas[inicio + 5];
            clone = Instantiate(Extras[4], extraFim5.position, extraFim5.rotation);
            AdjustCloneScale(clone);
            myPathHot score5 = clone.GetComponent<myPathHot>();
            score5.cor = cor5;
            clone.tag = "clone";
            extraX5.SetActive(true);
        }
        if (!compro6)
        {
            int cor6 = bolas[inicio + 6];
            clone = Instantiate(Extras[5], extraFim6.position, extraFim6.rotation);
            AdjustCloneScale(clone);
            myPathHot score6 = clone.GetComponent<myPathHot>();
            score6.cor = cor6;
            clone.tag = "clone";
            extraX6.SetActive(true);
        }
        if (!compro7)
        {
            int cor7 = bolas[inicio + 7];
            clone = Instantiate(Extras[6], extraFim7.position, extraFim7.rotation);
            AdjustCloneScale(clone);
            myPathHot score7 = clone.GetComponent<myPathHot>();
            score7.cor = cor7;
            clone.tag = "clone";
            extraX7.SetActive(true);
        }
        if (!compro8)
        {
            int cor8 = bolas[inicio + 8];
            clone = Instantiate(Extras[7], extraFim8.position, extraFim8.rotation);
            AdjustCloneScale(clone);
            myPathHot score8 = clone.GetComponent<myPathHot>();
            score8.cor = cor8;
            clone.tag = "clone";
            extraX8.SetActive(true);
        }
        if (!compro9)
        {
            int cor9 = bolas[inicio + 9];
            clone = Instantiate(Extras[8], extraFim9.position, extraFim9.rotation);
            AdjustCloneScale(clone);
            myPathHot score9 = clone.GetComponent<myPathHot>();
            score9.cor = cor9;
            clone.tag = "clone";
            extraX9.SetActive(true);
        }
         // The offer frame and price are hidden once the unbought balls are shown.
         frameExtra.SetActive(false);
        txte_price.text = string.Empty;
    }
    /// <summary>
    /// The clone is parented under game before it is scaled, so the fixed scale applies relative to
    /// game. Every spawned ball goes through this method.
    /// </summary>
    private void AdjustCloneScale(GameObject clone)
    {
        clone.transform.SetParent(game);
        clone.transform.localScale = Vector3.one * 0.006483411f;
    }

    private void setTxtAcumulado(bool aberto)
    {
        if (aberto)
        {
        }
    }

    /// <summary>
    /// Joga and Turbo are disabled only once a round has started (limpar). Auto stays usable in
    /// auto mode so the player can stop it. Bet and card change are always disabled.
    /// </summary>
    private void desableButton()
    {
        if (limpar)
        {
            btnJoga.GetComponent<Button>().interactable = false;
            btnTurbo.GetComponent<Button>().interactable = false;
        }
        if (!modoAuto)
        {
            btnAuto.GetComponent<Button>().interactable = false;
        }
        btnAposta.GetComponent<Button>().interactable = false;
        btnTroca.GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// Joga and Turbo are not touched here; sortea enables them. Bet and card change return only
    /// outside auto mode.
    /// </summary>
    private void enableButton()
    {
        btnAuto.GetComponent<Button>().interactable = true;
        if (!modoAuto)
        {
            btnAposta.GetComponent<Button>().interactable = true;
            btnTroca.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Clears a finished round so the next Joga starts a new one. It destroys every object tagged
    /// "clone" (drawn and extra balls) and moves the fim markers back. It resets the cards,
    /// counters, purchase flags and the static varcolorHot flags. Credit and prize are left
    /// unchanged.
    /// </summary>
    private void reset()
    {
        GameObject[] array = GameObject.FindGameObjectsWithTag("clone");
        foreach (GameObject obj in array)
        {
            Destroy(obj);
        }
        frameExtra.SetActive(false);
        txte_price.text = string.Empty;
        turbo = false;
        extracnt = 0;
        naometoque = false;
        novarodada = true;
        limpar = false;
        sorteadas = 0;
        Vector3 position = fim.position;
        position.x = posF;
        fim.position = position;
        position = fim2.position;
        position.x = posF2;
        fim2.position = position;
        position = fim3.position;
        position.x = posF3;
        fim3.position = position;
        position = fim4.position;
        position.x = posF4;
        fim4.position = position;
        vez = 0;
        Cartela1.reset();
        Cartela2.reset();
        Cartela3.reset();
        Cartela4.reset();
        TemExtra = false;
        invocou = false;
        txtJoga.text = "Joga";
        txtTurbo.text = "Turbo";
        extraX1.SetActive(false);
        extraX2.SetActive(false);
        extraX3.SetActive(false);
        extraX4.SetActive(false);
        extraX5.SetActive(false);
        extraX6.SetActive(false);
        extraX7.SetActive(false);
        extraX8.SetActive(false);
        extraX9.SetActive(false);
        varcolorHot.pausa = false;
        varcolorHot.parou = false;
        varcolorHot.mult = 0;
        premioPiao = 0;
        compro1 = false;
        compro2 = false;
        compro3 = false;
        compro4 = false;
        compro5 = false;
        compro6 = false;
        compro7 = false;
        compro8 = false;
        compro9 = false;
        extra.SetActive(false);
        Jogou = false;
    }


    private void limpaClones()
    {
    }

    /// <summary>
    /// Server activity is reset before the cardsStarted check, so the press counts as activity even
    /// when it is ignored. A new deal is refused while a round or payment is in progress.
    /// </summary>
    private void numera()
    {
        server.resetActivity();
        if (!cardsStarted) return;
        if (!pagando)
        {
            StartCoroutine(setNumeros());
        }
    }

    /// <summary>
    /// Deals new cards by shuffling numeros and giving card 1 the first 15 numbers, card 2 the next
    /// 15, and so on. So 60 of the 90 numbers are in play and no number appears on two cards. Each
    /// card's numbers are sorted ascending before setNum. Example: if the shuffled numbers start
    /// 42, 7, 88, ..., card 1's slice is stored as 7, 42, 88, and so on.
    /// </summary>
    private IEnumerator setNumeros()
    {
        int[] num = new int[90];
        int[] sorted = new int[15];
        int[] sorted2 = new int[15];
        int[] sorted3 = new int[15];
        int[] sorted4 = new int[15];
        shuffle(numeros);
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < 90; i++)
        {
            num[i] = numeros[i];
        }
        for (int i2 = 0; i2 < 15; i2++)
        {

            sorted[i2] = num[i2];
            sorted2[i2] = num[i2 + 15];
            sorted3[i2] = num[i2 + 30];
            sorted4[i2] = num[i2 + 45];
            // The same 60 numbers also seed bolas, which is then shuffled. sortea replaces bolas
            // with the raffleManager's order before any ball is drawn.
            bolas[i2] = num[i2];
            bolas[i2 + 15] = num[i2 + 15];
            bolas[i2 + 30] = num[i2 + 30];
            bolas[i2 + 45] = num[i2 + 45];
        }
        shuffle(bolas);
        sorted = (from n in sorted
                  orderby n
                  select n).ToArray<int>();
        sorted2 = (from n in sorted2
                   orderby n
                   select n).ToArray<int>();
        sorted3 = (from n in sorted3
                   orderby n
                   select n).ToArray<int>();
        sorted4 = (from n in sorted4
                   orderby n
                   select n).ToArray<int>();
        for (int i3 = 0; i3 < 15; i3++)
        {
            Cartela1.setNum(i3, sorted[i3]);
            Cartela2.setNum(i3, sorted2[i3]);
            Cartela3.setNum(i3, sorted3[i3]);
            Cartela4.setNum(i3, sorted4[i3]);
        }
        // The cards are reset after their numbers change so no marks from the previous deal
        // remain.
        Cartela1.reset();
        Cartela2.reset();
        Cartela3.reset();
        Cartela4.reset();

        cards.Clear();
        cards.Add(ArrayToIntList(sorted));
        cards.Add(ArrayToIntList(sorted2));
        cards.Add(ArrayToIntList(sorted3));
        cards.Add(ArrayToIntList(sorted4));
        raffleManager.SetCards(cards);

        // Set at the end so input stays ignored until the first deal has been handed to
        // raffleManager.
        cardsStarted = true;
    }

    /// <summary>
    /// Copies the array into a new list in the same order.
    /// </summary>
    private List<int> ArrayToIntList(int[] array)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < array.Length; i++)
        {
            list.Add(array[i]);
        }
        return list;
    }

    /// <summary>
    /// Runs one paid round. It draws 33 balls with doClone, then hands off to verExtra and
    /// re-enables Joga and Turbo once the balls are out.
    /// </summary>
    private IEnumerator sortea()
    {

        // raffleManager decides the draw order from the stake and the number of cards. The cards
        // may win the accumulated only when all four are open and aposta is above 2, the same rule
        // atualizaAposta uses.
        bolas = raffleManager.StartRaffle(valorAposta, cartelas).ToArray();
        bool acu = cartelas == 4 && aposta > 2;
        Cartela1.isAcumulado = acu;
        Cartela2.isAcumulado = acu;
        Cartela3.isAcumulado = acu;
        Cartela4.isAcumulado = acu;

        limpar = true;
        boca.SetActive(true);
        globo.SetActive(false);
        bolao.SetActive(true);
        pagando = true;
        // Cleared so pagaPendente knows this round has no payment coroutine yet.
        pagamento = null;
        naometoque = true;
        novarodada = false;
        txtInfo.text = "0";
        desableButton();
        // doClone increments sorteadas before its first yield, so StartCoroutine has already
        // advanced the count when control returns and each pass draws one ball. The label shows
        // the 1-based ball number: "1" when sorteadas is 0.
        while (sorteadas < 30)
        {
            int sort = 1 + sorteadas;
            txtBola.text = sort.ToString();
            // When the static pause flag is set, the draw stops here and checks it again every
            // half second.
            if (varcolorHot.pausa)
            {
                while (varcolorHot.pausa)
                {
                    yield return new WaitForSeconds(0.5f);
                }
            }
            StartCoroutine(doClone());
            // Delay between balls: 0.15 s normally. With turbo it is 0.09 s on mobile and 0.04 s
            // elsewhere.
            if (!turbo)
            {
                yield return new WaitForSeconds(0.15f);
            }
            else
            {
                if (Application.isMobilePlatform)
                {
                    yield return new WaitForSeconds(0.09f);
                }
                else
                {
                    yield return new WaitForSeconds(0.04f);
                }
            }
        }
        // Cards are told isAcumulado is false from ball 31 onward, so only the first 30 balls run
        // with it set.
        Cartela1.isAcumulado = false;
        Cartela2.isAcumulado = false;
        Cartela3.isAcumulado = false;
        Cartela4.isAcumulado = false;
        // Balls 31 to 33. doClone runs first here, so sorteadas already holds the new count.
        // Example: at 30, doClone makes it 31 and "31" is shown. This loop does not check for
        // pause.
        while (sorteadas < 33)
        {

            StartCoroutine(doClone());
            int sort = sorteadas;
            txtBola.text = sort.ToString();
            if (!turbo)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.04f);
            }

        }
        // One second after the last ball the globe returns. verExtra then either offers an extra
        // or starts the payment.
        yield return new WaitForSeconds(1f);
        boca.SetActive(false);
        txtBola.text = string.Empty;
        globo.SetActive(true);
        bolao.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(verExtra());
        yield return new WaitForSeconds(1f);
        // One second later Joga and Turbo come back. Depending on TemExtra and pagando, Joga then
        // cancels the extra offer or clears the board.
        naometoque = false;
        novarodada = true;
        btnJoga.GetComponent<Button>().interactable = true;
        btnTurbo.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// An offer is made when any card reports temExtra() and fewer than 9 extras were bought. In
    /// manual mode it beeps once, relabels Turbo as "Extra" and Joga as "Cancela", and shows the
    /// price half a second later. In auto mode, or with no offer, the labels and frame go back to
    /// normal. In auto mode this means extras are never bought.
    /// </summary>
    private IEnumerator verExtra()
    {
        TemExtra = false;
        if (Cartela1.temExtra() && extracnt < 9 || (Cartela2.temExtra() && extracnt < 9 ||
                                                    (Cartela3.temExtra() && extracnt < 9 || Cartela4.temExtra() && extracnt < 9)))
        {
            if (extracnt <= 9)
            {
                if (!modoAuto)
                {
                    if (!invocou)
                    {
                        invocou = true;
                        InvokeRepeating("extraInf", 1f, 1f);
                        beep.Play();
                    }
                    TemExtra = true;
                    desableButton();
                    txtTurbo.text = "Extra";
                    txtJoga.text = "Cancela";
                    btnJoga.GetComponent<Button>().interactable = true;
                    btnTurbo.GetComponent<Button>().interactable = true;
                    yield return new WaitForSeconds(0.5f);
                    txte_price.text = extraPrice().ToString();
                    frameExtra.SetActive(true);
                }
                else
                {
                    TemExtra = false;
                    CancelInvoke("extraInf");
                    invocou = false;
                    txtTurbo.text = "Turbo";
                    txtJoga.text = "Joga";
                    txte_price.text = string.Empty;
                    frameExtra.SetActive(false);
                }
            }
            else
            {
                TemExtra = false;
                CancelInvoke("extraInf");
                invocou = false;
                txtTurbo.text = "Turbo";
                txtJoga.text = "Joga";
                txte_price.text = string.Empty;
                frameExtra.SetActive(false);
            }
        }
        else
        {
            TemExtra = false;
            CancelInvoke("extraInf");
            invocou = false;
            txtTurbo.text = "Turbo";
            txtJoga.text = "Joga";
            txte_price.text = string.Empty;
            frameExtra.SetActive(false);
        }
        // The extra panel is switched only before the first extra. After that, doExtra and
        // cancelaExtra handle it.
        if (extracnt == 0)
        {
            extra.SetActive(TemExtra);
            frameExtra.SetActive(TemExtra);
        }
        // Payment starts only when nothing is on offer and all 33 regular balls are out. The
        // coroutine is stored for pagaPendente.
        if (!TemExtra && sorteadas >= 33)
        {
            StartCoroutine(pagamento = doPagamento());
        }
    }

    private IEnumerator doPagamento()
    {

        // Example: aposta 3 with card prizes 4, 0, 1 and 0 gives 3*4 + 3*1 = 15.
        SetPremio(Cartela1.premio * aposta + Cartela2.premio * aposta + Cartela3.premio * aposta + Cartela4.premio * aposta);
        raffleManager.FinishGame(premio);

        if (premio > 0)
        {
            // If any card paid the accumulated, the stored jackpot is reset and acumMin returns to
            // dbase.acum6ini.
            if (Cartela1.pagouAcumulado || Cartela2.pagouAcumulado || Cartela3.pagouAcumulado || Cartela4.pagouAcumulado)
            {
                dbase.ResetAcumulado();
                acumMin = dbase.acum6ini;
            }

            txtInfo.text = premio.ToString();
            yield return new WaitForSeconds(2f);
            int tmppg2 = 0;
            int tmppg3 = premio;
            // The prize is recorded and the saved prize is cleared before counting starts. The credit
            // including the whole prize is saved first, and again after the loop ends.
            dbase.IncreasePremiadoBingo(premio);
            dbase.SetCreditoBingo(credito + tmppg3);

            ResetPremio();
            // The prize is counted into credito in steps. Each tick takes 1000 while above 10000,
            // 100 while above 1000, and 10 while above 100, plus 1 more each tick. Example: 250
            // goes to 239, 228, ... 107, then 96, then down by 1 per tick to 0. Each unit moved
            // from tmppg3 goes to both tmppg2 and credito, so credito ends exactly premio higher.
            while (tmppg3 > 0)
            {

                if (tmppg3 > 10000)
                {
                    tmppg3 -= 1000;
                    tmppg2 += 1000;
                    credito += 1000;
                }
                else
                {
                    if (tmppg3 > 1000)
                    {
                        tmppg3 -= 100;
                        tmppg2 += 100;
                        credito += 100;
                    }
                    else
                    {
                        if (tmppg3 > 100)
                        {
                            tmppg3 -= 10;
                            tmppg2 += 10;
                            credito += 10;
                        }
                    }
                }
                if (tmppg3 > 0)
                {
                    tmppg3--;
                    tmppg2++;
                    credito++;
                }

                yield return new WaitForSeconds(0.03f);

                txtInfo.text = tmppg3.ToString() + "\t PAGO: " + tmppg2.ToString();
                txtCredito.text = credito.ToString();
            }

            // Saves the credit again after counting, in case it changed while the counting ran.
            dbase.SetCreditoBingo(credito);
            txtInfo.text = tmppg2.ToString();
            yield return new WaitForSeconds(1f);
            txtInfo.text = "0";
            pagando = false;
            txtTurbo.text = "Turbo";
            txtJoga.text = "Joga";
            txte_price.text = string.Empty;
            frameExtra.SetActive(false);
            enableButton();
        }
        else{
            // In auto mode a losing round waits a second before buttons return.
            if(modoAuto){
                yield return new WaitForSeconds(1f);
            }
            enableButton();
            pagando = false;
            txtTurbo.text = "Turbo";
            txtJoga.text = "Joga";
            txte_price.text = string.Empty;
            frameExtra.SetActive(false);
        }
    }

    private void extraInf()
    {
    }

    /// <summary>
    /// Started by Update every frame. Each run waits half a second, then reads the server value. A
    /// positive value is added as external credit and cleared. The value -7 is cleared and passed
    /// to RetirarPagamento, which opens the cash-out screen or completes it if already open.
    /// </summary>
    public IEnumerator onServer()
    {
        yield return new WaitForSeconds(0.5f);
        int retorno = (int)server.getValor();
        if (retorno > 0)
        {
            credito += retorno;
            dbase.InsertCreditsBingoFromExternal(retorno);
            server.resetValor();
        }
        else if (retorno == -7)
        {
            server.resetValor();
            RetirarPagamento();
        }
        yield break;
    }

    /// <summary>
    /// Order matters here. raffleManager must exist before GetDbValues, which sets its
    /// AccumulatedReward. The data paths are set before the Database is created and read.
    /// </summary>
    private void Start()
    {
        pgtScreen = GameObject.Find("pagamento");
        pgtScreen.SetActive(false);
        server = GetComponent<ServerGame>();

        // One HotBingoRaffleManager is shared with piao, so both work with the same draw state.
        raffleManager = new HotBingoRaffleManager();
        raffleManager.AccumulatedActive = false;

        piao.raffleManager = (HotBingoRaffleManager)raffleManager;
        
        // Unknown or missing countries keep the pt-BR culture set in the field initializer.
        pais = PlayerPrefs.GetString("Country", string.Empty);
        if (pais == "Brazil")
        {
            ci = CultureInfo.CreateSpecificCulture("pt-BR");
        }
        else
        {
            if (pais == "Portugal")
            {
                ci = CultureInfo.CreateSpecificCulture("pt-PT");
            }
            else
            {
                if (pais == "Spain")
                {
                    ci = CultureInfo.CreateSpecificCulture("es-ES");
                }
                else
                {
                    if (pais == "France")
                    {
                        ci = CultureInfo.CreateSpecificCulture("fr-FR");
                    }
                    else
                    {
                        if (pais == "England")
                        {
                            ci = CultureInfo.CreateSpecificCulture("en-GB");
                        }
                        else
                        {
                            if (pais == "Germany")
                            {
                                ci = CultureInfo.CreateSpecificCulture("de-DE");
                            }
                        }
                    }
                }
            }
        }
        variaveis.path = Application.persistentDataPath + "/entrada.xml";
        variaveis.path2 = Application.persistentDataPath + "/saidas.xml";
        dbase = new Database();
        GetDbValues();

        lastClone = startPos.transform;
        boca.SetActive(false);
        txtBola.text = string.Empty;
        bolao.SetActive(false);
        bolas = new int[60];
        numeros = new int[90];
        for (int i = 0; i < 90; i++)
        {
            numeros[i] = i + 1;
        }
        // The fim markers' current x positions are recorded for reset.
        posF = fim.position.x;
        posF2 = fim2.position.x;
        posF3 = fim3.position.x;
        posF4 = fim4.position.x;
        extra.SetActive(false);
        txte_price.text = string.Empty;
        frameExtra.SetActive(false);
        setTxtAcumulado(false);
        // Starts with a bet of 1 on four open cards, so valorAposta is 4.
        aposta = 1;
        cartelas = 4;
        valorAposta = aposta * cartelas;
        Cartela1.setAposta(aposta);
        Cartela2.setAposta(aposta);
        Cartela3.setAposta(aposta);
        Cartela4.setAposta(aposta);
        cart1a = true;
        cart2a = true;
        cart3a = true;
        cart4a = true;
        fundo1.SetActive(false);
        fundo2.SetActive(false);
        fundo3.SetActive(false);
        fundo4.SetActive(false);
        extraX1.SetActive(false);
        extraX2.SetActive(false);
        extraX3.SetActive(false);
        extraX4.SetActive(false);
        extraX5.SetActive(false);
        extraX6.SetActive(false);
        extraX7.SetActive(false);
        extraX8.SetActive(false);
        extraX9.SetActive(false);
        StartCoroutine(setNumeros());
    }

    /// <summary>
    /// Raises the bet by one and goes from 20 back to 1. It is ignored during a round, in auto
    /// mode, or before the first deal.
    /// </summary>
    private void setAposta()
    {
        server.resetActivity();
        if (!cardsStarted) return;
        if (!pagando)
        {
            if (!modoAuto)
            {
                if (aposta < 20)
                {
                    aposta++;
                }
                else
                {
                    aposta = 1;
                }
                atualizaAposta();
            }
        }
    }

    /// <summary>
    /// Recomputes the stake and prize table from aposta. The bingo, dupla, linha and canto amounts
    /// are 1000, 100, 4 and 1 times aposta; for example, aposta 3 shows 3000, 300, 12 and 3. The
    /// accumulated needs all four cards and aposta above 2. The tampa object is shown when it is
    /// off, and the jackpot text turns red.
    /// </summary>
    private void atualizaAposta()
    {
        if (!pagando)
        {
            Cartela1.setAposta(aposta);
            Cartela2.setAposta(aposta);
            Cartela3.setAposta(aposta);
            Cartela4.setAposta(aposta);
            valorAposta = aposta * cartelas;
            txtAposta.text = valorAposta.ToString();
            int int_static = 1000 * aposta;
            int int_static2 = 100 * aposta;
            int int_static3 = 4 * aposta;
            int int_static4 = aposta;
            txtBingo.text = int_static.ToString();
            txtDupla.text = int_static2.ToString();
            txtLinha.text = int_static3.ToString();
            txtCanto.text = int_static4.ToString();
            bool activeAcumulado;
            if (cartelas == 4 && aposta > 2)
            {
                activeAcumulado = true;
                txtAcumulado.color = Color.white;
            }
            else
            {
                activeAcumulado = false;
                txtAcumulado.color = Color.red;
            }
            tampa.SetActive(!activeAcumulado);
            raffleManager.AccumulatedActive = activeAcumulado;
            Cartela1.reset();
            Cartela2.reset();
            Cartela3.reset();
            Cartela4.reset();
            Cartela1.isAcumulado = activeAcumulado;
            Cartela2.isAcumulado = activeAcumulado;
            Cartela3.isAcumulado = activeAcumulado;
            Cartela4.isAcumulado = activeAcumulado;
        }
    }

    /// <summary>
    /// One button with three roles. On an idle board it starts a paid round. After a finished round
    /// it clears the board. During an extra offer it cancels. While the static pause flag is set,
    /// it stops the varcolorHot sequence and records premioPiao instead.
    /// </summary>
    private void joga()
    {
        server.resetActivity();
        if (!cardsStarted) return;

        // A cash-out screen that is already open is completed before anything else.
        if (sPgt)
        {
            RetirarPagamento();
        }
        cliques = 0;
        if (!varcolorHot.pausa)
        {
            if (!limpar && !pagando)
            {
                // A round starts only if the full stake fits in credito. For example, credito 10
                // against a stake of 12 does nothing. The reduced credit is saved before drawing,
                // and the stake is added to the jackpot.
                if (valorAposta <= credito)
                {
                    Jogou = true;
                    credito -= valorAposta;
                    dbase.SetCreditoBingo(credito);
                    
                    SetAcumulado(valorAposta);
                    StartCoroutine(sortea());
                }
                else
                {
                    if (!modoAuto)
                    {
                    }
                }
            }
            else
            {
                if (!naometoque && !pagando)
                {
                    reset();
                }
                else
                {
                    // During an extra offer Joga acts as Cancela: unbought extras are revealed and
                    // payment starts. It waits while a bought extra is still being drawn.
                    if (TemExtra && !comproux)
                    {
                        TemExtra = false;
                        cancelaExtra();
                        CancelInvoke("extraInf");
                        StartCoroutine(pagamento = doPagamento());
                    }
                }
            }
        }
        else
        {
            varcolorHot.pararpiao = true;
            premioPiao = valorAposta * varcolorHot.mult;
        }

    }


    /// <summary>
    /// Called every frame from Update. The shortcut keys for the buttons act only while those
    /// buttons are interactable. P and X add credits only when dbase allows keyboard credits. Y, J,
    /// H and M toggle cards 1 to 4, and N reshuffles. Holding Y and N together opens the menu, and
    /// pressing them also triggers their own single-key actions.
    /// </summary>
    private void onKey()
    {
        if (dbase.GetCreditosPorTeclado())
        {
            if (Input.GetKeyDown(KeyCode.P))
            {
                poeCredito(100);
            }
            if (Input.GetKeyDown(KeyCode.X))
            {
                poeCredito(50);
            }
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            StartCoroutine(VerLeitura());
        }
        if (Input.GetKey(KeyCode.Y) && Input.GetKey(KeyCode.N))
        {
            showMenu();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            RetirarPagamento();
        }
        if (Input.GetKeyDown(KeyCode.F) && btnTurbo.GetComponent<Button>().interactable)
        {
            Extra();
        }
        if (Input.GetKeyDown(KeyCode.V) && btnAuto.GetComponent<Button>().interactable)
        {
            btAuto();
        }
        if (Input.GetKeyDown(KeyCode.G) && btnAposta.GetComponent<Button>().interactable)
        {
            setAposta();
        }
        if (Input.GetKeyDown(KeyCode.B) && btnJoga.GetComponent<Button>().interactable)
        {
            joga();
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            abre_fecha(0);
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            abre_fecha(1);
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            abre_fecha(2);
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            abre_fecha(3);
        }
        if (Input.GetKeyDown(KeyCode.N) && btnTroca.GetComponent<Button>().interactable)
        {
            numera();
        }
    }

    /// <summary>
    /// The pending prize is paid before the "leitura" scene loads.
    /// </summary>
    private IEnumerator VerLeitura()
    {
        pagaPendente();
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("leitura");
    }

    /// <summary>
    /// Pays a pending prize at once before leaving (the scene change would stop the payment before
    /// it credits): the payment under way goes on, else the round's is made.
    /// </summary>
    private void pagaPendente()
    {
        // If a round is running without a payment coroutine yet, a new one is created without
        // StartCoroutine so it can be run here.
        if (pagando && pagamento == null) pagamento = doPagamento();
        // MoveNext runs the coroutine synchronously to its end. The WaitForSeconds objects it
        // yields are returned but not waited on, so the whole count happens at once.
        while (pagamento != null && pagamento.MoveNext()) { }
    }


    /// <summary>
    /// Converts an insert into credits by dividing by the centavos value. For example, 100 with a
    /// centavos value of 25 adds 4.0 to eFix. Only one preFix chain runs: later inserts only reset
    /// the countdown.
    /// </summary>
    public void poeCredito(int valor)
    {
        server.resetActivity();
        eFix += (double)valor / dbase.GetCentavosBingo();

        if (waiter <= 0)
        {
            waiter = 33;

            StartCoroutine(preFix());
        }
        else
        {
            waiter = 33;
        }
    }

    /// <summary>
    /// Each step waits briefly, decrements waiter and starts the next step through callPrefix. When
    /// waiter drops below 1, the collected credits are flushed and the chain ends.
    /// </summary>
    public IEnumerator preFix()
    {
        if (waiter < 1)
        {
            if (eFix > 0.0)
            {
                FixEntrada();
            }
            print("ja chamou essa merda: " + eFix);
            waiter = 0;
            yield break;
        }
        yield return new WaitForSeconds(0.001f);
        waiter--;
        print("resta: " + waiter);
        callPrefix();
        yield break;
    }

    public void callPrefix()
    {
        StartCoroutine(preFix());
    }

    /// <summary>
    /// Only the whole part is credited. For example, eFix 2.5 adds 2, and the 0.5 is dropped when
    /// eFix is set back to zero.
    /// </summary>
    public void FixEntrada()
    {
        if (eFix > 0.0)
        {
            credito += (int)eFix;
            dbase.InsertCreditsBingoFromExternal((int)eFix);
            eFix = 0.0;
        }
    }

    /// <summary>
    /// Three presses open the cash-out screen; joga and Extra set the count back to zero.
    /// </summary>
    private void pagamentoClick()
    {
        cliques++;
        if (cliques >= 3 && !sPgt)
        {
            RetirarPagamento();
        }
    }

    private void cancelarPagamento()
    {
        cliques = 0;
        sPgt = false;
        pgtScreen.SetActive(sPgt);
    }

    /// <summary>
    /// Cash-out takes two calls. The first, with credit, disables the buttons and opens the screen.
    /// The screen shows the credits and their money value, credito times centavos divided by 100,
    /// formatted as currency in ci. For example, 200 credits at 25 gives 50. A second call while
    /// the screen is open syncs the stored credit if needed, cashes out, sets credito to zero and
    /// reloads values from dbase.
    /// </summary>
    private void RetirarPagamento()
    {
        server.resetActivity();
        if (!sPgt && credito > 0)
        {
            desableButton();
            btnTurbo.GetComponent<Button>().interactable = false;
            DateTime now = DateTime.Now;
            string arg = now.ToString("d", ci) + " - " + now.ToString("t", ci);
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            sPgt = true;
            pgtScreen.SetActive(sPgt);
            pgtCredito.text = "CREDITOS: " + credito;
            double num = credito * dbase.GetCentavosBingo() / 100.0;
            string text = num.ToString("C", ci);
            pgtDinheiro.text = text;
        }
        else
        {
            if (sPgt && credito > 0)
            {
                if (credito != (int)dbase.GetCreditoBingo()) dbase.SetCreditoBingo(credito);
                dbase.CashOutBingo();
                credito = 0;
                GetDbValues();
                cliques = 0;
                sPgt = false;
                pgtScreen.SetActive(sPgt);
                enableButton();
                btnTurbo.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// A new onServer coroutine starts on every frame, so several may wait at once.
    /// </summary>
    private void Update()
    {
        StartCoroutine(onServer());
        onKey();
        double value = acumMin / 100.0;
        txtAcumulado.text = value.ToString("C", ci);
        txtCredito.text = credito.ToString();
        txtAposta.text = valorAposta.ToString();
    }

    /// <summary>
    /// The sum of each card's extra value times aposta, with aposta as the minimum. For example,
    /// values 0, 3, 0 and 2 with aposta 2 give 10; all zeros give 2.
    /// </summary>
    private int extraPrice()
    {
        int num = Cartela1.valorExtra() + Cartela2.valorExtra() + Cartela3.valorExtra() + Cartela4.valorExtra();
        num *= aposta;
        if (num <= 0)
        {
            num = aposta;
        }
        return num;
    }

    private void Extra()
    {
        server.resetActivity();
        if (!cardsStarted) return;
        cliques = 0;
        cExtra();
    }

    /// <summary>
    /// Turbo doubles as Extra. During an offer, the pending prize counts toward the price, so
    /// credito plus premio must cover it. Otherwise, outside payment, it sets turbo and calls joga.
    /// On a finished board that call clears the board, and reset turns turbo off again.
    /// </summary>
    private void cExtra()
    {
        int num = extraPrice();
        if (!comproux)
        {
            if (TemExtra)
            {
                if (credito + premio >= num)
                {
                    comproux = true;
                    credito -= num;
                    dbase.SetCreditoBingo(credito);
                    SetAcumulado(num);

                    StartCoroutine(doExtra());
                }
            }
            else
            {
                if (!pagando)
                {
                    turbo = true;
                    joga();
                }
            }
        }
    }

    /// <summary>
    /// Maps slot 0..8 to compro1..compro9. Other values are ignored.
    /// </summary>
    private void setCompra(int n)
    {
        switch (n)
        {
            case 0:
                compro1 = true;
                break;
            case 1:
                compro2 = true;
                break;
            case 2:
                compro3 = true;
                break;
            case 3:
                compro4 = true;
                break;
            case 4:
                compro5 = true;
                break;
            case 5:
                compro6 = true;
                break;
            case 6:
                compro7 = true;
                break;
            case 7:
                compro8 = true;
                break;
            case 8:
                compro9 = true;
                break;
        }
    }

    /// <summary>
    /// Draws one bought extra. sorteadas is incremented before the write, so after 33 balls the
    /// first extra lands at bolas[34], the index cancelaExtra's inicio + 1 expects. The prefab is
    /// taken from Extras[extracnt] before extracnt is incremented. Only open cards are checked.
    /// verExtra then decides whether to offer another extra or pay.
    /// </summary>
    private IEnumerator doExtra()
    {
        frameExtra.SetActive(false);
        txte_price.text = string.Empty;
        if (extracnt <= 9)
        {
            int price = extraPrice();
            sndExtra.Play();
            sorteadas++;
            bolas[sorteadas] = raffleManager.RaffleExtra(price);
            int bni = bolas[sorteadas];
            setCompra(extracnt);
            globo.SetActive(false);
            boca.SetActive(true);
            int sort = sorteadas;
            txtBola.text = sort.ToString();
            bolao.SetActive(true);
            bolaoAnim.SetInteger("state", bni);
            yield return new WaitForSeconds(0.5f);
            clone = Instantiate(Extras[extracnt], startPos.transform.position, startPos.transform.rotation);
            myPathHot cs0 = clone.GetComponent<myPathHot>();
            cs0.cor = bni;
            cs0.girar = false;
            cs0.terminou = false;
            clone.tag = "clone";
            extracnt++;
            AdjustCloneScale(clone);
            if (cart1a)
            {
                Cartela1.check(bni);
            }
            if (cart2a)
            {
                Cartela2.check(bni);
            }
            if (cart3a)
            {
                Cartela3.check(bni);
            }
            if (cart4a)
            {
                Cartela4.check(bni);
            }
            globo.SetActive(true);
            boca.SetActive(false);
            bolao.SetActive(false);
            txtBola.text = string.Empty;
            StartCoroutine(verExtra());
        }
        else
        {
            TemExtra = false;
        }
        // The prize is recomputed with the extra ball. comproux stays set for one more second, so
        // Cancela and another purchase wait.
        SetPremio(Cartela1.premio * aposta + Cartela2.premio * aposta + Cartela3.premio * aposta + Cartela4.premio * aposta);
        txtInfo.text = premio.ToString();
        yield return new WaitForSeconds(1f);
        comproux = false;
    }

    /// <summary>
    /// Draws the ball at bolas[sorteadas]. The prefab pair depends on the count so far: below 15,
    /// 15-27, 28-29, 30-31, and 32 or more, which uses bola9 on both sides. In turbo only the first
    /// side plays the sound. The clone is placed at sibling index 1 and bolao moved last, so the
    /// big ball is drawn on top.
    /// </summary>
    private IEnumerator doClone()
    {

        int bni = bolas[sorteadas];
        bolaoAnim.SetInteger("state", bni);
        if (vez == 0)
        {
            bola1anim.SetInteger("state", bni);
            vez = 1;
            if (sorteadas < 15)
            {
                clone = Instantiate(bola1, startPos.transform.position, startPos.transform.rotation);
            }
            else
            {
                if (sorteadas < 28)
                {
                    clone = Instantiate(bola3, startPos.transform.position, startPos.transform.rotation);
                }
                else
                {
                    if (sorteadas < 30)
                    {
                        clone = Instantiate(bola5, startPos.transform.position, startPos.transform.rotation);
                    }
                    else
                    {
                        if (sorteadas < 32)
                        {
                            clone = Instantiate(bola7, startPos.transform.position, startPos.transform.rotation);
                        }
                        else
                        {
                            clone = Instantiate(bola9, startPos.transform.position, startPos.transform.rotation);
                        }
                    }
                }
            }
            bolao.transform.SetAsLastSibling();
            clone.transform.SetSiblingIndex(1);
            AdjustCloneScale(clone);
            myPathHot cs0 = clone.GetComponent<myPathHot>();
            cs0.cor = bni;
            cs0.setCor(bni);
            if (turbo)
            {
                cs0.speed = 40f;
            }
            cs0.terminou = false;
            sndBola.Play();
        }
        else
        {
            bola2anim.SetInteger("state", bni);
            vez = 0;
            if (sorteadas < 15)
            {
                clone = Instantiate(bola2, startPos.transform.position, startPos.transform.rotation);
            }
            else
            {
                if (sorteadas < 28)
                {
                    clone = Instantiate(bola4, startPos.transform.position, startPos.transform.rotation);
                }
                else
                {
                    if (sorteadas < 30)
                    {
                        clone = Instantiate(bola6, startPos.transform.position, startPos.transform.rotation);
                    }
                    else
                    {
                        if (sorteadas < 32)
                        {
                            clone = Instantiate(bola8, startPos.transform.position, startPos.transform.rotation);
                        }
                        else
                        {
                            clone = Instantiate(bola9, startPos.transform.position, startPos.transform.rotation);
                        }
                    }
                }
            }
            clone.transform.SetSiblingIndex(1);
            bolao.transform.SetAsLastSibling();
            AdjustCloneScale(clone);
            myPathHot cs2 = clone.GetComponent<myPathHot>();
            cs2.esquerda = true;
            cs2.cor = bni;
            cs2.setCor(bni);
            if (turbo)
            {
                cs2.speed = 40f;
            }
            else
            {
                sndBola.Play();
            }
            cs2.terminou = false;
        }
        clone.tag = "clone";
        if (cart1a)
        {
            Cartela1.check(bni);
        }
        if (cart2a)
        {
            Cartela2.check(bni);
        }
        if (cart3a)
        {
            Cartela3.check(bni);
        }
        if (cart4a)
        {
            Cartela4.check(bni);
        }
        // Incremented before the first yield, so the sortea loops see the new count as soon as
        // StartCoroutine returns.
        sorteadas++;
        yield return new WaitForFixedUpdate();
        // The prize is recomputed one fixed update later, after the cards have checked the ball.
        SetPremio(Cartela1.premio * aposta + Cartela2.premio * aposta + Cartela3.premio * aposta + Cartela4.premio * aposta);
        txtInfo.text = premio.ToString();
    }

    /// <summary>
    /// Fisher-Yates in place. Random.Range with int bounds excludes the upper bound, so position i
    /// swaps with a random index from i to the end, itself included.
    /// </summary>
    private void shuffle(int[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            int num = texts[i];
            int num2 = UnityEngine.Random.Range(i, texts.Length);
            texts[i] = texts[num2];
            texts[num2] = num;
        }
    }

    /// <summary>
    /// Adds a share of the stake while the jackpot is below dbase.acum6max. For example, a stake of
    /// 12 with acupor 5 adds 0.6. The last addition can take it past the maximum. The cards receive
    /// the jackpot per bet unit: ceil(1000.4) / 3 is 333.67, stored as 333.
    /// </summary>
    public void SetAcumulado(int n)
    {
        double num = n;
        if (acumMin < dbase.acum6max)
        {
            acumMin += num / 100.0 * acupor;
        }
        dbase.SetAcumulado(5, acumMin);
        raffleManager.AccumulatedReward = (int)acumMin;
        double num2 = Math.Ceiling(acumMin) / (double)aposta;
        Cartela1.setAcumulado((int)num2);
        Cartela2.setAcumulado((int)num2);
        Cartela3.setAcumulado((int)num2);
        Cartela4.setAcumulado((int)num2);
    }

    /// <summary>
    /// Loads the admin settings, credit, jackpot slot 5 and the jackpot share from dbase, and
    /// passes the jackpot to raffleManager.
    /// </summary>
    public void GetDbValues()
    {
        dbase.GetAdmin();
        credito = (int)dbase.GetCreditoBingo();
        acumMin = dbase.GetAcumulado(5);
        acupor = dbase.acupor;
        raffleManager.AccumulatedReward = (int)acumMin;
    }

    /// <summary>
    /// Invoked every 0.3 s in auto mode. It blinks the Auto label and starts an atraso each time.
    /// The atraso coroutines overlap, and joga decides what each one does: start a round, clear a
    /// finished board, or nothing while a round or payment runs.
    /// </summary>
    private void jogaAuto()
    {
        if (txtAuto.text == string.Empty)
        {
            txtAuto.text = "Joga\nAuto";
        }
        else
        {
            txtAuto.text = string.Empty;
        }
        if (modoAuto)
        {
            StartCoroutine(atraso());
        }
    }

    private IEnumerator atraso()
    {
        yield return new WaitForSeconds(5f);
        if (modoAuto && !varcolorHot.pausa)
        {
            joga();
        }
        yield break;
    }

    /// <summary>
    /// Turning auto on plays at once and starts the repeating jogaAuto. Turning it off disables the
    /// Auto button until enableButton runs again.
    /// </summary>
    private void btAuto()
    {
        server.resetActivity();
        if (!cardsStarted) return;
        modoAuto = !modoAuto;
        if (modoAuto)
        {
            joga();
            InvokeRepeating("jogaAuto", 0f, 0.3f);
        }
        else
        {
            btnAuto.GetComponent<Button>().interactable = false;
            CancelInvoke("jogaAuto");
            txtAuto.text = "Joga\nAuto";
        }
    }

    private int contaCartela()
    {
        int num = 0;
        if (cart1a)
        {
            num++;
        }
        if (cart2a)
        {
            num++;
        }
        if (cart3a)
        {
            num++;
        }
        if (cart4a)
        {
            num++;
        }
        return num;
    }

    /// <summary>
    /// Opens or closes card cn (0 to 3). It refuses to close the last open card and is blocked
    /// after paying for a round, in auto mode and during payment. With the cash-out screen open,
    /// card 2's toggle closes the screen instead. Afterwards atualizaAposta recomputes the stake
    /// and whether the accumulated is active.
    /// </summary>
    private void abre_fecha(int cn)
    {
        server.resetActivity();
        if (Jogou || modoAuto) return;
        if (pagando) return;
        if (cn == 0)
        {
            if (cart1a && contaCartela() > 1)
            {
                cart1a = false;
                Cartela_1.SetActive(false);
                fundo1.SetActive(true);
                cartelas--;
            }
            else
            {
                if (!cart1a)
                {
                    cart1a = true;
                    Cartela_1.SetActive(true);
                    fundo1.SetActive(false);
                    cartelas++;
                }
            }
        }
        if (cn == 1)
        {
            if (sPgt)
            {
                cancelarPagamento();
                return;
            }
            if (cart2a && contaCartela() > 1)
            {
                cart2a = false;
                Cartela_2.SetActive(false);
                fundo2.SetActive(true);
                cartelas--;
            }
            else
            {
                if (!cart2a)
                {
                    cart2a = true;
                    Cartela_2.SetActive(true);
                    fundo2.SetActive(false);
                    cartelas++;
                }
            }
        }
        if (cn == 2)
        {
            if (cart3a && contaCartela() > 1)
            {
                cart3a = false;
                Cartela_3.SetActive(cart3a);
                fundo3.SetActive(!cart3a);
                cartelas--;
            }
            else
            {
                if (!cart3a)
                {
                    cart3a = true;
                    Cartela_3.SetActive(cart3a);
                    fundo3.SetActive(!cart3a);
                    cartelas++;
                }
            }
        }
        if (cn == 3)
        {
            if (cart4a && contaCartela() > 1)
            {
                cart4a = false;
                Cartela_4.SetActive(false);
                fundo4.SetActive(true);
                cartelas--;
            }
            else
            {
                if (!cart4a)
                {
                    cart4a = true;
                    Cartela_4.SetActive(true);
                    fundo4.SetActive(false);
                    cartelas++;
                }
            }
        }
        Cartela1.reset();
        Cartela2.reset();
        Cartela3.reset();
        Cartela4.reset();
        atualizaAposta();
        valorAposta = aposta * cartelas;
    }

    /// <summary>
    /// Pays any pending prize and ends the game in raffleManager before loading the menu.
    /// </summary>
    private void showMenu()
    {
        if (!cardsStarted) return;
        pagaPendente();
        raffleManager.FinishGame();
        SceneUtils.LoadGameMenu(true);
    }

    /// <summary>
    /// Replaces credito with the value carried by the event.
    /// </summary>
    private void OnSetCredits(DatabaseHandler.OnSetCreditsEvent evt)
    {
        credito = evt.Value;
    }

    private void ResetPremio()
    {
        premio = 0;
        SavePremio();
    }

    public void SetPremio(int valor)
    {
        premio = valor;
        SavePremio();
    }

    /// <summary>
    /// Every prize change is written to PlayerPrefs under "premio" and saved at once. doClone calls
    /// SetPremio on every ball, so this runs once per ball.
    /// </summary>
    private void SavePremio()
    {
        PlayerPrefs.SetInt("premio", premio);
        PlayerPrefs.Save();
    }
}
