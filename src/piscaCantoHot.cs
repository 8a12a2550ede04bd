/*
 * After 2 s, and then every 0.3 s, blinks the text white while varcolorHot.piscacanto is set.
 * Otherwise it shows the text steady in yellow.
 */
using UnityEngine;
using UnityEngine.UI;

public class piscaCantoHot : MonoBehaviour {
    
	void Start () {
		InvokeRepeating("blink", 2f, 0.3f);
	}
	
	public Text flashingText;
	public bool ativo;
	public void blink(){
		if(varcolorHot.piscacanto){
			flashingText.color = Color.white;
			ativo = !ativo;
			flashingText.gameObject.SetActive (ativo);
		}
		else {
			flashingText.color = Color.yellow;
			flashingText.gameObject.SetActive (true);
		}
	}
}
