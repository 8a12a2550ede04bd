/*
 * Runs one bingo machine over four 15-number cards drawn from the numbers 1 to 90. setNumeros
 * shuffles and deals the cards and hands them to a raffle manager, and cardsStarted stays false
 * until then, so the play handlers ignore input before it. joga charges the bet and starts sortea,
 * which draws 30 balls and then 3 more through doClone. verExtra then either offers up to three
 * paid extra balls (doExtra) or starts doPagamento, which counts the prize into credit and saves
 * it. The flags limpar, naometoque, pagando and TemExtra, shared across these methods, decide what
 * joga does on each press, and Update polls the server and keyboard every frame.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TurboScript : MonoBehaviour {

	public Transform game;
	
	/// <summary>
	/// Culture used by Update to format the accumulated amount as currency; RetirarPagamento builds
	/// its own local culture from the stored country instead.
	/// </summary>
	public CultureInfo ci = CultureInfo.CreateSpecificCulture("PT-BR");
  
    public GameObject fundo1;
    public GameObject fundo2;
    public GameObject fundo3;
    public GameObject fundo4;

	public GameObject Cartela_1;
	public GameObject Cartela_2;
	public GameObject Cartela_3;
	public GameObject Cartela_4;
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
	/// True while the payout screen is open; a second RetirarPagamento call made while it is true
	/// performs the cash-out.
	/// </summary>
	public bool sPgt=false;
	private ServerGame server;
	public string pais;
	/// <summary>
	/// Counts pagamentoClick presses; three open the payout screen, and playing or pressing Extra
	/// sets it back to zero.
	/// </summary>
	public int cliques=0;

	/// <summary>
	/// Accumulated jackpot; Update shows it divided by 100 as currency, and SetAcumulado raises it
	/// on every bet while it is below dbase.acum6max.
	/// </summary>
	public double acumMin;
	public Database dbase;
	public double acupor;
	/// <summary>
	/// Credits from inserted coins that are not yet applied, kept as a double so fractions of a
	/// credit add up within a burst of coins.
	/// </summary>
	public double eFix=0f;
    /// <summary>
    /// Countdown restarted at 33 by each coin; preFix applies eFix only once it runs out.
    /// </summary>
    public int waiter = 0;
	/// <summary>
	/// Which of the three extra-ball slots were bought this round, indexed by extracnt at purchase
	/// time; cancelaExtra shows the rest.
	/// </summary>
	bool [] compradas = new bool[3];

	/// <summary>
	/// Whether each card is open; only open cards check drawn balls, and abre_fecha keeps at least
	/// one open.
	/// </summary>
	public bool cart1a;
	public bool cart2a;
	public bool cart3a;
	public bool cart4a;

	public bool modoAuto=false;
	
	public GameObject clone;
    public GameObject divisor;

    public GameObject bola1;
    public GameObject bola2;
	public Animator bola1anim;
	public Animator bola2anim;

    public GameObject startPos;
	public myPathTurbo cScript;
	public Transform lastClone;

	/// <summary>
	/// Draw sequence for the round, replaced by the raffle manager's list in sortea; sorteadas is
	/// the index of the next ball.
	/// </summary>
	public int[] bolas = new int[60];
    /// <summary>
    /// Pool of 1 to 90, filled in Start and shuffled in place each time cards are dealt.
    /// </summary>
    public int[] numeros = new int[90];
	/// <summary>
	/// Alternates 0 and 1 so consecutive balls use the bola1 and bola2 prefabs in turn.
	/// </summary>
	public int vez = 0;
    /// <summary>
    /// Balls drawn so far this round, extras included; doClone and doExtra each add one, and sortea
    /// stops at 30 and then at 33.
    /// </summary>
    public int sorteadas = 0;
	/// <summary>
	/// True from the start of a draw until the 33rd ball has landed; while it is set, joga cannot
	/// clear the board.
	/// </summary>
	public bool naometoque = false;

	public bool novarodada;

	public GameObject globo;
	public GameObject boca;
	public GameObject bolao;
	public Animator bolaoAnim;
	public Animator cloneAnim;
	public Animator cloneAnim2;

	/// <summary>
	/// True from the start of a draw until reset; joga uses it to choose between starting a round
	/// and clearing the previous one.
	/// </summary>
	public bool limpar = false;
	public Transform fim;
	public Transform fim2;
	public bool invocou = false;
	/// <summary>
	/// Starting x positions of fim and fim2, captured in Start and restored by reset.
	/// </summary>
	public float posF=0f;
	public float posF2=0f;

	public float credito = 4000f;
    public GameObject extra;
    public Text txtAcumulado;
    public Text txtAposta;

	public CartelaTurbo Cartela1;
	public CartelaTurbo Cartela2;
	public CartelaTurbo Cartela3;
	public CartelaTurbo Cartela4;
	/// <summary>
	/// Bet per card, cycled 1 to 20 by setAposta.
	/// </summary>
	public int aposta;
    /// <summary>
    /// Cost of one round, aposta times the number of open cards; for example 3 times 4 is 12
    /// credits.
    /// </summary>
    public int valorAposta = 0;
	public bool TemExtra=false;
    public GameObject[] Extras;
	/// <summary>
	/// Extra balls bought this round, 0 to 3; it picks the next prefab in Extras and the next flag
	/// in compradas.
	/// </summary>
	public int extracnt=0;
	public int cartelas = 4;
    public Text txtBingo;
    public Text txtDupla;
    public Text txtLinha;
    public Text txtCanto;
    public Text txtInfo;
    public Text txtCredito;
    public bool pagando = false;
    /// <summary>
    /// Payout coroutine of the round, kept so pagaPendente can finish it; sortea sets it to null so
    /// that null means no payout has started yet.
    /// </summary>
    private IEnumerator pagamento;
    public GameObject tampa;

	/// <summary>
	/// The four dealt cards, each sorted ascending, handed to the raffle manager.
	/// </summary>
	public List<List<int> > cards = new List<List<int>>();
   
    public Text txtJoga;
    public Text txtAuto;
    public Text txtTurbo;
    /// <summary>
    /// Total prize of the round; every change goes through SetPremio or ResetPremio, which also
    /// write it to PlayerPrefs.
    /// </summary>
    public int premio;
    public bool turbo = false;
	public AudioSource sndBola;
	public AudioSource sndExtra;

	public Transform extraFim1;
	public Transform extraFim2;
	public Transform extraFim3;

	public GameObject extraX1;
	public GameObject extraX2;
	public GameObject extraX3;

    public AudioSource beep;

    public RaffleManager raffleManager;

    /// <summary>
    /// Set only at the end of setNumeros; every play handler except abre_fecha returns early until
    /// it is true.
    /// </summary>
    private bool cardsStarted = false;

	void cancelaExtra()
	{
        // Reloads the draw list from the raffle manager, so each unbought slot can show a number
        // that the manager holds past the balls already drawn.
        bolas = raffleManager.GetAllRaffledNumbers().ToArray();

		beep.Stop();
		// Each unbought extra slot k shows bolas[sorteadas - extracnt + k + 1], the balls counted
		// before the first extra was bought, so the raffled list must hold that + 4 numbers.
		if(compradas[0]==false)
		{
            int bni = bolas[sorteadas - extracnt + 1];
			// Unbought extras are spawned straight at their end markers rather than at startPos,
			// and each one gets its cross marker turned on.
			clone = Instantiate(Extras[0], extraFim1.position,extraFim1.rotation);
            AdjustCloneScale(clone);
			myPathTurbo cs0=clone.GetComponent<myPathTurbo>();
			cs0.cor = bni;
            clone.tag = "clone";
			extraX1.SetActive(true);
		}
		if(compradas[1]==false)
		{
            int bni = bolas[sorteadas - extracnt + 2];
			clone = Instantiate(Extras[1], extraFim2.position,extraFim2.rotation);
            AdjustCloneScale(clone);
			myPathTurbo cs0=clone.GetComponent<myPathTurbo>();
			cs0.cor = bni;
            clone.tag = "clone";
			extraX2.SetActive(true);
		}
		if(compradas[2]==false)
		{
            int bni = bolas[sorteadas - extracnt + 3];
			clone = Instantiate(Extras[2], extraFim3.position,extraFim3.rotation);
            AdjustCloneScale(clone);
			myPathTurbo cs0=clone.GetComponent<myPathTurbo>();
			cs0.cor = bni;
            clone.tag = "clone";
			extraX3.SetActive(true);
		}
	}

    /// <summary>
    /// Parents the new ball under game and then forces one fixed local scale, so every ball has the
    /// same size wherever the prefab was scaled.
    /// </summary>
    private void AdjustCloneScale(GameObject clone)
    {
        clone.transform.SetParent(game);
        clone.transform.localScale = Vector3.one * 0.00552869f;
    }
	void setTxtAcumulado(bool aberto)
	{
		if(aberto==false)
		{
		}
	}
    /// <summary>
    /// Joga and Turbo are locked only while a round is on the board, Auto stays usable in auto mode
    /// so it can be switched off, and the bet and swap buttons are always locked.
    /// </summary>
    void desableButton()
    {
		if(limpar==true)
		{
            btnJoga.GetComponent<Button>().interactable = false;
            btnTurbo.GetComponent<Button>().interactable = false;
        }
        if (modoAuto == false)
        {
            btnAuto.GetComponent<Button>().interactable = false;
        }
    	btnAposta.GetComponent<Button>().interactable=false;
        btnTroca.GetComponent<Button>().interactable=false;
    }
    /// <summary>
    /// Auto is always unlocked again, but the bet and swap buttons stay locked in auto mode.
    /// </summary>
    void enableButton()
    {
        btnAuto.GetComponent<Button>().interactable=true;
		if(modoAuto==true)
		{
			return;
		}
    	btnAposta.GetComponent<Button>().interactable=true;
        btnTroca.GetComponent<Button>().interactable=true;
    }

    /// <summary>
    /// Clears the previous round: it destroys every object tagged "clone" (drawn balls and extras),
    /// zeroes the counters and flags, and resets the cards. Afterwards limpar is false, so the next
    /// joga starts a new round. pagando is left alone, because doPagamento has already cleared it
    /// by the time joga can reach this method.
    /// </summary>
    void reset()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("clone");
		foreach(GameObject obj in objs)
		{
			Destroy(obj);
		}
		compradas = new bool[3];
		naometoque = false;
		novarodada=true;
        limpar = false;
        sorteadas = 0;
		Vector3 myv = fim.position;
		myv.x = posF;
		fim.position = myv;
		myv=fim2.position;
		myv.x = posF2;
		fim2.position=myv;
		vez = 0;
		extra.SetActive(false);
    	Cartela1.reset();
        Cartela2.reset();
        Cartela3.reset();
        Cartela4.reset();
		TemExtra=false;
		extracnt=0;
        txtInfo.text = "Aperte Jogar";
        invocou=false;
        txtJoga.text = "Joga";
        txtTurbo.text = "Turbo";
        turbo = false;
        extraX1.SetActive(false);
        extraX2.SetActive(false);
        extraX3.SetActive(false);
    }
    void limpaClones()
    {

    }
	/// <summary>
	/// Deals new cards only when no draw or payout is running; sortea sets pagando at the start of
	/// a draw and doPagamento clears it.
	/// </summary>
	void numera()
	{
		server.resetActivity();

        if (!cardsStarted)
            return;

        if (!pagando)
			StartCoroutine(setNumeros());

	}

    /// <summary>
    /// Deals four disjoint cards from one permutation of 1 to 90. For example, numeros[15..29]
    /// becomes card 2. Each card is sorted ascending before it is written to its CartelaTurbo, and
    /// the manager receives the same sorted lists.
    /// </summary>
    IEnumerator setNumeros()
	{
		int[] num = new int[90];
		int[] sorted = new int[15];
		int[] sorted2 = new int[15];
		int[] sorted3 = new int[15];
		int[] sorted4 = new int[15];

		shuffle(numeros);
		yield return new WaitForSeconds(0.05f);

		for(int x=0; x< 90; x++)
		{
			num[x] = numeros[x];
		}
		
		for (int i = 0; i < 15; i++)
		{
			sorted[i]=num[i];
			sorted2[i]=num[i+15];
			sorted3[i]=num[i+30];
			sorted4[i]=num[i+45];
			bolas[i]=num[i];
			bolas[i+15]=num[i+15];
			bolas[i+30]=num[i+30];
			bolas[i+45]=num[i+45];
		}
		// This local order is not used for play; sortea overwrites bolas with the raffle manager's
		// sequence.
		shuffle(bolas);
		sorted = sorted.OrderBy(n=>n).ToArray();
		sorted2 = sorted2.OrderBy(n=>n).ToArray();
		sorted3 = sorted3.OrderBy(n=>n).ToArray();
		sorted4 = sorted4.OrderBy(n=>n).ToArray();

		for (int i = 0; i < 15; i++)
		{
			Cartela1.setNum(i,sorted[i]);
			Cartela2.setNum(i,sorted2[i]);
			Cartela3.setNum(i,sorted3[i]);
			Cartela4.setNum(i,sorted4[i]);
		}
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
        // Set last, after the manager has the cards, so a draw can never start with no cards.
        cardsStarted = true;
    }

    List<int> ArrayToIntList(int[] array)
    {
        List<int> intList = new List<int>();
        foreach (int i in array)
            intList.Add(i);

        return intList;
    }

	/// <summary>
	/// Draws one round. StartCoroutine runs doClone up to its first yield, so sorteadas is already
	/// incremented when each loop check runs, and the loops draw exactly 30 and then 3 balls. The
	/// cards' accumulated flag is set only when all four cards are open and aposta is above 2, and
	/// it is cleared before the last three balls. Balls come every 0.1s, or in turbo every 0.04s
	/// (0.09s on mobile for the first 30).
	/// </summary>
	IEnumerator sortea()
	{
        bolas = raffleManager.StartRaffle(valorAposta, cartelas).ToArray();

        if (cartelas == 4 && aposta > 2)
        {
            Cartela1.isAcumulado = true;
            Cartela2.isAcumulado = true;
            Cartela3.isAcumulado = true;
            Cartela4.isAcumulado = true;
        }
        limpar = true;
        boca.SetActive(true);
        globo.SetActive(false);
        bolao.SetActive(true);
        // pagando covers the whole draw as well as the payout, which locks bet changes, redealing
        // and card toggles. pagamento is set to null so pagaPendente knows no payout has started.
        pagando = true;
        pagamento = null;
        naometoque = true;
        novarodada = false;
        txtInfo.text = "Boa Sorte";
        desableButton();

        while (sorteadas < 30)
        {
            StartCoroutine(doClone());
            if (!turbo)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                if (Application.isMobilePlatform)
                    yield return new WaitForSeconds(0.09f);
                else
                    yield return new WaitForSeconds(0.04f);
            }
        }
        Cartela1.isAcumulado = false;
        Cartela2.isAcumulado = false;
        Cartela3.isAcumulado = false;
        Cartela4.isAcumulado = false;

        yield return new WaitForSeconds(1f);

        while (sorteadas < 33)
        {
            StartCoroutine(doClone());
            if (!turbo)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(0.04f);
            }
        }
        boca.SetActive(false);
		globo.SetActive(true);
		bolao.SetActive(false);

		yield return new WaitForSeconds(0.1f);
		
        naometoque = false;
        novarodada = true;
		btnJoga.GetComponent<Button>().interactable=true;
        btnTurbo.GetComponent<Button>().interactable = true;
        // The buttons are unlocked here so verExtra can relabel them for an extra-ball offer or
        // leave them for the payout.
        verExtra();

		yield break;
	}
    /// <summary>
    /// Offers another extra when any card reports one and fewer than three were bought, but never
    /// in auto mode. invocou keeps extraInf from being scheduled twice. A payout starts only when
    /// no offer is made and all 33 balls are out, and doExtra calls this method again after each
    /// purchase, so the last extra leads straight into payment.
    /// </summary>
    void verExtra()
    {
		TemExtra = false;
        if ((Cartela1.temExtra() && extracnt < 3) || (Cartela2.temExtra() && extracnt < 3) || (Cartela3.temExtra() && extracnt < 3) || (Cartela4.temExtra() && extracnt < 3))
        {
            if (extracnt <= 2 && (modoAuto==false))
            {
                if (invocou == false)
                {
                    invocou = true;
                    InvokeRepeating("extraInf", 1f, 1f);
                }
                TemExtra = true;
                desableButton();
                txtInfo.text = "BOLA EXTRA";
                txtTurbo.text = "Extra";
                txtJoga.text = "Cancela";
                btnJoga.GetComponent<Button>().interactable = true;
                btnTurbo.GetComponent<Button>().interactable = true;
            }
            else
            {
                TemExtra = false;
                CancelInvoke("extraInf");
                invocou = false;
                txtInfo.text = "Aperte Jogar";
                txtTurbo.text = "Turbo";
                txtJoga.text = "Joga";
            }
        }
        else
        {
            TemExtra = false;
            CancelInvoke("extraInf");
            txtInfo.text = "Aperte Jogar";
            invocou = false;
            txtTurbo.text = "Turbo";
            txtJoga.text = "Joga";
        }
        extra.SetActive(TemExtra);

        if (TemExtra==false && sorteadas >= 33)
        {
            StartCoroutine(pagamento = doPagamento());
        }
    }
    /// <summary>
    /// Pays the round: premio is the sum of the four card prizes times aposta. The loop moves the
    /// prize into credit in steps of 1000 above 10000, 100 above 100 and 10 above 10, plus 1 on
    /// every pass. For 250 the amounts left are 149, 48, 37, 26, 15, 4, 3, 2, 1 and 0, which takes
    /// ten passes of 0.03s. The paid and remaining amounts always add up to premio, and the
    /// remainder never goes below zero.
    /// </summary>
    IEnumerator doPagamento()
    {
        SetPremio((Cartela1.premio * aposta) + (Cartela2.premio * aposta) + (Cartela3.premio * aposta) + (Cartela4.premio * aposta));
        raffleManager.FinishGame(premio);
        if (premio > 0)
        {
            if (Cartela1.pagouAcumulado || Cartela2.pagouAcumulado || Cartela3.pagouAcumulado || Cartela4.pagouAcumulado)
            {
                // Any card paying the accumulated prize puts the jackpot back to its starting
                // value.
                dbase.ResetAcumulado();
                acumMin = dbase.acum6ini;
            }
            txtInfo.text = "Premio: " + premio.ToString();
            yield return new WaitForSeconds(2f);
            int tmppg2 = 0;
            int tmppg3 = premio;

            // The prize is recorded, and premio is cleared and saved, before any credit is counted
            // in. The credit including the whole prize is saved first, and again after the loop ends.
            dbase.IncreasePremiadoBingo(premio);
            dbase.SetCreditoBingo((int)credito + tmppg3);
            ResetPremio();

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
                    if (tmppg3 > 100)
                    {
                        tmppg3 -= 100;
                        tmppg2 += 100;
                        credito += 100;
                    }
                    else
                    {
                        if (tmppg3 > 10)
                        {
                            tmppg3 -= 10;
                            tmppg2 += 10;
                            credito += 10;
                        }
                    }
                }
                if (tmppg3 > 0)
                {
                    tmppg3 -= 1;
                    tmppg2 += 1;
                    credito += 1;
                }
                yield return new WaitForSeconds(0.03f);
                txtInfo.text = "Premio: " + tmppg3.ToString() + "			Pago: " + tmppg2.ToString();
                txtCredito.text = "CRÉDITO " + Mathf.Floor(credito).ToString();
            }
            dbase.SetCreditoBingo((int)credito);
            txtInfo.text = "Pago: " + tmppg2.ToString();
            yield return new WaitForSeconds(1f);
            txtInfo.text = "Aperte Jogar";
            pagando = false;
            txtTurbo.text = "Turbo";
            txtJoga.text = "Joga";
            enableButton();
        }
        else
        {
            // With no prize in auto mode, the pause gives the round a moment on screen before the
            // controls return and the next automatic play.
            if(modoAuto==true)
                yield return new WaitForSeconds(1f);

			txtInfo.text = "Aperte Jogar";
			pagando = false;
			txtTurbo.text = "Turbo";
			txtJoga.text = "Joga";
			enableButton();
			yield break;
		}
	}
    /// <summary>
    /// Called every second during an extra offer, it cycles txtInfo through three texts. The third
    /// one calls extraPrice, which also recomputes and saves premio.
    /// </summary>
    void extraInf()
    {
        if (txtInfo.text == "BOLA EXTRA")
        {
            txtInfo.text = "Aperte Extra";
        }
        else
        {
            if(txtInfo.text=="Aperte Extra")
            {
                txtInfo.text = "Bola Extra: " + extraPrice().ToString()+"    Prêmio: "+premio.ToString();
            }
            else
            {
                txtInfo.text = "BOLA EXTRA";
            }
        }
    }

    /// <summary>
    /// Started from Update every frame. After half a second it reads the server value: a positive
    /// value is added to credit and recorded, and -7 calls RetirarPagamento; both cases clear the
    /// value on the server object.
    /// </summary>
    public IEnumerator onServer()
    {
        yield return new WaitForSeconds(0.5f);
        float retorno = server.getValor();
        if (retorno > 0)
        {
            credito += retorno;
            dbase.InsertCreditsBingoFromExternal((int)retorno);
            server.resetValor();
        }
        else
        {
            if(retorno==-7)
            {
                server.resetValor();
                RetirarPagamento();
            }
        }
        yield break;
    }

    // Use this for initialization
    void Start () {

		pgtScreen = GameObject.Find("pagamento");
		pgtScreen.SetActive(false);
		server = GetComponent<ServerGame>();
        // The raffle manager must exist before GetDbValues, which sets its AccumulatedReward.
        raffleManager = new Turbo90RaffleManager();
        raffleManager.AccumulatedActive = false;

        variaveis.path = Application.persistentDataPath + "/entrada.xml";
        variaveis.path2 = Application.persistentDataPath + "/saidas.xml";
        
		dbase = new Database();
		GetDbValues();
		lastClone = startPos.transform;
        boca.SetActive(false);
        bolao.SetActive(false);
        bolas = new int[60];
        numeros = new int[90];
		// Fills the pool with 1 to 90; setNumeros shuffles this array in place.
		for(int x=0;x<90;x++)
		{
			numeros[x]=x+1;
		}
		posF = fim.position.x;
		posF2 = fim2.position.x;
        extra.SetActive(false);
		setTxtAcumulado(false);
		aposta=1;
		cartelas = 4;
        // Starts with a bet of 1 on four cards, which is 4 credits per round.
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

        divisor.SetActive(false);

        extraX1.SetActive(false);
        extraX2.SetActive(false);
        extraX3.SetActive(false);

        StartCoroutine(setNumeros());
    }
    /// <summary>
    /// Cycles the bet 1, 2, ..., 20 and then back to 1, and does nothing while a draw or payout is
    /// running.
    /// </summary>
    void setAposta()
    {
		server.resetActivity();

        if (!cardsStarted)
            return;

        if (pagando == false)
        {
            if (aposta < 20)
            {
                aposta += 1;
            }
            else
            {
                aposta = 1;
            }
            atualizaAposta();
        }
    }

    /// <summary>
    /// Applies the bet to the cards and the prize labels. At aposta 3 these read 3000, 300, 12 and
    /// 3. The accumulated prize is in play only with all four cards open and aposta from 3 to 20;
    /// when it is not, tampa is shown and the divider hidden.
    /// </summary>
    void atualizaAposta()
    {
        if (pagando == false)
        {
            Cartela1.setAposta(aposta);
            Cartela2.setAposta(aposta);
            Cartela3.setAposta(aposta);
            Cartela4.setAposta(aposta);
            valorAposta = (aposta * cartelas);
            txtAposta.text = valorAposta.ToString();
            int bin = (1000 * aposta);
            int dup = (100 * aposta);
            int tri = (4 * aposta);
            int can = (1 * aposta);
            txtBingo.text = bin.ToString();
            txtDupla.text = dup.ToString();
            txtLinha.text = tri.ToString();
            txtCanto.text = can.ToString();

            bool accumulateActive = (cartelas == 4 && aposta > 2);
            Cartela1.isAcumulado = accumulateActive;
            Cartela2.isAcumulado = accumulateActive;
            Cartela3.isAcumulado = accumulateActive;
            Cartela4.isAcumulado = accumulateActive;
            tampa.SetActive(!accumulateActive);

            raffleManager.AccumulatedActive = accumulateActive;

            divisor.SetActive(accumulateActive);

            Cartela1.reset();
            Cartela2.reset();
            Cartela3.reset();
            Cartela4.reset();

            print("paga acumulado: " + accumulateActive);
        }
    }

    /// <summary>
    /// Does one of three things. With no round on the board, it charges the bet and starts sortea
    /// if credit covers it. After a finished draw and payout, it clears the board. During an extra
    /// offer with no purchase running, it cancels the extras and pays. If the payout screen is
    /// open, RetirarPagamento takes its cash-out branch first.
    /// </summary>
    void joga()
	{
		server.resetActivity();

        if (!cardsStarted)
            return;

        if (sPgt) {
			RetirarPagamento ();
		}
		cliques = 0;

		if (limpar == false && pagando == false)
		{
			if (valorAposta <= credito)
			{
				credito -= valorAposta;
				dbase.SetCreditoBingo((int)credito);
				// Each bet also feeds the jackpot in proportion to its cost.
				SetAcumulado(valorAposta);
				StartCoroutine(sortea());

			}
		}
		else
		if (naometoque == false && pagando == false)
		{
			reset();
		}
		else
		if(TemExtra == true && comprou == false)
		{ 
			TemExtra = false;
			cancelaExtra();
			CancelInvoke("extraInf");
			StartCoroutine(pagamento = doPagamento());
		}


	}
  
   /// <summary>
   /// Keyboard mirror of the buttons: P and X add 100 and 50 only when the database allows keyboard
   /// credit, and F, V, G, B and N act only when their button is unlocked. Y, J, H and M toggle
   /// cards 0 to 3. Y also forms the menu combination when held together with N.
   /// </summary>
   void onKey()
	{
		bool valida=dbase.GetCreditosPorTeclado();
		if(valida)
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
			showMenu();
		}
		if (Input.GetKeyDown(KeyCode.R))
		{
			RetirarPagamento();
		}
		if (Input.GetKeyDown (KeyCode.F) && btnTurbo.GetComponent<Button>().interactable)
        {
            Extra ();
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
            joga() ;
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
		if (Input.GetKeyDown (KeyCode.N) && btnTroca.GetComponent<Button>().interactable) {
			numera();
		}
	}

    /// <summary>
    /// Settles any pending prize before the one-second pause and the scene change.
    /// </summary>
    IEnumerator VerLeitura()
    {
        pagaPendente();
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("leitura");
        yield break;
    }

    /// <summary>
    /// Pays a pending prize at once before leaving (the scene change would stop the payment before
    /// it credits): the payment under way goes on, else the round's is made.
    /// </summary>
    private void pagaPendente()
    {
        if (pagando && pagamento == null) pagamento = doPagamento();
        // Each MoveNext runs the coroutine up to its next yield; the WaitForSeconds objects it
        // yields are thrown away, so the whole payout finishes within this call.
        while (pagamento != null && pagamento.MoveNext()) { }
    }
	

		
	public void poeCredito (int valor) {

        server.resetActivity();

		// 100 at 10 cents per credit gives 10 credits; a fraction is kept, so two coins of half a
		// credit make one.
		eFix += (double)valor / dbase.GetCentavosBingo();
		// The first coin starts preFix. Coins that arrive while the countdown runs only restart it
		// at 33, so a burst of coins is credited in one step.
		if (waiter <= 0) {
			waiter = 33;
			StartCoroutine(preFix (  ));
		} else {
			waiter = 33;
		}
		
	}

    /// <summary>
    /// Each pass waits and then starts a fresh copy of itself through callPrefix, taking one off
    /// waiter, until waiter falls below 1 and eFix is applied. With WaitForSeconds this short, each
    /// pass lasts about one frame.
    /// </summary>
    public IEnumerator preFix()
    {

        if (waiter<1 ) {			                                
			if(eFix>0)
			{
				FixEntrada();
			}
            MonoBehaviour.print("ja chamou essa merda: " + eFix);
            waiter = 0;
            yield break;
		}

        yield return new WaitForSeconds(.001f);
        waiter--;
        MonoBehaviour.print("resta: " + waiter.ToString());
        callPrefix();
        yield break;

    }



    public void callPrefix()
    {
        StartCoroutine(preFix());
    }
    

	/// <summary>
	/// Adds only the whole part of eFix and then clears all of it; for example, three half-credit
	/// coins in one burst give 1 credit.
	/// </summary>
	public void FixEntrada () {	
		if(eFix>0)
		{
			credito += (int)eFix;
			dbase.InsertCreditsBingoFromExternal((int) eFix);
			eFix=0;
		}
	}

	/// <summary>
	/// Opens the payout screen on the third click, only while it is closed.
	/// </summary>
	void pagamentoClick()
	{
		cliques+=1;
		if(cliques >= 3 && sPgt == false)
		{
			RetirarPagamento ();	
		}	
	}
	void cancelarPagamento()
	{
		cliques = 0;
		sPgt=false;
		pgtScreen.SetActive(sPgt);
	}
	/// <summary>
	/// Cash-out in two steps. The first call with credit shows the payout screen with the credits
	/// and their money value, credito times the cents per credit divided by 100; for example, 250
	/// credits at 10 cents show as R$ 25,00 in pt-BR. The second call syncs the stored credit,
	/// cashes out, zeroes the credit, reloads the database values and closes the screen. With zero
	/// credit it does nothing. Countries not listed use pt-BR.
	/// </summary>
	void RetirarPagamento()
	{

		server.resetActivity();

        string country = PlayerPrefs.GetString("Country", string.Empty);
        CultureInfo ci = new CultureInfo("PT-BR");
        if (country == "Brazil") {
            ci = new CultureInfo("PT-BR");
        } else {
            if (country == "Portugal") {
                ci = new CultureInfo("PT-PT");
            } else {
                if (country == "Spain") {
                    ci = new CultureInfo("ES-ES");
                } else {
                    if (country == "France") {
                        ci = new CultureInfo("FR-FR");
                    } else {
                        if (country == "England") {
                            ci = new CultureInfo("EN-GB");
                        } else {
                            if (country == "Germany") {
                                ci = new CultureInfo("DE-DE");
                            }
                        }
                    }
                }
            }
        } 
		if (sPgt==false && credito >0)
		{
            desableButton();
            btnTurbo.GetComponent<Button>().interactable=false;
			
			sPgt = true;
			pgtScreen.SetActive(sPgt);
			pgtCredito.text = "CREDITOS: "+ credito.ToString();
			double valor = (credito * dbase.GetCentavosBingo())/100f;
			pgtDinheiro.text = valor.ToString ("C", ci);
			
			
		} else if (sPgt==true && credito >0) {
			if ((int)credito != (int)dbase.GetCreditoBingo()) dbase.SetCreditoBingo((int)credito);
			dbase.CashOutBingo ();
			credito = 0;
            GetDbValues();
			cliques=0;
			sPgt=false;
			pgtScreen.SetActive(sPgt);
			enableButton();
            btnTurbo.GetComponent<Button>().interactable = true;
        }
    }


	/// <summary>
	/// Each frame starts one server poll, handles keys and redraws the jackpot, credit and bet
	/// labels; credit is shown rounded down.
	/// </summary>
	void Update () {

        StartCoroutine(onServer());

        onKey ();
		double mininum;
		mininum = acumMin/100;
		txtAcumulado.text=mininum.ToString("C", ci);
		txtCredito.text="CRÉDITO "+Mathf.Floor(credito).ToString ();
		txtAposta.text = valorAposta.ToString();

	}
    /// <summary>
    /// Price of the next extra ball: the cards' extra values summed and times aposta, and never
    /// less than aposta. For example, 0, 2, 0 and 5 at aposta 3 cost 21, and all zeros cost 3. It
    /// also refreshes premio as a side effect.
    /// </summary>
    int extraPrice()
    {
        int ret= (Cartela1.valorExtra() + Cartela2.valorExtra() + Cartela3.valorExtra() + Cartela4.valorExtra());
			ret *= aposta;
		if(ret <= 0) ret = aposta;
        SetPremio((Cartela1.premio * aposta) + (Cartela2.premio * aposta) + (Cartela3.premio * aposta) + (Cartela4.premio * aposta));
        return ret;
    }
    /// <summary>
    /// During an offer, it buys an extra when credit plus the current prize covers the price.
    /// Otherwise it starts a turbo play, unless a draw or payout is running.
    /// </summary>
    void Extra()
	{
		server.resetActivity();
        if (!cardsStarted)
            return;

        cliques = 0;
        if (TemExtra)
        {
            if ((credito + premio) >= extraPrice())
            {
                StartCoroutine(doExtra());
            }
        }
        else
        {
            if (pagando == false)
            {
                turbo = true;
                joga();
            }
        }
    }
    /// <summary>
    /// True while a purchase is running and for half a second after it; it blocks a second doExtra
    /// and the cancel branch of joga.
    /// </summary>
    bool comprou = false;
    /// <summary>
    /// Buys one extra ball: it charges the price, saves the credit, feeds the jackpot, marks the
    /// slot bought and asks the manager for the ball, which goes into bolas at sorteadas. After
    /// half a second the slot's prefab is spawned and the counters advance. Open cards check and
    /// sync the ball, and verExtra then makes another offer or starts the payout.
    /// </summary>
    IEnumerator doExtra()
    {
        if (comprou == true)
            yield break;

        MonoBehaviour.print("Compradas: " + extracnt+" pode comprar: "+ comprou);

        if (extracnt < 3)
        {
            int price=extraPrice();
            credito -= price;
            dbase.SetCreditoBingo((int)credito);
            SetAcumulado(price);
			compradas[extracnt]=true;
            comprou = true;

            sndExtra.Play();
            bolas[sorteadas] =raffleManager.RaffleExtra(price);
            int bni = bolas[sorteadas];
			globo.SetActive(false);
			boca.SetActive(true);
			bolao.SetActive(true);
			bolaoAnim.SetInteger("state",bni);

			yield return new WaitForSeconds(0.5f);
            
            clone = Instantiate(Extras[extracnt], startPos.transform.position, startPos.transform.rotation);
            AdjustCloneScale(clone);
            myPathTurbo cs0 = clone.GetComponent<myPathTurbo>();
            cs0.cor = bni;
			cs0.girar=false;
			cs0.terminou=false;
            clone.tag = "clone";
            extracnt += 1;
            sorteadas += 1;
            if (cart1a)
            {
                Cartela1.check(bni);
                Cartela1.sync();
            }
            if (cart2a)
            {
                Cartela2.check(bni);
                Cartela2.sync();
            }
            if (cart3a)
            {
                Cartela3.check(bni);
                Cartela3.sync();
            }
            if (cart4a)
            {
                Cartela4.check(bni);
                Cartela4.sync();
            }
			globo.SetActive(true);
			boca.SetActive(false);
			bolao.SetActive(false);

            verExtra();
        }
        else
        {
            TemExtra = false;
        }
        yield return new WaitForSeconds(0.5f);
        comprou = false;
    }

    /// <summary>
    /// Shows and scores one ball. The counter goes up before the first yield, which sortea's loop
    /// depends on to count balls. Turbo speeds the ball to 40. The sound plays on every bola1 ball
    /// but on bola2 balls only outside turbo.
    /// </summary>
    IEnumerator doClone()
	{
        int bni = bolas[sorteadas];
        bolaoAnim.SetInteger("state", bni);

        if (vez == 0)
		{
			bola1anim.SetInteger("state", bni);
            vez = 1;
            clone = Instantiate(bola1, startPos.transform.position, startPos.transform.rotation);
            AdjustCloneScale(clone);     
            bolao.transform.SetAsLastSibling();
            clone.transform.SetSiblingIndex(1);
            myPathTurbo cs0 = clone.GetComponent<myPathTurbo>();
            cs0.cor = bni;
            cs0.setCor(bni);
            if (turbo == true)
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
            clone = Instantiate(bola2, startPos.transform.position, startPos.transform.rotation);
            AdjustCloneScale(clone);           
            clone.transform.SetSiblingIndex(1);
            bolao.transform.SetAsLastSibling();
            myPathTurbo cs0 = clone.GetComponent<myPathTurbo>();
            cs0.cor = bni;
            cs0.setCor(bni);
            if (turbo == true)
            {
                cs0.speed = 40f;
            }
			else{
				sndBola.Play();
			}
			cs0.terminou=false;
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
        sorteadas += 1;

        yield return new WaitForFixedUpdate();
    }

	/// <summary>
	/// In-place shuffle in which each position swaps with a random index from itself to the end,
	/// since Random.Range with ints excludes the upper bound; every ordering is possible.
	/// </summary>
	void shuffle (int[] texts)
	{

		for (int i = 0; i < texts.Length; i++)
		{
			int tmp = texts[i];
			int r = UnityEngine.Random.Range(i, texts.Length);
			texts[i] = texts[r];
			texts[r] = tmp;
		}
	}
	/// <summary>
	/// Adds n/100 times acupor to the jackpot while it is below the stored maximum, so the last
	/// step can pass that maximum. Each card gets the jackpot rounded up and divided by aposta; for
	/// example, 1234.2 at aposta 3 gives 1235 / 3, stored as 411.
	/// </summary>
	public void SetAcumulado(int n)
	{
		double ins = n;
		
		if (acumMin < dbase.acum6max)
		{
			acumMin += ((ins / 100) * acupor);
		}
		dbase.SetAcumulado(5, acumMin);

        raffleManager.AccumulatedReward = (int)acumMin;
        double acu = System.Math.Ceiling(acumMin) / aposta;
        Cartela1.setAcumulado((int)acu);
        Cartela2.setAcumulado((int)acu);
        Cartela3.setAcumulado((int)acu);
        Cartela4.setAcumulado((int)acu);
            
    }
	/// <summary>
	/// Loads the admin settings, credit, jackpot slot 5 and contribution rate from the database,
	/// and passes the jackpot to the raffle manager.
	/// </summary>
	public void GetDbValues()
	{
		dbase.GetAdmin();
		credito = dbase.GetCreditoBingo();
		acumMin = dbase.GetAcumulado(5);
		acupor = dbase.acupor;
            

        raffleManager.AccumulatedReward = (int)acumMin;
    }

	public void SetDbValues()
	{
		dbase.SetCreditoBingo((int)credito);
	}
    /// <summary>
    /// Invoked every 0.3s in auto mode. It blinks the Auto label, and each call starts an atraso,
    /// so after the first 5 seconds joga is called every 0.3s; joga's own checks decide whether a
    /// call starts, clears or pays a round.
    /// </summary>
    void jogaAuto()
    {
        if (cardsStarted == false)
            return;

        if (txtAuto.text == string.Empty)
        {
            txtAuto.text = "Joga\nAuto";
        }
        else
        {
            txtAuto.text = string.Empty;
        }
        if (modoAuto == true)
        {
            StartCoroutine(atraso());
        }
    }
    IEnumerator atraso()
    {
        yield return new WaitForSeconds(5f);
        if (modoAuto == true)
        {
            joga();
        }
        yield break;
    }
    /// <summary>
    /// Switching auto on plays at once and starts the repeating timer. Switching it off stops the
    /// timer and locks the Auto button until enableButton runs at the end of a payout. Pending
    /// atraso calls check modoAuto after their wait, so they do nothing once auto is off.
    /// </summary>
    void btAuto()
    {
        server.resetActivity();

        if (!cardsStarted)
            return;

        modoAuto = !modoAuto;
        if (modoAuto == true)
        {
            joga();
            InvokeRepeating("jogaAuto", 0, 0.3f);
        }
        else
        {
            btnAuto.GetComponent<Button>().interactable=false;
            CancelInvoke("jogaAuto");
            txtAuto.text = "Joga\nAuto";
            
        }
    }
    int contaCartela()
    {
        int ret = 0;
        if (cart1a)
        {
            ret += 1;
        }
        if (cart2a)
        {
            ret += 1;
        }
        if (cart3a)
        {
            ret += 1;
        }
        if (cart4a)
        {
            ret += 1;
        }
        return ret;
    }
	/// <summary>
	/// Opens or closes card cn, but not while a draw or payout runs, and closing works only when
	/// more than one card is open. Afterwards the bet cost and the accumulated eligibility are
	/// recomputed, so closing any card turns the accumulated prize off.
	/// </summary>
	void abre_fecha(int cn)
	{
		server.resetActivity();
        
        if (pagando == true)
        {
            return;
        }
        if (cn == 0)
		{
            if (cart1a && contaCartela() > 1)
            {
                cart1a = false;
                Cartela_1.SetActive(false);
                fundo1.SetActive(true);
                cartelas -= 1;
            }
            else
            {
                if (cart1a == false)
                {
                    cart1a = true;
                    Cartela_1.SetActive(true);
                    fundo1.SetActive(false);
                    cartelas += 1;
                }
            }
        }
		if(cn==1)
		{
            if (cart2a && contaCartela() > 1)
            {
                cart2a = false;
                Cartela_2.SetActive(false);
                fundo2.SetActive(true);
                cartelas -= 1;
            }
            else
            {
                if (cart2a == false)
                {
                    cart2a = true;
                    Cartela_2.SetActive(true);
                    fundo2.SetActive(false);
                    cartelas += 1;
                }
            }
        }
		if(cn==2)
		{
            if (cart3a && contaCartela() > 1)
            {
                cart3a = false;
                Cartela_3.SetActive(cart3a);
                fundo3.SetActive(!cart3a);
                cartelas -= 1;
            }
            else
            {
                if (cart3a == false)
                {
                    cart3a = true;
                    Cartela_3.SetActive(cart3a);
                    fundo3.SetActive(!cart3a);
                    cartelas += 1;
                }
            }
        }
		if(cn==3)
		{
            if (cart4a && contaCartela() > 1)
            {
                cart4a = false;
                Cartela_4.SetActive(false);
                fundo4.SetActive(true);
                cartelas -= 1;
            }
            else
            {
                if (cart4a == false)
                {
                    cart4a = true;
                    Cartela_4.SetActive(true);
                    fundo4.SetActive(false);
                    cartelas += 1;
                }
            }
        }
        Cartela1.reset();
        Cartela2.reset();
        Cartela3.reset();
        Cartela4.reset();
        atualizaAposta();
        valorAposta = (aposta * cartelas);
    }
	/// <summary>
	/// Settles any pending prize and closes the round with the raffle manager before loading the
	/// menu.
	/// </summary>
	void showMenu()
	{
        if (!cardsStarted)
            return;

        pagaPendente();
        raffleManager.FinishGame();

        SceneUtils.LoadGameMenu(true);
	}

    /// <summary>
    /// Replaces the credit held in memory with the value carried by the event.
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
        this.premio = valor;
        SavePremio();
    }

    /// <summary>
    /// Writes premio under the key "premio", and Save writes it to storage at once.
    /// </summary>
    void SavePremio()
    {
        PlayerPrefs.SetInt("premio", premio);
        PlayerPrefs.Save();
    }
}
