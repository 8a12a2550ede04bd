/*
 * Drives the cauldron animator in two modes, picked in Start from variaveis.isAbobora. Pumpkin
 * mode sets state 2 at 0.75 speed. play starts the sound and sets state 1 in normal mode (unless
 * isOutros) or state 3 in pumpkin mode. Update waits for that state's clip to reach its end, and
 * tst then stops the sound and starts scriptCaldeira.onCaldFinish.
 */
using UnityEngine;

public class caldCtrl : MonoBehaviour
{
	public AudioSource snd;
	public Animator animator;
	public bool abobora, outros;
	public scriptCaldeira caldeira;

	// Use this for initialization
	void Start ()
	{
		abobora = variaveis.isAbobora;		
		animator = GetComponent<Animator> ();
		// The sound and the finish callback both live on the object named caldCam.
		caldeira = GameObject.Find ("caldCam").GetComponent<scriptCaldeira> ();
		snd = GameObject.Find ("caldCam").GetComponent<AudioSource> ();
		if (abobora) {
			animator.SetInteger ("state", 2);
			animator.speed = 0.75f;
		}
	}

	void tst ()
	{
		snd.Stop ();
		StartCoroutine (caldeira.onCaldFinish ());
	}

	public void play ()
	{
		snd.Play ();
		if (!abobora) {
			if (!variaveis.isOutros)
				animator.SetInteger ("state", 1);
		} else
			animator.SetInteger ("state", 3);
	}

	void Update ()
	{
		// normalizedTime counts finished loops of the current clip, so a value past 1 means the
		// state-1 clip has played through. The pumpkin branch also accepts exactly 1.
		if (!abobora)
		if (animator.GetCurrentAnimatorStateInfo (0).normalizedTime > 1.0f &&
		    !animator.IsInTransition (0) && animator.GetInteger ("state") == 1)
			tst ();
		if (abobora)
			if (animator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1.0f 
				&& !animator.IsInTransition (0) && animator.GetInteger ("state") == 3)
				tst ();
	}
}
