/*
 * After 2 s, and then every 0.3 s, alternates the text between empty and a fixed message, starting
 * with empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PiscaGratisNine : MonoBehaviour {

	void Start () {
		InvokeRepeating("blink", 2f, 0.3f);	
	}
	
	public Text flashingText;
	public void blink(){
		if (!bv) {
			flashingText.text =string.Empty;
			bv = true;}
		else {
			flashingText.text ="Bola Extra Grátis!";
			bv = false;
		}
	}
	bool bv;
}
