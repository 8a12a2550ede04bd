/*
 * Passes a position number to the attached Animator's "state" integer parameter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MorCtrl : MonoBehaviour {
	
	public Animator animator;

	void Start () {
			animator = gameObject.GetComponent<Animator>();
	}
	
	public void setMorango(int pos) {
			animator.SetInteger("state", pos);
	}
}
