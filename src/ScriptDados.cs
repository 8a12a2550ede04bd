/*
 * Runs the dice bonus round. On start it draws a result from the shared generator and sets the
 * prize to the current prize times that result plus one, then waits for one of five keys to pick a
 * die. Picking a die turns on gravity for it so it falls. When OnCollide is called, the die shows
 * the drawn number and Sai writes the multiplied prize back to MainScript, destroys the dice and
 * returns to the main scene. The escolheu flag blocks a second pick until Sai clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScriptDados : MonoBehaviour {

	public GameObject[] dados = new GameObject[5];
	
	public DadosNum ds;
	private InterfaceController interfController;
	public bool escolheu;
	public int escolhido;
	public Vector3 startPoint;
	public Vector3 endPoint;
	public float posY;
	public int dPremio;
	public MainScript main;
	public int nsorte;
	public Text txtPremio;
	public Animator animator;
	
	public GeneratorNew2 gen;
	
	public Database dbase = new Database();
	
	void Start () {

		interfController = new InterfaceController();

		gen = GeneratorNew2.GetInstance();
		
		Application.targetFrameRate = 24;
		main = GameObject.Find("Main Camera").GetComponent(typeof(MainScript)) as MainScript;
		
		dPremio = main.GetPremio();
		
		txtPremio.text = dPremio.ToString();
		
		for(int i = 0; i < 5; i++){
			dados[i] = GameObject.Find("dado_"+(i + 1));
		}
		
		// NumDado reads the prize from MainScript, so it must run after main is found. For
		// example, a prize of 10 and a draw of 2 give a dPremio of 30.
		nsorte = NumDado();
	}
	
	private void abreDado(int d){
		if(escolheu)
			return;

		// Set before anything else so a second key press in the same frame, already filtered in
		// onKey, and any later press are ignored for the rest of the round.
		escolheu = true;
		GameObject.Find("soundEscolha").GetComponent<AudioSource>().Play();
		escolhido = d;

		ds = dados[escolhido].GetComponent<DadosNum>();
		Rigidbody2D p = dados[d].GetComponent(typeof(Rigidbody2D)) as Rigidbody2D;
		// The die starts without falling; a low gravity scale lets it drop slowly until the
		// collision drives OnCollide.
		p.gravityScale = .4f;
		animator = dados[d].GetComponent(typeof(Animator)) as Animator;
		animator.speed = 5f;
	}
	
	/// <summary>
	/// ds is assigned only in abreDado, so this handler expects a die to have been picked first; it
	/// shows the zero-based draw as a one-based face.
	/// </summary>
	public void OnCollide(Collision2D collision){
		ds.setDadoNum(nsorte+1);
		StartCoroutine( Sai() );
	}
	
	public IEnumerator Sai(){
		main.SetPremio(dPremio);
		txtPremio.text = dPremio.ToString();
		// The prize is already applied before the wait; the delay only leaves the result visible
		// before the dice are destroyed.
		yield return new WaitForSeconds(2.5f);
		GameObject[] allObjects = GameObject.FindGameObjectsWithTag("dado");
		foreach (GameObject go in allObjects){
			Destroy(go);
		}
		variaveis.curScene = variaveis.mainScene;
		escolheu = false;
		main.ExitDados("dados");
	}
	
	private void onKey(){
		// Columns 1 to 5 of the interface table for the configured type map to dice 0 to 4.
		if(!escolheu && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 1])  ){
			abreDado(0);
		}
		
		if(!escolheu && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 2])  ){
			abreDado(1);
		}
		
		if(!escolheu && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 3])  ){
			abreDado(2);
		}
		
		if(!escolheu && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 4])  ){
			abreDado(3);
		}
		
		if(!escolheu && Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 5])  ){
			abreDado(4);
		}
	}
	
	public int NumDado(){
		int d = gen.GenerateDado();
		dPremio = main.GetPremio() * (d + 1);
		return d;
	}
	
	void Update () {
		onKey();	
	}
}
