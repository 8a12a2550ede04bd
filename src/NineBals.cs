/*
 * Runs a four-card bingo round with a paid extra-ball phase, credit intake and cash-out, driving
 * the card components and a raffle manager from buttons and keys. A round goes Joga, then sortea
 * (33 balls checked against each active card), then check_Premio. check_Premio either offers extra
 * balls, bought one at a time through doExtra, or leaves a prize that the next Joga pays through
 * paga before Reset clears the table. The flags Jogou, pagando, podeJogar, temExtra, comprou,
 * anular and limpo are shared by the coroutines and button handlers, and they decide what each
 * press does. The play buttons stay inert until setNumeros has dealt the cards and set
 * cardsStarted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NineBals : MonoBehaviour
{
    public Text[] txtcAposta;
    public GameObject eg;
    public AudioSource sndBola;
    public Text[] txtPremios;
    public AudioSource sndExtra;
    public AudioSource sndAbreExtra;
    private bool podeJogar;
    public double acumMin;
    public Database dbase;
    public double acupor;
    /// <summary>
    /// Credits waiting to be committed, kept as a fraction until FixEntrada truncates and books
    /// them.
    /// </summary>
    public double eFix;
    /// <summary>
    /// Countdown of preFix steps; any new input sets it back to 33, so credits are only committed
    /// after a quiet spell.
    /// </summary>
    public int waiter;
    public bool cart1a;
    public bool cart2a;
    public bool cart3a;
    public bool cart4a;
    public Animator cor;
    public bool abrindo;
    public bool anular;
    public GameObject Cartela1;
    public GameObject Cartela2;
    public GameObject Cartela3;
    public GameObject Cartela4;
    public GameObject e_painel;
    public bool firstExtra;
    public cartelaNine cart_script1;
    public cartelaNine cart_script2;
    public cartelaNine cart_script3;
    public cartelaNine cart_script4;
    /// <summary>
    /// Sorted copies of the four 15-number cards, filled by setNumeros from disjoint slices of the
    /// shuffled pool.
    /// </summary>
    public int[] sorted = new int[15];
    public int[] sorted2 = new int[15];
    public int[] sorted3 = new int[15];
    public int[] sorted4 = new int[15];
    public int curAposta = 1;
    /// <summary>
    /// Index into bolas of the next ball to reveal: 0 to 32 in the main draw, and up to 42 once
    /// extra balls are bought.
    /// </summary>
    public int curBall;
    public bool limpo;
    public GameObject bola;
    public GameObject bola2;
    public GameObject bola3;
    /// <summary>
    /// Closed x position of the extra panel, captured in Start and restored by Reset after
    /// abrePainel slides it.
    /// </summary>
    public float pnx;
    public bool pagando;
    public GameObject bar;
    public bool Jogou;
    public bool modoAuto;
    /// <summary>
    /// Per-unit prize table; somaAposta multiplies entries 1 and 2 by the bet, while the smallest
    /// prize is computed there as 4 times the bet.
    /// </summary>
    public int[] premios = new int[]
    {
        4,
        100,
        1000
    };
    public GameObject clone;
    public GameObject bolasFrame;
    /// <summary>
    /// Alternates 0 and 1 on each main ball to choose the bola or bola2 prefab in doClone; doExtra
    /// forces it to 1.
    /// </summary>
    public int vez;
    public bool painel_aberto;
    public GameObject divider;
    public int ValorAposta;
    public int premio;
    public GameObject portaAcumulado;
    public GameObject fundo1;
    public GameObject fundo2;
    public GameObject fundo3;
    public GameObject fundo4;
    public Text txtAposta;
    public Text txtPremio;
    public Text txtCredito;
    public Text txtValor;
    public bool temExtra;
    public Text txtAcumulado;
    public int creditos;
    public int centavos;
    public GameObject[] extraGratis;
    public bool temGratis;
    public int GratisPos;
    /// <summary>
    /// Ball sequence for the round; sortea replaces it with the raffle manager's list, and doExtra
    /// writes extra balls after the first 33.
    /// </summary>
    public int[] bolas = new int[60];
    public int aposta = 1;
    public int[] numCartela = new int[60];
    public int cartelas = 4;
    /// <summary>
    /// Pool of 1 to 90 that setNumeros shuffles and slices into cards.
    /// </summary>
    public int[] numeros = new int[90];
    public int Price;
    public GameObject bolao;
    public bool turbo;
    public Text txtJoga;
    public Text txtTurbo;
    public Text txtAuto;
    /// <summary>
    /// Balls shown this round, extras included; the values 30, 33 and 36 trigger the bar, the
    /// extra-ball offer and the panel slide.
    /// </summary>
    public int sorteadas;
    public Transform[] extraPos;
    /// <summary>
    /// Zero for balls drawn at the default spot; from 1 up it selects extraPos[extraI - 1] as the
    /// landing point of an extra ball.
    /// </summary>
    public int extraI;
    public RaffleManager raffleManager;
    /// <summary>
    /// Grows the jackpot by a share of n only while it is below acum6max, so the last addition may
    /// pass the cap. For example, n = 12 with acupor 5 adds 0.6. The new value is saved to slot 5
    /// and given to the raffle manager. Each card shows the jackpot rounded up and divided by the
    /// bet: with acumMin = 1000.4 and aposta 3, that is 1001 / 3, truncated to 333.
    /// </summary>
    public void SetAcumulado(int n)
    {
        double num = (double)n;
        if (acumMin < (double)dbase.acum6max)
        {
            acumMin += num / 100.0 * acupor;
        }
        dbase.SetAcumulado(5, acumMin);
        raffleManager.AccumulatedReward = (int)acumMin;
        double num2 = Math.Ceiling(acumMin);
        double num3 = num2 / (double)aposta;
        cart_script1.setAcumulado((int)num3);
        cart_script2.setAcumulado((int)num3);
        cart_script3.setAcumulado((int)num3);
        cart_script4.setAcumulado((int)num3);
    }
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
    public int cliques;
    public string pais;
    private bool cardsStarted;
    public bool comprou;
    public List<List<int>> cards = new List<List<int>>();
    /// <summary>
    /// Reloads admin settings, credits, the slot 5 jackpot and its growth rate from the database,
    /// replacing whatever is held in memory.
    /// </summary>
    public void GetDbValues()
    {
        dbase.GetAdmin();
        creditos = (int)dbase.GetCreditoBingo();
        acumMin = (double)dbase.GetAcumulado(5);
        acupor = (double)dbase.acupor;
        raffleManager.AccumulatedReward = (int)acumMin;
    }
    public void SetDbValues()
    {
        dbase.SetCreditoBingo(creditos);
    }
    /// <summary>
    /// Wires components, picks the culture, loads stored values, shows all four cards and deals the
    /// first set. It waits 0.1 s before dealing.
    /// </summary>
    private IEnumerator Start()
    {
        pgtScreen = GameObject.Find("pagamento");
        pgtScreen.SetActive(false);
        this.server = this.GetComponent<ServerGame>();
        raffleManager = new NineBallsRaffleManager();
        this.pais = PlayerPrefs.GetString("Country", string.Empty);
        // Any other country leaves ci at its field default.
        if (this.pais == "Brazil")
        {
            this.ci = CultureInfo.CreateSpecificCulture("pt-BR");
        }
        else if (this.pais == "Portugal")
        {
            this.ci = CultureInfo.CreateSpecificCulture("pt-PT");
        }
        else if (this.pais == "Spain")
        {
            this.ci = CultureInfo.CreateSpecificCulture("es-ES");
        }
        else if (this.pais == "France")
        {
            this.ci = CultureInfo.CreateSpecificCulture("fr-FR");
        }
        else if (this.pais == "England")
        {
            this.ci = CultureInfo.CreateSpecificCulture("en-GB");
        }
        else if (this.pais == "Germany")
        {
            this.ci = CultureInfo.CreateSpecificCulture("de-DE");
        }
        variaveis.path = Application.persistentDataPath + "/entrada.xml";
        variaveis.path2 = Application.persistentDataPath + "/saidas.xml";
        this.podeJogar = true;
        this.dbase = new Database();
        this.GetDbValues();
        this.cart_script1 = this.Cartela1.GetComponent<cartelaNine>();
        this.cart_script2 = this.Cartela2.GetComponent<cartelaNine>();
        this.cart_script3 = this.Cartela3.GetComponent<cartelaNine>();
        this.cart_script4 = this.Cartela4.GetComponent<cartelaNine>();
        this.cart1a = (this.cart2a = (this.cart3a = (this.cart4a = true)));
        this.fundo1.SetActive(false);
        this.fundo2.SetActive(false);
        this.fundo3.SetActive(false);
        this.fundo4.SetActive(false);
        this.bar.SetActive(false);
        int i;
        // Hides nine free-ball markers, so extraGratis must hold at least nine entries.
        for (i = 0; i < 9; i++)
        {
            this.extraGratis[i].SetActive(false);
        }
        this.somaAposta();
        yield return new WaitForSeconds(0.1f);
        // setNumeros runs at once up to its first wait. When it resumes 0.05 s later, numeros has
        // been replaced below with 1 to 90 and shuffled by Reset, and those are the values it
        // deals.
        StartCoroutine(this.setNumeros());
        this.bolas = new int[60];
        this.numeros = new int[90];
        for (i = 0; i < 90; i++)
        {
            this.numeros[i] = i + 1;
        }
        // Stores the panel's closed x before anything can move it.
        this.pnx = this.e_painel.transform.localPosition.x;
        this.Reset();
        yield break;
    }
    /// <summary>
    /// Cycles the bet multiplier 1, 2, …, 10 and then back to 1.
    /// </summary>
    private void Aposta()
    {
        if (this.aposta < 10)
        {
            this.aposta++;
        }
        else
        {
            this.aposta = 1;
        }
        this.somaAposta();
    }
    private void showMenu()
    {
        SceneUtils.LoadGameMenu(true);
    }
    /// <summary>
    /// Derives the total stake and prize labels from the bet and card count. For example, aposta 3
    /// with 4 cards gives ValorAposta 12 and prizes 3000, 300 and 12. Under a culture that groups
    /// digits with commas, "n0" formatting turns 3000 into "3,000", which the Replace changes to
    /// "3.000".
    /// </summary>
    private void somaAposta()
    {
        this.ValorAposta = this.aposta * this.cartelas;
        int num = 4 * this.aposta;
        int num2 = this.premios[1] * this.aposta;
        int num3 = this.premios[2] * this.aposta;
        this.txtPremios[0].text = num3.ToString("n0").Replace(",", ".");
        this.txtPremios[1].text = num2.ToString("n0").Replace(",", ".");
        this.txtPremios[2].text = num.ToString("n0").Replace(",", ".");
        this.txtAposta.text = "Aposta";
        this.txtValor.text = this.ValorAposta.ToString(string.Empty);
        // The jackpot is live only with all four cards and a bet above 2; otherwise the cover
        // object is shown and the jackpot text, divider and card jackpot labels are hidden.
        bool active = this.cartelas != 4 || this.aposta <= 2;
        this.portaAcumulado.SetActive(active);
        this.txtAcumulado.gameObject.SetActive(!active);
        this.divider.SetActive(!active);
        this.raffleManager.AccumulatedActive = !active;
        this.cart_script1.desativaAcumulado(!active);
        this.cart_script2.desativaAcumulado(!active);
        this.cart_script3.desativaAcumulado(!active);
        this.cart_script4.desativaAcumulado(!active);
        for (int i = 0; i < txtcAposta.Length; i++)
        {
            txtcAposta[i].text = this.aposta.ToString();
        }
    }
    /// <summary>
    /// Toggles cards by the clicked object's name: a card click hides it behind its background, and
    /// a background click brings the card back. Clicks are ignored while a round or auto mode is
    /// running.
    /// </summary>
    private void onClick(GameObject car)
    {
        this.server.resetActivity();
        if (this.Jogou || this.modoAuto)
        {
            return;
        }
        switch (car.name)
        {
        case "cartelaNine1":
            // At least one card always stays in play, because removal needs more than one active
            // card.
            if (this.cartelas > 1)
            {
                this.fundo1.SetActive(true);
                car.SetActive(false);
                this.cart1a = false;
                this.cartelas--;
                this.somaAposta();
            }
            break;
        case "cartelaNine2":
            if (this.cartelas > 1)
            {
                this.fundo2.SetActive(true);
                car.SetActive(false);
                this.cart2a = false;
                this.cartelas--;
                this.somaAposta();
            }
            break;
        case "cartelaNine3":
            if (this.cartelas > 1)
            {
                this.fundo3.SetActive(true);
                car.SetActive(false);
                this.cart3a = false;
                this.cartelas--;
                this.somaAposta();
            }
            break;
        case "cartelaNine4":
            if (this.cartelas > 1)
            {
                car.SetActive(false);
                this.fundo4.SetActive(true);
                this.cart4a = false;
                this.cartelas--;
                this.somaAposta();
            }
            break;
        // Re-enabling does not check a maximum; the background is only clickable while its card is
        // hidden.
        case "fundo1":
            this.fundo1.SetActive(false);
            this.Cartela1.SetActive(true);
            this.cart1a = true;
            this.cartelas++;
            break;
        case "fundo2":
            this.fundo2.SetActive(false);
            this.Cartela2.SetActive(true);
            this.cart2a = true;
            this.cartelas++;
            break;
        case "fundo3":
            this.fundo3.SetActive(false);
            this.Cartela3.SetActive(true);
            this.cart3a = true;
            this.cartelas++;
            break;
        case "fundo4":
            car.SetActive(false);
            this.Cartela4.SetActive(true);
            this.cart4a = true;
            this.cartelas++;
            break;
        }
        this.somaAposta();
    }
    /// <summary>
    /// Spawns the visible ball for number num by cloning a prefab and setting its Animator "state"
    /// to the number, which int.Parse requires to be numeric. Balls 30 and 31 always use the bola
    /// prefab, whatever vez is.
    /// </summary>
    private void doClone(string num)
    {
        if (this.vez == 0 || (this.sorteadas > 29 && this.sorteadas < 32))
        {
            this.clone = UnityEngine.Object.Instantiate(this.bola, this.bola.transform.position, this.bola.transform.rotation) as GameObject;
        }
        else if (this.vez == 1)
        {
            this.clone = UnityEngine.Object.Instantiate(this.bola2, this.bola2.transform.position, this.bola2.transform.rotation) as GameObject;
        }
        this.clone.GetComponentInChildren<Animator>().SetInteger("state", int.Parse(num));
        this.AdjustCloneScale(this.clone);
        Vector3 position = this.clone.transform.position;
        position.x += 0.6f;
        this.clone.transform.position = position;
        // Main-draw balls are frozen in place, and turbo lightens them. Extra balls beyond the
        // first few are moved onto a fixed extraPos marker.
        if (this.extraI == 0)
        {
            this.clone.GetComponentInChildren<Rigidbody2D>().constraints = (RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezePositionX);
            if (this.turbo)
            {
                this.clone.GetComponentInChildren<Rigidbody2D>().mass = 0.002f;
            }
        }
        else
        {
            position = this.clone.transform.position;
            position.x = this.extraPos[this.extraI - 1].transform.position.x;
            position.y = this.extraPos[this.extraI - 1].transform.position.y;
            this.clone.transform.position = position;
        }
        // The "clone" tag is how limpaClones finds every spawned ball to destroy.
        this.clone.tag = "clone";
        this.clone.SetActive(true);
    }
    private void AdjustCloneScale(GameObject clone)
    {
        clone.transform.SetParent(bolasFrame.transform);
        clone.transform.localScale = Vector3.one * 0.9f;
    }
    /// <summary>
    /// Returns the table to the pre-round state: new shuffle of the pool, cleared cards, closed
    /// panel, hidden free markers and destroyed balls. The labels go back to their idle texts, and
    /// limpaClones re-enables the play buttons.
    /// </summary>
    private void Reset()
    {
        this.anular = false;
        this.bolao.SetActive(false);
        this.curBall = 0;
        shuffle(this.numeros);
        this.cart_script1.Reset();
        this.cart_script2.Reset();
        this.cart_script3.Reset();
        this.cart_script4.Reset();
        this.bar.SetActive(false);
        this.txtPremio.text = "Aperte Jogar";
        this.txtAposta.text = "Aposta";
        this.temExtra = false;
        this.temGratis = false;
        this.somaAposta();
        if (this.painel_aberto)
        {
            Vector3 localPosition = this.e_painel.transform.localPosition;
            localPosition.x = this.pnx;
            this.e_painel.transform.localPosition = localPosition;
        }
        for (int i = 0; i < 9; i++)
        {
            this.extraGratis[i].SetActive(false);
        }
        this.temGratis = false;
        this.limpaClones();
    }
    /// <summary>
    /// Besides destroying the ball clones, this resets the round counters and flags. Setting limpo
    /// true lets btTroca and btAposta skip a second Reset.
    /// </summary>
    private void limpaClones()
    {
        GameObject[] array = GameObject.FindGameObjectsWithTag("clone");
        GameObject[] array2 = array;
        for (int i = 0; i < array2.Length; i++)
        {
            GameObject obj = array2[i];
            UnityEngine.Object.Destroy(obj);
        }
        this.Jogou = false;
        this.btnJoga.GetComponent<Button>().interactable = true;
        this.btnTurbo.GetComponent<Button>().interactable = true;
        // Joga only starts a new round while this shared counter is 0.
        contanine.conta = 0;
        this.sorteadas = 0;
        this.vez = 0;
        this.painel_aberto = false;
        this.extraI = 0;
        this.eg.SetActive(false);
        this.limpo = true;
    }
    /// <summary>
    /// One entry point for the play button, whose effect depends on state. A pending prize is paid
    /// first. With no prize and enough credits on a clean table, the stake is charged and saved,
    /// fed to the jackpot, and sortea starts. Running short of credits just resets the table.
    /// </summary>
    private void Joga()
    {
        if (!this.podeJogar)
        {
            return;
        }
        // The raffle manager is told a round ended, with its prize, whenever a played round is
        // acted on again outside a payout.
        if (Jogou && !pagando)
        {
            this.raffleManager.FinishGame(this.premio);
        }
        // Paying takes priority: Jogou and pagando are set before paga starts, so further presses
        // cannot start a round during the 1.5 s payout.
        if (this.premio > 0)
        {
            this.pagando = true;
            this.Jogou = true;
            StartCoroutine(this.paga());
        }
        else if (!this.pagando)
        {
            if (this.ValorAposta <= this.creditos)
            {
                // A new round needs no round in progress, a closed extra panel and a zero
                // contanine.conta.
                if (!this.Jogou && !this.painel_aberto && contanine.conta == 0)
                {
                    this.Jogou = true;
                    this.bolao.SetActive(true);
                    this.creditos -= this.ValorAposta;
                    this.dbase.SetCreditoBingo(this.creditos);
                    this.limpo = false;
                    this.SetAcumulado(this.ValorAposta);
                    StartCoroutine(this.sortea());
                }
                else if (this.sorteadas >= 33)
                {
                    if (this.premio > 0)
                    {
                        StartCoroutine(this.paga());
                    }
                    else
                    {
                        this.Reset();
                    }
                }
            }
            else
            {
                this.Reset();
            }
        }
    }
    /// <summary>
    /// Credits the pending prize and saves it, and records it as paid. If any card reports a
    /// jackpot hit, the jackpot goes back to its initial value. Setting anular blocks extra-ball
    /// purchases until Reset clears it after the 1.5 s pause.
    /// </summary>
    private IEnumerator paga()
    {
        if (this.premio > 0)
        {
            // The jackpot reset happens before crediting, so the prize value already includes
            // whatever the cards counted for the jackpot.
            if (this.cart_script1.pagouAcumulado || this.cart_script2.pagouAcumulado || this.cart_script3.pagouAcumulado || this.cart_script4.pagouAcumulado)
            {
                this.dbase.ResetAcumulado();
                this.acumMin = (double)this.dbase.acum6ini;
            }
            this.creditos += this.premio;
            this.dbase.SetCreditoBingo(this.creditos);
            this.txtPremio.text = "Pago: " + this.premio.ToString(string.Empty);
            this.dbase.IncreasePremiadoBingo(this.premio);
            this.ResetPremio();
            this.anular = true;
            yield return new WaitForSeconds(1.5f);
            this.pagando = false;
            this.Reset();
            this.enableButton();
        }
        yield break;
    }
    /// <summary>
    /// Each call adds to eFix and restarts the 33-step countdown; only the first call starts the
    /// preFix chain. Rapid inputs, such as repeated key presses, are therefore pooled and booked
    /// together.
    /// </summary>
    public void poeCredito(int valor)
    {
        this.server.resetActivity();
        // The raw value becomes credits at the database rate and keeps any fraction. For example,
        // 100 at a rate of 25 gives 4 credits, and 50 at a rate of 100 gives 0.5.
        this.eFix += (double)valor / this.dbase.GetCentavosBingo();
        if (this.waiter <= 0)
        {
            this.waiter = 33;
            StartCoroutine(this.preFix());
        }
        else
        {
            this.waiter = 33;
        }
    }
    /// <summary>
    /// Each pass waits briefly, decrements waiter and starts a fresh pass through callPrefix. When
    /// the count reaches zero, the pooled credits are committed.
    /// </summary>
    public IEnumerator preFix()
    {
        if (this.waiter < 1)
        {
            if (this.eFix > 0.0)
            {
                this.FixEntrada();
            }
            this.waiter = 0;
        }
        else
        {
            yield return new WaitForSeconds(0.001f);
            waiter--;
            this.callPrefix();
        }
        yield break;
    }
    /// <summary>
    /// Three clicks open the payout screen; btJoga and btTurbo clear the count.
    /// </summary>
    private void pagamentoClick()
    {
        this.cliques++;
        if (this.cliques >= 3 && !this.sPgt)
        {
            this.RetirarPagamento();
        }
    }
    private void cancelarPagamento()
    {
        this.cliques = 0;
        this.sPgt = false;
        this.pgtScreen.SetActive(this.sPgt);
    }
    /// <summary>
    /// Cash-out in two steps while credits are positive. The first call locks the buttons and shows
    /// the credits and their money value. A second call while the screen is open cashes out in the
    /// database, zeroes credits, reloads stored values and unlocks the buttons.
    /// </summary>
    private void RetirarPagamento()
    {
        this.server.resetActivity();
        if (!this.sPgt && this.creditos > 0)
        {
            this.desableButton();
            this.btnTurbo.GetComponent<Button>().interactable = false;
            DateTime now = DateTime.Now;
            string str = now.ToString("d", this.ci) + " - " + now.ToString("t", this.ci);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            this.sPgt = true;
            this.pgtScreen.SetActive(this.sPgt);
            this.pgtCredito.text = "CREDITOS: " + this.creditos.ToString();
            // Money equals credits times the centavos rate over 100; for example, 40 credits at
            // rate 25 show as 10.00 in ci's currency format.
            double num = (double)(this.creditos * this.dbase.GetCentavosBingo()) / 100.0;
            this.pgtDinheiro.text = num.ToString("C", this.ci);
        }
        else if (this.sPgt && this.creditos > 0)
        {
            // Credits are zeroed in memory, and GetDbValues then reloads whatever the database
            // holds after CashOut.
            this.dbase.CashOut();
            this.creditos = 0;
            this.GetDbValues();
            this.cliques = 0;
            this.sPgt = false;
            this.pgtScreen.SetActive(this.sPgt);
            this.enableButton();
            this.btnTurbo.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Polls the server value after 0.5 s. A positive value is added as credits and recorded as
    /// external input. The value -7 requests a cash-out step. Each handled value is reset on the
    /// server so it is applied once.
    /// </summary>
    public IEnumerator onServer()
    {
        yield return new WaitForSeconds(0.5f);
        int retorno = (int)this.server.getValor();
        if (retorno > 0)
        {
            this.creditos += retorno;
            this.dbase.InsertCreditsBingoFromExternal(retorno);
            this.server.resetValor();
        }
        else if (retorno == -7)
        {
            this.server.resetValor();
            this.RetirarPagamento();
        }
        yield break;
    }
    public void callPrefix()
    {
        StartCoroutine(this.preFix());
    }
    /// <summary>
    /// Only the whole part is booked, and eFix is then cleared, so 4.5 adds 4 credits and the 0.5
    /// is dropped.
    /// </summary>
    public void FixEntrada()
    {
        if (this.eFix > 0.0)
        {
            this.creditos += (int)this.eFix;
            this.dbase.InsertCreditsBingoFromExternal((int)this.eFix);
            this.eFix = 0.0;
        }
    }
    /// <summary>
    /// Runs every frame: key handling, label refresh, a new server poll coroutine, and the credit
    /// label.
    /// </summary>
    private void Update()
    {
        onKey();
        drawTexts();
        StartCoroutine(onServer());
        txtCredito.text = "Crédito " + this.creditos.ToString();
    }
    /// <summary>
    /// Slides the extra panel right in 12 steps of 0.1, 1.2 units in total, about 0.01 s apart.
    /// abrindo holds sortea's ball spawning until the slide ends, and painel_aberto blocks new
    /// rounds until Reset.
    /// </summary>
    private IEnumerator abrePainel()
    {
        if (!this.painel_aberto)
        {
            this.sndAbreExtra.Play();
            this.abrindo = true;
            this.playPainel();
            for (int i = 0; i < 12; i++)
            {
                Vector3 localPosition = this.e_painel.transform.localPosition;
                localPosition.x += 0.1f;
                this.e_painel.transform.localPosition = localPosition;
                yield return new WaitForSeconds(0.01f);
            }
            this.painel_aberto = true;
            this.abrindo = false;
        }
        yield break;
    }
    /// <summary>
    /// Demo on card 1 only: it clears the card and picks a random case that marks one or more fixed
    /// five-number patterns. Coroutines started together run side by side.
    /// </summary>
    private void simula()
    {
        this.cart_script1.Reset();
        switch (UnityEngine.Random.Range(1, 7))
        {
        case 1:
            StartCoroutine(this.simula_linha1());
            break;
        case 2:
            StartCoroutine(this.simula_linha2());
            break;
        case 3:
            StartCoroutine(this.simula_linha3());
            break;
        case 4:
            StartCoroutine(this.simula_linha1());
            StartCoroutine(this.simula_linha2());
            StartCoroutine(this.simula_linha3());
            break;
        case 5:
            StartCoroutine(this.simula_linha2());
            StartCoroutine(this.simula_linha3());
            break;
        case 6:
            StartCoroutine(this.simula_linha1());
            StartCoroutine(this.simula_linha3());
            break;
        case 7:
            StartCoroutine(this.simula_linha1());
            StartCoroutine(this.simula_linha2());
            break;
        }
    }
    /// <summary>
    /// Marks numbers 1 to 5 on card 1, 0.667 s apart, without consulting the card's dealt numbers.
    /// </summary>
    private IEnumerator simula_linha1()
    {
        this.cart_script1.check(1);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(2);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(3);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(4);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(5);
        yield break;
    }
    private IEnumerator simula_linha2()
    {
        this.cart_script1.check(1);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(9);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(10);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(14);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(15);
        yield break;
    }
    private IEnumerator simula_linha3()
    {
        this.cart_script1.check(5);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(6);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(12);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(13);
        yield return new WaitForSeconds(0.667f);
        this.cart_script1.check(15);
        yield break;
    }
    /// <summary>
    /// Main draw. The raffle manager supplies the ball list, the jackpot labels are shown when it
    /// is live, and input is locked. Then 33 balls are revealed in turn, and check_Premio evaluates
    /// the result. podeJogar returns 0.5 s after the check, and turbo is cleared.
    /// </summary>
    private IEnumerator sortea()
    {
        bolas = raffleManager.StartRaffle(ValorAposta, cartelas).ToArray();
        if (this.cartelas == 4 && this.aposta > 2)
        {
            this.cart_script1.desativaAcumulado(true);
            this.cart_script2.desativaAcumulado(true);
            this.cart_script3.desativaAcumulado(true);
            this.cart_script4.desativaAcumulado(true);
        }
        this.podeJogar = false;
        this.desableButton();
        this.txtPremio.text = "Boa Sorte";
        this.bolao.SetActive(true);
        this.vez = 0;
        this.sorteadas = 0;
        yield return new WaitForSeconds(0.01f);
        // curBall starts at 0 from Reset, so exactly 33 balls are shown even though bolas may hold
        // more.
        while (this.curBall < 33)
        {
            yield return new WaitForFixedUpdate();
            // Each ball waits until no card is playing a sound, so card effects are never cut off.
            while (this.cart_script1.anySound() || this.cart_script2.anySound() || this.cart_script3.anySound() || this.cart_script4.anySound())
            {
                yield return new WaitForSeconds(0.2f);
            }
            this.bolao.GetComponentInChildren<Animator>().SetInteger("state", this.bolas[this.curBall]);
            if (this.cart1a)
            {
                this.cart_script1.check(this.bolas[this.curBall]);
            }
            if (this.cart2a)
            {
                this.cart_script2.check(this.bolas[this.curBall]);
            }
            if (this.cart3a)
            {
                this.cart_script3.check(this.bolas[this.curBall]);
            }
            if (this.cart4a)
            {
                this.cart_script4.check(this.bolas[this.curBall]);
            }
            // After the 30th ball, the bar appears with 0.1 s pauses in turbo and 0.6 s pauses
            // otherwise.
            if (this.sorteadas == 30 && this.turbo)
            {
                yield return new WaitForSeconds(0.1f);
                this.bar.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
            else if (this.sorteadas == 30)
            {
                yield return new WaitForSeconds(0.6f);
                this.bar.SetActive(true);
                yield return new WaitForSeconds(0.6f);
            }
            // Spawning pauses while the extra panel is sliding.
            while (this.abrindo)
            {
                yield return new WaitForSeconds(0.1f);
            }
            this.doClone(this.bolas[this.curBall].ToString());
            if (this.vez == 0)
            {
                this.vez = 1;
            }
            else
            {
                this.vez = 0;
            }
            this.curBall++;
            if (this.turbo)
            {
                yield return new WaitForSeconds(0.001f);
            }
            else
            {
                yield return new WaitForSeconds(0.15f);
            }
            this.sorteadas++;
        }
        // After a full draw, the cards' jackpot display is switched off again before the prize
        // check.
        if (this.sorteadas > 30)
        {
            this.cart_script1.desativaAcumulado(false);
            this.cart_script2.desativaAcumulado(false);
            this.cart_script3.desativaAcumulado(false);
            this.cart_script4.desativaAcumulado(false);
            yield return new WaitForSeconds(0.1f);
        }
        this.check_Premio();
        this.btnJoga.GetComponent<Button>().interactable = true;
        this.btnTurbo.GetComponent<Button>().interactable = true;
        yield return new WaitForSeconds(0.5f);
        this.podeJogar = true;
        this.turbo = false;
        yield break;
    }
    /// <summary>
    /// Buys one extra ball if an offer is open, fewer than 42 balls have been drawn and the price
    /// is covered by credits plus the pending prize. The price is charged and saved and feeds the
    /// jackpot. The ball comes from the raffle manager, and every active card checks it. Reaching
    /// ball 42 closes the extra phase. comprou is cleared 0.5 s later, allowing the next purchase.
    /// </summary>
    private IEnumerator doExtra()
    {
        if (this.anular)
        {
            yield break;
        }
        this.extraPrice();
        this.vez = 1;
        // sorteadas advances on every call, even when no ball is bought.
        this.sorteadas++;
        this.sndExtra.Play();
        // Affordability counts the pending prize. With 3 credits, a prize of 10 and a price of 8,
        // the ball is bought and credits drop to -5.
        if (this.temExtra && this.curBall + 1 < 43 && this.Price <= this.creditos + this.premio)
        {
            this.bolas[this.curBall] = this.raffleManager.RaffleExtra(Price);
            this.bolao.GetComponentInChildren<Animator>().SetInteger("state", this.bolas[this.curBall]);
            this.creditos -= this.Price;
            this.SetAcumulado(this.Price);
            this.dbase.SetCreditoBingo(this.creditos);
            this.vez = 1;
            // The first three extras (sorteadas 34 to 36) land at the default spot; from the
            // fourth (sorteadas 37) on, each uses the next extraPos marker.
            if (this.sorteadas > 36)
            {
                this.extraI++;
            }
            else
            {
                this.extraI = 0;
            }
            this.doClone(this.bolas[this.curBall].ToString());
            if (this.cart1a)
                this.cart_script1.check(this.bolas[this.curBall]);
            if (this.cart2a)
                this.cart_script2.check(this.bolas[this.curBall]);
            if (this.cart3a)
                this.cart_script3.check(this.bolas[this.curBall]);
            if (this.cart4a)
                this.cart_script4.check(this.bolas[this.curBall]);
            // A free ball clears its marker 0.3 s later.
            if (this.Price == 0)
            {
                StartCoroutine(this.removeGratis());
            }
            this.curBall++;
            this.check_Premio();
        }
        // 33 main balls plus 9 extras make 42, which ends the phase and restores the idle labels.
        if (this.curBall == 42)
        {
            this.temExtra = false;
            this.txtAposta.text = "Aposta";
            this.txtPremio.text = "Aperte Jogar";
            this.txtTurbo.text = "Turbo";
            this.txtJoga.text = "Joga";
            this.enableButton();
        }
        yield return new WaitForSeconds(0.5f);
        this.comprou = false;
        yield break;
    }
    /// <summary>
    /// GratisPos runs from 33 to 40, so the marker index runs from 0 to 7.
    /// </summary>
    private IEnumerator removeGratis()
    {
        this.temGratis = false;
        yield return new WaitForSeconds(0.3f);
        this.extraGratis[this.GratisPos - 33].SetActive(false);
        yield break;
    }
    /// <summary>
    /// Every frame, the value label shows either the current extra price, which also recomputes
    /// Price and the free marker, or the round stake.
    /// </summary>
    private void drawTexts()
    {
        if (this.temExtra)
        {
            this.txtValor.text = this.extraPrice();
        }
        else
        {
            this.txtValor.text = this.ValorAposta.ToString(string.Empty);
        }
        // acumMin is held in hundredths, so 123456 shows as 1234.56 in ci's currency format.
        double num = this.acumMin / 100.0;
        this.txtAcumulado.text = num.ToString("C", this.ci);
    }
    /// <summary>
    /// An extra ball is free when the drawn free slot equals the next ball index. Otherwise its
    /// price is the cards' summed extra values times the bet, with the bet as a floor. For example,
    /// a sum of 5 at aposta 2 costs 10, and a sum of 0 costs 2.
    /// </summary>
    private string extraPrice()
    {
        if (this.temGratis && this.GratisPos == this.curBall)
        {
            this.Price = 0;
            this.eg.SetActive(true);
            return "0";
        }
        this.eg.SetActive(false);
        int num = this.cart_script1.valorExtra() + this.cart_script2.valorExtra() + this.cart_script3.valorExtra() + this.cart_script4.valorExtra();
        num *= this.aposta;
        if (num <= 0)
        {
            num = this.aposta;
        }
        this.Price = num;
        return num.ToString(string.Empty);
    }
    /// <summary>
    /// With a 50% chance, makes one of the ball positions 33 to 40 free and lights its marker.
    /// </summary>
    private void daGratis()
    {
        this.temGratis = (UnityEngine.Random.value < 0.5f);
        if (this.temGratis)
        {
            this.GratisPos = UnityEngine.Random.Range(33, 41);
            this.extraGratis[this.GratisPos - 33].SetActive(true);
        }
    }
    /// <summary>
    /// Sets the pending prize to the cards' summed wins times the bet, and saves it. Right after
    /// the main draw (sorteadas 33), any card wanting an extra ball opens the offer: a possible
    /// free slot, "Extra" and "Cancela" labels, and only those two buttons enabled. Auto mode never
    /// opens the offer.
    /// </summary>
    private void check_Premio()
    {
        int ganho = this.cart_script1.Ganho() + this.cart_script2.Ganho() + this.cart_script3.Ganho() + this.cart_script4.Ganho();
        this.SetPremio(ganho * this.aposta);
        if (this.premio > 0)
        {
            this.txtPremio.text = "Premio: " + this.premio.ToString(string.Empty);
        }
        if (this.cart_script1.temExtra() || this.cart_script2.temExtra() || this.cart_script3.temExtra() || this.cart_script4.temExtra())
        {
            if (!this.modoAuto)
            {
                if (this.sorteadas == 33)
                {
                    if (!this.temGratis)
                    {
                        if (this.sorteadas == 33)
                        {
                            this.daGratis();
                        }
                    }
                    this.temExtra = true;
                    this.desableButton();
                    this.txtTurbo.text = "Extra";
                    this.txtJoga.text = "Cancela";
                    this.btnJoga.GetComponent<Button>().interactable = true;
                    this.btnTurbo.GetComponent<Button>().interactable = true;
                    // The free marker eg is visible only when the next ball is the free one.
                    if (this.temGratis && this.GratisPos == this.curBall)
                    {
                        this.eg.SetActive(true);
                    }
                    else
                    {
                        this.eg.SetActive(false);
                    }
                    this.txtAposta.text = "Bola Extra";
                    if (contanine.conta == 63)
                    {
                        this.firstExtra = true;
                    }
                }
            }
        }
        else
        {
            this.temExtra = false;
            this.txtAposta.text = "Aposta";
            // With no offer and no prize, the machine is ready for the next round straight away.
            if (this.premio == 0)
            {
                this.txtPremio.text = "Aperte Jogar";
                this.enableButton();
                this.podeJogar = true;
            }
        }
        // The panel slides open after the third extra ball, since only doExtra pushes sorteadas to
        // 36.
        if (this.sorteadas == 36)
        {
            StartCoroutine(this.abrePainel());
        }
    }
    /// <summary>
    /// Joga and Turbo are locked only once a round has been played; Auto stays usable in auto mode
    /// so it can be switched off.
    /// </summary>
    private void desableButton()
    {
        if (this.Jogou)
        {
            this.btnJoga.GetComponent<Button>().interactable = false;
            this.btnTurbo.GetComponent<Button>().interactable = false;
        }
        if (!this.modoAuto)
        {
            this.btnAuto.GetComponent<Button>().interactable = false;
        }
        this.btnAposta.GetComponent<Button>().interactable = false;
        this.btnTroca.GetComponent<Button>().interactable = false;
    }
    /// <summary>
    /// Bet and card-swap buttons stay locked while auto mode is on.
    /// </summary>
    private void enableButton()
    {
        this.btnAuto.GetComponent<Button>().interactable = true;
        if (!this.modoAuto)
        {
            this.btnAposta.GetComponent<Button>().interactable = true;
            this.btnTroca.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Deals four new cards. The shuffled pool's first 60 numbers are split into four disjoint
    /// slices of 15, each sorted ascending, sent to its card and passed to the raffle manager.
    /// cardsStarted is then set, which unlocks the play handlers.
    /// </summary>
    private IEnumerator setNumeros()
    {
        for (int i = 0; i < 15; i++)
        {
            this.sorted[i] = 0;
            this.sorted2[i] = 0;
            this.sorted3[i] = 0;
            this.sorted4[i] = 0;
        }
        shuffle(this.numeros);
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < 60; i++)
        {
            this.numCartela[i] = this.numeros[i];
        }
        for (int i = 0; i < 15; i++)
        {
            this.sorted[i] = this.numCartela[i];
            this.sorted2[i] = this.numCartela[i + 15];
            this.sorted3[i] = this.numCartela[i + 30];
            this.sorted4[i] = this.numCartela[i + 45];
            // bolas is also filled with the same 60 numbers and shuffled, but sortea replaces it
            // with the raffle manager's list.
            this.bolas[i] = this.numCartela[i];
            this.bolas[i + 15] = this.numCartela[i + 15];
            this.bolas[i + 30] = this.numCartela[i + 30];
            this.bolas[i + 45] = this.numCartela[i + 45];
        }
        shuffle(this.bolas);
        this.sorted = (from n in this.sorted
        orderby n
        select n).ToArray<int>();
        this.sorted2 = (from n in this.sorted2
        orderby n
        select n).ToArray<int>();
        this.sorted3 = (from n in this.sorted3
        orderby n
        select n).ToArray<int>();
        this.sorted4 = (from n in this.sorted4
        orderby n
        select n).ToArray<int>();
        for (int i = 0; i < 15; i++)
        {
            this.cart_script1.setNum(i, this.sorted[i]);
            this.cart_script2.setNum(i, this.sorted2[i]);
            this.cart_script3.setNum(i, this.sorted3[i]);
            this.cart_script4.setNum(i, this.sorted4[i]);
        }
        this.cart_script1.Reset();
        this.cart_script2.Reset();
        this.cart_script3.Reset();
        this.cart_script4.Reset();
        this.cards.Clear();
        this.cards.Add(this.ArrayToIntList(this.sorted));
        this.cards.Add(this.ArrayToIntList(this.sorted2));
        this.cards.Add(this.ArrayToIntList(this.sorted3));
        this.cards.Add(this.ArrayToIntList(this.sorted4));
        this.raffleManager.SetCards(this.cards);
        this.cardsStarted = true;
        yield break;
    }
    private List<int> ArrayToIntList(int[] array)
    {
        List<int> result = new List<int>();
        for (int i = 0; i < array.Length; i++)
        {
            result.Add(array[i]);
        }
        return result;
    }
    /// <summary>
    /// Fisher–Yates in place; the integer Random.Range excludes its upper bound, so i + 1 lets
    /// element i stay where it is.
    /// </summary>
    private static void shuffle(int[] arr)
    {
        for (int i = arr.Length - 1; i > 0; i--)
        {
            int num = UnityEngine.Random.Range(0, i + 1);
            int num2 = arr[i];
            arr[i] = arr[num];
            arr[num] = num2;
        }
    }
    private static void shuffleArray(int[] arr)
    {
        for (int i = arr.Length - 1; i > 0; i--)
        {
            int num = UnityEngine.Random.Range(0, i + 1);
            int num2 = arr[i];
            arr[i] = arr[num];
            arr[num] = num2;
        }
    }
    /// <summary>
    /// Pays any pending prize, ends the round with the raffle manager and loads the game menu.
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
    /// Deals new cards only between rounds, outside an extra offer and auto mode; a played table is
    /// reset first.
    /// </summary>
    private void btTroca()
    {
        this.server.resetActivity();
        if (!this.cardsStarted)
        {
            return;
        }
        if (!this.limpo)
        {
            this.Reset();
        }
        if (!this.Jogou && !this.temExtra && !this.modoAuto)
        {
            StartCoroutine(this.setNumeros());
        }
    }
    /// <summary>
    /// Same guards as btTroca, but it advances the bet multiplier.
    /// </summary>
    private void btAposta()
    {
        this.server.resetActivity();
        if (!this.cardsStarted)
        {
            return;
        }
        if (!this.limpo)
        {
            this.Reset();
        }
        if (!this.Jogou && !this.temExtra && !this.modoAuto)
        {
            this.Aposta();
        }
    }
    /// <summary>
    /// Also serves as the "Extra" button while an offer is open; cliques is cleared so payout
    /// clicks start over.
    /// </summary>
    private void btTurbo()
    {
        this.server.resetActivity();
        if (!this.cardsStarted)
        {
            return;
        }
        this.cliques = 0;
        this.doExtra_Turbo();
    }
    /// <summary>
    /// During an offer, buys one ball, and comprou blocks further presses until doExtra finishes.
    /// Otherwise, a clean table starts a turbo round, and a played table goes to Joga to pay or
    /// reset.
    /// </summary>
    private void doExtra_Turbo()
    {
        if (this.comprou || this.anular)
        {
            return;
        }
        if (this.temExtra && !this.comprou)
        {
            this.comprou = true;
            StartCoroutine(this.doExtra());
        }
        else if (!this.modoAuto && !this.temExtra)
        {
            this.txtJoga.text = "Joga";
            this.txtTurbo.text = "Turbo";
            if (!this.Jogou && this.limpo)
            {
                this.turbo = true;
                this.Joga();
            }
            else if (this.Jogou && !this.limpo)
            {
                this.Joga();
            }
        }
    }
    /// <summary>
    /// Called every 0.3 s by InvokeRepeating: toggles the label text to blink. In auto mode it also
    /// starts another atraso, so play attempts keep coming while auto mode lasts.
    /// </summary>
    private void jogaAuto()
    {
        if (this.txtAuto.text == string.Empty)
        {
            this.txtAuto.text = "Joga\nAuto";
        }
        else
        {
            this.txtAuto.text = string.Empty;
        }
        if (this.modoAuto)
        {
            this.turbo = false;
            StartCoroutine(this.atraso());
        }
    }
    /// <summary>
    /// After 2 s, plays again if auto mode is on and credits exceed 1. Otherwise it leaves auto
    /// mode, stops the repeating call and restores the label.
    /// </summary>
    private IEnumerator atraso()
    {
        yield return new WaitForSeconds(2f);
        if (this.modoAuto && this.creditos > 1)
        {
            this.turbo = false;
            this.btJoga();
        }
        else
        {
            this.modoAuto = false;
            this.btnAuto.GetComponent<Button>().interactable = false;
            base.CancelInvoke("jogaAuto");
            base.CancelInvoke("atraso");
            this.txtAuto.text = "Joga\nAuto";
        }
        yield break;
    }
    /// <summary>
    /// Toggling on plays at once and starts the repeating jogaAuto; toggling off stops it and
    /// restores the label.
    /// </summary>
    private void btAuto()
    {
        this.server.resetActivity();
        if (!this.cardsStarted)
        {
            return;
        }
        this.modoAuto = !this.modoAuto;
        if (this.modoAuto)
        {
            this.Joga();
            base.InvokeRepeating("jogaAuto", 0f, 0.3f);
        }
        else
        {
            this.btnAuto.GetComponent<Button>().interactable = false;
            base.CancelInvoke("jogaAuto");
            base.CancelInvoke("atraso");
            this.txtAuto.text = "Joga\nAuto";
        }
    }
    /// <summary>
    /// An open payout screen is handled first through RetirarPagamento, which completes the
    /// cash-out; the play action and label reset follow.
    /// </summary>
    private void btJoga()
    {
        this.server.resetActivity();
        if (!this.cardsStarted)
        {
            return;
        }
        if (this.sPgt)
        {
            this.RetirarPagamento();
        }
        this.cliques = 0;
        this.Joga();
        this.txtTurbo.text = "Turbo";
        this.txtJoga.text = "Joga";
    }
    /// <summary>
    /// Keyboard controls. P and X add 100 and 50 raw units when the database allows keyboard
    /// credits; the other keys mirror buttons and act only while the matching button is
    /// interactable.
    /// </summary>
    private void onKey()
    {
        if (this.dbase.GetCreditosPorTeclado())
        {
            if (Input.GetKeyDown(KeyCode.P))
            {
                this.poeCredito(100);
            }
            if (Input.GetKeyDown(KeyCode.X))
            {
                this.poeCredito(50);
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            StartCoroutine(VerLeitura());
        }
        // Holding Y and N together leaves for the menu.
        if (Input.GetKey(KeyCode.Y) && Input.GetKey(KeyCode.N))
        {
            btMenu();
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            this.RetirarPagamento();
        }
        if (Input.GetKeyDown(KeyCode.F) && this.btnTurbo.GetComponent<Button>().interactable)
        {
            this.btTurbo();
        }
        if (Input.GetKeyDown(KeyCode.V) && this.btnAuto.GetComponent<Button>().interactable)
        {
            this.btAuto();
        }
        if (Input.GetKeyDown(KeyCode.G) && this.btnAposta.GetComponent<Button>().interactable)
        {
            this.btAposta();
        }
        if (Input.GetKeyDown(KeyCode.B) && this.btnJoga.GetComponent<Button>().interactable)
        {
            this.btJoga();
        }
        // Y, J, H and M toggle cards 1 to 4 through onClick, choosing the background or the card
        // by which one is visible.
        if (Input.GetKeyDown(KeyCode.Y))
        {
            if (this.fundo1.activeInHierarchy)
            {
                this.onClick(this.fundo1);
            }
            else
            {
                this.onClick(this.Cartela1);
            }
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            if (this.fundo2.activeInHierarchy)
            {
                this.onClick(this.fundo2);
            }
            else
            {
                this.onClick(this.Cartela2);
            }
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            if (this.fundo3.activeInHierarchy)
            {
                this.onClick(this.fundo3);
            }
            else
            {
                this.onClick(this.Cartela3);
            }
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            if (this.fundo4.activeInHierarchy)
            {
                this.onClick(this.fundo4);
            }
            else
            {
                this.onClick(this.Cartela4);
            }
        }
        if (Input.GetKeyDown(KeyCode.N) && this.btnTroca.GetComponent<Button>().interactable)
        {
            this.btTroca();
        }
    }
    /// <summary>
    /// Pays any pending prize, then opens the "leitura" scene after 1 s.
    /// </summary>
    private IEnumerator VerLeitura()
    {
        StartCoroutine(this.paga());
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("leitura");
        yield break;
    }
    /// <summary>
    /// Plays the clip of the scene object "sndPainel" as a one-shot at the origin; the lookup
    /// requires that object to exist.
    /// </summary>
    public void playPainel()
    {
        AudioSource component = GameObject.Find("sndPainel").GetComponent<AudioSource>();
        AudioSource.PlayClipAtPoint(component.GetComponent<AudioSource>().clip, new Vector3(0f, 0f, 0f));
    }
    /// <summary>
    /// Replaces in-memory credits with the event's value without saving them again.
    /// </summary>
    private void OnSetCredits(DatabaseHandler.OnSetCreditsEvent evt)
    {
        this.creditos = evt.Value;
    }
    private void ResetPremio()
    {
        this.premio = 0;
        this.SavePremio();
    }
    public void SetPremio(int valor)
    {
        this.premio = valor;
        this.SavePremio();
    }
    /// <summary>
    /// Writes the pending prize to PlayerPrefs under "premio" and flushes it at once.
    /// </summary>
    private void SavePremio()
    {
        PlayerPrefs.SetInt("premio", premio);
        PlayerPrefs.Save();
    }
    private static Dictionary<string, int> sb;
    /// <summary>
    /// Default culture for dates and currency; Start swaps it when the stored country matches one
    /// of its cases.
    /// </summary>
    public CultureInfo ci = CultureInfo.CreateSpecificCulture("PT-BR");
}
