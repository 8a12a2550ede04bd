/*
 * Runs a second 15-cell card with the same column-major layout and row tests, but cell looks go
 * through CtrlNine components set by setNormal, setMarcado, setFeito and setPos. check marks a
 * drawn number, pisca flags rows one short or complete, notifica plays a sound for each newly
 * finished row or pair of rows, and checkPremio sets premio from premios, with no corner prize and
 * no multiplier. Start fills ctl from ped and starts the 0.3 s blink timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class cartelaNine : MonoBehaviour {
	public GameObject[] setas;
    public bool pagouAcumulado;

    /// <summary>
    /// anySound reports whether any of these four is playing.
    /// </summary>
    public AudioSource bingo;
    public AudioSource umalinha;
    public AudioSource duaslinha;
    public AudioSource acumulado;

	public Text[] num;

	int valorAcumulado;
	public GameObject[] ped;
	/// <summary>
	/// Filled from ped in Start; every setState helper indexes it by cell.
	/// </summary>
	public CtrlNine[] ctl;

	/// <summary>
	/// True for a cell that would complete a row; read by doPiscada.
	/// </summary>
	bool [] vm = new bool[15];

	bool cvm;

	public Animation anim;

	bool [] fullPatern = new bool [] {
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

	bool [] curPatern= new bool [15];

	int [] fullPaternIndex = new int [] {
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

	public int premio;

	public bool saiExtra;
	bool   piscando_l1;
	bool   piscando_l2;
	bool   piscando_l3;

	bool   fez_linha1;
	bool   fez_linha2;
	bool   fez_linha3;

	bool   fez_cheia;

	int [] l1p = new int[]{0,3,6,9,12};
	int [] l2p = new int[]{1,4,7,10,13};
	int [] l3p = new int[]{2,5,8,11,14};

	/// <summary>
	/// One row, two rows, full card.
	/// </summary>
	int [] premios = new int[] {
	    4,
	    100,
	    1000
	};

	int extraPrice;

	bool melado;

	bool   notificou1;
	bool   notificou2;
	bool   notificou3;
	bool   notificou4;

	bool  notDupla1;
	bool  notDupla2;
	bool  notDupla3;
	bool  notTrip;
	bool  notBingo;
	bool  notAcumulado;

	public bool  isAcumulado;

	/// <summary>
	/// Next position in fullPaternIndex used by simula.
	/// </summary>
	int sIndex;

	public bool anySound() {
		return umalinha.isPlaying || duaslinha.isPlaying || acumulado.isPlaying || bingo.isPlaying;
	}

	/// <summary>
	/// Called from pisca while a finished row is unannounced; plays umalinha for each row done and
	/// not yet announced, then duaslinha for each pair done. With all three rows done it returns at
	/// once, since that is the full card, which checkPremio announces.
	/// </summary>
	void notifica() {
		if(fez_linha1 && fez_linha2 && fez_linha3) {
			return;
		}

		if(fez_linha1 && !notificou1) {
			notificou1 = true;
			umalinha.Play();
			// Clearing the pending flag here stops checkPremio counting this row as one short.
			piscando_l1 = false;
		}

		if(fez_linha2 && !notificou2) {
			notificou2 = true;
			umalinha.Play();
			piscando_l2 = false;
		}

		if(fez_linha3 && !notificou3) {

			notificou3 = true;
			umalinha.Play();

			piscando_l3 = false;
		}
		//------dupla 1
		if(fez_linha1 && fez_linha2 && !notDupla1) {
			notDupla1 = true;
			duaslinha.Play();
		}

		//------dupla 2
		if(fez_linha1 && fez_linha3 && !notDupla2) {
			notDupla2 = true;
			duaslinha.Play();
		}

		//------dupla 3

		if(fez_linha3 && fez_linha2 && !notDupla3) {
			notDupla3 = true;
			duaslinha.Play();
		}
	}

	public void setAcumulado(int acu) {
	    valorAcumulado = acu;
	}

	/// <summary>
	/// Sets isAcumulado to the argument.
	/// </summary>
	public void desativaAcumulado(bool bativa) {
	    isAcumulado = bativa;
	}

	/// <summary>
	/// Clears flags, prizes, markings and arrows for a new game; texts keep their numbers but turn
	/// black. It calls setNormal, so ctl must be filled first. Unity also calls a method of this
	/// name in the editor when the component is reset.
	/// </summary>
	public void Reset() {

        pagouAcumulado = false;

		premio = 0;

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

		extraPrice = 0;
		melado = false;

		fez_linha1 = false;
		fez_linha2 = false;
		fez_linha3 = false;
		fez_cheia = false;
		for(int i = 0; i < 15; i++ ) {
			setNormal(i);
			curPatern[i] = false;
			num[i].color = Color.black;
		}
		setas[0].SetActive(false);
		setas[1].SetActive(false);
		setas[2].SetActive(false);

		vm = new bool[15];

	}


	/// <summary>
	/// Same per-row test as the other card, but arrows are switched here, and a complete row has no
	/// done-flag guard, so setFeito runs again on later checks; notifica is called only until the
	/// row is announced.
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
		if(piscal1 == 4  &&  !piscando_l1) {
			piscando_l1 = true;
			for(i = 0 ; i < 5 ; i++) {
				if(!curPatern[l1p[i]]) {
					setPos(l1p[i]);
					break;
				}
			}
			setas[0].SetActive(true);
		} else if(piscal1 == 5 ) {
			for(i = 0 ; i < 5 ; i++) {
				setFeito(l1p[i]);
			}
			fez_linha1 = true;

			if(!notificou1) {
				notifica();
				setas[0].SetActive(false);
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
			piscando_l2 = true;
			setas[1].SetActive(true);
			for(i = 0 ; i < 5 ; i++) {
				if(!curPatern[l2p[i]]) {
					setPos(l2p[i]);
					break;
				}
			}
		}else if(piscal1 == 5 ) {
			for(i = 0 ; i < 5 ; i++) {
				setFeito(l2p[i]);
			}
			fez_linha2 = true;
			if(!notificou2) {
				setas[1].SetActive(false);
				notifica();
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
			setas[2].SetActive(true);
			for(i = 0 ; i < 5 ; i++) {
				if(!curPatern[l3p[i]]) {
					setPos(l3p[i]);
					break;
				}
			}
		}else if(piscal1 == 5 ) {
			for(i = 0 ; i < 5 ; i++) {
				setFeito(l3p[i]);
			}
			fez_linha3 = true;
			if(!notificou3) {
				setas[2].SetActive(false);
				notifica();
			}
		}


	}

	/// <summary>
	/// Sets only the text; colour is handled by Reset, check and setPos.
	/// </summary>
	public void setNum(int pedra,int numero){
		num[pedra].text = numero.ToString();
	}

	//simula pedra sorteada
	void simula() {
		// Feeds the card its own number at position sIndex of the row-by-row order, so repeated
		// calls fill cells 0, 3, 6, 9, 12 first.
		string n = num[fullPaternIndex[sIndex]].text;
		check(int.Parse(n));
		sIndex++;
	}
	//verifica se a pedra cantada foi sorteada
	public void check(int n) {
		// Only the first cell whose text equals n is marked and turned white; pisca runs before
		// checkPremio so the flags are current.
		string s = n.ToString();

		for(int j = 0; j < 15; j++) {
			if(num[j].text == s) {
				setMarcado(j);
				curPatern[j] = true;
				num[j].color = Color.white;
				pisca();
				checkPremio();
				break;
			}
		}
	}

	/// <summary>
	/// vermelho and verde alternate each 0.3 s tick for pending cells and arrows.
	/// </summary>
	void doPiscada() {
		if(cvm == false ) {
			for(int j = 0; j < 15; j++) {
				if(vm[j] == true) {
					ped[j].GetComponent<Animator>().Play("vermelho");
				}
			}
			for(int j = 0; j < 3; j++) {
				setas[j].GetComponent<Animator>().Play("setaVermelha");
			}
			cvm = true;
		} else if(cvm == true) {
			for(int j = 0; j < 15; j++) {
				if(vm[j] == true) {
					ped[j].GetComponent<Animator>().Play("verde");
				}
				for(int k = 0; k < 3; k++) {
					setas[k].GetComponent<Animator>().Play("setaVerde");;
				}
			}
			cvm = false;
		}

	}
	//-check do premio
	void checkPremio() {
		// Same 30/3/1/0 rule as the other card: row 1 done with row 3 one short gives 3.
		extraPrice = 0;
		if(fez_linha1 && fez_linha2 && piscando_l3 ||
			fez_linha1 && fez_linha3 && piscando_l2 ||
			fez_linha2 && fez_linha3 && piscando_l1 ) {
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
			Debug.Log("patern OK");
			fez_cheia = true;
			for(int i = 0 ; i < 15 ; i++) {
				setFeito(i);
			}
		}

        //------------super cheia
		if(fez_cheia) {
			// Pays valorAcumulado when isAcumulado, else premios[2], 1000; pending flags are
			// cleared so later calls see no row one short.
			if(isAcumulado) {
			    acumulado.Play();
			    pagouAcumulado = true;
			    premio = valorAcumulado;
			} else {
                bingo.Play();
                premio = premios[2];
			}
			piscando_l1 = false;
        	piscando_l2 = false;
        	piscando_l3 = false;
			return;
		}
		//------------ linha
		else if(fez_linha1 && fez_linha2 ||
		   	fez_linha1 && fez_linha3 ||
		   	fez_linha3 && fez_linha2) {
		    // Any two rows done pays 100.
		    premio = premios[1];

		} else if(
			fez_linha1 ||
			fez_linha2 ||
			fez_linha3
		) {
		    // One row pays 4.
		    premio = premios[0];

		} else {
		    premio = 0;
		}
	}


	/// <summary>
	/// Latches saiExtra when one row is done and another is one short; Reset clears it.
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
	public int valorExtra() {
		return extraPrice;
	}
	public int Ganho (){
		return premio;
	}

	//----------------- metodos de setState do Script CtrlNine
	public void setNormal(int num) {
		// State 0 leaves vm as it is; only setMarcado and setFeito clear it.
		ctl[num].setState(0);
	}
	public void setMarcado(int num) {
		// Clearing vm stops doPiscada restyling a marked cell.
		vm[num] = false;
		ctl[num].setState(1);
	}
	public void setFeito(int num) {
		vm[num] = false;
		ctl[num].setState(2);
	}
	/// <summary>
	/// Flags the pending cell for doPiscada and turns its number white.
	/// </summary>
	public void setPos(int nums) {
		ctl[nums].setState(255);
		vm[nums] = true;
		num[nums].color = Color.white;
	}
	/// <summary>
	/// ctl is filled here, so the setState helpers and Reset depend on Start having run.
	/// </summary>
	void Start () {
		InvokeRepeating("doPiscada",0.0f,0.3f);
		for(int i = 0 ; i < 15 ; i++ ){
			ctl[i] = ped[i].GetComponent<CtrlNine>();
		}
	}
}
