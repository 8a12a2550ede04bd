/*
 * Drives a spinning top through shared varcolorHot flags. Each time the object is enabled, a
 * coroutine waits a random 4.5 to 5.5 s and then raises pararpiao. Update reacts to that flag
 * once, guarded by parou. It plays the prize animation, stores the multiplier in varcolorHot.mult,
 * and after 3.5 s clears the pause and hides the top.
 */
using UnityEngine;
using System.Collections;

public class Piao : MonoBehaviour {

	public Animator anim;
	public bool parou;
	public int[] premio = new int[] {2,5,10};

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		varcolorHot.parou = false;
	}

	IEnumerator auto(){
		stoptime = Random.Range(4.5f, 5.5f);
		yield return new WaitForSeconds(stoptime);
		varcolorHot.pararpiao = true;
		btParar();
	}
		
	public GameObject piao;
    public float stoptime;
	public bool agendado;
    public HotBingoRaffleManager raffleManager;
	void OnEnable(){
		StartCoroutine(auto());
	}

	void btParar(){
		varcolorHot.pararpiao=true;
	}

	IEnumerator paraPiao(){
		// CurrentHotPiaoPrize must convert to 0, 1 or 2 to index premio.
		int p = (int)raffleManager.CurrentHotPiaoPrize;
		anim.SetInteger("state",premio[p]);
		varcolorHot.mult = premio[p];
		yield return new WaitForSeconds(3.5f);
		varcolorHot.pausa=false;
		piao.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		if(!varcolorHot.parou){
			if(varcolorHot.pararpiao){
				varcolorHot.parou=true;
				StartCoroutine(paraPiao());
			}
		}
	}


}
