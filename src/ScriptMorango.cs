/*
 * Runs the pick-a-strawberry bonus. Twelve hidden tiles hold shuffled indexes into
 * moraPrizeValues, and index 6 (value 0) ends the round. Each paying tile adds its value times
 * main.bonusToCall[0] to moraPremio. An ending tile pays the accumulated bonus into MainScript's
 * prize in steps through paga, then leaves through Sai. In mode 1, Database can turn a tile into
 * an ending one when the running total would pass its limits. Update releases abrindo when an
 * animation ends, redraws totals and reads keys.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScriptMorango : MonoBehaviour {

    public GameObject seletor;
    public Vector2 morPos;
	public float stX;
	public float stY;
	public float mX;
	public float mY;
	public int morIndex;
	
	public Text[] premios = new Text[12];
	public Text txtCredito;
	public Text txtBonus;
	public Text txtPremio;
	
	public Animator[] morango = new Animator[12];
	public bool[] aberto = new bool[12];
	
	public int[] moraPrizes;
	public int[] moraPrizeValues;
	
	public int moraPremio;
	public MainScript main;
	public bool abrindo;
	public int curPremio;
	
	public AudioSource sndFim;
	public AudioSource sndPremio;
	
	public int escolhas;
	
	public bool dowDificult;
	public int nPremio = 0;
	public double porcentagemAtual = 0.0;
	
	private bool podePular = false;
	
	public Database dbase = new Database();
	
	void shuffle(int[] texts)
	{
		for (int i = 0; i < texts.Length; i++)
		{
			int temp = texts[i];
			int randomIndex = UnityEngine.Random.Range(i, texts.Length);
			texts[i] = texts[randomIndex];
			texts[randomIndex] = temp;
		}
	}
	
	void Start () {
		Application.targetFrameRate = 24;
		main = GameObject.Find("Main Camera").GetComponent(typeof(MainScript)) as MainScript;

		// Indexes 0 to 5 pay; index 6 pays nothing and ends the round. abreMorango may also write
		// 7, which is handled by the ≥ 6 branch and never used to index this array.
		moraPrizeValues = new int[7]{2, 5, 10, 20, 50, 100, 0};
		// Two tiles each for indexes 0 to 4, one for 5 and one ending tile.
		moraPrizes = new int[12]{0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 6};
		dowDificult = dbase.downDificult(0);
		
		sndFim = GameObject.Find("sndFim").GetComponent(typeof(AudioSource)) as AudioSource;
		sndPremio = GameObject.Find("sndPremio").GetComponent(typeof(AudioSource)) as AudioSource;
		shuffle(moraPrizes);
		
		for(int i = 0; i < 12; i++){
			morango[i] = GameObject.Find("morango_"+i).GetComponent(typeof(Animator)) as Animator;
			premios[i] = GameObject.Find("txtPremio_"+i).GetComponent(typeof(Text)) as Text;
			premios[i].text = string.Empty;
		}
		seletor = GameObject.Find("morsel");
		seletor.SetActive(main.keyboard);

		txtBonus.text = "0";
		// Selector grid origin and limits, with a step of 1.6 per column and row: x runs −2.324,
		// −0.724, 0.876, 2.476 (four columns), and y runs 1.279, −0.321, −1.921 (three rows).
		stX = -2.324f;
		stY = 1.279f;
		mX = 2.47f;
		mY = -1.925f;
		morPos.x = stX;
		morPos.y = stY;
		seletor.transform.position = morPos;
		morIndex = 0;
	}
	
	private void abreMorango(){
		escolhas++;


		// In mode 1, if the first pick lands on an ending tile, it is swapped with the first
		// paying tile found, so the first choice never ends the round.
		if(escolhas == 1 && moraPrizes[morIndex] >= 6 && dbase.GetMatematicaSlot() == 1){
			bool result = false;
			for(int v = 0; v < 11 && !result; v++){
				if(moraPrizes[v] < 6){
					int swp = moraPrizes[morIndex];
					moraPrizes[morIndex] = moraPrizes[v];
					moraPrizes[v] = swp;
					result = true;
					Debug.Log("NÃO DEIXOU PERDER NA PRIMEIRA ESCOLHA");
				}				
			}
		}

        if (!aberto[morIndex] && dbase.GetMatematicaSlot() == 1)
		{
			// nPremio is a running projection that includes the tile about to open, so the check
			// below can act before it is revealed.
			nPremio += (moraPrizeValues[moraPrizes[morIndex]] * main.bonusToCall[0]);

            porcentagemAtual = dbase.porcentagemAtual(nPremio);
			

			// The round is forced to end when the percentage reaches dificul, or, after the first
			// choice, when Sobra would go negative.
			if(porcentagemAtual >= dbase.dificul() || (dbase.Sobra(nPremio) < 0 && escolhas > 1))
			{
				Debug.Log("SAIU DO BONUS POIS IA ULTRAPASSAR O LIMITE DA %");
				moraPrizes[morIndex] = 7;
			}
		}

		if(!aberto[morIndex]){
			aberto[morIndex] = true;
			abrindo = true;
			if(moraPrizes[morIndex] >= 6){
				sndFim.Play();
				morango[morIndex].SetInteger("state", 2);
				// The accumulated bonus is paid before leaving; with nothing won, the round exits
				// directly.
				if(moraPremio > 0){
					StartCoroutine(paga());
				}else{
					StartCoroutine(Sai());
				}
			}else{
				sndPremio.Play();
				morango[morIndex].SetInteger("state", 1);
				int premio = moraPrizeValues[moraPrizes[morIndex]] * main.bonusToCall[0];
				moraPremio += premio;
				curPremio = premio;
				
				Debug.Log("Valor no Morango: "+ premio);
				
				// podePular is set only by the key at column 10, so that key opens a tile and then
				// moves the selector after 1.7 s.
				if(podePular){
					podePular = false;
					StartCoroutine( pulaMorango() );	
				}
			}
		}
	}
	
	/// <summary>
	/// Pays in chunks of 500, 100, 10 or 1 at 0.05 s intervals. For example, 130 pays 100, then 10
	/// twice, then 1 ten times, which is thirteen steps; the loop stops once p drops below 1.
	/// </summary>
	public IEnumerator paga(){
		int p = moraPremio;
        while (true)
        {
            int x;
            if( p > 500 ){
				x = 500;
			}else if( p > 100 ){
				x = 100;
			}else if( p > 50 ){
				x = 50;
			}else if( p > 10 ){
				x = 10;
			}else{
				x = 1;
			}
			
			main.IncreasePremio(x);
			p -= x;
			moraPremio = p;
			txtBonus.text = moraPremio.ToString();
			if(p < 1)
				break;
			yield return new WaitForSeconds(0.05f);
		}
		StartCoroutine(Sai());
	}
	
	private void monitora(){
		// abrindo is released only when the win animation (state 1) has finished; the end state 2
		// never releases it, so input stays blocked until the scene exits.
		if (morango[morIndex].GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f && !morango[morIndex].IsInTransition(0) && morango[morIndex].GetInteger("state") == 1){
			txtBonus.text = moraPremio.ToString();
			// Each tile's label is written once, when it first finishes opening.
			if(premios[morIndex].text == string.Empty)
				premios[morIndex].text = curPremio.ToString();
			abrindo = false;
		}
	}
	
	private void setMorPos(){
	  seletor.transform.position = morPos;
	}
	
	private void drawTexts(){
		txtPremio.text = main.GetPremio().ToString();
		txtCredito.text = main.credito.ToString();
	}

    public IEnumerator Sai(){
		
		yield return new WaitForSeconds(2.5f);
		GameObject[] allObjects = GameObject.FindGameObjectsWithTag("morango");
		foreach (GameObject go in allObjects){
			Destroy(go);
		}
		variaveis.curScene = variaveis.mainScene;
		main.ExitMorango("morango");
	}
	
	private void abre_no_touch(int n){
		StartCoroutine(fix_no_touch(n));
	}
	private IEnumerator fix_no_touch(int n){
		yield return new WaitForSeconds(0.1f);
		
		if(!abrindo){
			morIndex = n;
			abreMorango();
		}
	}
	
	private void onKey(){
		if(!abrindo && Input.GetKeyDown(main.interf[dbase.GetTipoInterf(),10])){
			podePular = true;
			abreMorango();
		}
		
		// Any of keys 1 to 5 moves the selector left to right and then down. Because 2.476 is not
		// below mX and −1.921 is not above −0.325, it covers 4 × 3 = 12 tiles before wrapping to
		// tile 0.
		if(!abrindo && Input.GetKeyDown(main.interf[dbase.GetTipoInterf(),1]) || (!abrindo && Input.GetKeyDown(main.interf[dbase.GetTipoInterf(),2])) || (!abrindo && Input.GetKeyDown(main.interf[dbase.GetTipoInterf(),3])) || (!abrindo && Input.GetKeyDown(main.interf[dbase.GetTipoInterf(),4])) || (!abrindo && Input.GetKeyDown(main.interf[dbase.GetTipoInterf(),5]))){
			if(morPos.x < mX){
				morPos.x = morPos.x + 1.6f;
				morIndex++;
			}else if(morPos.y > mY + 1.6f){
				morPos.x = stX;
				morPos.y = morPos.y - 1.6f;
				morIndex++;
			}else{
				morPos.x = stX;
				morPos.y = stY;
				morIndex = 0;
			}
			setMorPos();
		}
	}
	
	public IEnumerator abMorango(){
		abreMorango();
		yield return new WaitForSeconds(6);
	}
	
	public IEnumerator pulaMorango(){
		// Waits for the opening to show, then moves the selector with the same grid step as onKey.
		yield return new WaitForSeconds(1.7f);
		if(morPos.x < mX){
			morPos.x = morPos.x + 1.6f;
			morIndex += 1;
		}else if(morPos.y > mY + 1.6f){
			morPos.x = stX;
			morPos.y = morPos.y - 1.6f;
			morIndex += 1;
		}else{
			morPos.x = stX;
			morPos.y = stY;
			morIndex = 0;
		}
		setMorPos();
	}
	
	void Update () {
		monitora();
		drawTexts();
		onKey();
	}
}
