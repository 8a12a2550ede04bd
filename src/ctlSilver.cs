/*
 * Copies i_state to the Animator's "state" integer each frame, but state 3 is treated as a blink
 * rather than a state. setState(3) keeps i_state and toggles the sprite and child Text between two
 * color pairs every half second. Any other state stops the blinking and sets the sprite white,
 * leaving the Text in whatever color the last blink gave it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ctlSilver : MonoBehaviour {
	
	public Animator anim;
	public int i_state=0;
	private SpriteRenderer rend;
	private Text txtblink;
	private bool pisca=false, vm;

    public void setState(int state) {	
		if(state != 3){
			rend.color = UnityEngine.Color.white;
			i_state = state;
			CancelInvoke("blink");
			pisca=false;
		}
		else{
			pisca=true;
			// Calling setState(3) twice with no other state in between adds a second repeating
			// blink.
			InvokeRepeating("blink",0f,0.5f);
		}
    }

	public void sync() {
        if (pisca)
        {
            // Restarts the half-second cycle from the current moment, and does nothing when not
            // blinking.
            CancelInvoke("blink");
            InvokeRepeating("blink", 0f, 0.5f);
        }
    }

    void blink()
    {
        if (pisca)
        {
            if (!vm)
            {
                vm = true;
                rend.color = UnityEngine.Color.white;
				txtblink.color = UnityEngine.Color.black;
            }
            else
            {
				rend.color = new Color32(220, 171, 61, 255);
                txtblink.color = UnityEngine.Color.white;
                vm = false;
            }
        }
    }

    void Start(){
		anim = GetComponent<Animator> ();
		rend = GetComponent<SpriteRenderer> ();
		txtblink = GetComponentInChildren<Text> ();
	}
	
	void Update() {
		anim.SetInteger("state",i_state);
	}
}
