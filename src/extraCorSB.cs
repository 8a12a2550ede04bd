/*
 * Switches the price text between black and red every 0.3 seconds, playing the matching animation
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class extraCorSB : MonoBehaviour
{
	public Animator anim;
	public Text txtEPrice;

	bool vm;

	void blink()
	{
		if(!vm)
		{
			anim.Play("extrap1", 0);
			txtEPrice.color = Color.black;
			vm = true;
		}
		else
		{
			anim.Play("extrap2", 0);
			txtEPrice.color = Color.red;
			vm = false;
		}
	}


	void Start()
	{
		// Runs blink with no delay and then repeats it every 0.3 seconds.
		InvokeRepeating("blink", 0f, 0.3f);
	}
}
