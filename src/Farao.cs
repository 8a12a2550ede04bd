/*
 * Runs a four-card bingo round and its money flow. Start picks a culture, loads credits and the
 * jackpot from Database, deals the cards through setNumeros and calls Reset. Joga charges the bet
 * and starts Sorteia, which draws 33 balls in two phases and then calls check_Premio. check_Premio
 * totals the card wins and may switch into extra-ball mode, where each btTurbo press buys one ball
 * through doExtra, up to 42 balls. paga moves the prize into credits and resets the table. Update
 * polls the server, the keyboard and the on-screen texts every frame, and most credit changes are
 * written back to dbase as they happen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Globalization;



/// <summary>
/// Holds the round state that the other methods share: curBall indexes bolas, Jogou marks a round
/// in progress, temExtra marks extra-ball mode, modoAuto marks auto play, and premio holds the
/// prize not yet paid.
/// </summary>
public class Farao : MonoBehaviour {

		/// <summary>
		/// Jackpot in hundredths of the currency unit, since drawTexts divides it by 100 before
		/// formatting it.
		/// </summary>
		public double acumMin;
		public Database dbase;
    	/// <summary>
    	/// Rate applied in SetAcumulado: each credit wagered adds acupor/100 to the jackpot.
    	/// </summary>
    	public double acupor;

		/// <summary>
		/// Credits inserted but not yet committed, fraction included, waiting for FixEntrada.
		/// </summary>
		public double eFix=0;

		/// <summary>
		/// Steps left in the preFix countdown before pending credits are committed. poeCredito sets
		/// it back to 33, so a burst of insertions is committed as one sum.
		/// </summary>
		public int waiter=0;

		/// <summary>
		/// Default currency culture, replaced in Start when the stored country matches one of the
		/// listed countries.
		/// </summary>
		public CultureInfo ci= CultureInfo.CreateSpecificCulture("PT-BR");

        public int curAposta = 1;

        /// <summary>
        /// Whether each card is in play. Drawn balls are checked only against active cards.
        /// </summary>
        public bool cart1a;
        public bool cart2a;
        public bool cart3a;
        public bool cart4a;

        /// <summary>
        /// Set once a prize is paid, so doExtra and btTurbo stop selling balls until Reset clears
        /// it.
        /// </summary>
        public bool anular;

        public GameObject btnJoga;
        public GameObject btnTurbo;
        public GameObject btnAposta;
        public GameObject btnTroca;
        public GameObject btnAuto;
        public GameObject btnMenu;

        /// <summary>
        /// Allows one extra-ball purchase at a time. doExtra clears it 0.5 s after it runs.
        /// </summary>
        public bool comprou;

        public GameObject pgtScreen;
    	public Text pgtCredito;
    	public Text pgtDinheiro;
        /// <summary>
        /// True while the payout screen is shown. The next RetirarPagamento call then cashes out.
        /// </summary>
        public bool sPgt;
    	ServerGame server;
        /// <summary>
        /// Clicks counted by pagamentoClick. The third click opens the payout screen.
        /// </summary>
        public int cliques;

        /// <summary>
        /// Draw order for the round. Sorteia replaces it with the raffle list, and curBall indexes
        /// it.
        /// </summary>
        public int[] bolas = new int[60];
		/// <summary>
		/// Pool of numbers 1..90 that is shuffled to deal the cards.
		/// </summary>
		public int[] numeros = new int[90];

		public string pais;

		/// <summary>
		/// Bet per card. Aposta cycles it through 1..10.
		/// </summary>
		public int aposta=1;
    	/// <summary>
    	/// Number of active cards, kept between 1 and 4 by onClick.
    	/// </summary>
    	public int cartelas = 4;
    	public int creditos = 5000;

	  	public GameObject Cartela1, Cartela2, Cartela3, Cartela4;
		public Text txtSorteado;
		public GameObject e_painel;


	    public bool firstExtra = false;

    	public cartelaFarao cart_script1;
		public cartelaFarao cart_script2;
		public cartelaFarao cart_script3;
		public cartelaFarao cart_script4;

    	/// <summary>
    	/// Balls drawn so far: 30 after the first phase, 33 when the main draw ends, and up to 42
    	/// with extra balls.
    	/// </summary>
    	public int curBall = 0;
    	public bool limpo;

		public GameObject bola;
	    public GameObject bola2;
	    public GameObject bola3;

		/// <summary>
		/// Resting x of the extra panel, recorded in Start and restored whenever the panel closes.
		/// </summary>
		public float pnx;

        public bool pagando;

        public GameObject bar;

		public bool Jogou = false;
		public bool modoAuto = false;
		public GameObject clone;
		public GameObject bolasFrame;
		/// <summary>
		/// Cycles 0, 1, 2 to choose which ball prefab doClone copies.
		/// </summary>
		public int vez;
		public bool painel_aberto;

		public GameObject divider;

		/// <summary>
		/// Set once setNumeros has dealt the cards. Every button handler returns early until then.
		/// </summary>
		private bool cardsStarted = false;
		public RaffleManager raffleManager;

		// Start é executada a partir da primeira frame que o script está ativo
		IEnumerator Start() {

        // GameObject.Find only returns active objects, so the payout screen is looked up before it
        // is hidden.
        pgtScreen = GameObject.Find("pagamento");
			pgtScreen.SetActive(false);

        server = GetComponent<ServerGame>();

        raffleManager = new PharaosRaffleManager();

    	// An empty or unlisted country keeps the pt-BR culture set by the field initializer.
    	pais = PlayerPrefs.GetString("Country", string.Empty);
        if (pais == "Brazil") {
            ci = CultureInfo.CreateSpecificCulture("pt-BR");
        } else if (pais == "Portugal"){
            ci = CultureInfo.CreateSpecificCulture("pt-PT");
        } else if (pais == "Spain") {
            ci = CultureInfo.CreateSpecificCulture("es-ES");
		} else if (pais == "France") {
            ci = CultureInfo.CreateSpecificCulture("fr-FR");
        } else if (pais == "England") {
            ci = CultureInfo.CreateSpecificCulture("en-GB");
        } else if (pais == "Germany"){
            ci = CultureInfo.CreateSpecificCulture("de-DE");
        }

				variaveis.path = Application.persistentDataPath + "/entrada.xml";
				variaveis.path2 = Application.persistentDataPath + "/saidas.xml";

				podeJogar = true;
      	dbase = new Database();
        // GetDbValues writes to raffleManager, so it has to run after raffleManager is created
        // above.
        GetDbValues();

      	cart_script1 = Cartela1.GetComponent<cartelaFarao>();
      	cart_script2 = Cartela2.GetComponent<cartelaFarao>();
      	cart_script3 = Cartela3.GetComponent<cartelaFarao>();
      	cart_script4 = Cartela4.GetComponent<cartelaFarao>();

       	// somaAposta, called a few lines below, uses apCtrl, so it is fetched first.
       	apCtrl=apTab.GetComponent<ApostaCtrl>();

        cart1a = true;
        cart2a = true;
        cart3a = true;
        cart4a = true;

        fundo1.SetActive(false);
        fundo2.SetActive(false);
        fundo3.SetActive(false);
        fundo4.SetActive(false);
        bar.SetActive(false);

        for (int i = 0; i < 9; i++) {
            extraGratis[i].SetActive(false);
        }

        somaAposta();

        yield return new WaitForSeconds(0.1f);

		StartCoroutine(setNumeros());

        // setNumeros has only run up to its first yield at this point. The arrays are rebuilt
        // here, numeros is filled with 1..90, and Reset shuffles it, so the cards are dealt from
        // this fresh, shuffled pool when setNumeros resumes.
        bolas = new int[60];
		numeros = new int[90];

		for (int i = 0; i < 90; i++) {
			numeros[i] = i + 1;
		}
		pnx = e_painel.transform.localPosition.x;

        		Reset();
    }

		/// <summary>
		/// Feeds the wagered credits n into the jackpot. Example: n = 12 and acupor = 5 add 0.6.
		/// The cap is tested before the addition, so one addition can take acumMin past acum6max.
		/// Each card shows Ceiling(acumMin)/aposta truncated; 1000.4 at aposta 2 gives 1001/2 =
		/// 500.
		/// </summary>
		public void SetAcumulado(int n){

			double dn = n;

			if(acumMin < dbase.acum6max){
				acumMin = acumMin + ((dn/100)*acupor);
			}

			// The jackpot is stored in Database slot 5, the same slot GetDbValues reads.
			dbase.SetAcumulado(5, acumMin);

			raffleManager.AccumulatedReward = (int) acumMin;
			double num=((Math.Ceiling(acumMin))/aposta);

			cart_script1.setAcumulado((int)num);
			cart_script2.setAcumulado((int)num);
			cart_script3.setAcumulado((int)num);
			cart_script4.setAcumulado((int)num);
		}

		/// <summary>
		/// Reloads credits, the jackpot and its rate from the database. RetirarPagamento also calls
		/// it after a cash-out.
		/// </summary>
		public void GetDbValues() {
			dbase.GetAdmin();
        	creditos = (int) dbase.GetCreditoBingo();
			 acumMin = dbase.GetAcumulado(5);

    	    acupor = dbase.acupor;

			raffleManager.AccumulatedReward = (int) acumMin;
		}

		/// <summary>
		/// Update starts this every frame, so the server value is read continually, each read 0.5 s
		/// after it was scheduled. A positive value becomes credits, and -7 runs the payout flow.
		/// resetValor clears the value once it has been handled.
		/// </summary>
		public IEnumerator onServer(){

			yield return new WaitForSeconds(.5f);
			int retorno = (int)server.getValor();

			if(retorno>0){
				creditos = creditos + retorno;
				dbase.InsertCreditsBingoFromExternal(retorno);
				server.resetValor();
			}else
			if(retorno==-7){
				server.resetValor();
				RetirarPagamento();
			}
		}

  		/// <summary>
  		/// paga credits the prize before its first yield, so the credits are stored before the menu
  		/// scene loads.
  		/// </summary>
  		void showMenu() {
			StartCoroutine(paga());
			raffleManager.FinishGame();
			SceneUtils.LoadGameMenu(false);
  		}

  		/// <summary>
  		/// Play and turbo are locked only while a round runs. The auto button stays usable in auto
  		/// mode so auto play can be switched off.
  		/// </summary>
  		void desableButton(){
  			if (Jogou){
      			btnJoga.GetComponent<Button>().interactable = false;
      			btnTurbo.GetComponent<Button>().interactable = false;
  			}
  			if (!modoAuto){
          		btnAuto.GetComponent<Button>().interactable = false;
  			}
      		btnAposta.GetComponent<Button>().interactable = false;
      		btnTroca.GetComponent<Button>().interactable = false;
  		}

  		/// <summary>
  		/// In auto mode only the auto button is re-enabled, and bet and card changes stay locked.
  		/// </summary>
  		void enableButton(){
      		btnAuto.GetComponent<Button>().interactable = true;
  		    if (modoAuto) return;
      		btnAposta.GetComponent<Button>().interactable = true;
      		btnTroca.GetComponent<Button>().interactable = true;
  		}

	    /// <summary>
	    /// Bet goes 1, 2, …, 10 and then wraps back to 1.
	    /// </summary>
	    void Aposta() {
    	    if (aposta < 10) {
        	    aposta++;
      	    } else aposta = 1;

  	      somaAposta();
      	}

      	/// <summary>
      	/// Cost of one round: aposta × cartelas.
      	/// </summary>
      	public int ValorAposta;
      	/// <summary>
      	/// Prize not yet paid. It is also stored in PlayerPrefs through SetPremio.
      	/// </summary>
      	public int premio;

	    public ApostaCtrl apCtrl;
	    public GameObject apTab;

      	/// <summary>
      	/// Recomputes the round cost (bet 3 with 4 cards gives 12) and the jackpot eligibility.
      	/// maiorQue4 is false only with all four cards and a bet above 2. In that case
      	/// portaAcumulado is hidden, the divider is shown and the raffle jackpot is active.
      	/// </summary>
      	void somaAposta() {
      		ValorAposta = aposta * cartelas;

			apCtrl.setState(aposta);

          	txtAposta.text = "Aposta:";
	      	txtValor.text = ValorAposta.ToString();

			bool maiorQue4 = (cartelas == 4 && aposta > 2) ? false : true;
			portaAcumulado.SetActive(maiorQue4);
			divider.SetActive(!maiorQue4);

			raffleManager.AccumulatedActive = !maiorQue4;

	      	cart_script1.desativaAcumulado(!maiorQue4);
			cart_script2.desativaAcumulado(!maiorQue4);
			cart_script3.desativaAcumulado(!maiorQue4);
			cart_script4.desativaAcumulado(!maiorQue4);
      	}

      	public GameObject portaAcumulado;

      	/// <summary>
      	/// Switches a card between playing and its placeholder background. Removing the last card
      	/// is refused. Input is ignored during a round or in auto mode. A background is visible
      	/// only for a removed card, so adding one cannot go past four.
      	/// </summary>
      	void onClick(GameObject car) {
			server.resetActivity();

        	if (Jogou || modoAuto)
          		return;

	        switch (car.name) {
            	case "cartela1Farao":
              		if (cartelas > 1) {
		              fundo1.SetActive(true);
		              car.SetActive(false);
		              cart1a = false;
	                cartelas--;
	                somaAposta();
	              }
	              break;
	            case "cartela2Farao":
                	if (cartelas > 1) {
		              fundo2.SetActive(true);
                  car.SetActive(false);
                  cart2a = false;
                  cartelas--;
			      somaAposta();
                }
	              break;
	            case "cartela3Farao":
                if (cartelas > 1) {
                  fundo3.SetActive(true);
                  car.SetActive(false);
                  cart3a = false;
                  cartelas--;
			      somaAposta();
                }
	              break;
	            case "cartela4Farao":
                if (cartelas > 1) {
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
	            case "fundo4":
                  car.SetActive(false);
                  Cartela4.SetActive(true);
                  cart4a = true;
                  cartelas++;
	              break;
	              default:
	              	break;
	        }
	        somaAposta();
      	}

		  /// <summary>
		  /// Spawns the ball shown for a drawn number, using the three prefabs in turn. Freezing Y
		  /// and rotation leaves the ball free to move only sideways. In turbo the ball's mass
		  /// becomes tiny. The "clone" tag lets limpaClones find and destroy it.
		  /// </summary>
		  void doClone (string num) {
		    if (vez == 0) {
		      vez = 1;
		      clone = UnityEngine.Object.Instantiate(bola, bola.transform.position, bola.transform.rotation);
		    } else if (vez == 1) {
		      vez = 2;
		      clone = UnityEngine.Object.Instantiate(bola2, bola2.transform.position, bola2.transform.rotation);
		    } else if (vez == 2) {
		      vez = 0;
		      clone = UnityEngine.Object.Instantiate(bola3, bola3.transform.position, bola3.transform.rotation);
		    }

		    clone.GetComponentInChildren<Text>().text = num;

		    AdjustCloneScale(clone);

		    Vector3 pos = clone.transform.position;
		    pos.x += 1;
		    clone.transform.position = pos;
		    clone.GetComponentInChildren<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
		    if (turbo) {
		    clone.GetComponentInChildren<Rigidbody2D>().mass = 0.002f;
		    }
		    clone.tag = "clone";
		    clone.SetActive(true);
		  }

			/// <summary>
			/// Puts the clone under bolasFrame so it lays out with the other balls, at 95% scale.
			/// </summary>
			void AdjustCloneScale (GameObject clone) {
				clone.transform.SetParent(bolasFrame.transform);
				clone.transform.localScale = Vector3.one * 0.95f;

			}

		  /// <summary>
		  /// Prepares a new round: curBall back to 0, cards cleared, panel moved back to pnx, the
		  /// nine free-ball markers hidden, and, through limpaClones, balls removed and the play
		  /// buttons re-enabled.
		  /// </summary>
		  void Reset() {
		    anular = false;
		    bolao.SetActive (false);
		    txtSorteado.text = string.Empty;
		    curBall = 0;
		    shuffle(bolas);
		    shuffle(numeros);
		    cart_script1.Reset();
		    cart_script2.Reset();
		    cart_script3.Reset();
		    cart_script4.Reset();

        bar.SetActive (false);

		    txtPremio.text = "Aperte Jogar";
		    txtAposta.text = "Aposta:";
		    temExtra = false;
		    temGratis = false;

		    somaAposta();
		    if (painel_aberto) {
		      Vector3 pos = e_painel.transform.localPosition;
		      pos.x = pnx;
		      e_painel.transform.localPosition = pos;
		    }

		    // extraGratis must hold at least nine markers, since this loop and the one in Start
		    // index 0..8.
		    for (int i = 0; i < 9; i++) {
		      extraGratis[i].SetActive(false);
		    }
		    temGratis = false;

		    limpaClones();
		  }

		  /// <summary>
		  /// Besides destroying the drawn-ball objects, this ends the round state: Jogou false,
		  /// play buttons enabled, counters and panel flag cleared.
		  /// </summary>
		  void limpaClones () {
		    GameObject[] clones = GameObject.FindGameObjectsWithTag ("clone");

		    foreach (GameObject cl in clones) {
		      Destroy(cl);
		    }

		    limpo = true;
		    Jogou = false;
		    btnJoga.GetComponent<Button>().interactable = true;
		    btnTurbo.GetComponent<Button>().interactable = true;
		    enableButton();

		    conta.Conta = 0;
		    sorteadas = 0;
		    vez = 0;
		    painel_aberto = false;
		  }
		  	/// <summary>
		  	/// Central play handler. If a round was played and nothing is being paid, the result
		  	/// goes to raffleManager. A pending prize is paid first. Otherwise a fresh round starts
		  	/// only when the bet is affordable, no round is running, the panel is closed and
		  	/// curBall is 0. Example: 20 credits and a cost of 12 leave 8. After a finished round
		  	/// (curBall ≥ 33) the table resets even if credits are short.
		  	/// </summary>
		  	void Joga(){
			if(!podeJogar)
				return;
        if ((Jogou) && !pagando) {
          raffleManager.FinishGame(premio);
        }

        if (premio > 0) {
					pagando = true;
					Jogou = true;
          StartCoroutine (paga());
        } else if (!pagando) {
          if (ValorAposta <= creditos || curBall >= 33) {
            if ((!Jogou) && (!painel_aberto) && (curBall == 0)) {
              Jogou = true;
              bolao.SetActive (true);
              // Credits are charged and saved before the draw starts, and the same amount feeds
              // the jackpot.
              creditos -= ValorAposta;
              dbase.SetCreditoBingo(creditos);
              Vector3 pos = e_painel.transform.localPosition;
              pos.x = pnx;
              e_painel.transform.localPosition = pos;
              SetAcumulado(ValorAposta);
              StartCoroutine (Sorteia());
            } else if (curBall >= 33) {
              if (premio > 0) {
                StartCoroutine (paga());
              } else {
                Reset();
              }
            }
          }
        }
    	}

      	/// <summary>
      	/// Acts only when a prize is pending. If any card paid the jackpot, the jackpot goes back
      	/// to its initial value. The steps before the yield run at once when the coroutine starts,
      	/// so credits are saved immediately and the reset follows 1.5 s later.
      	/// </summary>
      	IEnumerator paga() {

        	if (premio > 0) {

				if(cart_script1.pagouAcumulado || cart_script2.pagouAcumulado || cart_script3.pagouAcumulado || cart_script4.pagouAcumulado ){
					dbase.ResetAcumulado();
					acumMin = dbase.acum6ini;

				}

					creditos += premio;
					dbase.SetCreditoBingo(creditos);
					txtPremio.text = "Pago: " + premio.ToString ();
					dbase.IncreasePremiadoBingo(premio);
					ResetPremio();

					anular = true;

					yield return new WaitForSeconds(1.5f);
					pagando = false;
					Reset();

        	}
    	}

		/// <summary>
		/// Every insertion restarts the countdown at 33, and a new preFix chain starts only when
		/// none is running, so quick insertions are committed together by one FixEntrada.
		/// </summary>
		public void poeCredito(int valor){
			server.resetActivity();
			// The raw amount becomes credits and keeps the fraction. For example, 100 with 25 per
			// credit gives 4, and 50 with 100 gives 0.5.
			eFix = eFix+(double)valor/dbase.GetCentavosBingo();

			if(waiter<=0){
				waiter = 33;
				StartCoroutine (preFix());
			}else{
				waiter=33;
			}

		}

		/// <summary>
		/// Each step waits about a frame, lowers waiter and starts the next step. When waiter drops
		/// below 1 the pending credits are committed and the chain stops.
		/// </summary>
		public IEnumerator preFix(){
			if(waiter<1){
				if(eFix>0){
					FixEntrada();
				}
				print("ja chamou essa merda: "+eFix);
				waiter=0;
				yield break;
			}
			yield return new WaitForSeconds(.001f);
			waiter--;
			print("resta: "+waiter);
			callPrefix();
		}

		public void callPrefix(){
			StartCoroutine (preFix());
		}

		/// <summary>
		/// Only the whole part is credited and eFix is then zeroed. Example: 4.5 pending credits
		/// give 4.
		/// </summary>
		public void FixEntrada(){
			if(eFix >0){
				creditos = creditos + (int)eFix;
				dbase.InsertCreditsBingoFromExternal((int)eFix);
				eFix=0;
			}
		}

	/// <summary>
	/// Keyboard map. P and X insert 100 and 50 raw units when the database allows keyboard credits.
	/// 4 opens the reading scene. Y held with N goes to the menu. R starts payout. F, V, G, B and N
	/// act only when their button is interactable. Y, J, H and M toggle cards 1–4.
	/// </summary>
	void onKey(){

		if (dbase.GetCreditosPorTeclado()) {

			if (Input.GetKeyDown (KeyCode.P)) {
				poeCredito(100);
			}
			if (Input.GetKeyDown (KeyCode.X)) {
				poeCredito(50);
			}
		}

		if (Input.GetKeyDown (KeyCode.Alpha4)) {

			StartCoroutine (VerLeitura ());
		}

		if (Input.GetKey (KeyCode.Y) && Input.GetKey (KeyCode.N)) {
			btMenu();
		}
		if (Input.GetKeyDown (KeyCode.R)) {
			RetirarPagamento();
		}

		if (Input.GetKeyDown (KeyCode.F) &&
			btnTurbo.GetComponent<Button>().interactable) {
				btTurbo();
		}
        if ((Input.GetKeyDown (KeyCode.V)) &&
     		btnAuto.GetComponent<Button>().interactable) {
				btAuto();
		}
        if ((Input.GetKeyDown (KeyCode.G)) &&
     		btnAposta.GetComponent<Button>().interactable) {
				btAposta();
		}
		if (Input.GetKeyDown (KeyCode.B) &&
     		btnJoga.GetComponent<Button>().interactable) {
				btJoga();
		}

            if (Input.GetKeyDown(KeyCode.Y)) {
            if (fundo1.activeInHierarchy) {
                onClick (fundo1);
            } else onClick (Cartela1);
		  }
            if (Input.GetKeyDown(KeyCode.J)) {
            if (fundo2.activeInHierarchy) {
                onClick (fundo2);
            } else onClick (Cartela2);
          }
            if (Input.GetKeyDown(KeyCode.H)) {
            if (fundo3.activeInHierarchy) {
                onClick (fundo3);
            } else onClick (Cartela3);
          }
          if (Input.GetKeyDown(KeyCode.M)) {
            if (fundo4.activeInHierarchy) {
                onClick (fundo4);
            } else onClick (Cartela4);
        	}

			if (Input.GetKeyDown (KeyCode.N) &&
     			btnTroca.GetComponent<Button>().interactable) {
				btTroca();
			}
	}

		/// <summary>
		/// Pays any pending prize, then loads the "leitura" scene one second later.
		/// </summary>
		IEnumerator VerLeitura() {
			StartCoroutine (paga ());
			yield return new WaitForSeconds(1);
			SceneManager.LoadScene("leitura");
		}

    	/// <summary>
    	/// Buys one extra ball. extraPrice fills Price first. A ball is sold only in extra mode,
    	/// when curBall is at most 41 and the price fits within credits plus the pending prize. The
    	/// ball comes from raffleManager and is charged and fed into the jackpot. At 42 balls extra
    	/// mode ends and the labels return to normal.
    	/// </summary>
    	IEnumerator doExtra() {

			if(anular)
				yield break;

			extraPrice();

			if(sorteadas==33){
				vez =0;
			}
			sorteadas ++;
			if(temExtra && curBall+1<43 && Price <= creditos + premio){
				bolas[curBall] = raffleManager.RaffleExtra(Price);
				txtSorteado.text=bolas[curBall].ToString();
				creditos-= Price;
				SetAcumulado(Price);
				dbase.SetCreditoBingo(creditos);

				doClone(txtSorteado.text);
				if (cart1a)
					cart_script1.check(bolas[curBall]);
				if (cart2a)
					cart_script2.check(bolas[curBall]);
				if (cart3a)
					cart_script3.check(bolas[curBall]);
				if (cart4a)
					cart_script4.check(bolas[curBall]);
				// A price of 0 means this was the free ball, so its marker is removed.
				if(Price == 0) StartCoroutine(removeGratis());
				curBall++;
				check_Premio();
			}
			if (curBall == 42) {
				temExtra = false;
		        txtAposta.text = "Aposta:";
		        txtPremio.text = "Aperte Jogar";
		        txtTurbo.text = "Turbo";
		        txtJoga.text = "Joga";
		    }
        	yield return new WaitForSeconds(.5f);
			comprou = false;
		}
		/// <summary>
		/// GratisPos − 33 maps the free ball index back to its marker. Ball 35, for example, is
		/// marker 2.
		/// </summary>
		IEnumerator removeGratis(){
			temGratis = false;
			yield return new WaitForSeconds(.3f);
			extraGratis[GratisPos-33].SetActive(false);
		}

	/// <summary>
	/// Runs every frame. In extra mode it shows the next ball's price, refreshing Price as it does.
	/// The jackpot is shown as acumMin/100 in ci's currency format, so 1234 appears as 12.34.
	/// </summary>
	void drawTexts(){

		if(temExtra){

			txtValor.text = extraPrice();
		}else{
			txtValor.text = ValorAposta.ToString();
		}

		double dAcumulado= (acumMin/100);
		txtAcumulado.text = dAcumulado.ToString("C", ci);


	}



	/// <summary>
	/// Free-ball markers. Marker i belongs to ball index 33 + i.
	/// </summary>
	public GameObject[] extraGratis;
    public bool temGratis = false;
    public int GratisPos = 0;
	public int Price;
	/// <summary>
	/// Returns the price of the next extra ball. It is 0 when the free ball falls on curBall.
	/// Otherwise it is the sum of the cards' extra values times the bet, with the bet as the
	/// minimum. Example: 2+0+5+0 = 7 at bet 3 gives 21, and all zeros give 3.
	/// </summary>
	private string extraPrice(){
		if(temGratis && GratisPos == curBall){
			Price=0;
			return "0";
		}
		int resValue = (cart_script1.valorExtra()+cart_script2.valorExtra()+cart_script3.valorExtra()+cart_script4.valorExtra());

	    resValue *=aposta;

        if (resValue <= 0) {
            resValue = aposta;
        }
		Price=resValue;
		return resValue.ToString();
    }

	public GameObject bolao;

	/// <summary>
	/// Random.Range(0, 8) with ints gives 0..7, so the free ball falls on one of ball indexes
	/// 33..40.
	/// </summary>
	void daGratis(){
		int dado = UnityEngine.Random.Range (1, 10);
		if (dado > 0) {

			int pos = UnityEngine.Random.Range (0, 8);
			extraGratis[pos].SetActive(true);
			temGratis = true;
			GratisPos = 33 + pos;
		}
	}

    /// <summary>
    /// Prize is the sum of card wins times the bet: 10+0+5+0 at bet 2 gives 30. If any card reports
    /// an extra chance and auto mode is off, extra mode starts: Turbo becomes "Extra", Joga becomes
    /// "Cancela" and the panel opens. A free ball may be granted only right after the main draw
    /// (sorteadas 33). Auto mode never enters extra mode.
    /// </summary>
    void check_Premio() {
      int premLocal = cart_script1.Ganho()+cart_script2.Ganho()+cart_script3.Ganho()+cart_script4.Ganho();
			SetPremio(premLocal*aposta);
			if(premio > 0){
      	txtPremio.text = "Premio: "+premio.ToString();}
      if (cart_script1.temExtra() || cart_script2.temExtra() || cart_script3.temExtra() || cart_script4.temExtra()) {
        if(!modoAuto){
          temExtra = true;
          desableButton();
          txtTurbo.text = "Extra";
          txtJoga.text = "Cancela";
          btnJoga.GetComponent<Button>().interactable = true;
          btnTurbo.GetComponent<Button>().interactable = true;
          turbo=false;
          StartCoroutine(this.abrePainel());

          txtAposta.text = "Bola Extra";
          if(conta.Conta == 63){
		  		firstExtra = true;
          }
          if (!temGratis && sorteadas == 33){
          	daGratis();
          }
        }
      	} else {
        	temExtra = false;
        	txtAposta.text = "Aposta:";
			if(premio == 0){
        			txtPremio.text = "Aperte Jogar";
			}
      	}
    }

    /// <summary>
    /// Deals 60 distinct numbers from the shuffled pool: card 1 takes positions 0–14, card 2 15–29,
    /// card 3 30–44 and card 4 45–59. The copy is made after the wait, so whatever numeros holds
    /// then is what gets dealt. The card lists also go to raffleManager.
    /// </summary>
    IEnumerator setNumeros() {

	      int[] card = new int[15];
	      int[] card2 = new int[15];
	      int[] card3 = new int[15];
	      int[] card4 = new int[15];

	      int[] num = new int[90];
	      shuffle(numeros);
	      yield return new WaitForSeconds(0.05f);

	      for (int i = 0; i < 90; i++) {
        		num[i] = numeros[i];
		      }
		      for (int i = 0; i < 15; i++) {
        		card[i] = num[i];
        		card2[i] = num[i + 15];
        		card3[i] = num[i + 30];
        		card4[i] = num[i + 45];
		        cart_script1.setNum(i, num[i]);
				cart_script2.setNum(i, num[i + 15]);
				cart_script3.setNum(i, num[i + 30]);
				cart_script4.setNum(i, num[i + 45]);
				bolas[i] = num[i];
				bolas[i + 15] = num[i + 15];
				bolas[i + 30] = num[i + 30];
				bolas[i + 45] = num[i + 45];
     	 }
      shuffle(bolas);

			cards.Clear();
			cards.Add(ArrayToIntList(card));
			cards.Add(ArrayToIntList(card2));
			cards.Add(ArrayToIntList(card3));
			cards.Add(ArrayToIntList(card4));
			raffleManager.SetCards(cards);

			cardsStarted = true;
    }

  	/// <summary>
  	/// The four dealt cards as lists, in card order, passed to raffleManager.
  	/// </summary>
  	public List<List<int> > cards = new List<List<int> >();

		private List<int> ArrayToIntList(int[] array) {
			List<int> list = new List<int>();

			for (int i = 0; i < array.Length; i++) {
				list.Add(array[i]);
			}

			return list;
		}

    /// <summary>
    /// Fisher–Yates shuffle. The int Range(i, Length) excludes Length, so each slot swaps with
    /// itself or a later slot, which keeps every ordering equally likely.
    /// </summary>
    static void shuffle(int[] texts) {
      for (int i = 0; i < texts.Length; i++) {
        int swapText = texts[i];
        int rand = UnityEngine.Random.Range(i, texts.Length);
        texts[i] = texts[rand];
        texts[rand] = swapText;
      }
    }

	void btMenu() {
		if (!cardsStarted)
				return;

		showMenu();
	}

  	/// <summary>
  	/// Redeals only between rounds, and not in extra or auto mode.
  	/// </summary>
  	void btTroca() {
  		server.resetActivity();
			if (!cardsStarted)
					return;

			if(!Jogou && !temExtra && !modoAuto) {
				StartCoroutine(setNumeros());
			}
  	}

  	void btAposta() {
  		server.resetActivity();
			if (!cardsStarted)
					return;

      	if(!Jogou && !temExtra && !modoAuto ) {
        	Aposta();
      	}
  	}

		bool podeJogar = false;

  	/// <summary>
  	/// In extra mode this buys one ball, blocked while a purchase is pending or after payment.
  	/// Otherwise it works as play, and turns on the fast draw only when starting from a cleared
  	/// table.
  	/// </summary>
  	void btTurbo() {
  		server.resetActivity();
			if (!cardsStarted)
					return;

        cliques = 0;

      	if(comprou)
        	return;
			if(anular)
				return;

      	if (temExtra) {
			if(!comprou){
				comprou = true;
       	 		StartCoroutine(doExtra());

			}
      	} else if (!modoAuto && !temExtra) {
        		txtJoga.text = "Joga";
        		txtTurbo.text = "Turbo";
        		if(!Jogou && limpo) {
									turbo=true;
        		}
          			Joga();
      	}
  	}
		/// <summary>
		/// Called every 0.3 s while auto is on. It blinks the auto label, and each call schedules a
		/// play press 5 s later.
		/// </summary>
		void jogaAuto() {
			if (txtAuto.text == string.Empty)
				txtAuto.text = "Joga\nAuto";
			else
				txtAuto.text = string.Empty;

			if (modoAuto) {
				StartCoroutine(atraso());
			}
		}

		IEnumerator atraso() {
			yield return new WaitForSeconds(5f);
			if (modoAuto) {
				btJoga();
			}
		}

  	/// <summary>
  	/// Turning auto on plays at once and starts the repeating jogaAuto. Turning it off stops the
  	/// repeat and disables the auto button until enableButton runs at the next reset.
  	/// </summary>
  	void btAuto() {
  		server.resetActivity();
			if (!cardsStarted)
					return;

			modoAuto = !modoAuto;

			if (modoAuto) {
				Joga();
				InvokeRepeating("jogaAuto", 0f, 0.3f);
			} else {
        		btnAuto.GetComponent<Button>().interactable = false;
				CancelInvoke("jogaAuto");
				txtAuto.text = "Joga\nAuto";
			}
  	}

  	/// <summary>
  	/// If the payout screen is open, RetirarPagamento runs in its cash-out state. Play then always
  	/// runs without turbo.
  	/// </summary>
  	void btJoga() {
  		server.resetActivity();
	    	if (!cardsStarted)
						return;

        if(sPgt)
          RetirarPagamento();

        cliques = 0;
        turbo = false;
				Joga();
				txtJoga.text = "Joga";
  			txtTurbo.text = "Turbo";
  	}

		public void playPainel() {
	        // Plays the clip of the "sndPainel" object's AudioSource at the world origin.
	        AudioSource audio = GameObject.Find("sndPainel").GetComponent<AudioSource>();
	        AudioSource.PlayClipAtPoint(audio.GetComponent<AudioSource>().clip, new Vector3(0f, 0f, 0f));
	    }

		/// <summary>
		/// Slides the extra panel left by 0.1 up to eight times while it is right of −3.72. If it
		/// already sits at pnx − 0.08 it is only marked open.
		/// </summary>
		IEnumerator abrePainel() {

		 	if (!painel_aberto) {
		        playPainel();
		        if (e_painel.transform.localPosition.x == pnx - 0.08f) {
		          painel_aberto = true;

		        } else {

		          for (int x = 0; x < 8; x++) {
		            if (e_painel.transform.localPosition.x > -3.72f) {
		              Vector3 pos = e_painel.transform.localPosition;
		              pos.x -= 0.1f;
		              e_painel.transform.localPosition = pos;
		            }
		            yield return new WaitForSeconds(0.01f);
		          }
		          painel_aberto = true;
		        }

		      }
		}

      	/// <summary>
      	/// Clears card 1 and feeds it fixed number patterns, one or more at random, through the
      	/// simula_linha coroutines.
      	/// </summary>
      	void simula() {
		    cart_script1.Reset();

		    int linha = UnityEngine.Random.Range(1, 7);
		    switch (linha) {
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
		/// Marks five fixed numbers on card 1, one every 0.667 s.
		/// </summary>
		IEnumerator simula_linha1() {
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

		IEnumerator simula_linha2() {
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

		IEnumerator simula_linha3() {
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
    	/// The draw order comes from raffleManager, based on the round cost and card count. Play
    	/// stays blocked through podeJogar during the whole draw. The first 30 balls come quickly
    	/// (0.02 s in turbo, 0.15 s otherwise). After a 1 s pause and the bar appearing, balls
    	/// 31–33 each wait until no card is playing a sound. Then the prize is evaluated and play
    	/// is re-enabled a second later.
    	/// </summary>
    	IEnumerator Sorteia() {

			bolas = raffleManager.StartRaffle(ValorAposta, cartelas).ToArray();

			// With a jackpot-eligible bet, the cards get desativaAcumulado(true) during the first
			// 30 balls and false afterwards.
			if (cartelas == 4 && aposta > 2) {
				cart_script1.desativaAcumulado(true);
				cart_script2.desativaAcumulado(true);
				cart_script3.desativaAcumulado(true);
				cart_script4.desativaAcumulado(true);
			}

			podeJogar = false;
			desableButton();
			txtPremio.text = "Boa Sorte";
			bolao.SetActive(true);
			vez = 0;
			sorteadas = 0;
			bar.SetActive (false);

			Vector3 posi = e_painel.transform.localPosition;
		                 posi.x = pnx;
		                 e_painel.transform.localPosition = posi;
			yield return new WaitForSeconds(0.09f);
			while (curBall < 30) {
				txtSorteado.text = bolas[curBall].ToString();
				if (cart1a)
					cart_script1.check (bolas [curBall]);
				if (cart2a)
					cart_script2.check (bolas [curBall]);
				if (cart3a)
					cart_script3.check (bolas [curBall]);
				if (cart4a)
					cart_script4.check (bolas [curBall]);

				doClone(txtSorteado.text);

				curBall++;
				if (turbo)
					yield return new WaitForSeconds (0.02f);
				else
					yield return new WaitForSeconds (0.15f);
					// Counts the ball only after its delay. doExtra and check_Premio read this
					// count at 33.
					sorteadas += 1;
				}
				cart_script1.desativaAcumulado(false);
				cart_script2.desativaAcumulado(false);
				cart_script3.desativaAcumulado(false);
				cart_script4.desativaAcumulado(false);

				yield return new WaitForSeconds (1);
				bar.SetActive (true);
				while (curBall < 33) {
				  while (cart_script1.anySound() || cart_script2.anySound()
				      || cart_script3.anySound() || cart_script4.anySound()) {
				        yield return new WaitForSeconds(0.2f);
				  }

				txtSorteado.text = bolas[curBall].ToString();
				if (cart1a)
					cart_script1.check (bolas [curBall]);
				if (cart2a)
					cart_script2.check (bolas [curBall]);
				if (cart3a)
					cart_script3.check (bolas [curBall]);
				if (cart4a)
					cart_script4.check (bolas [curBall]);
				doClone(txtSorteado.text);

				curBall++;
				if (turbo)
					yield return new WaitForSeconds (0.001f);
				else
					yield return new WaitForSeconds (0.15f);
					sorteadas += 1;
				}
				check_Premio();
				btnJoga.GetComponent<Button>().interactable = true;
				btnTurbo.GetComponent<Button>().interactable = true;
				yield return new WaitForSeconds(1f);
				podeJogar = true;
				turbo=false;

    	}

		public bool turbo;

		/// <summary>
		/// The third click opens the payout screen. Clicks while it is already open do nothing.
		/// </summary>
		void pagamentoClick()
		{
			cliques+=1;
        	if(cliques>=3 && !sPgt){
		    	RetirarPagamento();
		    }
  	}



  		void cancelarPagamento()
  		{
	      cliques = 0;
        sPgt = false;
        pgtScreen.SetActive(sPgt);
  		}

        /// <summary>
        /// Two-step payout, doing nothing when credits are 0. The first call locks the game and
        /// shows credits and their money value, creditos × centavos / 100 (250 × 25 gives 62.50).
        /// The next call cashes out through the database, reloads its values and restores the
        /// buttons.
        /// </summary>
        private void RetirarPagamento()
        {
			server.resetActivity();
            if (!sPgt && creditos > 0){

				desableButton();
      			btnTurbo.GetComponent<Button>().interactable = false;

                sPgt = true;
                pgtScreen.SetActive(sPgt);
                pgtCredito.text = "CREDITOS: " + creditos.ToString();
                double dinheiro = (creditos*dbase.GetCentavosBingo())/100d;
                pgtDinheiro.text = dinheiro.ToString("C", ci);

            } else if (sPgt && creditos > 0){
                dbase.CashOutBingo();
                creditos = 0;
				GetDbValues();

                cliques = 0;
                sPgt = false;
                pgtScreen.SetActive(sPgt);

				enableButton();
      			btnTurbo.GetComponent<Button>().interactable = true;
			}

        }

		// Update é executada uma vez a cada frame
		void Update() {

        	// A new onServer coroutine starts every frame, so several may be waiting at once.
        	StartCoroutine(onServer());
        	onKey ();

    	  	drawTexts();

        txtCredito.text = "Creditos: " + creditos.ToString();

    	}

		public GameObject fundo1, fundo2, fundo3, fundo4;

    	public Text txtAposta;
        public Text txtPremio;
    	public Text txtCredito;
    	public Text txtValor;

    	public bool temExtra = false;
    	public Text txtAcumulado;

    	public Text txtJoga;
    	public Text txtTurbo;
    	public Text txtAuto;
    	public int sorteadas;

       /// <summary>
       /// Every prize change is saved to PlayerPrefs under "premio" right away.
       /// </summary>
       public void SetPremio(int valor) {
           premio = valor;
           SavePremio();
       }

       void ResetPremio() {
           premio = 0;
           SavePremio();
       }

       void SavePremio() {
           PlayerPrefs.SetInt("premio", premio);
           PlayerPrefs.Save();
       }

		/// <summary>
		/// Replaces credits with the event's value without writing back to the database.
		/// </summary>
		private void OnSetCredits(DatabaseHandler.OnSetCreditsEvent evt) {
			creditos = evt.Value;
		}
}
