/*
 * Runs one bingo machine screen with four 15-number cards dealt from a shuffled pool of 1–90, a
 * 30-ball draw supplied by a raffle manager, and optional extra balls bought afterwards. joga
 * charges the bet and starts sortea, which checks each ball against the active cards and then
 * calls check_Premio to decide whether a prize is pending and whether the extra phase opens.
 * During that phase, presses on Turbo go through doExtra_Turbo to doExtra and doFila, while Joga
 * routes to cancelaCompra_extra, paga or reset to close the round. Credits live in creditos and
 * are written to the Database after each charge, cash-out and payout, and the jackpot acumMin
 * grows by a share of every stake. Most play actions wait for setNumeros, started from Start, to
 * set cardsStarted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Start overwrites the four card script fields with GetComponent lookups on Cartela1–Cartela4, and
/// it also finds pgtScreen by name and replaces raffleManager, so Inspector values for those fields
/// do not survive Start.
/// </summary>
public class ShowBall3 : MonoBehaviour
{
    public Transform game;
    public Animator autoAnim;
    public GameObject fundo1;
    public GameObject fundo2;
    public GameObject fundo3;
    public GameObject fundo4;
    public GameObject btnJoga;
    public GameObject btnTurbo;
    public GameObject btnAposta;
    public GameObject btnTroca;
    public GameObject btnAuto;
    public GameObject btnMenu;
    public GameObject pgtScreen;
    public Text pgtCredito;
    public Text pgtDinheiro;
    /// <summary>
    /// Default culture for currency text. Start switches it by the saved country, and any unlisted
    /// or empty country keeps this one.
    /// </summary>
    public CultureInfo ci = CultureInfo.CreateSpecificCulture("PT-BR");
    public bool sPgt;
    private ServerGame server;
    public string pais;
    /// <summary>
    /// Flags for bought extras: slots 0–9 follow extraIndex, and slot 10 marks the ball bought at
    /// curBall 40. reset swaps in a fresh array rather than clearing this one.
    /// </summary>
    private bool[] comprada = new bool[11];

    /// <summary>
    /// Gate in doFila that lets the closing fila sequence run once; it is restored one second after
    /// that sequence ends.
    /// </summary>
    private bool podeFilar = true;

    /// <summary>
    /// Counts pagamentoClick presses; the third opens the payout screen. joga, btTurbo,
    /// cancelarPagamento and cash-out set it back to zero.
    /// </summary>
    public int cliques;
    /// <summary>
    /// Set when the player cancels the extra phase, so doExtra and doExtra_Turbo ignore purchase
    /// presses until reset clears it.
    /// </summary>
    public bool anular;
    public Text txtAcumulado;
    public GameObject tampaAcumulado;
    public Text txtPosPremio;
    private int posPremio;

    public AudioSource sndFilar;
    public GameObject Filar;
    public Animator filaAni;
    /// <summary>
    /// Fila animation step. It starts at 0, is raised one per press up to 10, then is run on to 17
    /// automatically.
    /// </summary>
    private int filaIndex;
    /// <summary>
    /// True from the moment a fila extra is charged until doFila reveals it; meanwhile every Turbo
    /// press is sent to doFila.
    /// </summary>
    private bool filando;
    public AudioSource sndPGContinua;

    public GameObject[] xExtra;
    public GameObject bolaExtra3;
    public GameObject fundoExtra;
    public Animator infAni;
    public Text txtEprice2;
    public Text txtGanho;
    public GameObject eg;
    public GameObject tampaExtra;
    public Text txtEprice;
    public Text txtTurbo;
    public Text txtJoga;
    public Text txtPremio;
    public Text txtAuto;
    public Text txtAposta;
    public Text txtCreditos;
    public AudioSource sndAbreExtra;
    public AudioSource sndIniPg;

    private int cartelas = 4;
    /// <summary>
    /// Base prize per pattern, shown as entry times aposta; with aposta 3 the 40 entry shows 120.
    /// txtPremios must not be longer than this table, since both loops index it by txtPremios
    /// position.
    /// </summary>
    private int[] premios = new int[] { 3, 3, 8, 10, 40, 40, 100, 100, 200, 500, 750, 1500 };
    /// <summary>
    /// speed is the level 1–3 cycled by setSpeed; ballSpeed is the matching myPathShowBall speed,
    /// paired as 1→1, 2→5, 3→9.
    /// </summary>
    private int speed = 2;
    private int ballSpeed = 5;
    /// <summary>
    /// Bet per card, cycled by setAposta through 1–10, 15, 20 and back to 1.
    /// </summary>
    private int aposta = 1;
    public Text[] txtPremios;

    /// <summary>
    /// Ball values for the round; sortea replaces this array with the raffle's list, and extras are
    /// written into it at index curBall.
    /// </summary>
    private int[] bolas = new int[60];
    /// <summary>
    /// Pool 1–90 shuffled in place by setNumeros; only its first 60 entries reach the cards.
    /// </summary>
    private int[] numeros = new int[90];

    /// <summary>
    /// Whether each card is in play; only cards still in play are checked against each ball.
    /// </summary>
    private bool cart1a = true;
    private bool cart2a = true;
    private bool cart3a = true;
    private bool cart4a = true;
    /// <summary>
    /// podeJogar and limpo both go false when a round is charged and back to true in reset. limpo
    /// also gates bet changes, speed and re-dealing.
    /// </summary>
    private bool podeJogar = true;
    private bool limpo = true;

    public GameObject Bolao;
    public Transform fim1;
    public Transform fim2;
    public Transform fim3;
    public Transform fim4;
    public Transform fim5;

    public Text txtBolas;
    /// <summary>
    /// Update shows the extra price only while both this and temExtra are true.
    /// </summary>
    private bool showPrice;
    /// <summary>
    /// Set while a purchase press is being processed, so doExtra_Turbo drops further presses until
    /// the purchase clears it.
    /// </summary>
    private bool comprou;
    private bool turbo;
    private bool temGratis;
    /// <summary>
    /// Ball index at which the next extra costs nothing, valid only while temGratis is true.
    /// </summary>
    private int GratisPos;

    private int creditos;
    /// <summary>
    /// Last extra price worked out by extraPrice; doExtra charges this value.
    /// </summary>
    private int Price;

    /// <summary>
    /// Total stake, aposta times active cards, worked out by somaAposta.
    /// </summary>
    private int ValorAposta;
    /// <summary>
    /// Pending prize; SetPremio and ResetPremio also persist it to PlayerPrefs.
    /// </summary>
    private int premio;

    private bool modoAuto;

    private Database dbase;

    /// <summary>
    /// Jackpot value. Update shows it divided by 100 as currency, and it is stored in database slot
    /// 5.
    /// </summary>
    private double acumMin;

    /// <summary>
    /// Debounce countdown for inserted money. Each insert resets it to 33, and preFix credits the
    /// money once it reaches zero.
    /// </summary>
    private int waiter;

    /// <summary>
    /// Percentage of each stake that SetAcumulado adds to the jackpot.
    /// </summary>
    private double acupor;
    /// <summary>
    /// Money inserted but not yet credited, in credits and possibly fractional.
    /// </summary>
    private double eFix;

    /// <summary>
    /// True while paga counts out a prize, so piscaGanho leaves txtPremio to paga.
    /// </summary>
    private bool pagando;

    /// <summary>
    /// Runs before Start so no stale extra price or extra cover shows on the first frame.
    /// </summary>
    private void Awake()
    {
        txtEprice.text = string.Empty;
        tampaExtra.SetActive(false);
    }

    /// <summary>
    /// Fisher–Yates shuffle. The int Random.Range excludes its maximum, so r runs from i to
    /// Length−1; for 90 entries the first swap picks any of indexes 0–89 and the last swaps index
    /// 89 with itself.
    /// </summary>
    private void shuffle(int[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            int tmp = texts[i];
            int r = Random.Range(i, texts.Length);
            texts[i] = texts[r];
            texts[r] = tmp;
        }
    }

    /// <summary>
    /// In auto mode the Auto button stays usable so auto play can still be switched off.
    /// </summary>
    private void desableButton()
    {
        btnAposta.GetComponent<Button>().interactable = false;
        btnTroca.GetComponent<Button>().interactable = false;

        if (!modoAuto)
        {
            btnAuto.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Auto is always re-enabled, but bet and card re-dealing stay locked while auto mode runs.
    /// </summary>
    private void enableButton()
    {
        btnAuto.GetComponent<Button>().interactable = true;

        if (modoAuto)
        {
            return;
        }

        btnAposta.GetComponent<Button>().interactable = true;
        btnTroca.GetComponent<Button>().interactable = true;
    }

    public GameObject bola1;
    public GameObject bola2;
    public GameObject bola3;
    public GameObject bolaExtra1;
    public GameObject bolaExtra2;
    public Transform stpos;
    public Animator speedBar;
    public GameObject anic;
    /// <summary>
    /// Animator of the big ball display; its states are named "b" plus the ball number.
    /// </summary>
    private Animator bolaoCor;
    private GameObject clone;
    /// <summary>
    /// sorteadas counts balls drawn this round, extras included; curBall is the bolas index of the
    /// ball being shown or next to draw.
    /// </summary>
    private int sorteadas;
    private int curBall;
    /// <summary>
    /// Number of extra balls bought so far, from 0 to 10. It picks the extra ball sprite and its
    /// comprada slot.
    /// </summary>
    private int extraIndex;
    private bool temExtra;
    private bool temPremio;
    /// <summary>
    /// Set once sortea finishes, so a later Joga press can reset the round.
    /// </summary>
    private bool podeResetar;

    /// <summary>
    /// Cycles the speed level 1→2→3→1, only between rounds, and shows the new level on the speed
    /// bar animator.
    /// </summary>
    private void setSpeed()
    {
        if (limpo)
        {
            if (speed == 1)
            {
                speed = 2;
                ballSpeed = 5;
            }
            else if (speed == 2)
            {
                speed = 3;
                ballSpeed = 9;
            }
            else
            {
                speed = 1;
                ballSpeed = 1;
            }

            speedBar.SetInteger("state", speed);
        }
    }
    /// <summary>
    /// Starting x positions of fim1–fim5, taken in Start so reset can move those transforms back.
    /// </summary>
    private float fimx1;
    private float fimx2;
    private float fimx3;
    private float fimx4;
    private float fimx5;
    private bool clonando;

    public GameObject Cartela1;
    public GameObject Cartela2;
    public GameObject Cartela3;
    public GameObject Cartela4;
    public CartelaSB Cartela1_s;
    public CartelaSB Cartela2_s;
    public CartelaSB Cartela3_s;
    public CartelaSB Cartela4_s;
    public RaffleManager raffleManager;
    /// <summary>
    /// Set by setNumeros once all four cards hold numbers; bet, play, turbo, re-deal, auto and menu
    /// return early until then.
    /// </summary>
    private bool cardsStarted;
    /// <summary>
    /// True from the moment a round is charged until reset; onClick refuses to add or remove cards
    /// while it is set.
    /// </summary>
    private bool Jogou;
    private int cnt;
    /// <summary>
    /// The four dealt cards as sorted lists, handed to raffleManager.SetCards.
    /// </summary>
    public List<List<int>> cards = new List<List<int>>();
    /// <summary>
    /// Press debounce: doDelay clears it and timer sets it again about one second later.
    /// </summary>
    private bool canTouch = true;

    /// <summary>
    /// Draws the 30 base balls one at a time, animating each and checking it on the active cards,
    /// then hands over to check_Premio and re-enables Joga and Turbo two seconds after the draw
    /// ends.
    /// </summary>
    private IEnumerator sortea()
    {
        // Recomputes ValorAposta and the jackpot flag first, so the raffle starts with the current
        // stake and card count.
        somaAposta();

        bolas = raffleManager.StartRaffle(ValorAposta, cartelas).ToArray();
        Cartela1_s.limpaCor();
        Cartela2_s.limpaCor();
        Cartela3_s.limpaCor();
        Cartela4_s.limpaCor();

        txtGanho.text = string.Empty;

        // A round already under way (curBall above 0) stops here after the colours are cleared, so
        // the draw never restarts midway.
        if (curBall > 0)
        {
            yield break;
        }

        sorteadas = 0;
        podeJogar = false;
        desableButton();
        anic.SetActive(false);
        podeResetar = false;
        infAni.Play("st");
        this.Bolao.SetActive(true);
        // Shows the first ball before the loop so the display is not empty while card sounds
        // finish.
        bolaoCor.Play("b" + bolas[curBall]);

        while (curBall < 30)
        {
            // Holds each ball until no card is playing a sound, so win effects from the last ball
            // are not cut off.
            while (Cartela1_s.anySound() || Cartela2_s.anySound() || Cartela3_s.anySound() || Cartela4_s.anySound())
            {
                yield return new WaitForSeconds(0.2f);
            }

            bolaoCor.Play("b" + bolas[curBall]);

            // doClone reads curBall, so it must run before curBall is advanced at the end of this
            // pass.
            doClone();

            txtBolas.text = (curBall + 1).ToString();
            if (cart1a)
            {
                Cartela1_s.check(bolas[curBall]);
            }
            if (cart2a)
            {
                Cartela2_s.check(bolas[curBall]);
            }
            if (cart3a)
            {
                Cartela3_s.check(bolas[curBall]);
            }
            if (cart4a)
            {
                Cartela4_s.check(bolas[curBall]);
            }

            // Pause per ball: turbo 0.08 s, speed 1 1.1 s, speed 2 0.2 s, speed 3 0.1 s. At speed
            // 2 the 30 balls take at least 6 seconds plus sound waits.
            if (turbo)
            {
                yield return new WaitForSeconds(0.08f);
            }
            else if (speed == 1)
            {
                yield return new WaitForSeconds(1.1f);
            }
            else if (speed == 2)
            {
                yield return new WaitForSeconds(0.2f);
            }
            else if (speed == 3)
            {
                yield return new WaitForSeconds(0.1f);
            }

            curBall++;
            sorteadas++;
        }

        // After ball 30 this settles the prize and decides whether the extra phase opens.
        check_Premio();

        if (sorteadas > 30)
        {
            Cartela1_s.desativaAcumulado(false);
            Cartela2_s.desativaAcumulado(false);
            Cartela3_s.desativaAcumulado(false);
            Cartela4_s.desativaAcumulado(false);

            yield return new WaitForSeconds(0.1f);
        }

        this.Bolao.SetActive(false);
        anic.SetActive(true);
        turbo = false;
        // Lets the next Joga press reset the round. Turbo is cleared so the next round starts at
        // normal speed unless Turbo is pressed again.
        podeResetar = true;
        yield return new WaitForSeconds(2);
        btnJoga.GetComponent<Button>().interactable = true;
        btnTurbo.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Cycles the per-card bet 1→…→10→15→20→1, only between rounds, then pushes it to every card
    /// and relabels the prize table with the new multiples.
    /// </summary>
    private void setAposta()
    {
        server.resetActivity();
        if (!cardsStarted)
        {
            return;
        }

        if (!limpo)
        {
            return;
        }
        if (aposta < 10)
        {
            aposta++;
        }
        else if (aposta == 10)
        {
            aposta = 15;
        }
        else if (aposta == 15)
        {
            aposta = 20;
        }
        else
        {
            aposta = 1;
        }

        Cartela1_s.setAposta(aposta);
        Cartela2_s.setAposta(aposta);
        Cartela3_s.setAposta(aposta);
        Cartela4_s.setAposta(aposta);

        for (int i = 0; i < txtPremios.Length; i++)
        {
            txtPremios[i].text = (premios[i] * aposta).ToString();
        }

        somaAposta();
    }

    /// <summary>
    /// With aposta 3 and four cards the stake is 12 and the jackpot is active. With three cards, or
    /// with aposta 1 or 2, the jackpot cover shows and the raffle is told the jackpot is off.
    /// </summary>
    private void somaAposta()
    {
        ValorAposta = aposta * cartelas;
        txtAposta.text = ValorAposta.ToString();

        if (cartelas == 4 && aposta > 2)
        {
            tampaAcumulado.SetActive(false);
            raffleManager.AccumulatedActive = true;
            Cartela1_s.desativaAcumulado(true);
            Cartela2_s.desativaAcumulado(true);
            Cartela3_s.desativaAcumulado(true);
            Cartela4_s.desativaAcumulado(true);
        }
        else
        {
            tampaAcumulado.SetActive(true);
            raffleManager.AccumulatedActive = false;
            Cartela1_s.desativaAcumulado(false);
            Cartela2_s.desativaAcumulado(false);
            Cartela3_s.desativaAcumulado(false);
            Cartela4_s.desativaAcumulado(false);
        }
    }

    /// <summary>
    /// Buys one extra ball. It refuses when credits plus the pending prize are short. A card in
    /// fila state gets a fila purchase revealed later by doFila; otherwise a normal extra is drawn,
    /// shown and checked at once, and the ball at index 40 is always sold through the fila.
    /// </summary>
    private IEnumerator doExtra()
    {
        if (anular)
        {
            yield break;
        }

        // Sets Price for this purchase, which is zero on the free ball.
        extraPrice();

        // The pending prize counts toward affordability. When still short, the "sc" animation
        // shows for one second, nothing is charged and the price display returns.
        if (creditos + premio < Price)
        {
            infAni.Play("sc");
            txtEprice2.text = string.Empty;
            showPrice = false;
            yield return new WaitForSeconds(1);
            comprou = false;
            infAni.Play("ex");
            txtEprice2.text = txtEprice.text;
            showPrice = true;
            yield break;
        }

        // Fila purchase: curBall is advanced before drawing, so the ball sits at the new index.
        // doFila later reveals and checks it.
        if (melada() && !filando)
        {
            creditos -= Price;
            SetAcumulado(Price);
            SetDbValues();

            curBall++;

            bolas[curBall] = raffleManager.RaffleExtra(Price);
            sorteadas++;

            Filar.SetActive(true);
            filaIndex = 0;

            filaAni.Play("filar_1");

            showPrice = false;
            tampaExtra.SetActive(false);

            this.Bolao.SetActive(true);
            bolaoCor.Play("b" + bolas[curBall]);

            infAni.Play("st");
            comprou = false;

            filando = true;

            yield break;
        }
        else if (melada())
        {
            yield break;
        }

        // Normal extra: charge, grow the jackpot, save credits, then draw into the current index.
        // Checking happens before curBall advances, so the cards see this ball.
        if (creditos + premio >= Price && curBall < 40 && !melada())
        {
            showPrice = false;
            creditos -= Price;
            SetAcumulado(Price);
            SetDbValues();
            bolas[curBall] = raffleManager.RaffleExtra(Price);
            int tmpCor = bolas[curBall];
            // Extras 1–5 use the bolaExtra1 sprite and extras 6–10 use bolaExtra2.
            if (extraIndex < 5)
            {
                clone = (GameObject)Instantiate(bolaExtra1, stpos.position, stpos.rotation);
            }
            else if (extraIndex < 10)
            {
                clone = (GameObject)Instantiate(bolaExtra2, stpos.position, stpos.rotation);
            }
            AdjustCloneScale(clone);
            if (extraIndex < 10)
            {
                clone.tag = "clone";

                anic.SetActive(false);
                txtEprice.text = string.Empty;
                showPrice = false;
                tampaExtra.SetActive(false);
                this.Bolao.SetActive(true);
                bolaoCor.Play("b" + bolas[curBall]);

                myPathShowBall cs0 = clone.GetComponent<myPathShowBall>();
                cs0.speed = 30;
                comprada[extraIndex] = true;
                cs0.setCor(tmpCor);
                cs0.terminou = false;

                if (cart1a)
                {
                    Cartela1_s.check(bolas[curBall]);
                }
                if (cart2a)
                {
                    Cartela2_s.check(bolas[curBall]);
                }
                if (cart3a)
                {
                    Cartela3_s.check(bolas[curBall]);
                }
                if (cart4a)
                {
                    Cartela4_s.check(bolas[curBall]);
                }

                curBall++;
                sorteadas++;
                txtBolas.color = Color.red;
                txtBolas.text = curBall.ToString();
                extraIndex++;

                // Keeps the price hidden for half a second so the new ball lands before the next
                // price is offered.
                yield return new WaitForSeconds(0.5F);

                comprou = false;
                tampaExtra.SetActive(true);
                showPrice = true;
            }
            // Re-evaluates the prize and whether more extras are still offered after this ball.
            check_Premio();
        }
        else if (creditos + premio >= Price && curBall == 40 && !filando)
        {
            creditos -= Price;
            SetAcumulado(Price);
            SetDbValues();

            curBall++;

            bolas[curBall] = raffleManager.RaffleExtra(Price);
            sorteadas++;

            Filar.SetActive(true);
            filando = true;

            showPrice = false;
            tampaExtra.SetActive(false);

            this.Bolao.SetActive(true);
            bolaoCor.Play("b" + bolas[curBall]);

            infAni.Play("st");
            filaIndex = 0;

            filaAni.Play("filar_1");
            comprou = false;

            comprada[10] = true;
        }
        else if (creditos + premio >= Price && curBall < 40 && !filando && melada())
        {
            creditos -= Price;
            SetAcumulado(Price);
            SetDbValues();

            curBall++;

            bolas[curBall] = raffleManager.RaffleExtra(Price);
            sorteadas++;

            Filar.SetActive(true);
            filando = true;

            showPrice = false;
            tampaExtra.SetActive(false);

            this.Bolao.SetActive(true);
            bolaoCor.Play("b" + bolas[curBall]);

            infAni.Play("st");
            filaIndex = 0;

            filaAni.Play("fila_1");
            comprou = false;

            comprada[extraIndex] = true;
            extraIndex++;
        }

        // Once index 41 is reached no more extras are sold, so the extra UI closes and the "tj"
        // state plays.
        if (curBall == 41)
        {
            temExtra = false;
            txtEprice.text = string.Empty;
            txtEprice2.text = string.Empty;
            infAni.Play("tj");
            showPrice = false;
            tampaExtra.SetActive(false);
        }
        yield break;
    }

    /// <summary>
    /// Spawns the animated ball for the current base draw. Balls 0–9 use bola1, 10–19 bola2 and
    /// 20–29 bola3. The "clone" tag lets reset find and destroy them, and turbo forces speed 30.
    /// </summary>
    private void doClone()
    {
        int tmpCor = bolas[curBall];
        if (curBall < 10)
        {
            clone = (GameObject)Instantiate(bola1, stpos.position, stpos.rotation);
        }
        else if (curBall < 20)
        {
            clone = (GameObject)Instantiate(bola2, stpos.position, stpos.rotation);
        }
        else if (curBall < 30)
        {
            clone = (GameObject)Instantiate(bola3, stpos.position, stpos.rotation);
        }
        clone.tag = "clone";

        AdjustCloneScale(clone);

        myPathShowBall cs0 = clone.GetComponent<myPathShowBall>();
        if (turbo)
        {
            cs0.speed = 30;
        }
        else
        {
            cs0.speed = ballSpeed;
        }

        cs0.setCor(tmpCor);
        cs0.terminou = false;
    }

    /// <summary>
    /// Puts a spawned ball under the game transform at 0.9 scale.
    /// </summary>
    private void AdjustCloneScale(GameObject clone)
    {
        clone.transform.SetParent(game);
        clone.transform.localScale = Vector3.one * 0.9f;
    }

    /// <summary>
    /// Ends the extra phase without buying. It shows each unbought extra at its xExtra slot, using
    /// the full raffled sequence, and then pays the prize or resets.
    /// </summary>
    private IEnumerator cancelaCompra_extra()
    {
        anular = true;
        bolas = raffleManager.GetAllRaffledNumbers().ToArray();
        int i;
        for (i = extraIndex; i < 10; i++)
        {
            clone = (GameObject)Instantiate(bolaExtra3, xExtra[i].transform.position, xExtra[i].transform.rotation);
            AdjustCloneScale(clone);
            yield return new WaitForSeconds(0.03F);
            clone.transform.eulerAngles = new Vector3(0, 0, 45);
            xExtra[i].SetActive(true);
            myPathShowBall cs0 = clone.GetComponent<myPathShowBall>();
            // Slot i shows bolas[sorteadas − extraIndex + i]. With sorteadas 32 and extraIndex 2,
            // slot 2 shows bolas[32] and slot 9 shows bolas[39].
            cs0.setCor(bolas[sorteadas - extraIndex + i]);
            clone.tag = "clone";
        }
        // i is 10 after the loop, so an unbought 41st ball reads index sorteadas − extraIndex +
        // 11. With 30 drawn and no extras that is bolas[41].
        if (!comprada[10])
        {
            showPrice = false;
            anic.SetActive(false);
            this.Bolao.SetActive(true);
            bolaoCor.Play("b" + bolas[sorteadas - extraIndex + i + 1]);
            tampaExtra.SetActive(false);
        }

        yield return new WaitForSeconds(2);
        // With a prize, paga counts it out and performs the reset itself, so this branch returns
        // before resetting.
        if (temPremio)
        {
            pagando = true;
            StartCoroutine(paga());
            temExtra = false;
            showPrice = false;
            this.Bolao.SetActive(false);
            tampaExtra.SetActive(false);
            txtJoga.text = "Joga";
            txtTurbo.text = "Turbo";
            anic.SetActive(true);
            temGratis = false;
            yield break;
        }
        temExtra = false;
        showPrice = false;
        this.Bolao.SetActive(false);
        tampaExtra.SetActive(false);
        txtJoga.text = "Joga";
        txtTurbo.text = "Turbo";
        anic.SetActive(true);
        temGratis = false;
        if (podeResetar)
        {
            reset();
        }
        infAni.Play("tj");

        enableButton();
    }

    /// <summary>
    /// Handles the Joga/Cancela press. It starts a charged round from a clean state, or during play
    /// cancels extras, pays the prize or resets, in that order of priority.
    /// </summary>
    private void joga()
    {
        server.resetActivity();
        if (!cardsStarted)
        {
            return;
        }

        // While the payout screen is open this calls RetirarPagamento, which cashes out whenever
        // credits are above zero.
        if (sPgt)
        {
            RetirarPagamento();
        }

        cliques = 0;

        // Refused while any card plays a sound; nothing is disabled yet at that point.
        if (tocando())
        {
            return;
        }

        btnJoga.GetComponent<Button>().interactable = false;
        btnTurbo.GetComponent<Button>().interactable = false;

        if (modoAuto)
        {
            if (!canTouch)
            {
                return;
            }

            doDelay();
        }

        // A new round needs a clean state with curBall 0. With a stake of 12 and 100 credits, 88
        // are saved to the database before the draw and the 12 feed the jackpot.
        if (podeJogar && limpo && curBall == 0)
        {
            if (ValorAposta <= creditos)
            {
                Jogou = true;
                podeResetar = false;
                creditos -= ValorAposta;
                dbase.SetCreditoBingo(creditos);
                podeJogar = false;
                limpo = false;
                SetAcumulado(ValorAposta);
                StartCoroutine(sortea());
            }
            else
            {
                btnJoga.GetComponent<Button>().interactable = true;
                btnTurbo.GetComponent<Button>().interactable = true;
            }
        }
        else if (temExtra)
        {
            StartCoroutine(cancelaCompra_extra());
            raffleManager.FinishGame(premio);
        }
        else if (temPremio)
        {
            StartCoroutine(paga());
            raffleManager.FinishGame(premio);
        }
        else if (podeResetar)
        {
            reset();
            raffleManager.FinishGame(premio);
        }

    }

    /// <summary>
    /// Blocks presses for about one second. CancelInvoke stops any earlier timer so ticks are not
    /// doubled.
    /// </summary>
    private void doDelay()
    {
        canTouch = false;
        cnt = 10;
        CancelInvoke("timer");
        InvokeRepeating("timer", 0, 0.1F);
    }

    /// <summary>
    /// At 0.1 s per tick cnt falls from 10 to 0 over ten ticks, and the eleventh tick, about 1.0 s
    /// in, sets canTouch. The repeat keeps running after that and only sets canTouch again.
    /// </summary>
    private void timer()
    {
        if ((cnt > 0) && (!canTouch))
        {
            cnt--;
        }
        else
        {
            canTouch = true;
        }
    }

    /// <summary>
    /// Returns the screen to a clean pre-round state: destroys every tagged ball, resets the cards
    /// and path ends, zeroes the ball counters, hides extra and fila UI, rolls a new free-extra
    /// chance and re-enables play.
    /// </summary>
    private void reset()
    {
        txtTurbo.text = "Turbo";
        txtJoga.text = "Joga";
        anular = false;

        GameObject[] clones = GameObject.FindGameObjectsWithTag("clone");
        txtBolas.text = "0";
        txtBolas.color = Color.green;
        foreach (GameObject clone in clones)
        {
            Destroy(clone);
        }

        Cartela1_s.Reset();
        Cartela2_s.Reset();
        Cartela3_s.Reset();
        Cartela4_s.Reset();
        Vector3 ptmp = fim1.position;
        ptmp.x = fimx1;
        fim1.position = ptmp;

        ptmp = fim2.position;
        ptmp.x = fimx2;
        fim2.position = ptmp;

        ptmp = fim3.position;
        ptmp.x = fimx3;
        fim3.position = ptmp;

        ptmp = fim4.position;
        ptmp.x = fimx4;
        fim4.position = ptmp;

        ptmp = fim5.position;
        ptmp.x = fimx5;
        fim5.position = ptmp;

        txtGanho.text = string.Empty;

        curBall = 0;
        sorteadas = 0;
        extraIndex = 0;
        fundoExtra.SetActive(false);
        eg.SetActive(false);
        // A new array, so every comprada flag starts false for the next round.
        comprada = new bool[11];
        for (int i2 = 0; i2 < xExtra.Length; i2++)
        {
            xExtra[i2].SetActive(false);
        }

        Filar.SetActive(false);
        filando = false;

        infAni.Play("tj");
        txtPosPremio.text = string.Empty;

        // Each round gets its own chance of a free extra ball.
        daGratis();

        podeJogar = true;
        limpo = true;
        btnJoga.GetComponent<Button>().interactable = true;
        btnTurbo.GetComponent<Button>().interactable = true;
        this.Bolao.SetActive(false);
        anic.SetActive(true);

        enableButton();
        Jogou = false;
    }

    /// <summary>
    /// Adds acupor percent of n to the jackpot while it is below the admin maximum. With n 12 and
    /// acupor 10 it grows by 1.2. The check comes before adding, so one addition can pass the
    /// maximum.
    /// </summary>
    public void SetAcumulado(int n)
    {
        double addUp = (double)n;

        if (acumMin < dbase.acum6max)
        {
            acumMin += ((addUp / 100) * acupor);
        }

        dbase.SetAcumulado(5, acumMin);
        // The raffle and the cards get the jackpot as an int, with any fraction dropped.
        raffleManager.AccumulatedReward = (int) acumMin;

        Cartela1_s.setAcumulado((int)acumMin);
        Cartela2_s.setAcumulado((int)acumMin);
        Cartela3_s.setAcumulado((int)acumMin);
        Cartela4_s.setAcumulado((int)acumMin);
    }

    /// <summary>
    /// Admin settings are loaded first so acupor holds the current value.
    /// </summary>
    public void GetDbValues()
    {
        dbase.GetAdmin();
        creditos = (int)dbase.GetCreditoBingo();
        acumMin = dbase.GetAcumulado(5);
        acupor = dbase.acupor;
        raffleManager.AccumulatedReward = (int)acumMin;
    }

    public void SetDbValues()
    {
        dbase.SetCreditoBingo(creditos);
    }

    /// <summary>
    /// Update starts one of these every frame. Each waits half a second, then reads the server
    /// value: a positive value adds credits, and −7 triggers RetirarPagamento. The value is cleared
    /// at once because later polls read it too.
    /// </summary>
    public IEnumerator onServer()
    {
        yield return new WaitForSeconds(0.5F);

        int retorno = (int)server.getValor();
        if (retorno > 0)
        {
            creditos = creditos + retorno;
            dbase.InsertCreditsBingoFromExternal((int)retorno);
            server.resetValor();
        }
        else if (retorno == -7)
        {
            server.resetValor();
            RetirarPagamento();
        }
    }

    /// <summary>
    /// Builds the screen state before play: culture, database values, card scripts, path positions,
    /// prize labels and the first deal.
    /// </summary>
    void Start()
    {
        pgtScreen = GameObject.Find("pagamento");
        pgtScreen.SetActive(false);

        server = GetComponent<ServerGame>();
        // A fresh raffle manager replaces any Inspector value on every Start.
        raffleManager = new ShowBallRaffleManager();
        pais = PlayerPrefs.GetString("Country", string.Empty);
        if (pais == "Brazil")
        {
            ci = CultureInfo.CreateSpecificCulture("pt-BR");
        }
        else if (pais == "Portugal")
        {
            ci = CultureInfo.CreateSpecificCulture("pt-PT");
        }
        else if (pais == "Spain")
        {
            ci = CultureInfo.CreateSpecificCulture("es-ES");
        }
        else if (pais == "France")
        {
            ci = CultureInfo.CreateSpecificCulture("fr-FR");
        }
        else if (pais == "England")
        {
            ci = CultureInfo.CreateSpecificCulture("en-GB");
        }
        else if (pais == "Germany")
        {
            ci = CultureInfo.CreateSpecificCulture("de-DE");
        }

        dbase = new Database();
        GetDbValues();

        // File paths stored in the static variaveis fields under the platform's persistent data
        // folder.
        variaveis.path = Application.persistentDataPath + "/entrada.xml";
        variaveis.path2 = Application.persistentDataPath + "/saidas.xml";
        fundoExtra.SetActive(false);

        Cartela1_s = Cartela1.GetComponent<CartelaSB>();
        Cartela2_s = Cartela2.GetComponent<CartelaSB>();
        Cartela3_s = Cartela3.GetComponent<CartelaSB>();
        Cartela4_s = Cartela4.GetComponent<CartelaSB>();

        bolaoCor = Bolao.GetComponent<Animator>();
        Bolao.SetActive(false);

        fimx1 = fim1.position.x;

        fimx2 = fim2.position.x;

        fimx3 = fim3.position.x;

        fimx4 = fim4.position.x;

        fimx5 = fim5.position.x;

        for (int i = 0; i < txtPremios.Length; i++)
        {
            txtPremios[i].text = (premios[i] * aposta).ToString();
        }

        // The number pool is refilled with 1–90 before setNumeros shuffles it.
        bolas = new int[60];

        numeros = new int[90];
        for (int i = 0; i < 90; i++)
        {
            numeros[i] = i + 1;
        }

        // The deal waits 0.05 s inside setNumeros, so cardsStarted stays false for that time.
        StartCoroutine(setNumeros());

        somaAposta();

        eg.SetActive(false);
        for (int i = 0; i < xExtra.Length; i++)
        {
            xExtra[i].SetActive(false);
        }

        Filar.SetActive(false);
        txtPosPremio.text = string.Empty;

        fundo1.SetActive(false);
        fundo2.SetActive(false);
        fundo3.SetActive(false);
        fundo4.SetActive(false);

        // Drives the prize text blink every 0.3 s for the life of the component.
        InvokeRepeating("piscaGanho", 0, 0.3f);

        daGratis();
    }

    /// <summary>
    /// While any card reports piscaG, txtPremio switches between empty and the summed prize on each
    /// call, making it blink. Otherwise the sum is shown steadily unless paga is writing it.
    /// </summary>
    private void piscaGanho()
    {
        if (Cartela1_s.piscaG() || Cartela2_s.piscaG() || Cartela3_s.piscaG() || Cartela4_s.piscaG())
        {
            if (!string.IsNullOrEmpty(txtPremio.text))
            {
                txtPremio.text = string.Empty;
            }
            else
            {
                int tmppx = Cartela1_s.Ganho() + Cartela2_s.Ganho() + Cartela3_s.Ganho() + Cartela4_s.Ganho();
                txtPremio.text = tmppx.ToString();
            }
        }
        else
        {
            if (!pagando)
            {
                int tmpp = Cartela1_s.Ganho() + Cartela2_s.Ganho() + Cartela3_s.Ganho() + Cartela4_s.Ganho();
                txtPremio.text = tmpp.ToString();
            }
        }
    }

    /// <summary>
    /// Polled each frame from Update. P and X insert 100 and 50 money units when the database
    /// allows keyboard credits. Most other keys act only when the matching button is interactable.
    /// Key 4, R and the held Y+N combination bypass those checks.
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

        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            StartCoroutine(VerLeitura());
        }
        if (Input.GetKey(KeyCode.Y) && Input.GetKey(KeyCode.N))
        {
            Menu();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            RetirarPagamento();
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (btnTurbo.GetComponent<Button>().interactable)
            {
                btTurbo();
            }
        }
        if (Input.GetKeyDown(KeyCode.V))
        {
            if (btnAuto.GetComponent<Button>().interactable)
            {
                dAuto();
            }
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            if (btnAposta.GetComponent<Button>().interactable)
            {
                setAposta();
            }
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            if (btnJoga.GetComponent<Button>().interactable)
            {
                joga();
            }
        }
        // Y, J, H and M toggle cards 1–4. When the empty background is showing it is clicked to
        // restore the card, otherwise the card is clicked to remove it.
        if (Input.GetKeyDown(KeyCode.Y))
        {
            if (fundo1.activeInHierarchy)
            {
                onClick(fundo1);
            }
            else
            {
                onClick(Cartela1);
            }
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            if (fundo2.activeInHierarchy)
            {
                onClick(fundo2);
            }
            else
            {
                onClick(Cartela2);
            }
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            if (fundo3.activeInHierarchy)
            {
                onClick(fundo3);
            }
            else
            {
                onClick(Cartela3);
            }
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            if (fundo4.activeInHierarchy)
            {
                onClick(fundo4);
            }
            else
            {
                onClick(Cartela4);
            }
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            if (btnTroca.GetComponent<Button>().interactable)
            {
                Numera();
            }
        }
    }

    /// <summary>
    /// Draining paga with MoveNext runs all of it in this frame and ignores its waits, so the prize
    /// is credited and saved before the "leitura" scene loads a second later.
    /// </summary>
    private IEnumerator VerLeitura()
    {
        for (IEnumerator pago = paga(); pago.MoveNext();) { }
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("leitura");
    }

    /// <summary>
    /// Each insert restarts the 33-step countdown, but only the first insert of a burst starts the
    /// preFix chain. A quick 100 then 50 therefore produce one credit update.
    /// </summary>
    public void poeCredito(int valor)
    {
        server.resetActivity();
        // Money units become credits and keep any fraction. For example, 100 at 25 per credit
        // gives 4, and 50 at 100 gives 0.5.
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
    /// A chain of coroutines, each waiting about one frame, counting waiter down. When it reaches
    /// zero with money pending, FixEntrada credits it, so credits post only after 33 quiet steps.
    /// </summary>
    public IEnumerator preFix()
    {
        if (waiter < 1)
        {
            if (eFix > 0)
            {
                FixEntrada();
            }
            print("ja chamou essa merda: " + eFix);
            waiter = 0;
            yield break;
        }
        else
        {
            yield return new WaitForSeconds(0.001F);
            waiter--;
            print("resta: " + waiter);
            callPrefix();
        }
    }

    public void callPrefix()
    {
        StartCoroutine(preFix());
    }

    /// <summary>
    /// The (int) cast adds whole credits only, and eFix is then zeroed. Pending 4.5 credits add 4.
    /// </summary>
    public void FixEntrada()
    {
        if (eFix > 0)
        {
            creditos = creditos + (int)eFix;
            dbase.InsertCreditsBingoFromExternal(((int)eFix));
            eFix = 0;
        }
    }

    /// <summary>
    /// Three presses open the payout screen, which is then left for RetirarPagamento to confirm.
    /// </summary>
    private void pagamentoClick()
    {
        cliques++;
        if (cliques >= 3)
        {
            if (!sPgt)
            {
                RetirarPagamento();

            }
        }
    }

    /// <summary>
    /// Closes the payout screen without paying and starts the click count again.
    /// </summary>
    private void cancelarPagamento()
    {
        cliques = 0;
        sPgt = false;
        pgtScreen.SetActive(sPgt);
    }

    /// <summary>
    /// Two-step cash-out. The first call with credits locks the buttons and shows credits and their
    /// money value; the second call pays out through the database. With zero credits nothing
    /// happens.
    /// </summary>
    private void RetirarPagamento()
    {
        server.resetActivity();
        if (!sPgt && creditos > 0)
        {
            desableButton();
            btnTurbo.GetComponent<Button>().interactable = false;

            sPgt = true;

            pgtScreen.SetActive(sPgt);
            pgtCredito.text = "CREDITOS: " + creditos;
            // With 40 credits at 25 per credit the screen shows 10.00 in the current culture's
            // currency format.
            double valor2 = creditos * dbase.GetCentavosBingo() / 100d;
            pgtDinheiro.text = valor2.ToString("C", ci);
        }
        else if (sPgt && creditos > 0)
        {
            dbase.CashOutBingo();
            creditos = 0;
            // creditos is then reloaded from the database, which reflects the cash-out.
            GetDbValues();
            cliques = 0;
            sPgt = false;
            pgtScreen.SetActive(sPgt);
            enableButton();
            btnTurbo.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Per frame: key handling, a new server poll, jackpot and credit text, and the extra price
    /// while it is offered.
    /// </summary>
    private void Update()
    {
        onKey();
        StartCoroutine(onServer());

        double tmppx = (acumMin/ 100);
        txtAcumulado.text = tmppx.ToString("C", ci);
        txtCreditos.text = creditos.ToString(string.Empty);

        if (temExtra && showPrice)
        {
            // extraPrice also updates Price and the free-ball marker, so calling it each frame
            // keeps them in step with curBall.
            txtEprice.text = extraPrice();
            txtEprice2.text = extraPrice();
        }
        else
        {
            txtEprice.text = string.Empty;
            txtEprice2.text = string.Empty;
        }
    }

    /// <summary>
    /// True when any card's filar reports true. doExtra uses it to sell the next ball as a fila
    /// extra.
    /// </summary>
    private bool melada()
    {
        return Cartela1_s.filar() || Cartela2_s.filar() || Cartela3_s.filar() || Cartela4_s.filar();
    }

    /// <summary>
    /// Each press steps the fila animation from a1 to a10 with a sound. The press after the tenth
    /// runs a11–a17 at 0.03 s each, reveals the ball already stored at curBall by doExtra, and
    /// checks the cards and prize.
    /// </summary>
    private IEnumerator doFila()
    {
        if (podeFilar)
        {
            anic.SetActive(false);
            Filar.SetActive(true);
            if (filaIndex < 10)
            {
                sndFilar.loop = false;
                sndFilar.Play();
                filaIndex++;
                filaAni.Play("a" + filaIndex);
                comprou = false;
            }
            else
            {
                podeFilar = false;
                sndFilar.loop = true;
                sndFilar.Play();
                txtBolas.text = curBall.ToString();
                while (filaIndex < 17)
                {
                    filaIndex++;
                    filaAni.Play("a" + filaIndex);
                    yield return new WaitForSeconds(0.03F);
                }
                if (extraIndex < 10)
                {

                    if (extraIndex < 5)
                    {
                        clone = (GameObject)Instantiate(bolaExtra1, stpos.position, stpos.rotation);
                    }
                    else if (extraIndex < 10)
                    {
                        clone = (GameObject)Instantiate(bolaExtra2, stpos.position, stpos.rotation);
                    }
                    AdjustCloneScale(clone);
                    extraIndex++;
                    // curBall was already advanced when this ball was bought, so the current index
                    // holds it.
                    int tmpCor = bolas[curBall];
                    clone.tag = "clone";
                    anic.SetActive(false);
                    txtEprice.text = string.Empty;
                    showPrice = false;
                    tampaExtra.SetActive(false);

                    myPathShowBall cs0 = clone.GetComponent<myPathShowBall>();
                    cs0.speed = 30;
                    comprada[extraIndex] = true;
                    cs0.setCor(tmpCor);
                    cs0.terminou = false;
                }
                comprou = false;

                sndFilar.Stop();

                check();

                check_Premio();

                filando = false;

                // Reaching index 41 ends the extra phase and restores the normal button labels.
                if (curBall == 41)
                {
                    temExtra = false;
                    txtTurbo.text = "Turbo";
                    txtJoga.text = "Joga";
                    txtEprice.text = string.Empty;
                    txtEprice2.text = string.Empty;
                    infAni.Play("tj");
                    showPrice = false;
                    tampaExtra.SetActive(false);
                }

                // filando was just cleared, so fila presses are accepted again one second later.
                if (!filando)
                {
                    yield return new WaitForSeconds(1);
                    podeFilar = true;
                }
            }
        }
    }

    /// <summary>
    /// True while any card plays a sound. joga, btTurbo and dAuto refuse input then.
    /// </summary>
    private bool tocando()
    {
        return Cartela1_s.anySound() || Cartela2_s.anySound() || Cartela3_s.anySound() || Cartela4_s.anySound();
    }

    /// <summary>
    /// Checks the current ball on every card still in play.
    /// </summary>
    private void check()
    {
        if (cart1a)
        {
            Cartela1_s.check(bolas[curBall]);
        }
        if (cart2a)
        {
            Cartela2_s.check(bolas[curBall]);
        }
        if (cart3a)
        {
            Cartela3_s.check(bolas[curBall]);
        }
        if (cart4a)
        {
            Cartela4_s.check(bolas[curBall]);
        }
    }

    /// <summary>
    /// Routes the Turbo/Extra press. It is ignored while a purchase runs or after cancel; during a
    /// fila it advances doFila; in the extra phase it buys after the debounce; otherwise it acts
    /// like Joga, marking turbo only when a new round can start.
    /// </summary>
    private void doExtra_Turbo()
    {
        if (comprou || anular)
        {
            return;
        }

        if (filando)
        {
            StartCoroutine(doFila());
            return;
        }

        if (temExtra && !comprou)
        {

            if (!canTouch)
            {
                return;
            }

            doDelay();

            if (!filando)
            {
                comprou = true;
                StartCoroutine(doExtra());
            }
            else
            {
                StartCoroutine(doFila());
                comprou = true;
            }
        }
        else if (!modoAuto && !temExtra)
        {
            txtJoga.text = "Joga";
            txtTurbo.text = "Turbo";
            if (limpo)
            {
                turbo = true;
                joga();
            }
            else if (!limpo)
            {
                joga();
            }
        }
    }

    /// <summary>
    /// Turbo entry point; like joga it refuses to act before the deal or while any card plays a
    /// sound.
    /// </summary>
    private void btTurbo()
    {
        server.resetActivity();
        if (!cardsStarted)
        {
            return;
        }

        cliques = 0;

        if (tocando())
        {
            return;
        }

        doExtra_Turbo();
    }

    /// <summary>
    /// Re-deals the cards only between rounds.
    /// </summary>
    private void Numera()
    {
        server.resetActivity();
        if (!cardsStarted)
        {
            return;
        }

        if (!limpo)
        {
            return;
        }

        StartCoroutine(setNumeros());
    }

    /// <summary>
    /// After shuffling, cards take pool positions 0–14, 15–29, 30–44 and 45–59, so no number
    /// appears on two cards. Each card is sorted ascending before it is set, reset and handed to
    /// the raffle manager.
    /// </summary>
    private IEnumerator setNumeros()
    {
        int[] num = new int[90];
        int[] sorted = new int[15];
        int[] sorted2 = new int[15];
        int[] sorted3 = new int[15];
        int[] sorted4 = new int[15];

        shuffle(numeros);
        yield return new WaitForSeconds(0.05F);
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
        }

        sorted = sorted.OrderBy((n) => n).ToArray();
        sorted2 = sorted2.OrderBy((n) => n).ToArray();
        sorted3 = sorted3.OrderBy((n) => n).ToArray();
        sorted4 = sorted4.OrderBy((n) => n).ToArray();

        for (int i2 = 0; i2 < 15; i2++)
        {
            Cartela1_s.setNum(i2, sorted[i2]);
            Cartela2_s.setNum(i2, sorted2[i2]);
            Cartela3_s.setNum(i2, sorted3[i2]);
            Cartela4_s.setNum(i2, sorted4[i2]);
        }

        Cartela1_s.Reset();
        Cartela2_s.Reset();
        Cartela3_s.Reset();
        Cartela4_s.Reset();

        cards.Clear();
        cards.Add(ArrayToIntList(sorted));
        cards.Add(ArrayToIntList(sorted2));
        cards.Add(ArrayToIntList(sorted3));
        cards.Add(ArrayToIntList(sorted4));
        raffleManager.SetCards(cards);
        cardsStarted = true;
    }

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
    /// Zero on the free ball; otherwise the sum of the card prices with a floor of 1. Card prices
    /// 0, 3, 0 and 2 give 5, and all zero gives 1.
    /// </summary>
    private string extraPrice()
    {
        if (temGratis && GratisPos == curBall)
        {
            Price = 0;
            eg.SetActive(true);
            return "0";
        }

        eg.SetActive(false);
        int a = Cartela1_s.extraPrice + Cartela2_s.extraPrice + Cartela3_s.extraPrice + Cartela4_s.extraPrice;

        if (a <= 0)
        {
            a = 1;
        }

        Price = a;

        return a.ToString(string.Empty);
    }

    /// <summary>
    /// A 50% chance of a free extra. The int Random.Range excludes 39, so GratisPos is 30–38 and is
    /// matched against curBall.
    /// </summary>
    private void daGratis()
    {
        temGratis = Random.value < 0.5f ? true : false;

        if (temGratis)
        {
            GratisPos = Random.Range(30, 39);
        }
    }

    /// <summary>
    /// Totals the card prizes into premio and opens or keeps the extra phase when any card offers
    /// one. Auto mode never enters it. With no extra offered and no prize, the buttons come back
    /// and the prize shows 0.
    /// </summary>
    private void check_Premio()
    {
        int ganho = Cartela1_s.Ganho() + Cartela2_s.Ganho() + Cartela3_s.Ganho() + Cartela4_s.Ganho();
        posPremio = Cartela1_s.posPremio() + Cartela2_s.posPremio() + Cartela3_s.posPremio() + Cartela4_s.posPremio();

        txtPosPremio.text = posPremio.ToString();

        SetPremio(ganho);
        if (premio > 0)
        {
            txtPremio.text = premio.ToString(string.Empty);
            temPremio = true;
        }
        else
        {
            temPremio = false;
        }

        if (Cartela1_s.temExtra() || Cartela2_s.temExtra() || Cartela3_s.temExtra() || Cartela4_s.temExtra())
        {
            if (!modoAuto)
            {
                // calculaAdicional runs on every card once more than 31 balls have been drawn.
                if (sorteadas > 31)
                {
                    Cartela1_s.calculaAdicional();
                    Cartela2_s.calculaAdicional();
                    Cartela3_s.calculaAdicional();
                    Cartela4_s.calculaAdicional();
                }

                extraPrice();
                // Right after the 30 base balls this opens the extra phase with its sound and
                // background.
                if (sorteadas == 30)
                {
                    anic.SetActive(false);
                    showPrice = true;
                    sndAbreExtra.Play();
                    tampaExtra.SetActive(true);
                    infAni.Play("ex");
                    fundoExtra.SetActive(true);
                }
                temExtra = true;
                desableButton();
                txtTurbo.text = "Extra";
                txtJoga.text = "Cancela";
                btnJoga.GetComponent<Button>().interactable = true;
                btnTurbo.GetComponent<Button>().interactable = true;
                anic.SetActive(false);
                showPrice = true;
                tampaExtra.SetActive(true);
                infAni.Play("ex");

                if (temGratis && GratisPos == curBall)
                {
                    eg.SetActive(true);
                }
                else
                {
                    eg.SetActive(false);
                }
            }
        }
        else
        {
            temExtra = false;

            anic.SetActive(true);

            if (premio == 0)
            {
                txtPremio.text = "0";
                enableButton();
            }
        }
    }

    /// <summary>
    /// Invoked every 0.9 s in auto mode: it blinks the Auto label and schedules atraso, which calls
    /// joga three seconds later. Several atraso coroutines overlap, and joga's own state checks
    /// decide what each call does.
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
            turbo = false;
            StartCoroutine(atraso());
        }
    }

    private IEnumerator atraso()
    {
        yield return new WaitForSeconds(3);

        if (modoAuto)
        {
            turbo = false;
            joga();
        }
    }

    /// <summary>
    /// Toggles auto play. Turning it on plays at once and starts the jogaAuto repeat; turning it
    /// off stops the repeat.
    /// </summary>
    private void btAuto()
    {
        if (!cardsStarted)
        {
            return;
        }

        modoAuto = !modoAuto;

        if (modoAuto)
        {
            joga();
            InvokeRepeating("jogaAuto", 0, 0.9F);
        }
        else
        {
            btnAuto.GetComponent<Button>().interactable = false;
            CancelInvoke("jogaAuto");
            CancelInvoke("atraso");
            txtAuto.text = "Joga\nAuto";
        }
    }

    /// <summary>
    /// Toggles auto play from the Auto button or key V, also switching autoAnim. Because jogaAuto
    /// fires immediately, the first auto play comes about three seconds later.
    /// </summary>
    private void dAuto()
    {
        server.resetActivity();
        if (tocando())
        {
            return;
        }

        if (modoAuto)
        {
            modoAuto = false;
            CancelInvoke("jogaAuto");
            txtAuto.text = "Joga\nAuto";
            autoAnim.SetInteger("state", 0);
        }

        else
        {
            InvokeRepeating("jogaAuto", 0, 0.9F);
            modoAuto = true;
            autoAnim.SetInteger("state", 1);
        }
    }

    /// <summary>
    /// Counts the prize into credits step by step, then records it, saves credits, clears the
    /// stored prize and resets the round 1.5 s later.
    /// </summary>
    private IEnumerator paga()
    {
        if (premio > 0)
        {
            sndIniPg.Play();
            infAni.Play("ganho");
            sndPGContinua.loop = true;
            sndPGContinua.Play();

            // The prize is read again from the cards at pay time.
            SetPremio(
                  Cartela1_s.Ganho() +
                  Cartela2_s.Ganho() +
                  Cartela3_s.Ganho() +
                  Cartela4_s.Ganho()
                );

            // If any card paid the jackpot, the stored jackpot and acumMin restart from the admin
            // starting value.
            if (Cartela1_s.pagouAcumulado || Cartela2_s.pagouAcumulado || Cartela3_s.pagouAcumulado || Cartela4_s.pagouAcumulado)
            {
                dbase.ResetAcumulado();
                acumMin = dbase.acum6ini;
            }
            int tmppg = premio;
            int tmppg2 = 0;
            // Each pass takes 1000, 100 or 10 while the remainder is above that size, plus 1 when
            // anything is left. A prize of 25 goes 25→14→3→2→1→0 in five passes, one every 0.1 s.
            while (tmppg > 0)
            {
                pagando = true;

                if (tmppg > 1000)
                {
                    tmppg -= 1000;
                    tmppg2 += 1000;
                    creditos += 1000;
                }
                else if (tmppg > 100)
                {
                    tmppg -= 100;
                    tmppg2 += 100;
                    creditos += 100;
                }
                else if (tmppg > 10)
                {
                    tmppg -= 10;
                    tmppg2 += 10;
                    creditos += 10;
                }
                if (tmppg > 0)
                {
                    tmppg--;
                    tmppg2++;
                    creditos++;
                }
                yield return new WaitForSeconds(0.1F);
                txtCreditos.text = creditos.ToString();
                txtPremio.text = tmppg.ToString();
                txtGanho.text = tmppg2.ToString();
            }
        }

        sndPGContinua.Stop();
        dbase.IncreasePremiadoBingo(premio);
        dbase.SetCreditoBingo(creditos);
        ResetPremio();
        temPremio = false;
        yield return new WaitForSeconds(1.5F);
        pagando = false;
        reset();
    }

    /// <summary>
    /// Removes or restores a card by GameObject name, only between rounds and outside auto mode.
    /// Removal needs at least two active cards, so one card always stays, and the stake is
    /// recomputed after every click.
    /// </summary>
    private void onClick(GameObject car)
    {
        server.resetActivity();

        if (Jogou || modoAuto)
        {
            return;
        }

        switch (car.name)
        {
            case "Cartela1":
                if (cartelas > 1)
                {
                    fundo1.SetActive(true);
                    car.SetActive(false);
                    cart1a = false;
                    cartelas--;
                    somaAposta();
                }
                break;
            case "Cartela2":
                if (cartelas > 1)
                {
                    fundo2.SetActive(true);
                    car.SetActive(false);
                    cart2a = false;
                    cartelas--;
                    somaAposta();
                }
                break;
            case "Cartela3":
                if (cartelas > 1)
                {
                    fundo3.SetActive(true);
                    car.SetActive(false);
                    cart3a = false;
                    cartelas--;
                    somaAposta();
                }
                break;
            case "Cartela4":
                if (cartelas > 1)
                {
                    car.SetActive(false);
                    fundo4.SetActive(true);
                    cart4a = false;
                    cartelas--;
                    somaAposta();
                }
                break;
            case "fundoCartela1":
                fundo1.SetActive(false);
                Cartela1.SetActive(true);
                cart1a = true;
                Cartela1_s.setAposta(aposta);
                cartelas++;
                break;
            case "fundoCartela2":
                fundo2.SetActive(false);
                Cartela2.SetActive(true);
                cart2a = true;
                Cartela2_s.setAposta(aposta);
                cartelas++;
                break;
            case "fundoCartela3":
                fundo3.SetActive(false);
                Cartela3.SetActive(true);
                cart3a = true;
                Cartela3_s.setAposta(aposta);
                cartelas++;
                break;
            // From onKey, car is fundo4 itself here, so deactivating car hides the background.
            case "fundoCartela4":
                car.SetActive(false);
                Cartela4.SetActive(true);
                cart4a = true;
                Cartela4_s.setAposta(aposta);
                cartelas++;
                break;
            default:
                break;
        }
        somaAposta();
    }

    /// <summary>
    /// Leaves for the game menu after telling the raffle manager the round is finished.
    /// </summary>
    private void Menu()
    {
        if (!cardsStarted)
        {
            return;
        }

        // Any pending prize is paid at once before the game leaves for the menu: the scene change
        // would stop a coroutine before it credits.
        for (IEnumerator pago = paga(); pago.MoveNext();) { }

        raffleManager.FinishGame();
        SceneUtils.LoadGameMenu(false);
    }
    /// <summary>
    /// Replaces the credit count with the value carried by the event.
    /// </summary>
    private void OnSetCredits(DatabaseHandler.OnSetCreditsEvent evt)
    {
        creditos = evt.Value;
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
    /// Writes the pending prize to PlayerPrefs under "premio" and saves at once, so it persists on
    /// disk even if the app closes.
    /// </summary>
    private void SavePremio()
    {
        PlayerPrefs.SetInt("premio", premio);
        PlayerPrefs.Save();
    }
}
