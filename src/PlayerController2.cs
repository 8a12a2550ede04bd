using UnityEngine;


public class PlayerController2 : MonoBehaviour {
	public Animator animator;
	public int[] slots = new int[10];
	public int pos;
	public int slotPos;
	public bool anima;
	public int linha;
	public float myspeed=0.7f;
	// Use this for initialization
	void Start () {
		// The idle state for slot i is 2i+1: slot 0 is 1 and slot 9 is 19. The animation state is
		// one higher.
		slots [0] = 1;
		slots [1] = 3;
		slots [2] = 5;
		slots [3] = 7;
		slots [4] = 9;
		slots [5] = 11;
		slots [6] = 13;
		slots [7] = 15;
		slots [8] = 17;
		slots [9] = 19;
		anima = false;
		animator = GetComponent<Animator>();
		animator.speed = 1f;
		pos = 0;
		}

	public void setSlot(int num, int lin){  // seta de acordo com o slot resgatado
		print ("Num: "+num+" / Lin: "+lin);
		linha=lin;
		// A positive lin offsets the idle state. num must be 0 to 9.
		if (linha > 0) {
			animator.SetInteger ("state", slots [num] + lin);
			pos = num;
		} else {
			animator.SetInteger ("state", slots [num]); // idle
			pos = num;
		}
	}
	public void animate(bool animar){ // animacao de acordo com o slot
		anima = animar;
	}

	// Update is called once per frame
	void Update () {
			if (anima == true) {
				// Set every frame while anima is true, which replaces any line offset from
				// setSlot.
				animator.SetInteger ("state", slots [pos]+1); // calling animation here
		}
	}
}
