/*
 * Tracks one 15-cell bingo card: check marks a drawn number, pisca flags rows and the corner set
 * that are one cell short or complete, and checkPremio turns those flags into a prize in premio
 * and a side value in extraPrice. Cells are stored as five columns of three, so cell i sits in row
 * i % 3 and column i / 3; l1p, l2p and l3p are the rows and cantoPatern the corners. Cells one
 * short of a pattern get vm set, and doPiscada, repeated every 0.3 s from Start, alternates their
 * animation. Flags on varcolorHot are written here and in reset, which must run before each new
 * game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CartelaHot : MonoBehaviour {

    public bool pagouAcumulado;

    public GameObject txtSuper;
     

	public Text[] Numero;

	public Text txtAposta;
	public Animator corTit;
	public Animator[] corFundo;

	public GameObject[] xMark;
	public GameObject[] setas;
	public GameObject[] linhas;

	/// <summary>
	/// Paid instead of premios[3] when the card is full while isAcumulado is true; set through
	/// setAcumulado.
	/// </summary>
	private int valorAcumulado;

	/// <summary>
	/// Recomputed by every checkPremio call as 30, 3, 1 or 0.
	/// </summary>
	private int extraPrice;

	/// <summary>
	/// Latched true by temExtra; only reset clears it.
	/// </summary>
	public bool saiExtra;

	/// <summary>
	/// Which colour doPiscada shows next; it flips on each call.
	/// </summary>
	bool cvm;

	public int premio;

	/// <summary>
	/// True from when a row first has four of five cells marked until that row completes or reset
	/// runs; Update drives the arrows in setas from these.
	/// </summary>
	public bool   piscando_l1;
	public bool   piscando_l2;
	public bool   piscando_l3;

	/// <summary>
	/// Set once a row is fully marked and kept until reset.
	/// </summary>
	public bool   fez_linha1;
	public bool   fez_linha2;
	public bool   fez_linha3;

	public bool   fez_cheia;

	public bool   fez_canto;
	public bool   piscando_canto;
	public bool   notificoucanto;

	/// <summary>
	/// Keep each completion sound from playing more than once per game.
	/// </summary>
	public bool   notificou1;
	public bool   notificou2;
	public bool   notificou3;
	public bool   notificou4;

	public bool  notDupla1;
	public bool  notDupla2;
	public bool  notDupla3;
	public bool  notTrip;
	public bool  notBingo;
	public bool  notAcumulado;

	public bool  isAcumulado;

	public AudioSource sndPisca;
	public AudioSource sndCanto;
	public AudioSource sndLinha;
	public AudioSource sndDupla;
	public AudioSource sndBingo;
	public AudioSource sndAcumulado;


	/// <summary>
	/// All true, so matching curPatern against it means every cell is marked.
	/// </summary>
	public bool [] fullPatern = new bool [] {
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true,
		true
	};

	/// <summary>
	/// Marked state per cell, indexed like Numero and corFundo.
	/// </summary>
	public bool [] curPatern= new bool [15];

	/// <summary>
	/// Cells listed row by row: the first row's five indices, then the second's, then the third's.
	/// </summary>
	public int [] fullPaternIndex = new int [] {
		0,
		3,
		6,
		9,
		12,
		1,
		4,
		7,
		10,
		13,
		2,
		5,
		8,
		11,
		14
	};

	/// <summary>
	/// True for a cell that would complete a pattern; set by setPos, cleared when the cell is
	/// marked or finished, read by doPiscada.
	/// </summary>
	bool [] vm = new bool[15];

	public int [] l1p = new int[]{0,3,6,9,12};
	public int [] l2p = new int[]{1,4,7,10,13};
	public int [] l3p = new int[]{2,5,8,11,14};

	/// <summary>
	/// The corners under the column-major layout: 0 and 12 end the first row, 2 and 14 end the
	/// third.
	/// </summary>
	public int [] cantoPatern = new int[] {
	    0,
	    12,
	    2,
	    14
	};

	/// <summary>
	/// Prize table used by checkPremio: corner, one row, two rows, full card.
	/// </summary>
	public int [] premios = new int[] {
	    1,
	    4,
	    100,
	    1000
	};

	/// <summary>
	/// Shows or hides piao and sets varcolorHot.pausa to the same value.
	/// </summary>
	void showPiao(bool bShow) {
		piao.SetActive(bShow);
		if(bShow) {
			varcolorHot.pausa = true;
		} else {
			varcolorHot.pausa = false;
		}

	}
	bool superLinha() {
		return fezSuperLinha;
	}
	public void setAcumulado(int acu) {
		valorAcumulado = acu;
	}


	/// <summary>
	/// Returns the four corner cells to the normal look and clears fez_canto; curPatern is left
	/// untouched.
	/// </summary>
	void limpaCanto() {
		int a;
		for(a = 0; a < 4; a++){
			setNormal(cantoPatern[a]);
		}
		fez_canto = false;
	}

	public void setNum(int pedra,int numero){
		Numero[pedra].text = numero.ToString();
		Numero[pedra].color = Color.black;
	}
	/// <summary>
	/// Clearing vm stops doPiscada from restyling a cell that is now marked; animator state 3 shows
	/// it as marked.
	/// </summary>
	void setMarcado(int n) {
		vm[n] = false;
		corFundo[n].SetInteger("state",3);
	}
	void setNormal(int num) {
		corFundo[num].SetInteger("state",0);
		Numero[num].color = Color.black;
	}
	/// <summary>
	/// A coroutine, so callers must use StartCoroutine; it sets state 2, then twice drops to normal
	/// and back with 0.1 s gaps, ending in state 2 after about 0.4 s.
	/// </summary>
	public IEnumerator setFeito(int num) {
		corFundo[num].SetInteger("state",2);
		int a = 0;
		vm[num] = false;
		for(a = 0; a < 2; a++) {
			yield return new WaitForSeconds(0.1f);
			setNormal(num);
			yield return new WaitForSeconds(0.1f);
			corFundo[num].SetInteger("state",2);
		}
	}
	/// <summary>
	/// Marks the cell that would complete a pattern with state 255 and sets vm so doPiscada keeps
	/// flashing it.
	/// </summary>
	public void setPos(int num) {
		corFundo[num].SetInteger("state",255);
		vm[num] = true;
	}
	/// <summary>
	/// Each tick switches pending cells and the arrows between the amarelo and pink animations, so
	/// each colour lasts 0.3 s.
	/// </summary>
	void doPiscada() {
		if(cvm == false ) {
			for(int j = 0; j < 15; j++) {
				if(vm[j] == true) {
					corFundo[j].GetComponent<Animator>().Play("amarelo");
				}
			}
			for(int j = 0; j < 3; j++) {
				setas[j].GetComponent<Animator>().Play("setaAmarela");
			}
			cvm = true;
		} else if(cvm == true) {
			for(int j = 0; j < 15; j++) {
				if(vm[j] == true) {
					corFundo[j].GetComponent<Animator>().Play("pink");
				}
				for(int k = 0; k < 3; k++) {
					setas[k].GetComponent<Animator>().Play("setaPink");;
				}
			}
			cvm = false;
		}

	}
	/// <summary>
	/// Marks the first cell whose text equals n, then runs pisca before checkPremio so the prize
	/// reads current flags; a number not on the card changes no cell.
	/// </summary>
	public void check(int n) {
		string s = n.ToString();
		// conta counts every call, matched or not; after the 18th call piscasuperlinha is cleared.
		conta++;
		if(conta > 18) {
			varcolorHot.piscasuperlinha = false;
		}
		for(int j = 0; j < 15; j++) {
			if(Numero[j].text == s) {
				setMarcado(j);
				curPatern[j] = true;
				pisca();
				checkPremio();
				break;
			}
		}
		// A row done within the first 18 calls sets fezSuperLinha once, shows piao and lights the
		// linhas markers for the rows done at that moment. A row finished on the 12th call
		// qualifies; one finished on the 19th does not.
		if(conta <= 18 && !fezSuperLinha) {
			if(fez_linha1 || fez_linha2 || fez_linha3) {
				fezSuperLinha = true;
				showPiao(true);
				linhas[0].SetActive(fez_linha1);
				linhas[1].SetActive(fez_linha2);
				linhas[2].SetActive(fez_linha3);

			}
		}
	}
		
	/// <summary>
	/// Runs one test per row and then the corners: when one cell short and not yet flagged, it
	/// plays sndPisca and passes the first unmarked cell to setPos; when complete, it starts
	/// setFeito on every cell of the pattern, sets the done flag, clears the pending flag and plays
	/// the completion sound once.
	/// </summary>
	public void pisca() {
		int i;
		int piscal1 = 0;
		//------------------linha 1 --------------
		for(i = 0; i < 5 ; i++) {
			if(curPatern[l1p[i]]) {
				piscal1++;
			}
		}
		// Four of five marked means one number short; with cells 0, 3, 6 and 12 marked, cell 9
		// becomes the pending cell.
		if(piscal1 == 4  &&  !piscando_l1) {
			piscando_l1 = true;
			sndPisca.Play();
			for(i = 0 ; i < 5 ; i++) {
				if(!curPatern[l1p[i]]) {
					setPos(l1p[i]);
					break;
				}
			}
		} else if(piscal1 == 5  &&  !fez_linha1 ) {
			for(i = 0 ; i < 5 ; i++) {
				StartCoroutine(setFeito(l1p[i]));
			}
			fez_linha1 = true;
			piscando_l1 = false;

			if(!notificou1) {
				sndLinha.Play();
				notificou1 = true;
			}

		}
		piscal1 = 0;

		//------------------linha 2 --------------
		for(i = 0; i < 5 ; i++) {
			if(curPatern[l2p[i]]) {
				piscal1++;
			}
		}
		if(piscal1 == 4 && !piscando_l2) {
			sndPisca.Play();
			piscando_l2 = true;
			for(i = 0 ; i < 5 ; i++) {
				if(!curPatern[l2p[i]]) {
					setPos(l2p[i]);
					break;
				}
			}
		}else if(piscal1 == 5  && !fez_linha2 ) {
			for(i = 0 ; i < 5 ; i++) {
				StartCoroutine(setFeito(l2p[i]));
			}
			fez_linha2 = true;
			piscando_l2 = false;

			if(!notificou2) {
				sndLinha.Play();
				notificou2 = true;
			}

		}
		piscal1 = 0;

		//------------------linha 3 --------------
		for(i = 0; i < 5 ; i++) {
			if(curPatern[l3p[i]]) {
				piscal1++;
			}
		}
		if(piscal1 == 4  && !piscando_l3) {
			piscando_l3 = true;
			sndPisca.Play();
			for(i = 0 ; i < 5 ; i++) {
				if(!curPatern[l3p[i]]) {
					setPos(l3p[i]);
					break;
				}
			}
		}else if(piscal1 == 5  && !fez_linha3 ) {
			for(i = 0 ; i < 5 ; i++) {
				StartCoroutine(setFeito(l3p[i]));
			}
			fez_linha3 = true;
			piscando_l3 = false;

			if(!notificou3) {
				sndLinha.Play();
				notificou3 = true;
			}

		}
		piscal1 = 0;


		//--------------- canto
		for(i = 0; i < 4 ; i++) {
			if(curPatern[cantoPatern[i]]) {
				piscal1++;
			}
		}
		// Corners count as one short at three of four.
		if(piscal1 == 3  && !piscando_canto) {
			piscando_canto = true;
			sndPisca.Play();
			for(i = 0 ; i < 4 ; i++) {
				if(!curPatern[cantoPatern[i]]) {
					setPos(cantoPatern[i]);
					break;
				}
			}
		}else if(piscal1 == 4  && !fez_canto ) {
			for(i = 0 ; i < 4 ; i++) {
				StartCoroutine(setFeito(cantoPatern[i]));
			}
			fez_canto = true;
			piscando_canto = false;

			if(!notificoucanto) {
				sndCanto.Play();
				notificoucanto = true;
			}
		}

	}

	/// <summary>
	/// Returns extraPrice as left by the last checkPremio.
	/// </summary>
	public int valorExtra() {
		return extraPrice;
	}
	/// <summary>
	/// Sets saiExtra when one row is done and another is one cell short; once true it stays true
	/// until reset, even if the condition later lapses.
	/// </summary>
	public bool temExtra() {
		if(fez_linha1 && piscando_l2 ||
			fez_linha1 && piscando_l3 ||
			fez_linha2 && piscando_l1 ||
			fez_linha2 && piscando_l3 ||
			fez_linha3 && piscando_l1 ||
			fez_linha3 && piscando_l2
		) {
			saiExtra = true;
		}
		return saiExtra;
	}
	void notifica() {
	}

	void desativaAcumulado(bool active) {
	    isAcumulado = active;
	}

    /// <summary>
    /// The bet value itself becomes the state integer of corTit.
    /// </summary>
    public void setAposta(int ap)
    {
        txtAposta.text = "APOSTA: " + ap.ToString();
        corTit.SetInteger("state", ap);
    }

	/// <summary>
	/// Clears a card for a new game: xMark, colours, arrows, markings, prizes, conta, super-line
	/// state and the varcolorHot flags, and hides piao. Texts in Numero are kept, so new numbers
	/// need setNum.
	/// </summary>
	public void reset() {

        pagouAcumulado = false;

		int i;
		for(i = 0; i < 15; i++) {
			xMark[i].SetActive(false);
			corFundo[i].SetInteger ("state",0);

			curPatern[i] = false;

			if(i < 3) {
				setas[i].SetActive(false);
			}
		}
		premio = 0;
		extraPrice = 0;
		saiExtra = false;

		piscando_l1 = false;
		piscando_l2 = false;
		piscando_l3 = false;

		notificou1 = false;
		notificou2 = false;
		notificou3 = false;
		notificou4 = false;

		notDupla1 = false;
		notDupla2 = false;
		notDupla3 = false;
		notTrip = false;
		notBingo = false;
		conta = 0;
		fezSuperLinha = false;
		varcolorHot.piscabingo = false;
		varcolorHot.piscadupla = false;
		varcolorHot.piscalinha = false;
		varcolorHot.piscacanto = false;
		varcolorHot.parou = false;
		varcolorHot.pararpiao = false;
		varcolorHot.mult = 0;

		showPiao(false);

		fez_linha1 = false;
		fez_linha2 = false;
		fez_linha3 = false;
		fez_cheia = false;
		fez_canto = false;
		piscando_canto = false;

		notificoucanto = false;

		for(i = 0; i < 3; i++) {
			linhas[i].SetActive(false);
		}
		// Starts true for each game; check clears it after 18 calls.
		varcolorHot.piscasuperlinha = true;
		txtSuper.SetActive(false);

		vm = new bool[15];
	}

	/// <summary>
	/// reset runs before the blink timer so doPiscada first sees an empty vm.
	/// </summary>
	void Start () {
		reset();
		InvokeRepeating("doPiscada", 0.0f, 0.3f);
	}


	/// <summary>
	/// Arrows follow the pending-row flags every frame, so other methods only need to set the
	/// flags.
	/// </summary>
	void Update () {
		setas[0].SetActive(piscando_l1);
		setas[1].SetActive(piscando_l2);
		setas[2].SetActive(piscando_l3);
	}
	/// <summary>
	/// True only when all 15 cells are marked.
	/// </summary>
	public bool marcouCheia() {
		if(System.Linq.Enumerable.SequenceEqual(curPatern, fullPatern)) {
			if(!notificou4) {
				notifica();
			} 
			return true;
		}
		return false; 
	}
	/// <summary>
	/// Same cells as l1p; true only when all five are marked.
	/// </summary>
	public bool marcouLinha_1() {
		bool b1 = curPatern[0];
		bool b2 = curPatern[3];
		bool b3 = curPatern[6];
		bool b4 = curPatern[9];
		bool b5 = curPatern[12];
		return b1 && b2 && b3 && b4 && b5;
	}
	public bool marcouLinha_2() {
		bool b1 = curPatern[1];
		bool b2 = curPatern[4];
		bool b3 = curPatern[7];
		bool b4 = curPatern[10];
		bool b5 = curPatern[13];
		return b1 && b2 && b3 && b4 && b5;
	}
	public bool marcouLinha_3() {
		bool b1 = curPatern[2];
		bool b2 = curPatern[5];
		bool b3 = curPatern[8];
		bool b4 = curPatern[11];
		bool b5 = curPatern[14];
		return b1 && b2 && b3 && b4 && b5;
	}

	//-check do premio
	public void checkPremio() {
		extraPrice = 0;
		if(fez_linha1 && fez_linha2 && piscando_l3 ||
			fez_linha1 && fez_linha3 && piscando_l2 ||
			fez_linha2 && fez_linha3 && piscando_l1) {
			extraPrice = 30;
		} else if(fez_linha1 && piscando_l2 ||
			fez_linha1 && piscando_l3 ||
			fez_linha2 && piscando_l1 ||
			fez_linha2 && piscando_l3 ||
			fez_linha3 && piscando_l1 ||
			fez_linha3 && piscando_l2
		) {
			extraPrice = 3;
		} else if(piscando_l1 || piscando_l2 || piscando_l3){
			extraPrice = 1;
		}

		//---- cheia
		if( (curPatern[0] == fullPatern[0] ) &&
			(curPatern[1] == fullPatern[1] ) &&
			(curPatern[2] == fullPatern[2] ) &&
			(curPatern[3] == fullPatern[3] ) &&
			(curPatern[4] == fullPatern[4] ) &&
			(curPatern[5] == fullPatern[5] ) &&
			(curPatern[6] == fullPatern[6] ) &&
			(curPatern[7] == fullPatern[7] ) &&
			(curPatern[8] == fullPatern[8] ) &&
			(curPatern[9] == fullPatern[9] ) &&
			(curPatern[10]== fullPatern[10]) &&
			(curPatern[11]== fullPatern[11]) &&
			(curPatern[12]== fullPatern[12]) &&
			(curPatern[13]== fullPatern[13]) &&
			(curPatern[14]== fullPatern[14])
		) {
			// Card full: only the bingo blink flag stays on and every cell plays setFeito.
			fez_cheia = true;
			varcolorHot.piscabingo = true;
			varcolorHot.piscadupla = false;
			varcolorHot.piscalinha = false;
			varcolorHot.piscacanto = false;

			for(int i = 0 ; i < 15 ; i++) {
				StartCoroutine(setFeito(i));
			}
		}

		//------------ cheia
		if(fez_cheia) {
			// A full card pays premios[3], 1000, or valorAcumulado when isAcumulado; the early
			// return also skips the multiplier below.
			premio = premios[3];
            if(!isAcumulado) {
				sndBingo.Play();
            } else {
                premio = valorAcumulado;
                pagouAcumulado = true;
				sndAcumulado.Play();
            }

			return;

		} 

		//--------------- superlinha ok
		else if(fez_linha1 && fez_linha2 ||
		   	fez_linha1 && fez_linha3 ||
		   	fez_linha3 && fez_linha2) {
		    // Any two rows done pays premios[2], 100.
		    premio = premios[2];
			varcolorHot.piscadupla = true;
			varcolorHot.piscalinha = false;
			varcolorHot.piscacanto = false;


		} 

		
		//-----------linha
		else if(
			fez_linha1 ||
			fez_linha2 ||
			fez_linha3
		) {
		    // One row pays premios[1], 4.
		    premio = premios[1];
			varcolorHot.piscalinha = true;
			varcolorHot.piscacanto = false;
		}

		//--------------- canto
		else if(fez_canto){
		    // Corners alone pay premios[0], 1.
		    premio = premios[0];
			varcolorHot.piscacanto = true;
		} else {
		    premio = 0;
		}

		// A positive varcolorHot.mult scales the prize: one row (4) with mult 3 gives 12; a mult
		// of 0 leaves premio as it is.
		if(varcolorHot.mult > 0) {
			int v = premio * varcolorHot.mult;
			premio = v;
		}
	}


	/// <summary>
	/// Shown during a super line through showPiao.
	/// </summary>
	public GameObject piao;


	/// <summary>
	/// Calls to check since reset.
	/// </summary>
	public int conta;
	/// <summary>
	/// Latched once a row is done within the first 18 calls.
	/// </summary>
	public bool fezSuperLinha;
}
