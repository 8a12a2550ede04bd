/*
 * Copies i_state to the Animator's "state" integer every frame, so setState takes effect on the
 * next Update.
 */
using UnityEngine;


public class Ctrl : MonoBehaviour {

    public Animator anim;

    public int i_state = 0;
	
	public void setState(int state) {
        i_state = state;
    }

    void Start() {
		anim = GetComponent<Animator> ();
	}
	
	void Update() {
		anim.SetInteger("state",i_state);
	}
}
