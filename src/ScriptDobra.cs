/*
 * Runs the double-or-nothing round. The player opens strawberries, and each opening either doubles
 * the prize held by MainScript or loses it and ends the round. Whether a pick wins is decided when
 * it opens, from Database settings and a random draw, not from the shuffled moraPrizes array.
 * Update polls keys and redraws credit and prize every frame. abrindo blocks input while an
 * opening plays, and Sai waits, destroys the tagged objects and hands control back to MainScript.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScriptDobra : MonoBehaviour {

	public int morIndex;
	public Animator[] morango = new Animator[5];
	public bool[] aberto = new bool[5];
	public GameObject[] dobrou = new GameObject[5];
	public int[] moraPrizes;
	
	public AudioSource sndFim;
	public AudioSource sndPremio;
	public bool abrindo;
	
	public Text txtCredito;
	public Text txtPremio;
	
	public MainScript main;
	
	public GameObject morSel;
	public GameObject informacao;
	
	public Database dbase = new Database();
	
	void Start () {
		Application.targetFrameRate = 24;
		main = GameObject.Find("Main Camera").GetComponent(typeof(MainScript)) as MainScript;

		// The selector and help text are shown only when MainScript reports keyboard play.
		morSel.SetActive(main.keyboard);
		informacao.SetActive(main.keyboard);

		moraPrizes = new int[5]{1, 1, 1, 1, 1};
		shuffle(moraPrizes);
		for(int i = 0; i < 4; i++){
			morango[i] = GameObject.Find("morango_"+i).GetComponent(typeof(Animator)) as Animator;
			dobrou[i] = GameObject.Find ("dobrou_"+i);
			dobrou[i].SetActive(false);
		}
		sndFim = GameObject.Find("sndFim").GetComponent(typeof(AudioSource)) as AudioSource;
		sndPremio = GameObject.Find("sndPremio").GetComponent(typeof(AudioSource)) as AudioSource;
		txtCredito.text = main.credito.ToString();
		txtPremio.text = main.GetPremio().ToString();
	}
	
	private void drawText(){
		txtCredito.text = main.credito.ToString();
		txtPremio.text = main.GetPremio().ToString();
	}
	
	/// <summary>
	/// In mode 1 of GetMatematicaSlot, a doubled prize that would make Sobra negative always loses.
	/// Otherwise, rand.Next(10) &gt; 6 wins, meaning 7, 8 or 9: three chances in ten. The other
	/// mode applies the same two conditions together.
	/// </summary>
	private IEnumerator abreMorango(){
		int sorte = UnityEngine.Random.Range(0, 10);
		int premio = main.GetPremio();
        System.Random rand = new System.Random();
		
		bool bPode = false;
        if (dbase.GetMatematicaSlot() == 1){

            if (dbase.Sobra(premio * 2) < 0)
            {
                Debug.Log("SAIU DO DOBRA POIS IA ULTRAPASSAR A %");
                bPode = false;
            } else {
                if (rand.Next(10) > 6)
                {
                    bPode = true;
                }
            }
        }
		else
		{
            if (dbase.Sobra(premio * 2) >= 0 && rand.Next(10) > 6)
            {
                bPode = true;
           
			
		    }
		}
		// A strawberry that is already open does nothing and leaves abrindo unchanged.
		if(!aberto[morIndex]){
			aberto[morIndex] = true;
			abrindo = true;
			if (!bPode) {
				sndFim.Play();
				morango[morIndex].SetInteger("state", 2);
				// On a loss, the prize is reset and pgAgendado is cleared before the timed exit.
				main.ResetPremio();
				main.pgAgendado = false;
				StartCoroutine( Sai() );
			}else{
				sndPremio.Play();
				morango[morIndex].SetInteger("state", 1);
				yield return new WaitForSeconds(1.0f);
				dobrou[morIndex].SetActive(true);
				abrindo = false;
				// Adding the current prize to itself doubles it, for example 40 becomes 80.
				// abrindo is cleared so the player can pick again or leave with "b".
				main.IncreasePremio(main.GetPremio());
			}
		}
	}
	
	private void onKey(){
		if(!abrindo && Input.GetKeyDown("n")){
			StartCoroutine(abreMorango());
		}
		
		if(!abrindo && Input.GetKeyDown("m")){
			// "m" moves the selector through indexes 0 to 3 and wraps back to 0.
			if(morIndex < 3){
				morIndex++;
			}else{
				morIndex = 0;
			}
			morSel.transform.position = morango[morIndex].transform.position;
		}
		
		if(!abrindo && Input.GetKeyDown("b")){
			StartCoroutine(Sai());
		}
	}
	
	private void sai_no_touch(){
		GameObject[] morangos = GameObject.FindGameObjectsWithTag("morango");
		foreach(GameObject mor in morangos)
			Destroy(mor);
		
		variaveis.curScene = variaveis.mainScene;
		main.ExitDobra();
	}
	
	public IEnumerator Sai(){
		
        yield return new WaitForSeconds(2);

		GameObject[] allObjects = GameObject.FindGameObjectsWithTag("morango");
		foreach (GameObject go in allObjects){
			Destroy(go);
		}
		variaveis.curScene = variaveis.mainScene;
		main.ExitDobra();
	}
	
	private void abre_no_touch(int n){
		StartCoroutine(fixTouch(n));
	}
	private IEnumerator fixTouch(int n){
		// abrindo is checked before the 0.1 s delay, not after it.
		if(!abrindo){
			yield return new WaitForSeconds(0.1f);
			morIndex = n;
			StartCoroutine(abreMorango());
		}
	}
	
	void Update () {
		onKey();
		drawText();
	}
	
	/// <summary>
	/// Each position swaps with a random index from itself to the end, since the integer Range
	/// excludes its maximum; every order is equally likely.
	/// </summary>
	private void shuffle(int[] texts){
		for (int i = 0; i < texts.Length; i++) {
			int temp = texts[i];
			int randomIndex = UnityEngine.Random.Range(i, texts.Length);
			texts[i] = texts[randomIndex];
			texts[randomIndex] = temp;
		}
	}
}
