/*
 * After 2 s, and then every 0.3 s, toggles its own Text between "Bola Extra" and empty. It leaves
 * the text alone while it reads "Aposta:".
 */
using UnityEngine;
using UnityEngine.UI;

public class piscaFarao : MonoBehaviour {
	
	void Start () {
		flashingText = GetComponent<Text>();
		InvokeRepeating("blink", 2f, 0.3f);
	}
	
	public Text flashingText;
	public void blink(){
		if (flashingText.text != "Aposta:") {
			if (flashingText.text == "Bola Extra") {
				flashingText.text = string.Empty;
			} else {
				flashingText.text = "Bola Extra";
			}
		}
	}
}
