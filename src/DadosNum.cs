/*
 * Drives this object's Animator: Start sets playback to 1.3 times normal speed, and setDadoNum
 * writes its integer "state" parameter.
 */
using UnityEngine;

public class DadosNum : MonoBehaviour {

	public Animator animator;
	// Use this for initialization
	void Start () {
		animator=this.gameObject.GetComponent<Animator>();
		animator.speed=1.3f;
	}
	

	public void setDadoNum(int n){
		animator.SetInteger("state",n);
	}
}
