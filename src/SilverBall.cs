/*
 * Runs one bingo-style machine with up to four 15-number cards, a credit balance, a bet level and
 * a progressive jackpot. A play press deducts aposta × active cards, grows the jackpot and starts
 * the sortea coroutine, which takes the first 33 balls of a sequence from the raffle manager and
 * marks them on the active cards one at a time, animating a clone for each. check_Premio then
 * totals the cards' wins and, when a card offers it, opens a phase where up to eight extra balls
 * can be bought (one may be free) until the player cancels; a later press pays the prize or clears
 * the board through Reset. Credits arrive from keys, a server poll and the database, and a
 * two-step payout screen cashes them out. The buttons and coroutines coordinate through shared
 * flags (Jogou, podeJogar, pagando, temExtra, cancelaCompra, comprou, anular, limpo) that each
 * checks before acting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SilverBall : MonoBehaviour
{

    /// <summary>
    /// Parent that AdjustCloneScale moves every spawned ball clone under.
    /// </summary>
    public Transform game;
    /// <summary>
    /// cancelada and extraGratis are indexed by extra slot 0..7; Start and Reset touch exactly
    /// eight entries of each.
    /// </summary>
    public GameObject[] cancelada;
    public Animator ApostaAnim;
    public AudioSource sndIniPg;
    public AudioSource sndBolaTurbo, sndBola;
    public Text[] txtcAposta;
    public Transform stpos1;
    public Transform stpos2;
    public Transform stpos3;
    public GameObject ligaExtra;
    public Text txtExtraPrice;
    public GameObject animExtra;
    /// <summary>
    /// Start positions of fim1/fim2 (x) and fim3/fim4 (y), read once in Start so Reset can put
    /// those objects back.
    /// </summary>
    private float stpx1;
    private float stpx2;
    private float stpy1;
    private float stpy2;
    public GameObject fim1, fim2, fim3, fim4;
    /// <summary>
    /// Set while paga shows a prize; doExtra and doExtra_Turbo do nothing while it is true, and
    /// limpaClones clears it.
    /// </summary>
    public bool anular;
    public GameObject btnJoga, btnTurbo, btnAposta, btnTroca, btnAuto, btnMenu, pgtScreen;
    public Text pgtCredito, pgtDinheiro;
    /// <summary>
    /// True while the payout screen is shown; RetirarPagamento uses it to choose between opening
    /// the screen and cashing out.
    /// </summary>
    public bool sPgt;
    private ServerGame server;
    /// <summary>
    /// Counted by pagamentoClick; btJoga, btTurbo and cancelarPagamento reset it.
    /// </summary>
    public int cliques;
    public string pais;
    public GameObject eg;
    public Text[] txtPremios;
    public AudioSource sndExtra;
    public AudioSource sndAbreExtra;
    /// <summary>
    /// False for the whole main draw in sortea and its one-second settle, so Joga ignores presses
    /// then, except for cancelling extras.
    /// </summary>
    private bool podeJogar;
    /// <summary>
    /// Jackpot in hundredths of a money unit: drawTexts divides it by 100 for display, and
    /// SetAcumulado grows it by a share of each stake.
    /// </summary>
    private double acumMin;
    Database dbase;
    /// <summary>
    /// acupor is the jackpot percentage from the database; eFix collects inserted money as credits,
    /// fractions included, until FixEntrada books it.
    /// </summary>
    private double acupor, eFix;
    /// <summary>
    /// Countdown shared by poeCredito and preFix to merge inserts that arrive close together.
    /// </summary>
    private int waiter;
    /// <summary>
    /// Replaced in Start by a culture chosen from the stored country; used to format the payout
    /// date and all currency.
    /// </summary>
    public CultureInfo ci = CultureInfo.CreateSpecificCulture("PT-BR");
    private int[] premios = new int[3] { 4, 100, 1000 };
    private int curAposta = 1;
    /// <summary>
    /// bolas holds the round's draw order and curBall indexes it; numeros is the 1..90 pool that
    /// setNumeros deals cards from.
    /// </summary>
    private int[] bolas = new int[60], numeros = new int[90];
    /// <summary>
    /// aposta cycles 1..10 and cartelas stays between 1 and 4, since onClick never removes the last
    /// card; the stake is their product.
    /// </summary>
    private int aposta = 1, cartelas = 4, creditos = 5000;
    /// <summary>
    /// Whether each card is in play; only active cards are checked and synced during draws.
    /// </summary>
    private bool cart1a, cart2a, cart3a, cart4a;
    private Animator cor;
    public List<List<int>> cards = new List<List<int>>();
    private bool abrindo;
    public GameObject Cartela1, Cartela2, Cartela3, Cartela4;
    public bool firstExtra;
    private CartelaSilver cart_script1;
    private CartelaSilver cart_script2;
    private CartelaSilver cart_script3;
    private CartelaSilver cart_script4;
    /// <summary>
    /// Index of the next ball in bolas: 0..32 in the main draw, 33..40 for the eight extras, so 41
    /// means every extra slot is used.
    /// </summary>
    private int curBall;
    /// <summary>
    /// True once limpaClones has cleared the board; false from the moment a round is paid for.
    /// </summary>
    private bool limpo;
    public GameObject bola, bola2, bola3, bola4, bola5;
    private float pnx;
    private bool pagando;
    /// <summary>
    /// True from the start of a round until limpaClones; it blocks card toggles, bet and card
    /// changes, and marks a round that the next play press must finish.
    /// </summary>
    private bool Jogou;
    private bool modoAuto;
    private GameObject clone;
    public GameObject bolasFrame;
    /// <summary>
    /// Alternates 0/1 per drawn ball so doClone switches between prefab pairs and start points.
    /// </summary>
    public int vez;
    private bool painel_aberto;
    public GameObject divider;
    private int ValorAposta, premio;
    public GameObject portaAcumulado, fundo1, fundo2, fundo3, fundo4;
    public Text txtPremio, txtCredito, txtValor;
    private bool temExtra;
    public Text txtAcumulado;
    public GameObject[] extraGratis;
    private bool temGratis;
    private int GratisPos;
    private int Price;
    public GameObject bolao;
    private bool turbo;
    public Text txtJoga, txtTurbo, txtAuto;
    /// <summary>
    /// Draw steps in the round, extras included; exactly 33 marks the end of the main draw, which
    /// is when check_Premio opens the extra phase.
    /// </summary>
    private int sorteadas;
    public Transform[] extraPos;
    /// <summary>
    /// Next extra slot, 0..7; it rises together with curBall while extras are bought, so curBall =
    /// 33 + extraI during that phase.
    /// </summary>
    public int extraI;
    public RaffleManager raffleManager;
    /// <summary>
    /// Set by setNumeros once the cards exist; every button handler returns early until then.
    /// </summary>
    private bool cardsStarted;

    /// <summary>
    /// Cycles the bet upward and wraps 10 back to 1, then refreshes the stake and labels.
    /// </summary>
    private void Aposta()
    {
        if (aposta < 10)
        {
            aposta++;
        }
        else
        {
            aposta = 1;
        }
        somaAposta();
    }

    private void showMenu()
    {
        SceneUtils.LoadGameMenu(true);
    }

    /// <summary>
    /// Play and turbo are disabled only during a played round, auto only when auto mode is off so
    /// it can still be switched off, and bet and card change on every call.
    /// </summary>
    private void desableButton()
    {
        if (Jogou)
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
    /// Auto is re-enabled on every call, while bet and change stay off in auto mode; play and turbo
    /// are left to limpaClones and sortea.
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

    /// <summary>
    /// Recomputes the stake and jackpot eligibility; for example, bet 3 with four cards gives
    /// ValorAposta 12.
    /// </summary>
    private void somaAposta()
    {
        ValorAposta = aposta * cartelas;
        int premio2 = premios[0] * aposta;
        int premio3 = premios[1] * aposta;
        int premio4 = premios[2] * aposta;
        ApostaAnim.SetInteger("state", aposta);
        txtValor.text = ValorAposta.ToString();
        // active drives the cover over the jackpot: only four cards at bet 3 or more turn it off
        // and switch the raffle manager's jackpot on. Four cards at bet 2 gives active = true, so
        // the jackpot is off; the cards receive the inverse.
        bool active = cartelas != 4 || aposta <= 2;
        portaAcumulado.SetActive(active);
        raffleManager.AccumulatedActive = !active;
        divider.SetActive(!active);
        cart_script1.desativaAcumulado(!active);
        cart_script2.desativaAcumulado(!active);
        cart_script3.desativaAcumulado(!active);
        cart_script4.desativaAcumulado(!active);
        for (int i = 0; i < txtcAposta.Length; i++)
        {
            txtcAposta[i].text = "Aposta: " + aposta;
        }
    }

    /// <summary>
    /// Toggles a card by the clicked object's name: a CartelaN can be removed only while more than
    /// one remains and its fundoN placeholder takes its place, and clicking the placeholder
    /// restores the card. Nothing changes during a round or in auto mode.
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
            case "fundo1":
                fundo1.SetActive(false);
                Cartela1.SetActive(true);
                cart1a = true;
                cartelas++;
                break;
            case "fundo2":
                fundo2.SetActive(false);
                Cartela2.SetActive(true);
                cart2a = true;
                cartelas++;
                break;
            case "fundo3":
                fundo3.SetActive(false);
                Cartela3.SetActive(true);
                cart3a = true;
                cartelas++;
                break;
            // Here car is fundo4 itself, as onKey passes fundo4 when it is showing, so hiding car
            // hides the placeholder.
            case "fundo4":
                car.SetActive(false);
                Cartela4.SetActive(true);
                cart4a = true;
                cartelas++;
                break;
        }
        // Refreshes the stake after every toggle, including re-adding a card, where the case does
        // not call it.
        somaAposta();
    }

    /// <summary>
    /// Adds the jackpot share of n while below the cap; a stake of 12 with acupor 5 adds 0.6. The
    /// value is saved to database slot 5, passed to the raffle manager and shown on each card per
    /// bet unit.
    /// </summary>
    public void SetAcumulado(int n)
    {
        double num = n;
        // The cap is checked before adding, so the last addition can carry acumMin past acum6max.
        if (acumMin < dbase.acum6max)
        {
            acumMin += num / 100.0 * acupor;
        }
        dbase.SetAcumulado(5, acumMin);
        raffleManager.AccumulatedReward = (int)acumMin;
        // Rounds up, then truncates after dividing: acumMin 1000.4 at bet 3 gives 1001 / 3 =
        // 333.67, shown as 333.
        double num2 = Math.Ceiling(acumMin) / aposta;
        cart_script1.setAcumulado((int)num2);
        cart_script2.setAcumulado((int)num2);
        cart_script3.setAcumulado((int)num2);
        cart_script4.setAcumulado((int)num2);
    }

    /// <summary>
    /// Reloads admin settings, credits, jackpot and percentage; RetirarPagamento also calls it
    /// after cashing out to pick up the new balance.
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
    /// Setup order matters: the database and the card scripts must exist before somaAposta, which
    /// touches both.
    /// </summary>
    IEnumerator Start()
    {
        pgtScreen = GameObject.Find("pagamento");
        pgtScreen.SetActive(value: false);
        server = GetComponent<ServerGame>();
        raffleManager = new NineBallsRaffleManager();
        pais = PlayerPrefs.GetString("Country");
        // Maps the stored country to a culture; any other value keeps the field's pt-BR default.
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
        stpx1 = fim1.transform.position.x;
        stpx2 = fim2.transform.position.x;
        stpy1 = fim3.transform.position.y;
        stpy2 = fim4.transform.position.y;
        ligaExtra.SetActive(value: false);
        txtExtraPrice.text = string.Empty;
        variaveis.path = Application.persistentDataPath + "/entrada.xml";
        variaveis.path2 = Application.persistentDataPath + "/saidas.xml";
        podeJogar = true;
        dbase = new Database();
        GetDbValues();
        cart_script1 = Cartela1.GetComponent<CartelaSilver>();
        cart_script2 = Cartela2.GetComponent<CartelaSilver>();
        cart_script3 = Cartela3.GetComponent<CartelaSilver>();
        cart_script4 = Cartela4.GetComponent<CartelaSilver>();
        cart1a = true;
        cart2a = true;
        cart3a = true;
        cart4a = true;
        fundo1.SetActive(value: false);
        fundo2.SetActive(value: false);
        fundo3.SetActive(value: false);
        fundo4.SetActive(value: false);
        // Assumes extraGratis and cancelada hold at least eight entries.
        for (int i = 0; i < 8; i++)
        {
            extraGratis[i].SetActive(value: false);
            cancelada[i].SetActive(value: false);
        }
        somaAposta();
        yield return new WaitForSeconds(0.1f);
        // setNumeros reads numeros only after its 0.05 s wait, by which time the lines below have
        // refilled it with 1..90 and Reset has shuffled it, so the cards are dealt from that pool.
        StartCoroutine(setNumeros());
        bolas = new int[60];
        numeros = new int[90];
        for (int k = 0; k < 90; k++)
        {
            numeros[k] = k + 1;
        }
        Reset();
    }

    /// <summary>
    /// Colours the clone from bolas[sorteadas], which in sortea equals bolas[curBall]. Balls 0–17
    /// alternate bola at stpos1 and bola2 at stpos2, balls 18–31 alternate bola3 and bola4 (both
    /// from stpos1), and ball 32 onward uses bola5 at stpos3.
    /// </summary>
    private void doClone(string num)
    {
        int num2 = bolas[sorteadas];
        if (vez == 0)
        {
            if (sorteadas < 18)
            {
                clone = Instantiate(bola, stpos1.position, stpos1.rotation);
            }
            else if (sorteadas < 32)
            {
                clone = Instantiate(bola3, stpos1.position, stpos1.rotation);
            }
            else
            {
                clone = Instantiate(bola5, stpos3.position, stpos3.rotation);
            }
            AdjustCloneScale(clone, 0.220417f);
            // Keeps bolao drawn last, above the clones, and puts the new clone at index 1, beneath
            // later siblings.
            bolao.transform.SetAsLastSibling();
            clone.transform.SetSiblingIndex(1);
            myPathSilver component = clone.GetComponent<myPathSilver>();
            component.cor = num2;
            component.setCor(num2);
            if (turbo)
            {
                // In turbo rounds the clone's path runs at speed 40.
                component.speed = 40f;
            }
            component.terminou = false;
            vez = 1;
        }
        else
        {
            if (sorteadas < 18)
            {
                clone = Instantiate(bola2, stpos2.position, stpos2.rotation);
            }
            else if (sorteadas < 32)
            {
                clone = Instantiate(bola4, stpos1.position, stpos1.rotation);
            }
            else
            {
                clone = Instantiate(bola5, stpos3.position, stpos3.rotation);
            }
            AdjustCloneScale(clone, 0.220417f);
            clone.transform.SetSiblingIndex(1);
            bolao.transform.SetAsLastSibling();
            myPathSilver component2 = clone.GetComponent<myPathSilver>();
            component2.cor = num2;
            component2.setCor(num2);
            if (turbo)
            {
                component2.speed = 40f;
            }
            component2.terminou = false;
            vez = 0;
        }
        // The "clone" tag is what limpaClones searches for to destroy.
        clone.tag = "clone";
        clone.tag = "clone";
        clone.SetActive(value: true);
    }

    /// <summary>
    /// Clears the board for a new round: restores bolao's scale (check_Premio shrinks it), the fim
    /// positions, curBall, card marks, extra state and markers. It ends with limpaClones, which
    /// also unlocks play and turbo; a pending premio is left as it is.
    /// </summary>
    private void Reset()
    {
        bolao.transform.localScale = new Vector3(0.8063932f, 0.9183921f, 1f);
        bolao.SetActive(value: false);
        ligaExtra.SetActive(value: false);
        txtExtraPrice.text = string.Empty;
        Vector3 position = fim1.transform.position;
        position.x = stpx1;
        fim1.transform.position = position;
        position = fim2.transform.position;
        position.x = stpx2;
        fim2.transform.position = position;
        position = fim3.transform.position;
        position.y = stpy1;
        fim3.transform.position = position;
        position = fim4.transform.position;
        position.y = stpy2;
        fim4.transform.position = position;
        curBall = 0;
        // This shuffled bolas is replaced by the raffle manager's sequence when sortea starts.
        shuffle(bolas);
        shuffle(numeros);
        cart_script1.Reset();
        cart_script2.Reset();
        cart_script3.Reset();
        cart_script4.Reset();
        txtPremio.text = "Aperte Jogar";
        temExtra = false;
        temGratis = false;
        somaAposta();
        for (int i = 0; i < 8; i++)
        {
            extraGratis[i].SetActive(value: false);
            cancelada[i].SetActive(value: false);
        }
        temGratis = false;
        limpaClones();
    }

    /// <summary>
    /// Update starts one of these every frame, so each poll reads the server half a second after
    /// its frame. A positive value is added and logged as external credit, while -7 goes to
    /// RetirarPagamento; the server value is reset in both cases.
    /// </summary>
    public IEnumerator onServer()
    {
        yield return new WaitForSeconds(0.5f);
        int valor = (int)server.getValor();
        if (valor > 0)
        {
            creditos += valor;
            dbase.InsertCreditsBingoFromExternal(valor);
            server.resetValor();
        }
        else if (valor == -7)
        {
            server.resetValor();
            RetirarPagamento();
        }
    }

    /// <summary>
    /// Shows the balls left for extra slots extraI..7 and marks those slots cancelled. Each slot
    /// shows the ball at curBall, the one its extra would have drawn, and curBall then advances.
    /// </summary>
    private void cancelaExtra()
    {
        // Takes the raffle manager's full sequence so that the slots show balls from the same
        // draw.
        bolas = raffleManager.GetAllRaffledNumbers().ToArray();
        for (int i = 0; i < 8; i++)
        {
            extraGratis[i].SetActive(value: false);
        }
        // Example: after two extras extraI is 2 and curBall 35, so slots 2..7 show bolas[35..40]
        // and curBall ends at 41.
        for (int j = extraI; j < 8; j++)
        {
            clone = Instantiate(bola, extraPos[j].position, extraPos[j].rotation);
            clone.GetComponentInChildren<Animator>().SetInteger("state", bolas[curBall]);
            curBall++;
            clone.tag = "clone";
            cancelada[j].SetActive(value: true);
        }
    }

    /// <summary>
    /// Destroys every tagged clone and resets the per-round counters and flags; zeroing
    /// contanine.conta matters because Joga needs it at 0 before starting a round.
    /// </summary>
    private void limpaClones()
    {
        GameObject[] array = GameObject.FindGameObjectsWithTag("clone");
        foreach (GameObject gameObject in array)
        {
            Destroy(gameObject);
        }
        Jogou = false;
        btnJoga.GetComponent<Button>().interactable = true;
        btnTurbo.GetComponent<Button>().interactable = true;
        contanine.conta = 0;
        sorteadas = 0;
        vez = 0;
        painel_aberto = false;
        extraI = 0;
        eg.SetActive(value: false);
        limpo = true;
        anular = false;
    }

    /// <summary>
    /// Handles the play button, whose meaning depends on state, checked in this order: cancel
    /// pending extras, ignore presses during the draw, pay a prize, start a round, or clear a
    /// finished one. A press that clears a round does not also start the next.
    /// </summary>
    private void Joga()
    {
        // check_Premio sets cancelaCompra when it opens the extra phase, so the first play press
        // after that (labelled "Cancela") marks the remaining slots cancelled and ends the phase.
        if (cancelaCompra)
        {
            cancelaExtra();
            temExtra = false;
            cancelaCompra = false;
            return;
        }
        if (!podeJogar)
        {
            return;
        }
        // Each press on a played round reports the prize to the raffle manager before paying or
        // clearing.
        if (Jogou && !pagando)
        {
            raffleManager.FinishGame(premio);
        }
        // pagando then blocks further presses until paga finishes its 1.5 s wait.
        if (premio > 0)
        {
            pagando = true;
            Jogou = true;
            StartCoroutine(paga());
            return;
        }
        if (pagando)
        {
            return;
        }
        if (ValorAposta <= creditos)
        {
            // Starting needs enough credits and an idle board: bet 3 with four cards deducts 12,
            // saves the balance and feeds 12 to the jackpot before the draw begins.
            if (!Jogou && !painel_aberto && contanine.conta == 0)
            {
                Jogou = true;
                bolao.SetActive(value: true);
                creditos -= ValorAposta;
                dbase.SetCreditoBingo(creditos);
                limpo = false;
                SetAcumulado(ValorAposta);
                StartCoroutine(sortea());
            }
            else if (sorteadas >= 33)
            {
                if (premio > 0)
                {
                    StartCoroutine(paga());
                }
                else
                {
                    Reset();
                }
            }
        }
    }

    /// <summary>
    /// Credits, saves and records the pending prize, and does nothing when premio is 0. If any card
    /// paid the jackpot, it restarts from acum6ini. The steps before the wait run as soon as the
    /// coroutine starts, so callers that leave the scene right away still get the credit saved;
    /// anular holds off extras during the 1.5 s display until Reset clears it.
    /// </summary>
    private IEnumerator paga()
    {
        if (premio > 0)
        {
            if (cart_script1.pagouAcumulado || cart_script2.pagouAcumulado || cart_script3.pagouAcumulado || cart_script4.pagouAcumulado)
            {
                dbase.ResetAcumulado();
                acumMin = dbase.acum6ini;
            }
            sndIniPg.Play();
            creditos += premio;
            dbase.SetCreditoBingo(creditos);
            txtPremio.text = "Pago: " + premio;
            dbase.IncreasePremiadoBingo(premio);
            ResetPremio();
            anular = true;
            yield return new WaitForSeconds(1.5f);
            pagando = false;
            Reset();
            enableButton();
        }
    }

    /// <summary>
    /// Example: 100 at 25 per credit gives 4. Values below the rate add their fraction.
    /// </summary>
    public void poeCredito(int valor)
    {
        // Each insert restarts the 33-step countdown and only the first starts the preFix chain,
        // so inserts in quick succession are booked together once they stop.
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
    /// One countdown step: waits about a frame, decrements waiter and starts the next step; once
    /// waiter drops below 1 it books eFix and ends the chain.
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
    }

    public void callPrefix()
    {
        StartCoroutine(preFix());
    }

    /// <summary>
    /// Books only the whole part of eFix and then zeroes it, so 4.5 adds 4 credits and the half is
    /// discarded.
    /// </summary>
    public void FixEntrada()
    {
        if (!(eFix <= 0.0))
        {
            creditos += (int)eFix;
            dbase.InsertCreditsBingoFromExternal((int)eFix);
            eFix = 0.0;
        }
    }

    /// <summary>
    /// Keyboard mirror of the buttons: F, V, G, B and N act only while their button is
    /// interactable, and Y, J, H and M toggle cards 1–4 or their placeholders. Holding Y and N
    /// together opens the menu, and the frame each goes down also fires its own card toggle or card
    /// change.
    /// </summary>
    private void onKey()
    {
        // P and X feed 100 and 50 money units through poeCredito, but only when the database
        // allows keyboard credits.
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
            btMenu();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            RetirarPagamento();
        }
        if (Input.GetKeyDown(KeyCode.F) && btnTurbo.GetComponent<Button>().interactable)
        {
            btTurbo();
        }
        if (Input.GetKeyDown(KeyCode.V) && btnAuto.GetComponent<Button>().interactable)
        {
            btAuto();
        }
        if (Input.GetKeyDown(KeyCode.G) && btnAposta.GetComponent<Button>().interactable)
        {
            btAposta();
        }
        if (Input.GetKeyDown(KeyCode.B) && btnJoga.GetComponent<Button>().interactable)
        {
            btJoga();
        }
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
        if (Input.GetKeyDown(KeyCode.N) && btnTroca.GetComponent<Button>().interactable)
        {
            btTroca();
        }
    }

    /// <summary>
    /// From the third click on, opens the payout screen if it is hidden.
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
    /// Two steps, each needing a positive balance: the first call locks the buttons and shows
    /// credits and their money value, and the second cashes out in the database, zeroes and reloads
    /// the balance, then unlocks.
    /// </summary>
    private void RetirarPagamento()
    {
        server.resetActivity();
        if (!sPgt && creditos > 0)
        {
            desableButton();
            btnTurbo.GetComponent<Button>().interactable = false;
            DateTime dateTime = DateTime.Now;
            string text = dateTime.ToString("d", ci) + " - " + dateTime.ToString("t", ci);
            new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            sPgt = true;
            pgtScreen.SetActive(sPgt);
            pgtCredito.text = "CREDITOS: " + creditos;
            // Example: 500 credits at 25 per credit gives 500 × 25 / 100 = 125, formatted as
            // currency in ci.
            double num = creditos * dbase.GetCentavosBingo() / 100.0;
            pgtDinheiro.text = num.ToString("C", ci);
        }
        else if (sPgt && creditos > 0)
        {
            dbase.CashOut();
            creditos = 0;
            GetDbValues();
            cliques = 0;
            sPgt = false;
            pgtScreen.SetActive(sPgt);
            enableButton();
            btnTurbo.GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Each frame starts a new server poll, handles keys and refreshes the price, jackpot and
    /// credit labels.
    /// </summary>
    private void Update()
    {
        StartCoroutine(onServer());
        onKey();
        drawTexts();
        txtCredito.text = creditos.ToString();
    }

    /// <summary>
    /// Resets card 1 and marks one of several line patterns on it, some combined, each advancing
    /// one mark every 0.667 s.
    /// </summary>
    private void simula()
    {
        cart_script1.Reset();
        switch (UnityEngine.Random.Range(1, 7))
        {
            case 1:
                StartCoroutine(simula_linha1());
                break;
            case 2:
                StartCoroutine(simula_linha2());
                break;
            case 3:
                StartCoroutine(simula_linha3());
                break;
            case 4:
                StartCoroutine(simula_linha1());
                StartCoroutine(simula_linha2());
                StartCoroutine(simula_linha3());
                break;
            case 5:
                StartCoroutine(simula_linha2());
                StartCoroutine(simula_linha3());
                break;
            case 6:
                StartCoroutine(simula_linha1());
                StartCoroutine(simula_linha3());
                break;
            case 7:
                StartCoroutine(simula_linha1());
                StartCoroutine(simula_linha2());
                break;
        }
    }

    /// <summary>
    /// Checks values 1 to 5 on card 1, one every 0.667 s; the next two coroutines do the same with
    /// other value sets.
    /// </summary>
    private IEnumerator simula_linha1()
    {
        cart_script1.check(1);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(2);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(3);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(4);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(5);
    }

    private IEnumerator simula_linha2()
    {
        cart_script1.check(1);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(9);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(10);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(14);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(15);
    }

    private IEnumerator simula_linha3()
    {
        cart_script1.check(5);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(6);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(12);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(13);
        yield return new WaitForSeconds(0.667f);
        cart_script1.check(15);
    }

    /// <summary>
    /// Runs the main draw: fixes the sequence, locks play, then shows, checks and animates balls
    /// until curBall reaches 33, and hands over to check_Premio.
    /// </summary>
    private IEnumerator sortea()
    {
        // The raffle manager fixes the whole sequence from the stake and card count; the loop
        // reads it in order.
        bolas = raffleManager.StartRaffle(ValorAposta, cartelas).ToArray();
        // Same condition as somaAposta's jackpot rule, so eligible rounds tell every card
        // desativaAcumulado(true) at the start.
        if (cartelas == 4 && aposta > 2)
        {
            cart_script1.desativaAcumulado(true);
            cart_script2.desativaAcumulado(true);
            cart_script3.desativaAcumulado(true);
            cart_script4.desativaAcumulado(true);
        }
        podeJogar = false;
        desableButton();
        txtPremio.text = "Boa Sorte";
        bolao.SetActive(value: true);
        vez = 0;
        sorteadas = 0;
        yield return new WaitForSeconds(0.01f);
        while (curBall < 33)
        {
            yield return new WaitForFixedUpdate();
            // Holds the next ball until no card is playing a sound, polling every 0.2 s.
            while (cart_script1.anySound() || cart_script2.anySound() || cart_script3.anySound() || cart_script4.anySound())
            {
                yield return new WaitForSeconds(0.2f);
            }
            bolao.GetComponentInChildren<Animator>().SetInteger("state", bolas[curBall]);
            if (cart1a)
            {
                cart_script1.check(bolas[curBall]);
            }
            if (cart2a)
            {
                cart_script2.check(bolas[curBall]);
            }
            if (cart3a)
            {
                cart_script3.check(bolas[curBall]);
            }
            if (cart4a)
            {
                cart_script4.check(bolas[curBall]);
            }
            // After the ball at index 30 is checked, every card receives desativaAcumulado(false)
            // and the draw pauses 0.1 s.
            if (sorteadas == 30)
            {
                cart_script1.desativaAcumulado(false);
                cart_script2.desativaAcumulado(false);
                cart_script3.desativaAcumulado(false);
                cart_script4.desativaAcumulado(false);
                yield return new WaitForSeconds(0.1f);
            }
            doClone(bolas[curBall].ToString());
            curBall++;
            // Pacing between balls: 0.03 s in turbo, 0.15 s otherwise.
            if (turbo)
            {
                yield return new WaitForSeconds(0.03f);
            }
            else
            {
                yield return new WaitForSeconds(0.15f);
            }
            sorteadas++;
        }
        // Play and turbo come back at once, but podeJogar stays false for one more second through
        // the sync, so Joga ignores presses until then; turbo lasts one round.
        StartCoroutine(check_Premio());
        btnJoga.GetComponent<Button>().interactable = true;
        btnTurbo.GetComponent<Button>().interactable = true;
        yield return new WaitForSeconds(1f);
        sync();
        podeJogar = true;
        turbo = false;
    }

    /// <summary>
    /// Syncs only the cards in play.
    /// </summary>
    private void sync()
    {
        if (cart1a)
        {
            cart_script1.sync();
        }
        if (cart2a)
        {
            cart_script2.sync();
        }
        if (cart3a)
        {
            cart_script3.sync();
        }
        if (cart4a)
        {
            cart_script4.sync();
        }
    }

    /// <summary>
    /// Buys and reveals one extra ball: refreshes Price, counts the step, and if affordable charges
    /// it, feeds the jackpot, asks the raffle manager for the ball, animates it into slot extraI,
    /// checks the active cards and re-evaluates prizes.
    /// </summary>
    private IEnumerator doExtra()
    {
        if (anular)
        {
            yield break;
        }
        extraPrice();
        sorteadas++;
        // The pending prize counts toward the price: with 2 credits, prize 10 and price 5 the
        // extra is bought and creditos stands at -3 until the prize is paid. curBall + 1 < 42
        // allows curBall up to 40, the eighth extra.
        if (temExtra && curBall + 1 < 42 && Price <= creditos + premio)
        {
            sndExtra.Play();
            creditos -= Price;
            SetAcumulado(Price);
            dbase.SetCreditoBingo(creditos);
            // The raffle manager picks the extra for this price, and it overwrites this position
            // of the sequence.
            bolas[curBall] = raffleManager.RaffleExtra(Price);
            if (Price == 0)
            {
                StartCoroutine(removeGratis());
            }
            clone = Instantiate(animExtra, extraPos[extraI].position, extraPos[extraI].rotation);
            AdjustCloneScale(clone, 0.2805448f);
            clone.tag = "clone";
            yield return new WaitForSeconds(1f);
            clone.SetActive(value: false);
            bolao.GetComponentInChildren<Animator>().SetInteger("state", bolas[curBall]);
            clone = Instantiate(bola, extraPos[extraI].position, extraPos[extraI].rotation);
            AdjustCloneScale(clone, 0.220417f);
            clone.GetComponentInChildren<Animator>().SetInteger("state", bolas[curBall]);
            clone.tag = "clone";
            extraI++;
            if (cart1a)
                cart_script1.check(bolas[curBall]);
            if (cart2a)
                cart_script2.check(bolas[curBall]);
            if (cart3a)
                cart_script3.check(bolas[curBall]);
            if (cart4a)
                cart_script4.check(bolas[curBall]);
            curBall++;
            StartCoroutine(check_Premio());
        }
        // Once the eighth extra is drawn, curBall reaches 41 and the phase ends with labels and
        // buttons restored.
        if (curBall == 41)
        {
            temExtra = false;
            txtPremio.text = "Aperte Jogar";
            txtTurbo.text = "Turbo";
            txtJoga.text = "Joga";
            enableButton();
        }
        yield return new WaitForSeconds(0.5f);
        // Clearing comprou after 0.5 s lets doExtra_Turbo accept the next purchase.
        comprou = false;
        sync();
    }

    /// <summary>
    /// GratisPos - 33 gives back the slot daGratis chose: 36 maps to slot 3.
    /// </summary>
    private IEnumerator removeGratis()
    {
        temGratis = false;
        yield return new WaitForSeconds(0.3f);
        extraGratis[GratisPos - 33].SetActive(value: false);
    }

    /// <summary>
    /// Runs every frame: shows the extra price only during the extra phase, and the jackpot as
    /// currency, so 12345 hundredths appears as 123.45 in ci's format.
    /// </summary>
    private void drawTexts()
    {
        if (temExtra)
        {
            txtExtraPrice.text = extraPrice();
        }
        else
        {
            txtExtraPrice.text = string.Empty;
        }
        double num = acumMin / 100.0;
        txtAcumulado.text = num.ToString("C", ci);
    }

    /// <summary>
    /// Sets Price and the eg marker as side effects. The next ball is free when it sits at the free
    /// slot; otherwise the price is the sum of all four cards' valorExtra, active or not, times the
    /// bet, with a floor of one bet: a sum of 3 at bet 2 costs 6, and a sum of 0 costs 2.
    /// </summary>
    private string extraPrice()
    {
        if (temGratis && GratisPos == curBall)
        {
            Price = 0;
            eg.SetActive(value: true);
            return "0";
        }
        eg.SetActive(value: false);
        int num = cart_script1.valorExtra() + cart_script2.valorExtra() + cart_script3.valorExtra() + cart_script4.valorExtra();
        num *= aposta;
        if (num <= 0)
        {
            num = aposta;
        }
        Price = num;
        return num.ToString();
    }

    /// <summary>
    /// With int arguments Random.Range excludes the max, so the roll is 1..9 and 6..9 grant a free
    /// extra; the slot is 0..6, stored as the curBall value at which it is drawn, so slot 2 gives
    /// GratisPos 35, the third extra.
    /// </summary>
    private void daGratis()
    {
        if (UnityEngine.Random.Range(1, 10) > 5)
        {
            int num = UnityEngine.Random.Range(0, 7);
            extraGratis[num].SetActive(value: true);
            temGratis = true;
            GratisPos = 33 + num;
        }
    }

    /// <summary>
    /// Totals the cards' wins times the bet (5 × 3 = 15) and persists it through SetPremio. While
    /// any card offers an extra, the phase opens only when auto mode is off and sorteadas is
    /// exactly 33, which doExtra's increment moves past; once no card offers one, the phase ends.
    /// </summary>
    private IEnumerator check_Premio()
    {
        int pg = cart_script1.Ganho() + cart_script2.Ganho() + cart_script3.Ganho() + cart_script4.Ganho();
        SetPremio(pg * aposta);
        if (premio > 0)
        {
            txtPremio.text = "Premio: " + premio;
        }
        if (cart_script1.temExtra() || cart_script2.temExtra() || cart_script3.temExtra() || cart_script4.temExtra())
        {
            if (!modoAuto && sorteadas == 33)
            {
                // On the first opening only, shrinks bolao over 30 steps of 0.01 s (0.30 off x,
                // 0.33 off y; Reset restores it), arms cancelaCompra and may grant a free slot.
                if (!temGratis && sorteadas == 33)
                {
                    sndAbreExtra.Play();
                    for (int i = 0; i < 30; i++)
                    {
                        Vector3 localScale2 = bolao.transform.localScale;
                        localScale2.x -= 0.01f;
                        localScale2.y -= 0.011f;
                        bolao.transform.localScale = localScale2;
                        yield return new WaitForSeconds(0.01f);
                    }
                    cancelaCompra = true;
                    daGratis();
                }
                // Turbo becomes the "Extra" buy button and play the "Cancela" button, while the
                // other buttons are disabled.
                temExtra = true;
                desableButton();
                txtTurbo.text = "Extra";
                txtJoga.text = "Cancela";
                btnJoga.GetComponent<Button>().interactable = true;
                btnTurbo.GetComponent<Button>().interactable = true;
                if (temGratis && GratisPos == curBall)
                {
                    eg.SetActive(value: true);
                }
                else
                {
                    eg.SetActive(value: false);
                }
            }
        }
        else
        {
            temExtra = false;
            if (premio == 0)
            {
                txtPremio.text = "Aperte Jogar";
                enableButton();
            }
        }
        ligaExtra.SetActive(temExtra);
    }
    /// <summary>
    /// cancelaCompra is armed when the extra phase opens and consumed by Joga; comprou is true
    /// while a doExtra runs, so a second buy press is ignored.
    /// </summary>
    private bool cancelaCompra = false;
    private bool comprou = false;

    /// <summary>
    /// Parents first because SetParent keeps the world scale by changing the local scale; setting
    /// the local scale afterwards makes it exact under game.
    /// </summary>
    private void AdjustCloneScale(GameObject clone, float scale)
    {
        clone.transform.SetParent(game);
        clone.transform.localScale = Vector3.one * scale;
    }

    /// <summary>
    /// Deals four cards of 15 from the first 60 numbers of the shuffled pool (entries 0–14 go to
    /// card 1, 15–29 to card 2, and so on), so no number appears on two cards. Each card is sorted
    /// ascending, set cell by cell and reset, then the four lists go to the raffle manager and
    /// cardsStarted unlocks the buttons.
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
        for (int k = 0; k < 15; k++)
        {
            sorted[k] = num[k];
            sorted2[k] = num[k + 15];
            sorted3[k] = num[k + 30];
            sorted4[k] = num[k + 45];
            // bolas gets the same 60 numbers, shuffled below; sortea later replaces it.
            bolas[k] = num[k];
            bolas[k + 15] = num[k + 15];
            bolas[k + 30] = num[k + 30];
            bolas[k + 45] = num[k + 45];
        }
        shuffle(bolas);
        sorted = sorted.OrderBy((int n) => n).ToArray();
        sorted2 = sorted2.OrderBy((int n) => n).ToArray();
        sorted3 = sorted3.OrderBy((int n) => n).ToArray();
        sorted4 = sorted4.OrderBy((int n) => n).ToArray();
        for (int j = 0; j < 15; j++)
        {
            cart_script1.setNum(j, sorted[j]);
            cart_script2.setNum(j, sorted2[j]);
            cart_script3.setNum(j, sorted3[j]);
            cart_script4.setNum(j, sorted4[j]);
        }
        cart_script1.Reset();
        cart_script2.Reset();
        cart_script3.Reset();
        cart_script4.Reset();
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
    /// Fisher–Yates: position i swaps with a random index from i to the end (the int Random.Range
    /// excludes the max), so any element can land at any position.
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
    /// Pays any pending prize, whose credit is saved at once, tells the raffle manager the game is
    /// over and opens the menu.
    /// </summary>
    private void btMenu()
    {
        if (!cardsStarted)
        {
            return;
        }
        StartCoroutine(paga());
        raffleManager.FinishGame();
        showMenu();
    }

    /// <summary>
    /// After a played round, Reset clears Jogou and temExtra, so the new deal goes ahead unless
    /// auto mode is on.
    /// </summary>
    private void btTroca()
    {
        server.resetActivity();
        if (!cardsStarted)
        {
            return;
        }
        if (!limpo)
        {
            Reset();
        }
        if (!Jogou && !temExtra && !modoAuto)
        {
            StartCoroutine(setNumeros());
        }
    }

    /// <summary>
    /// Same gating as btTroca, but steps the bet instead of dealing new cards.
    /// </summary>
    private void btAposta()
    {
        server.resetActivity();
        if (!cardsStarted)
        {
            return;
        }
        if (!limpo)
        {
            Reset();
        }
        if (!Jogou && !temExtra && !modoAuto)
        {
            Aposta();
        }
    }

    private void btTurbo()
    {
        server.resetActivity();
        if (!cardsStarted)
        {
            return;
        }
        cliques = 0;
        doExtra_Turbo();
    }

    /// <summary>
    /// During the extra phase, the turbo button buys one extra, and comprou prevents overlapping
    /// purchases. Otherwise, outside auto mode, it starts a turbo round on a clean board or acts as
    /// play on an unfinished one.
    /// </summary>
    private void doExtra_Turbo()
    {
        if (comprou || anular)
        {
            return;
        }
        if (temExtra && !comprou)
        {
            comprou = true;
            StartCoroutine(doExtra());

        }
        else if (!modoAuto && !temExtra)
        {
            txtJoga.text = "Joga";
            txtTurbo.text = "Turbo";
            if (!Jogou && limpo)
            {
                turbo = true;
                Joga();
            }
            else if (Jogou && !limpo)
            {
                Joga();
            }
        }
    }

    /// <summary>
    /// Invoked every 0.3 s in auto mode: blinks the auto label and starts an atraso each time, so
    /// after two seconds play is pressed about every 0.3 s, with Joga ignoring presses during the
    /// draw.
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
        yield return new WaitForSeconds(2f);
        // This check is what stops presses already queued when auto mode is switched off.
        if (modoAuto)
        {
            turbo = false;
            btJoga();
        }
    }

    /// <summary>
    /// Switching auto on plays at once and starts the repeating jogaAuto; switching it off stops
    /// the repeats, restores the label and disables the auto button until enableButton runs.
    /// </summary>
    private void btAuto()
    {
        server.resetActivity();
        if (!cardsStarted)
        {
            return;
        }
        modoAuto = !modoAuto;
        if (modoAuto)
        {
            Joga();
            InvokeRepeating("jogaAuto", 0f, 0.3f);
        }
        else
        {
            btnAuto.GetComponent<Button>().interactable = false;
            CancelInvoke("jogaAuto");
            CancelInvoke("atraso");
            txtAuto.text = "Joga\nAuto";
        }
    }

    private void btJoga()
    {
        server.resetActivity();
        if (!cardsStarted)
        {
            return;
        }
        // With the payout screen open, this takes RetirarPagamento's second step and cashes out
        // before Joga runs.
        if (sPgt)
        {
            RetirarPagamento();
        }
        cliques = 0;
        Joga();
        txtJoga.text = "Joga";
        txtTurbo.text = "Turbo";
    }

    /// <summary>
    /// Plays sndPainel's clip once at the origin through PlayClipAtPoint, which uses a temporary
    /// audio source.
    /// </summary>
    public void playPainel()
    {
        AudioSource component = GameObject.Find("sndPainel").GetComponent<AudioSource>();
        AudioSource.PlayClipAtPoint(component.GetComponent<AudioSource>().clip, new Vector3(0f, 0f, 0f));
    }

    /// <summary>
    /// Overwrites the balance with the event's value.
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
    /// SetPremio and ResetPremio both go through here, so every change to premio is written to the
    /// "premio" key and saved at once.
    /// </summary>
    private void SavePremio()
    {
        PlayerPrefs.SetInt("premio", premio);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Pays any pending prize, waits one second, then loads the "leitura" scene.
    /// </summary>
    private IEnumerator VerLeitura()
    {
        StartCoroutine(paga());
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("leitura");
    }
}
