/*
 * Runs one slot-machine scene with five reels of three rows each. GeneratorNew2 decides every
 * outcome; this class shows it, settles prizes into credit, grows and pays progressive jackpots,
 * and opens bonus scenes loaded additively on top of the main one. A spin runs joga →
 * animaRolos/gera → prepareStop → paraRolos → Verifica → posVerifica, after which paga counts
 * premio into credito. The flags jogando, pgAgendado, TemBonus, sPgt and jogaAuto decide which
 * input is accepted at each point. Update drives ChamaJa, onKey and interJoy each frame, while
 * three coroutines started in Start poll a server for parameters, remote credit and lock status.
 * Credit from keys, joystick buttons, pulses or the hardware lock all passes through poeCredito,
 * which batches it in eFix until FixEntrada books it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Credit, stake and prize counts are integer cents: Paga shows credito / 100 as currency, and
/// jackpot values in currency units are multiplied by 100 when they are paid.
/// </summary>
public class MainScript : MonoBehaviour
{
	/// <summary>
	/// Idle counter in seconds. realtimeServer adds 6 per loop while credit is zero or less and
	/// reloads the main scene once it passes 503. Most player actions reset it to 0.
	/// </summary>
	public int lastActivity;
	/// <summary>
	/// Grows by 5 on each failed realtime request and resets on success; above 300 the scene
	/// switches to "Bloqueado".
	/// </summary>
	public int lastSync;

	public int entrada;
	public int saida;
	public int dificuldade;

	/// <summary>
	/// The getter returns false in every case, so every read of CanDouble in this class sees false
	/// (the guards in maximo, Joga_Auto, Aposta and setLines, and the dobra toggle in Update). The
	/// setter only stores into canDouble.
	/// </summary>
	bool CanDouble {
		get {
			return false;
		}
		set {
			this.canDouble = value;
		}
	}
	public bool canDouble;
	public GameObject dobra;
	/// <summary>
	/// Indexed [reel, row]. initSlot fills it reel by reel from objects slot_0 to slot_14, so
	/// slot_4 is reel 1, row 1.
	/// </summary>
	public Slot[,] slots = new Slot[5, 3];
	/// <summary>
	/// Replaced in initRolos by the Roll components under rollsParent. rolo holds a spinning flag
	/// per reel, and rodando reads those flags.
	/// </summary>
	public Roll[] rolos = new Roll[5];
	public bool[] rolo = new bool[5];
	/// <summary>
	/// Line-highlight objects lcut_0 to lcut_29. An entry stays null when the scene has no active
	/// object of that name.
	/// </summary>
	public GameObject[] lcut = new GameObject[30];
	/// <summary>
	/// Symbol index per [reel, row], copied from gen.slotVal in gera and read through slotLinhas to
	/// build plna.
	/// </summary>
	public int[,] slotTileValues = new int[5, 3];
	/// <summary>
	/// One counter per bonus scene: 0 morango, 1 caldeirao, 2 roleta, 3 dados, 4 sinuca, 5 onca.
	/// Any nonzero entry makes checkBonus open a bonus, and each Exit method clears its own entry.
	/// </summary>
	public int[] bonusToCall = new int[6];
	/// <summary>
	/// Number of paylines bet. A spin costs lineBet * apBet cents, for example 25 lines at bet 2
	/// costs 50.
	/// </summary>
	public int lineBet = 30;
	/// <summary>
	/// Symbols lying on each payline after a spin, as [line, reel], built in Verifica.
	/// </summary>
	public int[,] plna = new int[30, 5];
	/// <summary>
	/// Payline shapes, as [line, reel] → row 0..2 on that reel, filled in initSlot.
	/// </summary>
	public int[,] slotLinhas = new int[30, 5];
	public bool[] linhas = new bool[30];
	public string INTERFACE_LINHA = "Y";
	public Text txtLinha;
	/// <summary>
	/// Bet per line, from 1 to confAposta. Aposta and ApostaMenos wrap around at both ends.
	/// </summary>
	public int apBet = 1;
	public float ajuste = 0.0001f;
	public GameObject ic;

	/// <summary>
	/// Seconds the pay key must be held before Update calls Paga; reset to 3 on release.
	/// </summary>
	private float tempoTecla = 3f;
	private float tempoPulso = 4f;
	/// <summary>
	/// While above zero, paga moves one credit per tick. joga sets it to 0 so a running count adds
	/// the remainder at once, and ResetPremio restores 0.04.
	/// </summary>
	private float tempoPagando = 0.04f;
	/// <summary>
	/// Window after the last credit pulse; once it runs out with temPulso set, onKey starts
	/// checkCredit.
	/// </summary>
	private float tempoCredito = 2f;
   
	/// <summary>
	/// Countdown of preFix steps before pending credit is booked; every poeCredito call sets it
	/// back to 33.
	/// </summary>
	public int waiter;
	/// <summary>
	/// Credit received but not yet added to credito; FixEntrada moves its integer part.
	/// </summary>
	public double eFix;

	/// <summary>
	/// Counts pagamentoClick presses; the third press opens the payout screen. Most other actions
	/// reset it to 0.
	/// </summary>
	public int cliques;
	public int erros;
	public int btest;

	/// <summary>
	/// Selects which progressive the next SetAcumulado contribution feeds, rotating after each
	/// call.
	/// </summary>
	public int acuVez;
	/// <summary>
	/// Progressive values in currency units, shown with two decimals and multiplied by 100 when
	/// paid. acupor is the percentage of each losing shortfall that is added.
	/// </summary>
	public double acumMin;
	public double acumMed;
	public double acumMax;
	public double acumMax2;
	public double acumSena;
	public double acumBomba;
	public double acupor;

	public bool kioskAtivado;

	/// <summary>
	/// Set by gera once the outcome is ready. Until then neither the play key nor the line keys can
	/// stop the reels early.
	/// </summary>
	public bool podeFrear;

	/// <summary>
	/// A prize is waiting to be counted. While it is set, joga runs paga instead of starting a
	/// spin, and Paga refuses to cash out.
	/// </summary>
	public bool pgAgendado;

	public GeneratorNew2 gen;

	public int start;
	public int startXl;
	public int startXr;

	public string dispositivo;
	public int lastversion = 0;
	public string usuario;

	/// <summary>
	/// Set by checkBonus while any bonusToCall entry is nonzero. It blocks spins, blocks paga and
	/// makes onKey ignore main-scene keys.
	/// </summary>
	public bool TemBonus = false;

	public Database dbase;

	/// <summary>
	/// Chooses DrawLinesClassico over DrawLines. Start sets it first from the scene name, then
	/// overrides it from the database flag.
	/// </summary>
	public bool keyboard;

	public int tabelaTime;

	public string jogoSelecionado;

	public bool sincronizar;
	public bool saiAcum = false;
	public bool canTouch = false;

	public bool jogaAuto;

	public bool canStop;

	public bool skip;

	public int step;

	public int pago;

	public bool jogando;

	public GameObject[] lineObjects;

	public bool bonusShow;

	public Text txtCredito;
	public Text txtPremio;
	public Text txtAposta;
	public Text txtAposta2;
	public Text txtAcum1;
	public Text txtAcum2;
	public Text txtAcum3;
	public Text txtAcum4;

	public GameObject pgtScreen;
	public Text pgtCredito;
	public Text pgtDinheiro;
	public Text pgtValida;

	public Text txtAcumSena;
	public Text txtAcumBomba;
	public GameObject txtAtiveAcumSena;

	public GameObject telaBomba;
	/// <summary>
	/// The payout screen is open. The next Paga call, or a joga or poeCredito call, completes the
	/// cash-out.
	/// </summary>
	public bool sPgt;

	public Text txtPago;
	public GameObject autoSpr;
	public CultureInfo ci;
	/// <summary>
	/// Current credit in cents, written to the database by SetDbValues.
	/// </summary>
	public int credito;
	/// <summary>
	/// Maximum bet per line, read from the database in Start and refreshed by
	/// SincronizarMeuParametros.
	/// </summary>
	public int confAposta;
	public float score;

	public Transform rollsParent;
	/// <summary>
	/// Prize of the current spin in cents. Every change goes through SetPremio, IncreasePremio or
	/// ResetPremio, which mirror it to PlayerPrefs.
	/// </summary>
	int premio;
	public static int sleepTimeout;
	public GameObject background20;
	public GameObject background25;
	public GameObject background30;
	public int gameLines;

	public bool demoMode = false;
	public int lineTest = 0;
	public GameObject lines;
	public GameObject btnS;

	public int contador;

	/// <summary>
	/// Written to the database on every frame by Update.
	/// </summary>
	public int rentencaoBonus;

	/// <summary>
	/// Set from server field 63 only when that field is positive. ShowRaspadinha passes it on
	/// truncated to int.
	/// </summary>
	public float valorBonusBau;
	/// <summary>
	/// Server field 62; the value 1 can start the raspadinha bonus, and while it is nonzero the
	/// play key in onKey is ignored.
	/// </summary>
	public int statusBonusBau;
	public GameObject painelBau;

	public GameObject menuOperador;
	public GameObject menuCredito;
	public GameObject menuPagamento;

	public Bolao scriptBolao;
	public SpriteRenderer bolao;

	public SpriteRenderer[] numSena;

	public string nomeDaCena;

	public GameObject telaInicial;

	public GameObject fechaAcumSena;

	public Animator faiscaBomba;

	public Animator animatorTiger;

	public AudioClip[] efeitoTiger;

	public GameObject mostraGanhoSena;
	/// <summary>
	/// Set while a sena or bomb prize is being shown; the play key is ignored until the 10 s
	/// display ends.
	/// </summary>
	bool ganhoSena;

	bool ganhoBomba;

	public int acertosSena;

	/// <summary>
	/// Hides the no-credit indicator ic while an operator menu is open.
	/// </summary>
	bool menuOperadorAberto;

	/// <summary>
	/// Key table built by interfaceHallo. The row is the interface type (0 or 1) and the column is
	/// the action.
	/// </summary>
	public KeyCode[ , ] interf;

	public InterfaceController interfController;

	public HardLock script_hardLock;
	/// <summary>
	/// Interface type from the database, 0 or 1. It selects the key row and also decides whether
	/// the credit key adds money directly (0) or counts pulses (1).
	/// </summary>
	int tipoInter;
	bool btnSair;

	int contaPulsos;

	/// <summary>
	/// Set while InsertCredits runs; interJoy ignores joystick credit buttons while it is set.
	/// </summary>
	bool temCredito = false;

	/// <summary>
	/// True from the start of paga until it finishes, so that exits and reel stops do not start a
	/// second count.
	/// </summary>
	bool pagandoPremio = false;
	int pagaFake;

	/// <summary>
	/// Credit-key presses counted on interface 1, turned into an amount by checkCredit.
	/// </summary>
	int pulsos;
	bool temPulso =  false;

	public AudioSource sndPgt;

	/// <summary>
	/// pressing means the pay key is held on interface 1. travaTeclas latches so that one long hold
	/// fires Paga only once.
	/// </summary>
	bool pressing;
	bool travaTeclas;

	void Awake ()
	{
		// Awake reads the scene name and line count before ConfigureFromGameLines runs, because
		// that method branches on both.
		nomeDaCena = SceneManager.GetActiveScene().name;
		gen = GeneratorNew2.GetInstance ();
		gameLines = Skin.Manager.Instance.GameLines;
		gen.gameLines = gameLines;
		this.ConfigureFromGameLines ();
		this.UpdateCI ();
		this.interfaceHallo();

		// Only the Tiger scene has the animTiger object; Start and SetPremio use the animator only
		// in that scene.
		if (nomeDaCena == "Tiger") {
			GameObject animatorTigerGameOBJ = GameObject.Find ("animTiger");
			animatorTiger = animatorTigerGameOBJ.GetComponent<Animator> ();
		}
	}

	/// <summary>
	/// Logs totals kept by GlobalDatabase ("official") beside those kept by dbase ("partial"),
	/// dividing cent values by 100 and formatting them as pt-BR currency. With a zero divisor the
	/// float percentages come out as Infinity or NaN rather than throwing.
	/// </summary>
	private void balance ()
	{
		var nfi = new CultureInfo("pt-BR", false).NumberFormat;

		float ent_o = GlobalDatabase.Instance.Entrada;
		float ent_p = dbase.GetEntrada ();
		float sai_o = GlobalDatabase.Instance.Saida;
		float sai_p = dbase.GetSaida ();

		float premiado_p = dbase.GetPremiado ();
		float apostado_p = dbase.GetApostado ();
		float premiado_o = dbase.GetPremiado ();
		float apostado_o = dbase.GetApostado ();

		float sal_o = ent_o-sai_o;
		float sal_p = ent_p-sai_p;

		float apos_p = apostado_p - premiado_p;
		float apos_o = apostado_o - premiado_o;

		float perc_o = (sai_o / ent_o) * 100f;
		float perc_p = (sai_p / ent_p) * 100f;

		float rej_o = (premiado_p / apostado_p) * 100;
		float rej_p = (premiado_o / apostado_o) * 100;

		Debug.Log("Entrada Oficial........: "+(ent_o/100).ToString("C",nfi));
		Debug.Log("Saida Oficial..........: "+(sai_o/100).ToString("C",nfi));
		Debug.Log("Saldo Oficial..........: "+(sal_o/100).ToString("C",nfi));
		Debug.Log("Percentual Oficial.....: "+Math.Round(perc_o,2));
		Debug.Log("Apostado Oficial.......: "+(apostado_o/100).ToString("C",nfi));
		Debug.Log("Premiado Oficial.......: "+(premiado_o/100).ToString("C",nfi));
		Debug.Log("Saldo Apostas Oficial..: "+(apos_o/100).ToString("C",nfi));
		Debug.Log("Rejogo Oficial.........: "+Math.Round(rej_o,2));
		Debug.Log("*******************************************");
		Debug.Log("Entrada Parcial........: "+(ent_p/100).ToString("C",nfi));
		Debug.Log("Saida Parcial..........: "+(sai_p/100).ToString("C",nfi));
		Debug.Log("Saldo Parcial..........: "+(sal_p/100).ToString("C",nfi));
		Debug.Log("Percentual Parcial.....: "+Math.Round(perc_p,2));
		Debug.Log("Apostado Parcial.......: "+(apostado_p/100).ToString("C",nfi));
		Debug.Log("Premiado Parcial.......: "+(premiado_p/100).ToString("C",nfi));
		Debug.Log("Saldo Apostas Parcial..: "+(apos_p/100).ToString("C",nfi));
		Debug.Log("Rejogo Parcial.........: "+Math.Round(rej_p,2));
	}

	/// <summary>
	/// Cashes out the global database to zero and clears its virtual counters.
	/// </summary>
	private void zera_banco ()
	{
		GlobalDatabase.Instance.CashOut (0);
		GlobalDatabase.Instance.ClearVirtual (null);
	}

	/// <summary>
	/// Creates the first dbase and hides or moves accumulator labels to fit the line count.
	/// GameObject.Find only returns active objects, so a label hidden here cannot be found again
	/// later by name; initRolos and limpaTela rely on that to skip TextAcum_2.
	/// </summary>
	private void ConfigureFromGameLines ()
	{
		dbase = new Database ();

		if (gameLines == 25) 
		{
			GameObject.Find ("TextAcum_4").SetActive (false);
			if (nomeDaCena == "AmazoniaFantasy") {
				GameObject.Find ("TextAcum_2").SetActive (false);
			} else if (nomeDaCena == "Tiger") {
				GameObject.Find ("TextAcum_2").SetActive (false);
			}
		} 

		// Background swapping and label placement below apply only to the Halloween skin.
		if (Skin.Manager.Instance.CurrentGame != Skin.GameName.Halloween) {

			return;
		}
			

		switch (gameLines) {
		// Twenty lines keep a single jackpot label (TextAcum_1), which initRolos binds to acumMax.
		case 20:
			background25.SetActive (false);
			background20.SetActive (true);
			GameObject.Find ("TextAcum_2").SetActive (false);
			GameObject.Find ("TextAcum_3").SetActive (false);
			GameObject.Find ("TextAcum_4").SetActive (false);
			if(SceneManager.GetActiveScene().name == "GameClassico"){ // apenas no game classico o jogo acumulado fica centralizado só no ultimo
				GameObject.Find ("TextAcum_1").transform.localPosition = new Vector3(260f,-239.7f,0f);
			} else {
				GameObject.Find ("TextAcum_1").transform.localPosition = new Vector3(268.9f,-151f,0f);
			}
			break;

		case 30:
			background25.SetActive (false);
			background30.SetActive (true);
			GameObject.Find ("TextAcum_1").transform.localPosition = new Vector3(-299.7f,-239.7f,0f);
			GameObject.Find ("TextAcum_2").transform.localPosition = new Vector3(-129.4f,-239.7f,0f);
			GameObject.Find ("TextAcum_3").transform.localPosition = new Vector3(40f,-239.7f,0f);
			GameObject.Find ("lcut_24").transform.localPosition = new Vector3(1.863f,-1.937f,-0.1f);
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Maps the stored country to a culture. Any other value, including none, leaves ci null, and
	/// formatting with a null provider falls back to the current culture.
	/// </summary>
	private void UpdateCI ()
	{
		string cul = PlayerPrefs.GetString("Country", string.Empty);

		if (cul == "Brazil")
		{
			ci = CultureInfo.CreateSpecificCulture("pt-BR");
		}
		else if (cul == "Portugal")
		{
			ci = CultureInfo.CreateSpecificCulture("pt-PT");
		}
		else if (cul == "Spain")
		{
			ci = CultureInfo.CreateSpecificCulture("es-ES");
		}
		else if (cul == "France")
		{
			ci = CultureInfo.CreateSpecificCulture("fr-FR");
		}
		else if (cul == "England")
		{
			ci = CultureInfo.CreateSpecificCulture("en-GB");
		}
		else if (cul == "Germany")
		{
			ci = CultureInfo.CreateSpecificCulture("de-DE");
		}
	}

	private string GetCreditosFormatado ()
	{
		// Divides the stored cents by 100 and formats the result with the general format in
		// culture ci, so 1250 becomes 12.5 written in that culture.
		return ((double) (this.dbase.GetCredito () / 100f)).ToString (string.Empty, ci);
	}

	void menuClik ()
	{
		// Pays out any pending prize before the game menu loads.
		StartCoroutine (menu ());
	}

	IEnumerator menu ()
	{
		// paga runs alongside the one-second wait rather than before it.
		StartCoroutine (paga ());
		yield return new WaitForSeconds (1f);
		SceneUtils.LoadGameMenu (false);
		yield break;
	}

	IEnumerator VerLeitura ()
	{
		StartCoroutine (paga ());
		yield return new WaitForSeconds (1f);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("leitura");
		yield break;
	}

	/// <summary>
	/// Pays the sena jackpot. The accumulator is divided by 0.01 to get cents, so 250 becomes about
	/// 25000. The accumulator is then put back to its minimum, the server lock starts, and after 10
	/// s new sena numbers are drawn and shown before ganhoSena is cleared.
	/// </summary>
	IEnumerator pagaSena ()
	{
		mostraGanhoSena.SetActive (true);
		double valorPremio = dbase.GetAcumAtuSena () / 0.01;
		SetPremio ((int)valorPremio);
		pgAgendado = true;
		dbase.SetAcumAtuSena (dbase.GetAcumMinSena ());
		acumSena = dbase.GetAcumAtuSena ();
		StartCoroutine (TravarAcumulado ());
		yield return new WaitForSeconds (10f);
		drawTexts ();
		mostraGanhoSena.SetActive (false);
		gen.GeraSena ();
		mostraSena ();
		ganhoSena = false;
	}
	/// <summary>
	/// Pays the bomb prize the same way as pagaSena but leaves the bomb accumulator unchanged;
	/// gen.GeraBomba in chamaBolao decides when it is won.
	/// </summary>
	IEnumerator pagaBomba ()
	{
		// texto que esta em cima do premio instantaneo bomba.
		txtAcumBomba.text = acumBomba.ToString ("F2").Replace (".",",");
		// primeiro a assumir sera o mostrar na tela.
		telaBomba.SetActive(true);
		// depois no value.
		double valorPremio = dbase.GetAcumAtuBomba () / 0.01;

		SetPremio ((int)valorPremio);
		pgAgendado = true;

		StartCoroutine (TravarAcumulado ());
		yield return new WaitForSeconds (10f);
		telaBomba.SetActive(false);
		ganhoBomba = false;
	}

	/// <summary>
	/// Max-bet button: sets the bet to confAposta, lights every line, and spins after 0.25 s.
	/// </summary>
	private void apmClick ()
	{
		cliques = 0;
		StartCoroutine (maximo ());
		
	}

	/// <summary>
	/// The payout screen only opens on the third press, and only when it is not already open.
	/// </summary>
	private void pagamentoClick ()
	{
		this.cliques++;
		if (this.cliques >= 3 && !this.sPgt) {
			this.Paga ();
		}
	}

	private void cancelarPagamento ()
	{
		this.cliques = 0;
		this.sPgt = false;
		this.pgtScreen.SetActive (this.sPgt);
	}

	private IEnumerator maximo ()
	{
		lastActivity = 0;
		// Ignored during auto play, outside the main scene and while a spin is running.
		if (!jogaAuto && variaveis.curScene == variaveis.mainScene && !CanDouble && !jogando) {
			apBet = confAposta;
			setLines(gameLines);
			yield return new WaitForSeconds (0.25f);
			joga ();
		}
	}

	private void jAutoClick ()
	{
		cliques = 0;
		if (variaveis.curScene == variaveis.mainScene) {
			StartCoroutine (Joga_Auto ());
		}
	}

	/// <summary>
	/// Toggles auto play. If a spin is running it waits 2.5 s so that autoStart does not exit at
	/// once on jogando.
	/// </summary>
	private System.Collections.IEnumerator Joga_Auto ()
	{
		lastActivity = 0;
		if (variaveis.curScene == variaveis.mainScene && !CanDouble) {
			jogaAuto = !jogaAuto;
			if (jogando) {
				yield return new WaitForSeconds (2.5f);
			}
			StartCoroutine (autoStart ());
		}
	}

	/// <summary>
	/// Two-step cash-out. The first call opens the screen with credits and currency value; the
	/// second writes credit to the database, calls CashOut and zeroes credito. Both steps need
	/// credit above zero, no spin, no auto play and no pending prize.
	/// </summary>
	private void Paga ()
	{
		lastActivity = 0;
		if (!sPgt && credito > 0 && !jogando && !jogaAuto && !pgAgendado) {
			sPgt = true;
			pgtScreen.SetActive (sPgt);
			pgtCredito.text = "CREDITOS: " + credito.ToString ();
			pgtDinheiro.text = ((double)credito / 100.0).ToString ("C", ci);
		} else if (sPgt && credito > 0 && !jogando && !jogaAuto && !pgAgendado) {
			// Credit is written to the database before CashOut so the database holds the amount
			// being paid.
			SetDbValues ();
			dbase.CashOut ();
			credito = 0;
			cliques = 0;
			sPgt = false;
			pgtScreen.SetActive (sPgt);
		}
	}

	public void pagaJa ()
	{
		this.Paga ();
	}
	// Use this for initialization
	void Start ()
	{
		// Start depends on the dbase that Awake created, reading the interface type from it first;
		// later it builds a new Database and reloads credit and jackpots from it.
		interfController = new InterfaceController();
		script_hardLock = GameObject.Find("Persistent").GetComponent<HardLock>();
		tipoInter = dbase.GetTipoInterf();
		AudioSource audio = sndPgt.GetComponent<AudioSource>();
		// The payout sound source is enabled only on interface 0.
		if(tipoInter == 0){
			sndPgt.enabled = true;
		}else{
			sndPgt.enabled = false;
		}

		// AmazoniaFantasy and Tiger share the sena setup. Tiger also resets its animator first.
		if(nomeDaCena == "AmazoniaFantasy"){
			txtAcumSena = GameObject.Find ("TxtAcumSena").GetComponent<Text>();
			txtAtiveAcumSena = GameObject.Find("TxtAcumSena");
			acumBomba = dbase.GetAcumAtuBomba();
			this.acumSena = dbase.GetAcumAtuSena();
			telaInicial.SetActive(true);
			StartCoroutine(telaIni());
			this.dbase.SetTravaAcumSena(1);

			// When the database reports 0 for GetPodeGerarSena, a new set of sena numbers is drawn
			// before display.
			if(this.dbase.GetPodeGerarSena() == 0){
				gen.GeraSena();
			}
			scriptBolao = (Bolao) UnityEngine.Object.FindObjectOfType(typeof(Bolao));
			mostraSena();
			fechaAcumSena.SetActive(false);
		} else if (nomeDaCena == "Tiger"){
			animatorTiger.SetInteger("animacao", 0);
			txtAcumSena = GameObject.Find ("TxtAcumSena").GetComponent<Text>();
			txtAtiveAcumSena = GameObject.Find("TxtAcumSena");
			acumBomba = dbase.GetAcumAtuBomba();
			this.acumSena = dbase.GetAcumAtuSena();
			telaInicial.SetActive(true);
			StartCoroutine(telaIni());
			this.dbase.SetTravaAcumSena(1);

			if(this.dbase.GetPodeGerarSena() == 0){
				gen.GeraSena();
			}
			scriptBolao = (Bolao) UnityEngine.Object.FindObjectOfType(typeof(Bolao));
			mostraSena();
			fechaAcumSena.SetActive(false);
		} else if (nomeDaCena == "GameNovo"){
			telaInicial.SetActive(true);
			StartCoroutine(telaIni());
		}

		if (SceneManager.GetActiveScene().name == "GameClassico") {
			keyboard = true;
		} else {
			keyboard = false;
		}
		this.jogoSelecionado = Skin.Manager.Instance.CurrentGameConfig.Name.ToString();
		// This extra Database is used only to read the maximum bet.
		Database db = new Database ();
		confAposta = db.GetApMax();
		this.kioskAtivado = SystemConfig.Instance.KioskStart;

		this.dbase = new Database ();
		this.GetDbValues ();
		this.dispositivo = GlobalDatabase.Instance.DeviceID;
		this.usuario = GlobalDatabase.Instance.Username;
		this.lastversion = PlayerPrefs.GetInt("lastversion", 0);
		// These three polling loops run for the life of the component.
		StartCoroutine (this.SincronizarParametros ());
		StartCoroutine (this.realtimeServer ());
		StartCoroutine (this.SincronizarMeuParametros ());

		// -1 marks a jackpot lock that was requested but never confirmed by the server
		// (TravarAcumulado stores it before asking), so the request is resumed here.
		if(dbase.GetDestrava() == -1){
			StartCoroutine (this.TravarAcumulado ());
		}

		Application.targetFrameRate = 40;

		variaveis.path = Application.persistentDataPath + "/entrada.xml";
		variaveis.path2 = Application.persistentDataPath + "/saidas.xml";

		// Find needs the pagamento object active in the scene at this point; it is hidden right
		// after unless a payout screen was already open.
		pgtScreen = GameObject.Find ("pagamento");
		pgtScreen.SetActive (sPgt);

		initSlot ();

		painelBau.SetActive (false);

		// Overrides the scene-name choice made above.
		if (dbase.GetCreditosPorTeclado())
			keyboard = true;
		else 
			keyboard = false;

	}

	/// <summary>
	/// Compares each of the six sena numbers with its recorded hit. Hits use the numerosSenaP
	/// sprites and misses use the numerosSenaB sprites, indexed by number - 1 because numbers start
	/// at 1. Exactly one miss starts that number blinking. No misses, when no sena payment is
	/// already running, stops auto play and starts pagaSena.
	/// </summary>
	public void mostraSena()
	{       
		numSena = new SpriteRenderer[6];
		this.acertosSena = 0;
		int erros = 0;
		int ultimoErro=0;
		for(int indexSena=0; indexSena <6; indexSena++)
		{
			// Positions are found by tag, N00 to N05.
			numSena[indexSena] = GameObject.FindGameObjectWithTag("N0"+indexSena).GetComponent<SpriteRenderer>();
			if(dbase.GetNumerosSena(indexSena) == dbase.GetNumAcerto(indexSena))
			{
				numSena[indexSena].sprite = scriptBolao.numerosSenaP[dbase.GetNumerosSena(indexSena)-1];
				this.acertosSena++;

			}
			else{
				numSena[indexSena].sprite = scriptBolao.numerosSenaB[dbase.GetNumerosSena(indexSena)-1];
				erros++;
				ultimoErro = indexSena;
			}
		}
		if(erros == 1){
			this.pisNS(ultimoErro);
		}
		if(erros == 0 && !this.ganhoSena)
		{
			this.acertosSena = 0;
			ganhoSena = true;
			jogaAuto = false;
			StartCoroutine(pagaSena());	
			UnityEngine.Debug.Log("Saiu o bonus sena");
		}
	}

	public void pisNS(int index){
		StartCoroutine(piscaS(index));
	}

	/// <summary>
	/// Alternates the B and V sprites every second and restarts itself through pisNS until
	/// ganhoSena is set. Each mostraSena call that finds one miss starts another such loop.
	/// </summary>
	public IEnumerator piscaS(int index){
		numSena[index].sprite = scriptBolao.numerosSenaB[dbase.GetNumerosSena(index)-1];
		yield return new WaitForSeconds(1f);
		numSena[index].sprite = scriptBolao.numerosSenaV[dbase.GetNumerosSena(index)-1];
		yield return new WaitForSeconds(1f);
		if(this.ganhoSena){
			StopCoroutine(piscaS(index));
		}else{
			pisNS(index);
		}
	}

	/// <summary>
	/// Draws one sena ball per qualifying spin and shows sprite bolasSena[ball - 1]. Every position
	/// holding that number records the hit and redraws the board. It then asks gen.GeraBomba for
	/// the bomb prize and raises the sena accumulator by 1 while below its maximum, so 99 with a
	/// maximum of 100 becomes 100 and then stays there.
	/// </summary>
	public void chamaBolao() //antigo gera sena
	{
		int ntm = gen.GenerateSena (1);
		bolao.sprite = scriptBolao.bolasSena[ntm-1];

		for(int indexSena=0; indexSena <6; indexSena++)
		{
			if(ntm == dbase.GetNumerosSena(indexSena) )
			{
				dbase.SetNumAcerto(ntm,indexSena);
				mostraSena();
			}
		}
		bool ganhou = gen.GeraBomba();
		if(ganhou){
			jogaAuto = false;
			ganhoBomba = true;

			StartCoroutine(pagaBomba ());	
		}

		if(dbase.GetAcumAtuSena() < dbase.GetAcumMaxSena()){
			int novoAcum = dbase.GetAcumAtuSena();
			novoAcum = novoAcum + 1; //AQUI que sobe o acumulado a cada jogada acima minima.
			dbase.SetAcumAtuSena(novoAcum);
			txtAcumSena.text = dbase.GetAcumAtuSena().ToString ("F2").Replace (".",",");
		}
	}

	/// <summary>
	/// n is the stake shortfall of a spin in cents. It becomes n / 1000, and (n2 / 100) * acupor is
	/// added to the single progressive chosen by acuVez, while that progressive is below its
	/// maximum. For example, n = 60 and acupor = 5 gives 0.06 / 100 * 5 = 0.003. Twenty-line games
	/// pin acuVez to 1, so only acumMax grows.
	/// </summary>
	public void SetAcumulado (int n)
	{

		double n2 = n / 1000f;
		double v = lineBet * apBet;
		if (gameLines == 20) {
			this.acuVez = 1;
		}

		switch (acuVez) {
		case 0:
			if (acumMed < dbase.acum2max) {
				acumMed += (n2 / 100) * acupor;
			}
			break;

		case 1:
			if (acumMax < dbase.acum3max) {
				acumMax += (n2 / 100) * acupor;
			}
			break;

		case 2:
			if (acumMin < dbase.acum1max) {
				acumMin += (n2 / 100) * acupor;
			}
			break;

		case 3:
			if (acumMax2 < dbase.acum4max) {
				acumMax2 += (n2 / 100) * acupor;
			}
			break;

		default:
			break;
		}

		// Thirty lines rotate through all four progressives (0..3). Other counts except 20 rotate
		// through 0..2, so acumMax2 gets nothing there.
		if (gameLines == 30) {
			if (acuVez < 3) {
				acuVez++;
			} else {
				acuVez = 0;
			}
		} else if (gameLines != 20) {
			if (acuVez < 2) {
				acuVez++;
			} else {
				acuVez = 0;
			}
		}
		// All four values are persisted every time, then Acumefect grows by stake * acupor / 100.
		dbase.SetAcumulado (0, acumMin);
		dbase.SetAcumulado (1, acumMed);
		dbase.SetAcumulado (2, acumMax);
		dbase.SetAcumulado (3, acumMax2);

		dbase.SetAcumefect (dbase.GetAcumefect() + (v * dbase.acupor) / 100);
	}

	public void GetDbValues ()
	{
		// GetAdmin is called before the values are read; acupor is then copied from the dbase
		// field.
		dbase.GetAdmin ();
		credito = dbase.GetCredito ();
		acumMin = dbase.GetAcumulado (0);
		acumMed = dbase.GetAcumulado (1);
		acumMax = dbase.GetAcumulado (2);
		acumMax2 = dbase.GetAcumulado (3);
		acupor = dbase.acupor;
	}

	/// <summary>
	/// Runs on the first Update. It binds reels and HUD texts and maps accumulator labels by line
	/// count: with 30 lines TextAcum_3 shows acumMin, TextAcum_2 acumMed, TextAcum_4 acumMax and
	/// TextAcum_1 acumMax2. Labels left unbound stay null, and drawTexts, limpaTela and showTela
	/// depend on that mapping.
	/// </summary>
	void initRolos ()
	{
		rolos = rollsParent.GetComponentsInChildren<Roll> ();

		txtPago = GameObject.Find ("TextPago").GetComponent<Text> ();

		autoSpr = GameObject.Find ("auto");
		autoSpr.SetActive (false);

		txtPremio = GameObject.Find ("TextPremio").GetComponent<Text> ();
		txtCredito = GameObject.Find ("TextCredito").GetComponent<Text> ();
		txtAposta = GameObject.Find ("TextAposta").GetComponent<Text> ();
		txtAposta2 = GameObject.Find ("TextAposta2").GetComponent<Text> ();
		if (gameLines == 20) {
			txtAcum3 = GameObject.Find ("TextAcum_1").GetComponent<Text> ();
		} else if (gameLines == 25 && nomeDaCena != string.Empty) {
			txtAcum1 = GameObject.Find ("TextAcum_1").GetComponent<Text> ();
			if (nomeDaCena != "AmazoniaFantasy" && nomeDaCena != "Tiger") {
				txtAcum2 = GameObject.Find ("TextAcum_2").GetComponent<Text> ();
			}
			txtAcum3 = GameObject.Find ("TextAcum_3").GetComponent<Text> ();
		} else if (gameLines == 30) {
			txtAcum1 = GameObject.Find ("TextAcum_3").GetComponent<Text> ();
			txtAcum2 = GameObject.Find ("TextAcum_2").GetComponent<Text> ();
			txtAcum3 = GameObject.Find ("TextAcum_4").GetComponent<Text> ();
			txtAcum4 = GameObject.Find ("TextAcum_1").GetComponent<Text> ();
		}

		if (jogoSelecionado == "EraDoGelo") {
			Color32 cInferior = new Color32(3, 119, 142, 255);
			txtCredito.color = cInferior;
			txtPremio.color = cInferior;
			txtAposta.color = cInferior;
			// Unity's bool conversion skips labels that were not bound for this line count.
			if (txtAcum1) {
				txtAcum1.color = cInferior;
			}
			if (txtAcum2) {
				txtAcum2.color = cInferior;
			}
			if (txtAcum3) {
				txtAcum3.color = cInferior;
			}
			if (txtAcum4) {
				txtAcum4.color = cInferior;
			}
		}
		if (jogoSelecionado == "AmazoniaFantasy") {
			txtAposta2.color = Color.white;
		}else if (jogoSelecionado == "Tiger") {
			txtAposta2.color = Color.white;
		}
		if (jogoSelecionado == "Bucaneiras") {
			txtLinha.color = new Color32 (245, 217, 0, 255);
		}
	}

	void initSlot ()
	{

		apBet = 2;
		lineBet = gameLines;
		for (int i = 0; i < 30; i++) {
			GameObject gob = GameObject.Find ("lcut_" + i);
			if (gob) {
				lcut [i] = gob;
				lcut [i].SetActive (false);
			}
		}
		slots [0, 0] = GameObject.Find ("slot_0").GetComponent<Slot> ();
		slots [0, 1] = GameObject.Find ("slot_1").GetComponent<Slot> ();
		slots [0, 2] = GameObject.Find ("slot_2").GetComponent<Slot> ();

		slots [1, 0] = GameObject.Find ("slot_3").GetComponent<Slot> ();
		slots [1, 1] = GameObject.Find ("slot_4").GetComponent<Slot> ();
		slots [1, 2] = GameObject.Find ("slot_5").GetComponent<Slot> ();

		slots [2, 0] = GameObject.Find ("slot_6").GetComponent<Slot> ();
		slots [2, 1] = GameObject.Find ("slot_7").GetComponent<Slot> ();
		slots [2, 2] = GameObject.Find ("slot_8").GetComponent<Slot> ();

		slots [3, 0] = GameObject.Find ("slot_9").GetComponent<Slot> ();
		slots [3, 1] = GameObject.Find ("slot_10").GetComponent<Slot> ();
		slots [3, 2] = GameObject.Find ("slot_11").GetComponent<Slot> ();

		slots [4, 0] = GameObject.Find ("slot_12").GetComponent<Slot> ();
		slots [4, 1] = GameObject.Find ("slot_13").GetComponent<Slot> ();
		slots [4, 2] = GameObject.Find ("slot_14").GetComponent<Slot> ();

		// Both x positions are truncated to whole units.
		startXl = (int)slots [0, 0].transform.position.x;
		startXr = (int)slots [4, 2].transform.position.x;


		slotLinhas [0, 0] = 1;
		slotLinhas [0, 1] = 1;
		slotLinhas [0, 2] = 1;
		slotLinhas [0, 3] = 1;
		slotLinhas [0, 4] = 1;

		slotLinhas [1, 0] = 0;
		slotLinhas [1, 1] = 0;
		slotLinhas [1, 2] = 0;
		slotLinhas [1, 3] = 0;
		slotLinhas [1, 4] = 0;

		slotLinhas [2, 0] = 2;
		slotLinhas [2, 1] = 2;
		slotLinhas [2, 2] = 2;
		slotLinhas [2, 3] = 2;
		slotLinhas [2, 4] = 2;

		slotLinhas [3, 0] = 0;
		slotLinhas [3, 1] = 1;
		slotLinhas [3, 2] = 2;
		slotLinhas [3, 3] = 1;
		slotLinhas [3, 4] = 0;

		slotLinhas [4, 0] = 2;
		slotLinhas [4, 1] = 1;
		slotLinhas [4, 2] = 0;
		slotLinhas [4, 3] = 1;
		slotLinhas [4, 4] = 2;

		slotLinhas [5, 0] = 0;
		slotLinhas [5, 1] = 0;
		slotLinhas [5, 2] = 1;
		slotLinhas [5, 3] = 2;
		slotLinhas [5, 4] = 2;

		slotLinhas [6, 0] = 2;
		slotLinhas [6, 1] = 2;
		slotLinhas [6, 2] = 1;
		slotLinhas [6, 3] = 0;
		slotLinhas [6, 4] = 0;

		slotLinhas [7, 0] = 1;
		slotLinhas [7, 1] = 2;
		slotLinhas [7, 2] = 2;
		slotLinhas [7, 3] = 2;
		slotLinhas [7, 4] = 1;

		slotLinhas [8, 0] = 1;
		slotLinhas [8, 1] = 0;
		slotLinhas [8, 2] = 0;
		slotLinhas [8, 3] = 0;
		slotLinhas [8, 4] = 1;

		slotLinhas [9, 0] = 1;
		slotLinhas [9, 1] = 0;
		slotLinhas [9, 2] = 1;
		slotLinhas [9, 3] = 2;
		slotLinhas [9, 4] = 1;

		slotLinhas [10, 0] = 1;
		slotLinhas [10, 1] = 2;
		slotLinhas [10, 2] = 1;
		slotLinhas [10, 3] = 0;
		slotLinhas [10, 4] = 1;

		slotLinhas [11, 0] = 2;
		slotLinhas [11, 1] = 1;
		slotLinhas [11, 2] = 0;
		slotLinhas [11, 3] = 0;
		slotLinhas [11, 4] = 0;

		slotLinhas [12, 0] = 0;
		slotLinhas [12, 1] = 1;
		slotLinhas [12, 2] = 2;
		slotLinhas [12, 3] = 2;
		slotLinhas [12, 4] = 2;

		slotLinhas [13, 0] = 0;
		slotLinhas [13, 1] = 0;
		slotLinhas [13, 2] = 0;
		slotLinhas [13, 3] = 1;
		slotLinhas [13, 4] = 2;

		slotLinhas [14, 0] = 2;
		slotLinhas [14, 1] = 2;
		slotLinhas [14, 2] = 2;
		slotLinhas [14, 3] = 1;
		slotLinhas [14, 4] = 0;

		slotLinhas [15, 0] = 0;
		slotLinhas [15, 1] = 0;
		slotLinhas [15, 2] = 0;
		slotLinhas [15, 3] = 0;
		slotLinhas [15, 4] = 1;

		slotLinhas [16, 0] = 2;
		slotLinhas [16, 1] = 2;
		slotLinhas [16, 2] = 2;
		slotLinhas [16, 3] = 2;
		slotLinhas [16, 4] = 1;

		slotLinhas [17, 0] = 1;
		slotLinhas [17, 1] = 0;
		slotLinhas [17, 2] = 0;
		slotLinhas [17, 3] = 0;
		slotLinhas [17, 4] = 0;

		slotLinhas [18, 0] = 1;
		slotLinhas [18, 1] = 2;
		slotLinhas [18, 2] = 2;
		slotLinhas [18, 3] = 2;
		slotLinhas [18, 4] = 2;

		slotLinhas [19, 0] = 2;
		slotLinhas [19, 1] = 1;
		slotLinhas [19, 2] = 1;
		slotLinhas [19, 3] = 1;
		slotLinhas [19, 4] = 0;

		slotLinhas [20, 0] = 0;
		slotLinhas [20, 1] = 1;
		slotLinhas [20, 2] = 2;

		slotLinhas [21, 0] = 0;
		slotLinhas [21, 1] = 1;
		slotLinhas [21, 2] = 2;

		slotLinhas [22, 0] = 0;
		slotLinhas [22, 1] = 1;
		slotLinhas [22, 2] = 2;

		slotLinhas [23, 0] = 0;
		slotLinhas [23, 1] = 1;
		slotLinhas [23, 2] = 2;

		slotLinhas [24, 0] = 0;
		slotLinhas [24, 1] = 1;
		slotLinhas [24, 2] = 2;

		slotLinhas [25, 0] = 0;
		slotLinhas [25, 1] = 1;
		slotLinhas [25, 2] = 1;
		slotLinhas [25, 3] = 2;
		slotLinhas [25, 4] = 1;

		slotLinhas [26, 0] = 1;
		slotLinhas [26, 1] = 1;
		slotLinhas [26, 2] = 2;
		slotLinhas [26, 3] = 1;
		slotLinhas [26, 4] = 1;

		slotLinhas [27, 0] = 1;
		slotLinhas [27, 1] = 1;
		slotLinhas [27, 2] = 0;
		slotLinhas [27, 3] = 1;
		slotLinhas [27, 4] = 1;

		slotLinhas [28, 0] = 1;
		slotLinhas [28, 1] = 0;
		slotLinhas [28, 2] = 1;
		slotLinhas [28, 3] = 1;
		slotLinhas [28, 4] = 1;

		slotLinhas [29, 0] = 0;
		slotLinhas [29, 1] = 1;
		slotLinhas [29, 2] = 1;
		slotLinhas [29, 3] = 1;
		slotLinhas [29, 4] = 2;

		// Checks every 10 s, first after 10 s, whether demo mode should start.
		InvokeRepeating ("monitCred", 10, 10);
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so the opening display uses symbols 0
	/// to 9.
	/// </summary>
	public void randSlot ()
	{
		for (int i = 0; i < 5; i++) {
			SetSlot (i, UnityEngine.Random.Range (0, 10), UnityEngine.Random.Range (0, 10),
				UnityEngine.Random.Range (0, 10));
		}
	}

	public void SetSlot (int n, int n2, int n3, int n4)
	{
		slots [n, 0].SpriteIndex = n2;
		slots [n, 1].SpriteIndex = n3;
		slots [n, 2].SpriteIndex = n4;
	}

	/// <summary>
	/// Only credit is persisted here.
	/// </summary>
	public void SetDbValues ()
	{
		dbase.SetCredito (credito);
	}

	/// <summary>
	/// Settles a finished spin and does nothing while any reel still turns. premio becomes
	/// gen.nBonus plus any jackpot; gen.premios only drives win animations and line display. Bonus
	/// counters come from the generator, and AmazoniaFantasy and Tiger then draw a sena ball when
	/// the bet is high enough. SetPremio flags the prize for payment and posVerifica feeds the
	/// progressives.
	/// </summary>
	public void Verifica ()
	{
		if (this.rodando ()) {
			return;
		}
		ResetPremio ();
		// A fresh array, so bonus counters from an earlier spin cannot carry over.
		bonusToCall = new int[6];
		bonusToCall [0] = 0;
		bonusToCall [1] = 0;
		bonusToCall [2] = 0;
		bonusToCall [3] = 0;
		bonusToCall [4] = 0;
		bonusToCall [5] = 0;
		for (int j = 0; j < lineBet; j++) {
			if ((j < 20 || j > 24)) {
				for (int k = 0; k < 5; k++) {
					plna [j, k] = slotTileValues [k, slotLinhas [j, k]];
				}
			}
		}

		IncreasePremio (gen.nBonus);
		bonusToCall [0] = gen.ctrba;
		bonusToCall [1] = gen.ctrbb;
		bonusToCall [2] = gen.ctrbc;
		bonusToCall [3] = gen.ctrbd;
		bonusToCall [4] = gen.ctrbs;
		bonusToCall [5] = gen.ctrbo;

		for (int i = 0; i < gen.premios.Count; i++) {
			// Prizes on lines beyond the game's line count are neither animated nor shown.
			if (gen.premios[i].linha < gameLines){
				ShowAnimSlotWin (plna, gen.premios[i].linha, gen.premios[i].valor);
				ShowLine (gen.premios[i].linha);
			}


		}
	
		// Stops auto play and pays each progressive the generator hit. The value is multiplied by
		// 100 and rounded, so 123.45 pays 12345. The progressive is then put back to its initial
		// value, read back, and locked with the server.
		if (gen.saiuac1 || gen.saiuac2 || gen.saiuac3 || gen.saiuac4) {
			canTouch = false;
			jogaAuto = false;
			playAcumulado ();
			if (gen.saiuac1) {
				// Hitting the first flag clears the second, so acumMin is not paid in the same
				// spin as acumMax.
				gen.saiuac2 = false;
				IncreasePremio ((int)Math.Round (acumMax * 100));
				SetDbValues ();
				dbase.SetAcumulado (2, dbase.acum3ini);
				acumMax = dbase.GetAcumulado (2);
				StartCoroutine (TravarAcumulado ());
			}
			if (gen.saiuac2) {
				IncreasePremio ((int)Math.Round (acumMin * 100));
				SetDbValues ();
				dbase.SetAcumulado (0, dbase.acum1ini);
				acumMin = dbase.GetAcumulado (0);
				StartCoroutine (TravarAcumulado ());
			}
			if (gen.saiuac3) {
				IncreasePremio ((int)Math.Round (acumMed * 100));
				SetDbValues ();
				dbase.SetAcumulado (1, dbase.acum2ini);
				acumMed = dbase.GetAcumulado (1);
				StartCoroutine (TravarAcumulado ());
			}
			if (gen.saiuac4) {
				IncreasePremio ((int)Math.Round (acumMax2 * 100));
				SetDbValues ();
				dbase.SetAcumulado (3, dbase.acum4ini);
				acumMax2 = dbase.GetAcumulado (3);
				StartCoroutine (TravarAcumulado ());
			}
		}

		// && binds tighter than ||, so this reads as jogando in either of the two scenes.
		if (jogando && nomeDaCena == "AmazoniaFantasy"  || jogando && nomeDaCena == "Tiger") {
			if (apBet >= 2 && lineBet >= 25) {
				this.chamaBolao();
			}
		}
		this.SetPremio ();
		posVerifica ();
	}
	public void ShowAnimSlotWin (int[,] plna, int linha, int figura)
	{
		for (int i = 0; i < 5; i++) {
			if ((linha < 20 || linha > 24)) {
				UnityEngine.Debug.Log ("NUM> " + i + "Plana> " + plna [linha, i]);
				if (plna [linha, i] == figura) {
					slots [i, slotLinhas [linha, i]].StartWinAnimation ();
				}

			} else {
				for (int j = 0; j < 3; j++) {
					slots [(linha - 20), slotLinhas [linha, i]].StartWinAnimation ();
				}
			}
		}

		CanDouble = true;
	}

	public void playAcumulado ()
	{
		AudioSource audioSource = GameObject.Find ("sndAcumulado").GetComponent<AudioSource> ();
		// PlayClipAtPoint creates a temporary source at the world origin, leaving the sndAcumulado
		// source itself untouched.
		AudioSource.PlayClipAtPoint (((Component)(object)audioSource).GetComponent<AudioSource> ().clip,
			new Vector3 (0f, 0f, 0f));
	}

	public void playBonus ()
	{
		AudioSource audioSource = GameObject.Find ("sndBonus").GetComponent<AudioSource> ();
		AudioSource.PlayClipAtPoint (((Component)(object)audioSource).GetComponent<AudioSource> ().clip,
			new Vector3 (0f, 0f, 0f));
	}

	/// <summary>
	/// Runs once per winning line, and each call starts checkBonus; only the first one that finds
	/// bonusShow false opens a bonus.
	/// </summary>
	public void ShowLine (int l)
	{
		linhas [l] = true;
		lcut [l].SetActive (true);
		AudioSource audioSource = GameObject.Find ("sndpremio").GetComponent<AudioSource> ();
		AudioSource.PlayClipAtPoint (((Component)(object)audioSource).GetComponent<AudioSource> ().clip,
			new Vector3 (lcut [l].transform.position.x, lcut [l].transform.position.y, 0f));
		StartCoroutine (checkBonus ());
	}

	private void showCut ()
	{
		for (int i = 0; i < gameLines; i++) {
			lcut [i].SetActive (linhas [i]);
		}
	}

	/// <summary>
	/// Marks a positive prize for payment. In Tiger, before the prize is first marked, it plays one
	/// of two clips: rand.Next(1, 100) returns 1 to 99, and values below 50 pick clip 2. It also
	/// starts animation 2.
	/// </summary>
	public void SetPremio ()
	{

		if(this.premio > 0 ){
			if(nomeDaCena == "Tiger" && !pgAgendado){
				System.Random rand = new System.Random();
				int score = rand.Next (1, 100);
				if (score < 50) {
					GameObject.Find ("sndEfects").GetComponent<AudioSource> ().clip = efeitoTiger [2];
					GameObject.Find ("sndEfects").GetComponent<AudioSource> ().Play ();
				} else {
					GameObject.Find ("sndEfects").GetComponent<AudioSource> ().clip = efeitoTiger [1];
					GameObject.Find ("sndEfects").GetComponent<AudioSource> ().Play ();
				}
				animatorTiger.SetInteger("animacao",2);

			}
			pgAgendado = true;
		}
	}

	private void removeAnimSlot ()
	{
		for (int j = 0; j < 5; j++) {
			for (int i = 0; i < 3; i++) {
				slots [j, i].StopWinAnimation ();
			}
		}
	}

	/// <summary>
	/// Turns 0–255 channel values into Unity's 0–1 range, so 255 becomes 1.
	/// </summary>
	Color getColor (int red, int green, int blue)
	{
		return new Color ((float)red / 255, (float)green / 255, (float)blue / 255);
	}

	/// <summary>
	/// Does nothing until the first Update has run initRolos and set start to 1.
	/// </summary>
	void ChamaJa ()
	{
		if (start == 0) {
			return;
		}
		if (variaveis.curScene == variaveis.mainScene) {
			drawTexts ();
			txtPago.text = "PAGO: " + pago;
			autoSpr.SetActive (jogaAuto);

			if (keyboard) {
				
				DrawLinesClassico ();
			} else {
				
				DrawLines ();
			}
		}
	}

	private void drawTexts ()
	{
		if (start == 0) {
			return;
		}
		// The stake shown is lines × bet, for example 25 × 2 = 50.
		int ap = (lineBet * apBet);
		if (txtCredito) {
			txtCredito.text = credito.ToString ();
		}
		if (txtAposta2) {
			txtAposta2.text = apBet.ToString ();
		}
		if (txtAposta) {
			txtAposta.text = ap.ToString ();
		}
		if (txtPremio) {
			txtPremio.text = premio.ToString ();
		}
		if (txtAcum1) {
			// F2 follows the current culture; the dot-to-comma swap only changes output when that
			// culture writes a dot.
			txtAcum1.text = acumMin.ToString ("F2").Replace (".", ",");
		}
		if (txtAcum2) {
			txtAcum2.text = acumMed.ToString ("F2").Replace (".", ",");
		}
		if (txtAcum3) {
			txtAcum3.text = acumMax.ToString ("F2").Replace (".",",");
		}
		if (txtAcum4) {
			txtAcum4.text = acumMax2.ToString ("F2").Replace (".",",");
		}
		if (txtLinha) {
			txtLinha.text = lineBet.ToString ();
		}
		if (txtAcumSena) {
			txtAcumSena.text = this.dbase.GetAcumAtuSena ().ToString ("F2").Replace (".",",");
		}

	}

	/// <summary>
	/// Counts the prize into credit and is skipped entirely while a bonus is pending. After a 1 s
	/// pause it re-reads premio and books it as awarded. It then moves one cent every 0.02 s with a
	/// sound, so 250 takes about 5 s, unless tempoPagando has been zeroed, in which case the rest
	/// is added in one step. It finishes by saving credit and clearing the prize and the payment
	/// flags.
	/// </summary>
	private IEnumerator paga ()
	{
		if (!this.TemBonus) {
			this.pagandoPremio = true;
			if (this.premio > 0) {
				this.pago = this.premio;
				this.pagaFake = this.premio;
			}
			yield return new WaitForSeconds (1f);
			this.pagaFake = this.premio;
			dbase.IncreasePremiado (this.pagaFake);
			while(this.pagaFake > 0){
				// Outside Tiger the source's clip is left as it is.
				if (this.nomeDaCena == "Tiger") {
				GameObject.Find ("sndEfects").GetComponent<AudioSource> ().clip = efeitoTiger [0];
				}
				else{
					AudioSource sndEfect = GameObject.Find ("sndEfects").GetComponent<AudioSource> ();
				}
				if (this.tempoPagando > 0) {
					this.credito++;
					this.premio--;
					GameObject.Find ("sndEfects").GetComponent<AudioSource> ().Play ();
				} else {
					this.credito += this.premio;
					break;
				}
				yield return new WaitForSeconds (0.02f);
				this.pagaFake--;
			}
			dbase.SetCredito (this.credito);
			pagaFake = 0;
			ResetPremio ();
			pagandoPremio = false;
			CanDouble = false;
			pgAgendado = false;
		}

	}

	/// <summary>
	/// Keeps spinning while auto play is on and no spin is running. A spin reaches Verifica after
	/// 0.3 s plus 0.1 + 0.15 + 0.2 + 0.25 + 0.3 s, which is 1.3 s, so jogando is usually false
	/// again by the end of the 1.5 s wait.
	/// </summary>
	private IEnumerator autoStart () 
	{
		while (!jogando && jogaAuto) 
		{
			joga();
			yield return new WaitForSeconds (1.5f);
		}
	}

	void DrawLinesClassico ()
	{
		// lineObjects needs at least as many entries as linhas, which is 30.
		for (int i = 0; i < linhas.Length; i++) {
			lineObjects [i].SetActive (linhas [i]);
		}
	}

	void DrawLines ()
	{
		for (int i = 0; i < linhas.Length; i++) {
			lineObjects [i].SetActive (linhas [i]);
		}
	}

	void limpaLinhas ()
	{
		for (int i = 0; i < gameLines; i++) {
			linhas [i] = false;
			lcut [i].SetActive (false);
		}
	}

	void setLines (int l)
	{
		if (jogaAuto) {
			return;
		}
		if (CanDouble) {
			variaveis.curScene = variaveis.dobraScene;
			UnityEngine.SceneManagement.SceneManager.LoadScene ("dobra", LoadSceneMode.Additive);
			CanDouble = false;
			return;
		}
		limpaLinhas ();
		lineBet = l;

		for (int i = 0; i < l; i++) {
			linhas [i] = true;
		}
		showCut ();
		GameObject.Find ("linha").GetComponent<AudioSource> ().Play ();
	}

	/// <summary>
	/// gera fills the outcome before the reels start turning, so the cells already hold the final
	/// symbols. step grows by 5 per spin.
	/// </summary>
	void animaRolos ()
	{
		GameObject.Find ("sndSlot").GetComponent<AudioSource> ().Play ();
		CanDouble = false;
		gera ();
		for (int i = 0; i < 5; i++) {
			rolos [i].StartAnimation ();
			rolo [i] = true;
			step++;
		}
	}

	/// <summary>
	/// Unless a quick stop set skip, stops reels left to right with delays growing from 0.1 s by
	/// 0.05 s, then settles the spin and starts counting the prize if no count is running.
	/// </summary>
	private System.Collections.IEnumerator paraRolos ()
	{
		float myDelay = 0.1f;

		if (!this.skip) {
			for (int i = 0; i < 5; i++) {
				this.rolos [i].StopAnimation ();
				this.rolo [i] = false;
				yield return new WaitForSeconds (myDelay);
				myDelay += 0.05f;
			}
			this.pago = 0;
			this.Verifica ();
			if (!this.pagandoPremio) {
				StartCoroutine (this.paga ());
			}
		}
	}

	/// <summary>
	/// Quick-stop path: every reel stops at once, and settling waits 0.5 s.
	/// </summary>
	private System.Collections.IEnumerator paraRolosSeco ()
	{

		for (int i = 0; i < 5; i++) {
			this.rolos [i].StopAnimation ();
			this.rolo [i] = false;
		}
		this.pago = 0;
		yield return new WaitForSeconds (0.5f);
		this.Verifica ();
		if (!this.pagandoPremio) {
			StartCoroutine (this.paga ());
		}
	}

	bool rodando ()
	{
		bool result = false;

		for (int i = 0; i < 5; i++) {
			if (this.rolo [i]) {
				result = true;
				break;
			}
		}
		return result;
	}

	void gera ()
	{
		lastActivity = 0;

		// The database value picks the generator: 1 calls Generate, which also receives the scene
		// name; any other value calls NewGenerate.
		if (dbase.GetMatematicaSlot() == 1)
		{

			gen.Generate (apBet, lineBet, credito, nomeDaCena);
			UnityEngine.Debug.Log ("Generate");
		}
		else
		{
			gen.NewGenerate (apBet, lineBet, credito);
			UnityEngine.Debug.Log ("New generate");
		}
		// Array.Copy walks both two-dimensional arrays in row-major order, so gen.slotVal must be
		// laid out as [reel, row] like slotTileValues.
		WatchDog.Instance.LimitValues(gen.slotVal);
		Array.Copy(gen.slotVal, 0, slotTileValues, 0, gen.slotVal.Length);

		// The score grows by stake × ajuste, for example 25 × 2 × 0.0001 = 0.005 per spin.
		this.score += ((apBet * lineBet) * this.ajuste);
		dbase.SetScore (this.score);
		for (int i = 0; i < 5; i++) {
			SetSlot (i, slotTileValues [i, 0], slotTileValues [i, 1], slotTileValues [i, 2]);
		}

		podeFrear = true;
	}

	/// <summary>
	/// Single entry for added money. With the payout screen open, Paga completes the cash-out
	/// first. Demo mode stops and the amount waits in eFix. Each call resets waiter to 33, so a
	/// burst of inserts is booked once, after the last one.
	/// </summary>
	public void poeCredito (int valor)
	{
		if (sPgt) {
			this.Paga ();
		}
		this.lastActivity = 0;
		base.CancelInvoke ("linhaDemo");
		this.limpaLinhas ();
		this.demoMode = false;
		this.eFix += (double)valor;
		if (this.waiter <= 0) {
			this.waiter = 33;
			base.StartCoroutine (this.preFix ());
		} else {
			this.waiter = 33;
		}
	}

	/// <summary>
	/// Each step yields for at least a frame and then starts a fresh coroutine, so about 33 frames
	/// after the last insert FixEntrada books eFix; at the 40 fps target that is under a second.
	/// </summary>
	public IEnumerator preFix ()
	{
		if (this.waiter < 1) {
			if (this.eFix > 0.0) {
				this.FixEntrada ();
			}
			this.waiter = 0;
			yield break;
		}
		yield return new WaitForSeconds (0.001f);
		this.waiter--;
		this.callPrefix ();

	}

	public void callPrefix ()
	{
		base.StartCoroutine (this.preFix ());
	}

	/// <summary>
	/// Only the integer part of eFix is credited and reported, and eFix then returns to zero.
	/// </summary>
	public void FixEntrada ()
	{
		if (this.eFix > 0.0) {
			this.credito += (int)this.eFix;
			dbase.InsertCreditsFromExternal (((int)this.eFix));
			this.eFix = 0.0;
			
		}
	}

	/// <summary>
	/// Lets the reels turn for 0.3 s before paraRolos begins stopping them.
	/// </summary>
	public IEnumerator prepareStop ()
	{
		yield return new WaitForSeconds (0.3f);
		StartCoroutine (paraRolos ());
	}

	/// <summary>
	/// When the prize is below the stake, the difference feeds a progressive: a stake of 50 with a
	/// prize of 10 passes 40. Clearing jogando here is what lets auto play and the keys start a new
	/// spin.
	/// </summary>
	void posVerifica ()
	{
		int ap = lineBet * apBet;
		if (ap > this.premio) {
			
			SetAcumulado (ap - this.premio);
		}
		jogando = false;
	}

	/// <summary>
	/// Main play action, resolved in order: a payout screen open completes the cash-out, a pending
	/// prize starts paga and zeroes tempoPagando so counting ends at once, an idle machine spins,
	/// and a running spin is stopped early.
	/// </summary>
	void joga ()
	{
		lastActivity = 0;
		cliques = 0;

		if (sPgt) {
			Paga ();
			return;
		}
		if (pgAgendado) {
			StartCoroutine (paga ());
			tempoPagando = 0f;
			return;
		}


		if (!jogando && !rodando () && !TemBonus) {
			if (nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger") {
				if (nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger") {
					// Bets under 2 per line or under 25 lines show ball sprite 91 instead of 90,
					// marking that no sena ball will be drawn.
					if(apBet < 2 || lineBet < 25){	
						bolao.sprite = scriptBolao.bolasSena[91];
					} else {
						bolao.sprite = scriptBolao.bolasSena[90];
					}
					if(nomeDaCena == "Tiger"){
						animatorTiger.SetInteger("animacao",0);
					}
				}
			}
			int ap = apBet * lineBet;
			// The stake is taken before the reels start and credit is saved at once. Each of the
			// four Acumefect counters then grows by stake × acupor / 100; a stake of 50 at 2
			// percent adds 1.0 to each.
			if (ap <= credito) {
				pago = 0;
				credito -= ap;
				podeFrear = false;
				jogando = true;
				removeAnimSlot ();
				limpaLinhas ();
				animaRolos ();
				SetDbValues ();
				this.dbase.IncreaseApostado (ap);
				dbase.SetAcumefect (1, dbase.GetAcumefect (1) + ((double)ap * (dbase.acupor / 100.0)));
				dbase.SetAcumefect (2, dbase.GetAcumefect (2) + ((double)ap * (dbase.acupor / 100.0)));
				dbase.SetAcumefect (3, dbase.GetAcumefect (3) + ((double)ap * (dbase.acupor / 100.0)));
				dbase.SetAcumefect (4, dbase.GetAcumefect (4) + ((double)ap * (dbase.acupor / 100.0)));
				skip = false;
				StartCoroutine (prepareStop ());
			} else {
				// When auto play cannot afford the stake, the bet drops one step at a time. At bet
				// 1 the lines step down gameLines → 15 → 9 → 5 → 1, retrying after each change.
				// For example, 40 credits at bet 2 on 25 lines drops to bet 1 and spins 25.
				if (credito > 0 && apBet > 1 && jogaAuto) {
					apBet--;
					joga ();
					return;
				} 
				else if (credito > 0 && apBet == 1 && lineBet > 1 && jogaAuto) {
					if (lineBet == gameLines) {
						lineBet = 15;
					} else {
						switch (lineBet) {
						case 15:
							lineBet = 9;			
							break;
						case 9:
							lineBet = 5;
							break;
						case 5:
							lineBet = 1;
							break;
						}
					}
					joga ();
				} else {
					// Nothing affordable is left, so auto play ends.
					jogaAuto = false;
				}

			}
		} else {
			// A second press while the reels turn stops all of them at once, once the outcome is
			// ready.
			if (jogando && rodando () && podeFrear) {
				skip = true;
				StartCoroutine (paraRolosSeco ());
			}
		}
	}

	/// <summary>
	/// These setters hand values to bonus scenes through the static variaveis class.
	/// </summary>
	public void SetCaldPremio (int n)
	{
		variaveis.caldPremio = n;
	}

	public void SetCaldBonus (int n)
	{
		variaveis.caldBonus = n;
	}

	public void SetSinucadBonus (int n)
	{
		variaveis.sinucaBonus = n;
	}

	public void SetOncaBonus (int n)
	{
		variaveis.oncaBonus = n;
	}

	public void SetCaldCredito (int n)
	{
		variaveis.caldCredito = n;
	}

	public void ExitTabela (string cena)
	{
		variaveis.curScene = variaveis.mainScene;
		SceneManager.UnloadSceneAsync (cena);
	}

	/// <summary>
	/// Bonus exits share this order: return to the main scene, unload the additive scene, restore
	/// the HUD, clear this bonus's counter, mark the prize pending, check for a further bonus, and
	/// start counting unless a count is running.
	/// </summary>
	public void ExitRoleta (string cena)
	{
		variaveis.curScene = variaveis.mainScene;
		SceneManager.UnloadSceneAsync (cena);
		showTela ();
		this.bonusToCall [2] = 0;
		this.canTouch = false;
		this.bonusShow = false;
		this.bonusShow = false;
		SetPremio ();
		StartCoroutine (checkBonus ());
		this.pgAgendado = true;
		if (!this.pagandoPremio) {
			StartCoroutine (paga ());
		}
		CanDouble = true;
	}

	public void ExitDobra ()
	{
		showTela ();
		CanDouble = false;
		SetPremio ();
	}

	/// <summary>
	/// Also resets database slot counter 5 to 0.
	/// </summary>
	public void ExitMorango (string cena)
	{
		variaveis.curScene = variaveis.mainScene;
		SceneManager.UnloadSceneAsync (cena);
		showTela ();
		this.canTouch = false;
		this.bonusShow = false;
		this.bonusToCall [0] = 0;
		this.bonusShow = false;
		SetPremio ();
		StartCoroutine (checkBonus ());
		this.pgAgendado = true;
		this.CanDouble = true;
		if (!this.pagandoPremio) {
			StartCoroutine (paga ());
		}
		dbase.SetIncSlot (5, 0f);
	}

	/// <summary>
	/// Bonus openers hide the HUD, play the bonus sound and load their scene additively on top of
	/// the main one.
	/// </summary>
	public void ShowMorango ()
	{
		limpaTela ();
		playBonus ();
		bonusShow = true;
		variaveis.curScene = variaveis.morangoScene;
		SceneManager.LoadScene ("morango", LoadSceneMode.Additive);
	}

	public void ShowDados ()
	{
		limpaTela ();
		playBonus ();
		bonusShow = true;
		variaveis.curScene = variaveis.dadoScene;
		variaveis.credito = credito;
		SceneManager.LoadScene ("dados", LoadSceneMode.Additive);
	}

	public void ExitDados (string cena)
	{
		variaveis.curScene = variaveis.mainScene;
		SceneManager.UnloadSceneAsync (cena);
		showTela ();
		this.bonusToCall [3] = 0;
		this.canTouch = false;
		this.bonusShow = false;
		this.bonusShow = false;
		SetPremio ();
		StartCoroutine (checkBonus ());
		this.pgAgendado = true;
		if (!this.pagandoPremio) {
			StartCoroutine (paga ());
		}
		CanDouble = true;
	}

	/// <summary>
	/// Unloads the bonus scene 2 s later rather than at once.
	/// </summary>
	IEnumerator exitBonus(string cena){
		yield return new WaitForSeconds(2f);
		variaveis.curScene = variaveis.mainScene;
		SceneManager.UnloadSceneAsync (cena);
	}

	/// <summary>
	/// A nonzero n chains straight into the abobora round, which reloads the caldeirao scene with
	/// isAbobora set. Zero ends the bonus like the other exits. The delayed unload of cena runs in
	/// both cases.
	/// </summary>
	public void ExitCaldeirao (int n, string cena)
	{
		StartCoroutine(exitBonus(cena));
		if (n != 0) {
			ShowAbobora ();
		} else {
			showTela ();
			variaveis.isAbobora = false;
			canTouch = false;
			bonusShow = false;
			bonusToCall [1] = 0;
			bonusShow = false;
			SetPremio ();
			StartCoroutine (checkBonus ());
			pgAgendado = true;
			if (!pagandoPremio) {
				StartCoroutine (paga ());
			}
			CanDouble = true;
		}

	}

	public void ExitSinuca (int n, string cena)
	{
		variaveis.curScene = variaveis.mainScene;
		SceneManager.UnloadSceneAsync (cena);
		showTela ();
		this.bonusToCall [4] = 0;
		this.canTouch = false;
		this.bonusShow = false;
		SetPremio ();
		StartCoroutine (checkBonus ());
		this.pgAgendado = true;
		if (!this.pagandoPremio) {
			StartCoroutine (paga ());
		}
		CanDouble = true;
	}

	public void ExitBOnca (int n, string cena)
	{
		variaveis.curScene = variaveis.mainScene;
		SceneManager.UnloadSceneAsync (cena);
		showTela ();
		this.bonusToCall [5] = 0;
		this.canTouch = false;
		this.bonusShow = false;
		SetPremio ();
		StartCoroutine (checkBonus ());
		this.pgAgendado = true;
		if (!this.pagandoPremio)
			StartCoroutine (paga ());

		CanDouble = true;
	}

	public void ShowBOnca ()
	{
		limpaTela ();
		playBonus ();
		bonusShow = true;
		SetCaldCredito (credito);
		SetOncaBonus (apBet);
		variaveis.curScene = variaveis.oncaScene;
		variaveis.credito = credito;
		if (nomeDaCena == "Tiger") {
			SceneManager.LoadScene ("BonusTiger", LoadSceneMode.Additive);
		} else {
			SceneManager.LoadScene ("BonusOnca", LoadSceneMode.Additive);
		}

	}

	public void ShowSinuca ()
	{
		limpaTela ();
		playBonus ();
		bonusShow = true;
		SetCaldCredito (credito);
		SetSinucadBonus (apBet);
		variaveis.curScene = variaveis.sinucaScene;
		variaveis.credito = credito;
		SceneManager.LoadScene ("Sinuca", LoadSceneMode.Additive);
	}
	/// <summary>
	/// Opens the scratch-card bonus with valorBonusBau truncated to int. Unlike the other openers
	/// it plays no bonus sound.
	/// </summary>
	public void ShowRaspadinha ()
	{
		dbase.SetValorRaspa((int)valorBonusBau);

		limpaTela ();
		bonusShow = true;
		variaveis.curScene = variaveis.raspadinhaScene;
		variaveis.credito = credito;
		SceneManager.LoadScene ("Raspadinha", LoadSceneMode.Additive);
	}
	/// <summary>
	/// Unlike the other exits, this one does not check for a further bonus.
	/// </summary>
	public void ExitRaspadinha (int n, string cena)
	{
			variaveis.curScene = variaveis.mainScene;
			SceneManager.UnloadSceneAsync (cena);
			bonusShow = false;
			showTela ();
			SetPremio ();
			pgAgendado = true;
			if (!pagandoPremio)
				StartCoroutine (paga ());
			CanDouble = true;
	}

	/// <summary>
	/// Hands the caldeirao counter, credit and prize to the bonus scene, then loads it after a
	/// one-second pause.
	/// </summary>
	public IEnumerator ShowCaldeirao ()
	{
		limpaTela ();
		playBonus ();
		bonusShow = true;
		SetCaldBonus (bonusToCall [1]);
		SetCaldCredito (credito);
		SetCaldPremio (premio);
		yield return new WaitForSeconds (1);
		variaveis.curScene = variaveis.caldeiraoScene;
		variaveis.credito = credito;
		SceneManager.LoadScene ("caldeirao", LoadSceneMode.Additive);
	}

	public void ShowRoleta ()
	{
			limpaTela ();
			playBonus ();
			bonusShow = true;
			variaveis.curScene = variaveis.roletaScene;
			variaveis.credito = credito;
			if (nomeDaCena == "AmazoniaFantasy") {
				SceneManager.LoadScene ("roletaSapo", LoadSceneMode.Additive);
			} else if (nomeDaCena == "Tiger") {
				SceneManager.LoadScene ("roletaTiger", LoadSceneMode.Additive);
			} else {
				SceneManager.LoadScene ("roleta", LoadSceneMode.Additive);
			}
	}

	public void ShowTabela ()
	{
		variaveis.curScene = variaveis.tabelaScene;
		SceneManager.LoadScene ("tabela", LoadSceneMode.Additive);
	}

	/// <summary>
	/// The abobora value is bet × caldeirao counter, for example 3 × 2 = 6.
	/// </summary>
	public void ShowAbobora ()
	{
		limpaTela ();
		playBonus ();
		bonusShow = true;
		SetCaldBonus ((apBet * bonusToCall [1]));
		SetCaldCredito (credito);
		SetCaldPremio (premio);
		variaveis.isAbobora = true;
		variaveis.curScene = variaveis.caldeiraoScene;
		variaveis.credito = credito;
		SceneManager.LoadScene ("caldeirao", LoadSceneMode.Additive);
	}

	public void Tabela_Click ()
	{
		cliques = 0;
		// The pay table opens only from the idle main scene.
		if (!jogaAuto && variaveis.curScene == variaveis.mainScene && !jogando) {
			ShowTabela ();
		}
	}

	private void Jogar ()
	{
		if (!jogaAuto && variaveis.curScene == variaveis.mainScene) {
			joga ();
		}
	}

	/// <summary>
	/// Raises the bet by one, and goes from confAposta back to 1. AmazoniaFantasy and Tiger refresh
	/// the sena indicator afterwards.
	/// </summary>
	private void Aposta ()
	{
		cliques = 0;
		lastActivity = 0;
		if (!jogaAuto && variaveis.curScene == variaveis.mainScene && !jogando && !CanDouble) {
			if (apBet < confAposta) {
				apBet++;
			} else {
				apBet = 1;
			}
			if(nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger"){
				this.verificaApSena();
			}
			GameObject.Find ("linha").GetComponent<AudioSource> ().Play ();
		}
	}
	/// <summary>
	/// The sena round needs at least 2 per line on 25 or more lines. Below that the cover is shown,
	/// the bomb spark animation stops and ball sprite 91 is used.
	/// </summary>
	public void verificaApSena(){
			if(this.apBet < 2 || this.lineBet < 25){
				fechaAcumSena.SetActive(true);
				faiscaBomba.GetComponent<Animator>().enabled = false;
				bolao.sprite = scriptBolao.bolasSena[91];
			}
			else{
				faiscaBomba.GetComponent<Animator>().enabled = true;
				fechaAcumSena.SetActive(false);
				bolao.sprite = scriptBolao.bolasSena[90];
			}
	}

	/// <summary>
	/// Lowers the bet by one, and goes from 1 back to confAposta.
	/// </summary>
	public void ApostaMenos ()
	{
		cliques = 0;
		lastActivity = 0;
		if (!jogaAuto && variaveis.curScene == variaveis.mainScene && !jogando && !CanDouble) {
			if (apBet > 1) {
				apBet--;
			} else {
				apBet = confAposta;
			}
			if (nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger"){
				this.verificaApSena(); 
			}
			GameObject.Find ("linha").GetComponent<AudioSource> ().Play ();
		}
	}

	private void Linhas ()
	{
		if (jogando) {
			return;
		}
		
		if (variaveis.curScene == variaveis.mainScene) {
			if (lineBet == 1) {
				setLines (5);
			} else if (lineBet == 5) {
				setLines (9);
			} else if (lineBet == 9) {
				setLines (15);
			} else if (lineBet == 15) {
				setLines (gameLines);
			} else if (lineBet == gameLines) {
				setLines (1);
			}
		}
		if(nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger"){
				this.verificaApSena();
			}
		txtLinha.text = lineBet.ToString ();
	}

	/// <summary>
	/// Same ladder as Linhas, walked downwards.
	/// </summary>
	public void LinhasMenos ()
	{
		if (jogando) {
			return;
		}
		

		if (variaveis.curScene == variaveis.mainScene) {
			if (lineBet == gameLines) {
				setLines (15);
			} else if (lineBet == 15) {
				setLines (9);
			} else if (lineBet == 9) {
				setLines (5);
			} else if (lineBet == 5) {
				setLines (1);
			} else if (lineBet == 1) {
				setLines (gameLines);
			}
		}
		if(nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger"){
				this.verificaApSena();
			}
		txtLinha.text = lineBet.ToString ();
	}

/// <summary>
/// Per-frame key handling. Credit keys, Escape, G and play work in any scene. The rest need the
/// main scene with no pending bonus, and while the payout screen is open only the pay key (column
/// 11) gets through. Columns 1 to 5 choose line counts when idle and stop reels 0 to 4 during a
/// spin.
/// </summary>
void onKey ()
	{
		tempoTecla -= Time.deltaTime;
		tempoCredito -= Time.deltaTime;
		// Two seconds without a new pulse turn the pulses counted so far into credit.
		if(tempoCredito < 0f && temPulso){
			StartCoroutine(checkCredit());
		}
		if(dbase.GetCreditosPorTeclado()){
			// The credit key counts pulses on interface 1 and adds 100 cents per press on
			// interface 0.
			if (Input.GetKeyDown (interfController.interf[tipoInter, 13]) && tipoInter == 1) {
				pulsos++;
				tempoCredito = 2f;
				temPulso = true;
			}
			if (Input.GetKeyDown (interfController.interf[tipoInter, 13]) && tipoInter == 0) {
				poeCredito (100);
			}
		}
		if (Input.GetKey (KeyCode.Escape)) {
			SceneUtils.LoadMainScene();
		}
		// GetKey is true on every held frame, so holding G calls Paga once to open the screen and
		// again on the next frame to complete the cash-out.
		if (Input.GetKey (KeyCode.G) && tipoInter == 1) {
			Paga ();
		}
		if(statusBonusBau == 0 && !ganhoSena && !ganhoBomba && Input.GetKeyDown(interfController.interf[tipoInter, 10])){
				lastActivity = 0;
				Jogar ();
		}
		if (variaveis.curScene != variaveis.mainScene || TemBonus) {
			return;
		}
		if (sPgt && !Input.GetKeyDown (interfController.interf[tipoInter, 11])) {
			return;
		}
		if (Input.GetKeyDown(interfController.interf[tipoInter, 6])) {
			lastActivity = 0;
			Tabela_Click();
		}
		if (Input.GetKeyDown(interfController.interf[tipoInter, 12])) {
			StartCoroutine (VerLeitura ());
		}

		// The first key comes from interfController's table and the second from this class's own
		// interf table.
		if (Input.GetKey (interfController.interf[tipoInter, 1]) && Input.GetKey (interf[tipoInter, 5])) {
				menuClik ();
		}
		
		// On interface 1 the pay key must be held; Update fires Paga after 3 s.
		if (Input.GetKey (interfController.interf[tipoInter, 11]) && tipoInter == 1) {
			pressing = true;
		} else {
			pressing = false;
		}
		// On interface 0 the held pay key calls Paga on every frame, so the screen opens and the
		// cash-out follows on the next frame.
		if (Input.GetKey (interfController.interf[tipoInter, 11]) && tipoInter == 0)
		{
			Paga ();
		}
		if (Input.GetKeyUp (interfController.interf[tipoInter, 11]))
		{
			UnityEngine.Debug.Log("Zernado o tempo");
			tempoTecla = 3f;
		}

		if (Input.GetKeyDown (interfController.interf[tipoInter, 8])) {
			lastActivity = 0;
			apmClick ();
		}  
		
		if (Input.GetKeyDown (interfController.interf[tipoInter, 7])) {
			lastActivity = 0;
			jAutoClick();
		}
		if (Input.GetKeyDown (interfController.interf[tipoInter, 9])) {
			lastActivity = 0;
			Aposta();
			if(nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger"){
				this.verificaApSena();
			} 
			
		}
		if (Input.GetKeyDown (interfController.interf[tipoInter, 1])) {
			if (!jogando && !jogaAuto) {
				setLines (1);
				if(nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger"){
				this.verificaApSena();
			} 
			} else if (!jogaAuto && jogando && rodando () && podeFrear) {
				rolos [0].StopAnimation ();
				rolo [0] = false;
			}
		}
		if (Input.GetKeyDown (interfController.interf[tipoInter, 2])) {
			
			if (!jogando && !jogaAuto) {
				setLines (5);
				if(nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger"){
				this.verificaApSena();
			} 
			} else if (!jogaAuto && jogando && rodando () && podeFrear) {
				rolos [1].StopAnimation ();
				rolo [1] = false;
			}
		}
		if (Input.GetKeyDown (interfController.interf[tipoInter, 3])) {
			if (!jogando && !jogaAuto) {
				setLines (9);
				if(nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger"){
				this.verificaApSena();
			} 
			} else if (!jogaAuto && jogando && rodando () && podeFrear) {
				rolos [2].StopAnimation ();
				rolo [2] = false;
			}
		}
		if (Input.GetKeyDown (interfController.interf[tipoInter, 4])) {
			if (!jogando && !jogaAuto) {
				setLines (15);
				if(nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger"){
				this.verificaApSena();
			} 
			} else if (!jogaAuto && jogando && rodando () && podeFrear) {
				rolos [3].StopAnimation ();
				rolo [3] = false;
			}
		}
		if (Input.GetKeyDown (interfController.interf[tipoInter, 5])) {
			if (!jogando && !jogaAuto) {
				setLines (this.gameLines);
				if(nomeDaCena == "AmazoniaFantasy" || nomeDaCena == "Tiger"){
				this.verificaApSena();
			} 
			} else if (!jogaAuto && jogando && rodando () && podeFrear) {
				rolos [4].StopAnimation ();
				rolo [4] = false;
			}
		}
	}

	/// <summary>
	/// Joystick buttons 0 to 6 add 100, 200, 500, 1000, 2000, 5000 or 10000 cents. Because the
	/// checks are chained with else, at most one is handled per frame.
	/// </summary>
	void interJoy ()
	{

		if (Input.GetKeyDown (KeyCode.Joystick1Button0) && !this.temCredito) {
			script_hardLock.txtValor.text = "R$ 1,00";
			StartCoroutine(piscaNoteiro());
			this.poeCredito (100);
		} else if (Input.GetKeyDown (KeyCode.Joystick1Button1) && !this.temCredito) {
			script_hardLock.txtValor.text = "R$ 2,00";
			StartCoroutine(piscaNoteiro());
			this.poeCredito (200);
		} else if (Input.GetKeyDown (KeyCode.Joystick1Button2) && !this.temCredito) {
			script_hardLock.txtValor.text = "R$ 5,00";
			StartCoroutine(piscaNoteiro());
			this.poeCredito (500);
		} else if (Input.GetKeyDown (KeyCode.Joystick1Button3) && !this.temCredito) {
			script_hardLock.txtValor.text = "R$ 10,00";
			StartCoroutine(piscaNoteiro());
			this.poeCredito (1000);
		} else if (Input.GetKeyDown (KeyCode.Joystick1Button4) && !this.temCredito) {
			script_hardLock.txtValor.text = "R$ 20,00";
			StartCoroutine(piscaNoteiro());
			this.poeCredito (2000);
		} else if (Input.GetKeyDown (KeyCode.Joystick1Button5) && !this.temCredito) {
			script_hardLock.txtValor.text = "R$ 50,00";
			StartCoroutine(piscaNoteiro());
			this.poeCredito (5000);
		} else if (Input.GetKeyDown (KeyCode.Joystick1Button6) && !this.temCredito) {
			script_hardLock.txtValor.text = "R$ 100,00";
			StartCoroutine(piscaNoteiro());
			this.poeCredito (10000);
		}
	}

	/// <summary>
	/// Shows the bill-acceptor display for 4 s, stops auto play and tells the hardware lock about
	/// the insert.
	/// </summary>
	IEnumerator piscaNoteiro(){
		jogaAuto = false;
		script_hardLock.noteiro.SetActive(true);
		script_hardLock.temCredito = true;
		script_hardLock.InsertCredit();
		yield return new WaitForSeconds(4f);
		script_hardLock.noteiro.SetActive(false);
		script_hardLock.txtValor.text = "R$ 0,00";
		script_hardLock.temCredito = false;
	}

	/// <summary>
	/// With any bonus counter set, it marks a bonus pending, stops auto play and opens a bonus
	/// after 0.5 s if none is showing; otherwise it clears TemBonus.
	/// </summary>
	public IEnumerator checkBonus ()
	{
		if (this.bonusToCall [0] > 0 || this.bonusToCall [1] > 0 || this.bonusToCall [2] > 0 || this.bonusToCall [3] > 0	|| this.bonusToCall [4] > 0 || this.bonusToCall [5] > 0) {
			this.TemBonus = true;
			jogaAuto = false;
			yield return new WaitForSeconds (0.5f);
			if (!this.bonusShow) {
				this.CallBonus ();
			}
		} else {
			this.TemBonus = false;
		}
	}

	/// <summary>
	/// Row 0 and row 1 hold the two key layouts. Columns 1 to 5 are line or reel-stop keys, 6 pay
	/// table, 7 auto play, 8 max bet, 9 bet, 10 play, 11 pay, 12 reading screen and 13 credit.
	/// </summary>
	public void interfaceHallo(){
		interf = new KeyCode[2, 30];
        //HALLO
        interf[0, 1] = KeyCode.Y;
        interf[0, 2] = KeyCode.J;
        interf[0, 3] = KeyCode.H;
        interf[0, 4] = KeyCode.M;
        interf[0, 5] = KeyCode.N;
        interf[0, 6] = KeyCode.T;
        interf[0, 7] = KeyCode.V;
        interf[0, 8] = KeyCode.F;
        interf[0, 9] = KeyCode.G;
        interf[0, 10] = KeyCode.B;
        interf[0, 11] = KeyCode.R;
        interf[0, 12] = KeyCode.Alpha4; //pagina de fichas
        interf[0, 13] = KeyCode.P;       //credito by keyboard

        //CASA
        interf[1, 1] = KeyCode.Alpha1;
        interf[1, 2] = KeyCode.Alpha2;
        interf[1, 3] = KeyCode.Alpha3;
        interf[1, 4] = KeyCode.Alpha4;
        interf[1, 5] = KeyCode.Alpha5;
        interf[1, 6] = KeyCode.H;
        interf[1, 7] = KeyCode.U;
        interf[1, 8] = KeyCode.F;
        interf[1, 9] = KeyCode.A;
        interf[1, 10] = KeyCode.J;
        interf[1, 11] = KeyCode.R;
        interf[1, 12] = KeyCode.End;
        interf[1, 13] = KeyCode.P;
	}

	/// <summary>
	/// Opens only the first bonus with a nonzero counter, in index order. Its exit clears that
	/// counter and calls checkBonus, which brings up the next one.
	/// </summary>
	public void CallBonus ()
	{
		this.bonusShow = true;
		int bonus = 0;
		if (this.bonusToCall [0] > 0) {
			this.ShowMorango ();
			bonus = 1;
		} else if (this.bonusToCall [1] > 0) {
			this.bonusShow = true;
			StartCoroutine (ShowCaldeirao ());
			bonus = 1;
		} else if (this.bonusToCall [2] > 0) {
			this.ShowRoleta ();
			bonus = 1;
		} else if (this.bonusToCall [3] > 0) {
			this.ShowDados ();
			bonus = 1;
		} else if (this.bonusToCall [4] > 0) {
			this.ShowSinuca ();
			bonus = 1;
		} else if (this.bonusToCall [5] > 0) {
			this.ShowBOnca ();
			bonus = 1;
		}

		bonusShow = bonus == 1;

	}

	// Update is called once per frame
	void Update ()
	{
		// The HUD is redrawn before input so that each frame shows the state left by the previous
		// frame's keys and coroutines.
		ChamaJa ();
		dbase.SetRetencaoBonus (this.rentencaoBonus);

		// Holding the pay key for 3 s calls Paga once. travaTeclas stays set until release, which
		// resets the timer.
		if (this.pressing) {
			this.tempoTecla -= Time.deltaTime;
		} else {
			travaTeclas = false;
			tempoTecla = 3f;
		}
		if (this.tempoTecla < 0 && !this.travaTeclas) {
			travaTeclas = true;
		UnityEngine.Debug.Log("Pode zerar");
			Paga ();
		}

		// The first frame builds the HUD and random reels. start = 1 then enables drawing, and a
		// sleep timeout of -1 keeps the screen on.
		if (start == 0) {
			randSlot ();
			initRolos ();
			start = 1;
			Screen.sleepTimeout = -1;
		}

		// The no-credit indicator shows when credit is below 1 and no operator menu is open.
		ic.SetActive (credito < 1 && !menuOperadorAberto);

		if (start == 1) {
			dobra.SetActive (this.CanDouble);
		}


		this.onKey ();
		this.interJoy ();
	}

	/// <summary>
	/// Hides the HUD that initRolos bound for this line count while a bonus scene is shown; the
	/// choice of labels must match that mapping.
	/// </summary>
	public void limpaTela ()
	{
		if (gameLines == 20) {
			btnS.gameObject.active = false;
			lines.gameObject.active = false;
			txtAcum3.gameObject.active = false;
			txtAposta.gameObject.active = false;
			txtAposta2.gameObject.active = false;
			txtCredito.gameObject.active = false;
			txtLinha.gameObject.active = false;
			txtPago.gameObject.active = false;
			txtPremio.gameObject.active = false;
		} else if (gameLines == 25) {
			btnS.gameObject.active = false;
			lines.gameObject.active = false;
			txtAcum1.gameObject.active = false;
			if (nomeDaCena != "AmazoniaFantasy" && nomeDaCena != "Tiger") {
				txtAcum2.gameObject.active = false;
			}
			txtAcum3.gameObject.active = false;
			txtAposta.gameObject.active = false;
			txtAposta2.gameObject.active = false;
			txtCredito.gameObject.active = false;
			txtLinha.gameObject.active = false;
			txtPago.gameObject.active = false;
			txtPremio.gameObject.active = false;
		} else if (gameLines == 30) {
			btnS.gameObject.active = false;
			lines.gameObject.active = false;
			txtAcum1.gameObject.active = false;
			txtAcum2.gameObject.active = false;
			txtAcum3.gameObject.active = false;
			txtAcum4.gameObject.active = false;
			txtAposta.gameObject.active = false;
			txtAposta2.gameObject.active = false;
			txtCredito.gameObject.active = false;
			txtLinha.gameObject.active = false;
			txtPago.gameObject.active = false;
			txtPremio.gameObject.active = false;
		}
	}

	/// <summary>
	/// Restores the HUD hidden by limpaTela. The btnS button stays hidden in GameClassico.
	/// </summary>
	public void showTela ()
	{
			if (gameLines == 20) {
				if (SceneManager.GetActiveScene ().name != "GameClassico") {
					btnS.gameObject.active = true;
				} else {
					btnS.gameObject.active = false;
				}
				lines.gameObject.active = true;
				txtAcum3.gameObject.active = true;
				txtAposta.gameObject.active = true;
				txtAposta2.gameObject.active = true;
				txtCredito.gameObject.active = true;
				txtLinha.gameObject.active = true;
				txtPago.gameObject.active = true;
				txtPremio.gameObject.active = true;
			} else if (gameLines == 25) {
				if (SceneManager.GetActiveScene ().name != "GameClassico") {
					btnS.gameObject.active = true;
				} else {
					btnS.gameObject.active = false;
				}
				lines.gameObject.active = true;
				txtAcum1.gameObject.active = true;
				if (nomeDaCena != "AmazoniaFantasy" && nomeDaCena != "Tiger") {
					txtAcum2.gameObject.active = true;
				}
				txtAcum3.gameObject.active = true;
				txtAposta.gameObject.active = true;
				txtAposta2.gameObject.active = true;
				txtCredito.gameObject.active = true;
				txtLinha.gameObject.active = true;
				txtPago.gameObject.active = true;
				txtPremio.gameObject.active = true;
			} else if (gameLines == 30) {
				if (SceneManager.GetActiveScene ().name != "GameClassico") {
					btnS.gameObject.active = true;
				} else {
					btnS.gameObject.active = false;
				}
				lines.gameObject.active = true;
				txtAcum1.gameObject.active = true;
				txtAcum2.gameObject.active = true;
				txtAcum3.gameObject.active = true;
				txtAcum4.gameObject.active = true;
				txtAposta.gameObject.active = true;
				txtAposta2.gameObject.active = true;
				txtCredito.gameObject.active = true;
				txtLinha.gameObject.active = true;
				txtPago.gameObject.active = true;
				txtPremio.gameObject.active = true;
			}
	}

	void linhaDemo ()
	{
		if (variaveis.curScene == variaveis.mainScene) {
			if (lineTest == gameLines) {
				lineTest = 0;
				ShowTabela ();
			} else {
				TestaLinha (lineTest);
				lineTest++;

			}
		}
	}

	void monitCred ()
	{
		// Demo mode starts only when neither credit nor generator bonus is left.
		if (!demoMode && (credito+gen.nBonus) < 1) {
			DemoDisplay ();
		}
	}

	void monitIncremento(){
		if(dbase.GetIncSlot(1) >= 10000f){
			dbase.SetIncSlot(1, 0f);
		}
	}

	/// <summary>
	/// poeCredito and realtimeServer credit cancel the linhaDemo repeat.
	/// </summary>
	void DemoDisplay ()
	{
		if (variaveis.curScene == variaveis.mainScene && (credito+gen.nBonus) < 1 && !pgAgendado && !jogando) {
			demoMode = true;
			InvokeRepeating ("linhaDemo", 1f, 1f);
		}
	}

	public void TestaLinha (int l)
	{
		for (int i = 0; i < gameLines; i++) {
			linhas [i] = false;
			lcut [i].SetActive (false);	
		}
		linhas [l] = true;
		lcut [l].SetActive (true);
	}

	/// <summary>
	/// Every 60 s, and only while the database holds no credit, fetches a '#'-separated parameter
	/// list. Fields tied to a version number are applied only when that number is newer than
	/// lastversion. Initial and maximum jackpot values, acupor, difficulty and settings are applied
	/// on every good reply. A field that fails to parse throws out of this coroutine, which ends
	/// the loop.
	/// </summary>
	private IEnumerator SincronizarParametros ()
	{
		while (true) {

			if (this.dbase.GetCredito () == 0) {
				//o servidor envia somente parametro quando não existe crédito.
				string url = Configs.Instance.Server.Address + "verificar_parametros.php?idprod=" + this.dispositivo;
				WWW www = new WWW (url);
				yield return www;
				if (string.IsNullOrEmpty (www.error)) {
					string text = www.text;
					string[] parts = text.Split ('#');
					int newVersion = int.Parse (parts [0]);
						// Newer parameters set the sena and bomb accumulators, the interface type,
						// the four progressives, the maximum bet and the labels. The version is
						// then stored in PlayerPrefs so it survives a restart.
						if (newVersion > this.lastversion) {
							this.dbase.SetAcumMinSena ((int)double.Parse (parts [66]));
							this.dbase.SetAcumAtuSena ((int)double.Parse (parts [67]));
							this.dbase.SetAcumMaxSena ((int)double.Parse (parts [68]));
							this.dbase.SetAcumMinBomba ((int)double.Parse (parts [69]));
							this.dbase.SetAcumAtuBomba ((int)double.Parse (parts [70]));
							this.dbase.SetAcumMaxBomba ((int)double.Parse (parts [71]));
							this.dbase.SetTipoInterf ((int)double.Parse(parts [72]));
							this.tipoInter = this.dbase.GetTipoInterf();

						this.acumMin = (double.Parse (parts [4]));
						this.acumMed = (double.Parse (parts [7]));
						this.acumMax = (double.Parse (parts [10]));
						this.acumMax2 = (double.Parse (parts [15]));
						this.dbase.SetAcumulado (0, acumMin);
						this.dbase.SetAcumulado (1, acumMed);
						this.dbase.SetAcumulado (2, acumMax);
						this.dbase.SetAcumulado (3, acumMax2);
						// Fields 22 and 21 are multiplied by 100 before storage, for example 1.5
						// becomes 150.
						this.dbase.SetAcum6Max ((double.Parse (parts [22]) * 100));
						this.dbase.SetAcumulado (5, (double.Parse (parts [21]) * 100));
						this.dbase.SetApMax (int.Parse (parts [25]));
						if (this.txtAcum1) {
							this.txtAcum1.text = this.acumMin.ToString ("F2").Replace (".", ",");
						}
						if (this.txtAcum2) {
							this.txtAcum2.text = this.acumMed.ToString ("F2").Replace (".", ",");
						}
						if (this.txtAcum3) {
							this.txtAcum3.text = this.acumMax.ToString ("F2").Replace (".",",");
						}
						if (this.txtAcum4) {
							this.txtAcum4.text = this.acumMax2.ToString ("F2").Replace (".",",");
						}
						if(this.txtAcumSena){
							this.txtAcumSena.text = this.acumSena.ToString("F2").Replace(".",",");
						}
						this.lastversion = newVersion;
						PlayerPrefs.SetInt("lastversion", lastversion);
					} else {
						UnityEngine.Debug.Log ("NOVO PARAMETRO RECEBIDO IGNORADO");
					}

					this.dbase.SetAcum1Ini (double.Parse (parts [3]));
					this.dbase.SetAcum2Ini (double.Parse (parts [6]));
					this.dbase.SetAcum3Ini (double.Parse (parts [9]));
					this.dbase.SetAcum4Ini (double.Parse (parts [14]));
					this.dbase.SetAcum1Max (double.Parse (parts [5]));
					this.dbase.SetAcum2Max (double.Parse (parts [8]));
					this.dbase.SetAcum3Max (double.Parse (parts [11]));
					this.dbase.SetAcum4Max (double.Parse (parts [16]));
					this.dbase.SetAcumulado (4, double.Parse (parts [19]));
					this.dbase.SetAcuPor (double.Parse (parts [12]));

				// A new difficulty, or field 29 equal to 1, clears the virtual counters before the
				// new difficulty is stored.
				bool trocou = this.dbase.dificul() != int.Parse(parts[1]);
				bool zerar = int.Parse(parts[29]) == 1;
				

				// Se mudar um valor então zera tudo e continua os cálculos
				if(trocou || zerar)
				{
					GlobalDatabase.Instance.ClearVirtual( this.dbase );
				}
				this.dbase.SetDificul (int.Parse (parts [1])); //DIFICULDADE	

				this.dbase.SetCreditosPorTeclado (int.Parse (parts [23]) == 1);
				this.dbase.SetCentavosBingo (int.Parse (parts [24]));
				this.dbase.SetMatematicaSlot (int.Parse (parts [30]));
				this.dbase.SetModoSlot (int.Parse (parts [31])); //FIXO-VARIAVEL
				this.dbase.SetTipoSys (int.Parse (parts [64]));
				this.dbase.SetTipoTela (int.Parse (parts [65]));
				this.dbase.SetTipoInterf ((int)double.Parse(parts [72]));
				this.tipoInter = this.dbase.GetTipoInterf();
					PlayerPrefs.SetString("GamesPassword",parts [73]);

					// The lock state from the server is not applied while a jackpot lock is still
					// waiting for confirmation (-1).
					if(this.dbase.GetDestrava() != -1){
					this.dbase.SetDestrava (int.Parse (parts [13]));
					}

					this.acumSena = this.dbase.GetAcumAtuSena ();
					UnityEngine.Debug.Log ("Acum Atu Bomba:> " + this.dbase.GetAcumAtuBomba ().ToString ());
				} else {
					UnityEngine.Debug.Log ("WWW Error: " + www.error);
				}
			}
			yield return new WaitForSeconds (60f);
		}
	}

	private IEnumerator VerificaAtivo ()
	{
		while (true) {
			yield return new WaitForSeconds (2f);
		}
	}

/// <summary>
/// Every 6 s, whatever the credit, it refreshes retention, bonus difficulty and maximum bet unless
/// a jackpot lock is pending. It then starts the scratch-card bonus when the server enables it and
/// the machine has credit, no bonus and no prize count running.
/// </summary>
private IEnumerator SincronizarMeuParametros ()
	{
		while (true) {

		string url = Configs.Instance.Server.Address + "verificar_parametros.php?idprod=" + this.dispositivo;
		WWW www = new WWW (url);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			this.lastSync = 0;
			string text = www.text;
			string[] parts = text.Split ('#');
			if (this.dbase.GetDestrava () != -1) {

				this.dbase.SetRetencaoSlot (int.Parse (parts [32]));
				this.dbase.SetDificulBonus (int.Parse (parts [33]));
				this.dbase.SetApMax (int.Parse (parts [25]));
				this.confAposta = this.dbase.GetApMax ();
				if(float.Parse(parts[63]) > 0 )
				{
					valorBonusBau = float.Parse(parts[63]);
				}
			
				this.statusBonusBau = int.Parse(parts[62]);
				StatsParameters.Save();
				if(this.statusBonusBau == 1 && !this.bonusShow && !this.TemBonus &&	this.credito > 0 && this.valorBonusBau > 0 && !this.pagandoPremio)
				{
				
					jogaAuto = false;
					StartCoroutine(TravarBonusBau());
				}
			}
		}
		yield return new WaitForSeconds (6f);
		}
	}

	/// <summary>
	/// Stores -1 first so that Start resumes the request after a restart. It retries every second
	/// until the reply is exactly "OK", then stores 0.
	/// </summary>
	private IEnumerator TravarAcumulado ()
	{ 
		if (this.dbase.GetDestrava () != -1) {
			this.dbase.SetDestrava (-1);
		}
		string url = Configs.Instance.Server.Address + "travar_acumulado.php?idprod=" + this.dispositivo;
		while (true) {
			UnityEngine.Debug.Log("Travando...");
			WWW www = new WWW (url);
			yield return www;
			if (!string.IsNullOrEmpty (www.error)) {
				UnityEngine.Debug.Log ("WWW Error: " + www.error);
			} else {
				if (www.text.Equals ("OK")) {
					break;
				}
				UnityEngine.Debug.Log ("Server Error: " + www.text);
			}
			yield return new WaitForSeconds (1f);
		}
		UnityEngine.Debug.Log ("Travado!");
		this.dbase.SetDestrava (0);
	}

	/// <summary>
	/// Retries every second until the server answers "OK", then opens the scratch card.
	/// </summary>
	private IEnumerator TravarBonusBau ()
	{
		string url = Configs.Instance.Server.Address + "travar_bonus_bau.php?idprod=" + this.dispositivo;
		while (true) {
			UnityEngine.Debug.Log("Travando...");
			WWW www = new WWW (url);
			yield return www;
			if (!string.IsNullOrEmpty (www.error)) {
				UnityEngine.Debug.Log ("WWW Error: " + www.error);
			} else {
				if (www.text.Equals ("OK")) {
					this.ShowRaspadinha();
					break;
				}
				UnityEngine.Debug.Log ("Server Error: " + www.text);
			}
			
			yield return new WaitForSeconds (1f);
		}
		UnityEngine.Debug.Log ("Travado Bonus Bau!");
	}

	/// <summary>
	/// Every 6 s it reports the four progressives and the parameter version. Reply field 1 "OFF"
	/// blocks the machine, and field 3 updates the lock state. Field 0 is either "SC" or remote
	/// credit in whole units, so "5" adds 500 cents; -7 starts Paga instead.
	/// </summary>
	private IEnumerator realtimeServer ()
	{
		while (true) {
			string url = 
				Configs.Instance.Server.Address + "verificar_realtime.php?idprod=" + this.dispositivo +
				"&acum1=" + this.acumMin.ToString () +
					"&acum2=" + this.acumMed.ToString () +
					"&acum3=" + this.acumMax.ToString () +
					"&acum4=" + this.acumMax2.ToString () +
					"&dispversion=" + this.lastversion;
			WWW www = new WWW (url);
			yield return www;
			if (string.IsNullOrEmpty (www.error)) {
				this.lastSync = 0;
				string text = www.text;
				// Errors while reading the reply are logged here and polling continues.
				try {
				string[] parts = text.Split ('#');
				//Atualiza status on/off
				if (parts [1] == "OFF") {
					variaveis.curScene = variaveis.mainScene;
					SceneManager.UnloadSceneAsync (SceneManager.GetActiveScene ());
					SceneManager.LoadScene ("Bloqueado");
				} else {
					if (this.dbase.GetDestrava () != -1) {
						this.dbase.SetDestrava (int.Parse (parts [3]));
					}
				}
				//Atualiza crédito remoto
				if (!(parts [0] == "SC")) {
					this.lastActivity = 0;
					int tmpCred = int.Parse (parts [0]);
					if (tmpCred > 0) {
						if (this.sPgt) {
							this.Paga ();
						}
						base.CancelInvoke ("linhaDemo");
						this.limpaLinhas ();
						this.demoMode = false;
						tmpCred *= 100;
						this.credito += tmpCred;
						this.dbase.InsertCreditsFromExternal (tmpCred);
					}
					if (tmpCred == -7) {
						this.Paga ();
					}
				}
				} catch (Exception e) {
					UnityEngine.Debug.Log ("Realtime reply error: " + e.Message);
				}
			} else {
				// About 61 failed requests in a row (61 × 5 = 305) switch to the Bloqueado scene.
				this.lastSync += 5;
				if (this.lastSync > 300) {
					variaveis.curScene = variaveis.mainScene;
					SceneManager.UnloadSceneAsync (SceneManager.GetActiveScene ());
					SceneManager.LoadScene ("Bloqueado");
				}
				UnityEngine.Debug.Log ("WWW Error: " + www.error);
			}
			yield return new WaitForSeconds (6f);
			if (this.credito <= 0) {
				this.lastActivity += 6;
			}
			// Without credit, about 84 polls of idling (84 × 6 = 504) reload the main scene.
			if (this.lastActivity > 503 && this.credito <= 0) {
				variaveis.curScene = variaveis.mainScene;
				SceneManager.UnloadSceneAsync (SceneManager.GetActiveScene ());

				SceneUtils.LoadMainScene();
			}
		}
	}

	IEnumerator telaIni(){
		yield return new WaitForSeconds(5f);
		telaInicial.SetActive(false);
	}

	// Insert Credits by hardLock
	public void InsertCredits (int valor)
	{
		// Maps hardware-lock codes 1 to 7 to 1, 2, 5, 10, 20, 50 or 100 units and adds 100 cents
		// per unit through poeCredito; code 3 gives 5 calls, or 500 cents. Any other code is used
		// as the unit count itself.
		temCredito = true;
		if (valor == 1) {
			valor = 1;
		} else if (valor == 2) {
			valor = 2;
		} else if (valor == 3) {
			valor = 5;
		} else if (valor == 4) {
			valor = 10;
		} else if (valor == 5) {
			valor = 20;
		} else if (valor == 6) {
			valor = 50;
		} else if (valor == 7) {
			valor = 100;
		}

		for(int i=0; i<valor; i++){
			poeCredito(100);
		}
		temCredito = false;
		valor = 0;
	}

	public int GetPremio ()
	{
		return premio;
	}

	/// <summary>
	/// SetPremio, IncreasePremio and ResetPremio all write the prize through to PlayerPrefs at
	/// once.
	/// </summary>
	public void SetPremio (int valor)
	{
		premio = valor;
		SavePremio ();
	}

	public void IncreasePremio (int valor)
	{
		premio += valor;
		SavePremio ();
	}

	public void ResetPremio ()
	{
		// Restores the one-cent-per-tick count that joga may have switched off.
		this.tempoPagando = 0.04f;
		premio = 0;
		SavePremio ();
	}

	private void SavePremio ()
	{
		// Save flushes PlayerPrefs to storage on every change, not only at shutdown.
		PlayerPrefs.SetInt ("hallo-premio", premio);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// The operator menu opens only when there is no spin and no auto play.
	/// </summary>
	public void AbreMenuOperador ()
	{
		if (!jogaAuto && !jogando) {
			menuOperadorAberto = true;
			menuOperador.SetActive (true);
		}
	}

	public void FechaMenuOperador ()
	{
		menuOperadorAberto = false;
		menuOperador.SetActive (false);
	}

	public void AbreMenuCredito ()
	{
		// Submenus keep menuOperadorAberto set so the no-credit indicator stays hidden until
		// FechaMenuOperador.
		menuOperadorAberto = true;
		menuOperador.SetActive (false);
		menuCredito.SetActive (true);
	}

	public void FechaMenuCredito ()
	{
		menuCredito.SetActive (false);
		menuOperadorAberto = true;
		menuOperador.SetActive (true);
	}

	public void AbreMenuPagamento ()
	{
		menuOperadorAberto = true;
		menuOperador.SetActive (false);
		menuPagamento.SetActive (true);
	}

	public void FechaMenuPagamento ()
	{
		menuPagamento.SetActive (false);
		menuOperadorAberto = true;
		menuOperador.SetActive (true);
	}
	/// <summary>
	/// Turns the pulse count into cents: 1 → 100, 2 → 200, 3 → 500, 4 → 1000, 5 → 2000, 6 → 5000, 7
	/// → 10000; any other count adds nothing. After one second it books eFix directly, without
	/// waiting for preFix, and clears the count.
	/// </summary>
	public IEnumerator checkCredit(){
		temPulso = false;
		tempoCredito = 2f;
		if(pulsos == 1){
			poeCredito(100);
		} else if (pulsos == 2){
			poeCredito (200);
		} else if (pulsos == 3){
			poeCredito (500);
		}
		if (pulsos == 4){
			poeCredito (1000);
		}
		if (pulsos == 5){
			poeCredito (2000);
		}
		if (pulsos == 6){
			poeCredito (5000);
		}
		if (pulsos == 7){
			poeCredito (10000);
		}
		yield return new WaitForSeconds(1f);
		FixEntrada();
		pulsos = 0;
	}

}
