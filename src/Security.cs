/*
 * Password panel guarding two admin actions. showLogin records the action (1 for settings, 2 for a
 * data wipe), sets the title and slides the panel in over a fade overlay. validarSenha compares
 * the typed text with the password stored in PlayerPrefs. On a match, action 1 stops SystemBlocker
 * and opens settings, and action 2 deletes all PlayerPrefs and reloads the main scene; otherwise
 * an error alert appears. Start hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Security : MonoBehaviour {

	public InputField senha;
	public GameObject loginFrame;
	public GameObject fade;
	public GameObject erro_alerta;
	public Text erro;
	public Text titulo;

	string password;
	const string PF_CONFIGURATION_PASSWORD = "ConfigurationPassword";

	/// <summary>
	/// Only 1 and 2 have meaning; any other value leaves the title unchanged and a correct password
	/// does nothing.
	/// </summary>
	int action;

	public void showLogin(int escolha){
		action = escolha;
		if (action == 1) {
			titulo.text = "DIGITE SUA SENHA DE PARAMETROS PARA ALTERAR CONFIGURAÇÕES";			  
		} else if (action == 2) {
			titulo.text = "DIGITE SUA SENHA DE PARAMETROS PARA ZERAR DADOS DOS SITEMA";
		}
		StartCoroutine (FadeIn (loginFrame, 1f));
	}

	public void hideLogin(){
		StartCoroutine (FadeOut (loginFrame,1f));
	}

	public void validarSenha(){
		// Nothing unlocks while no password is stored (the settings set it).
		if (PlayerPrefs.HasKey (PF_CONFIGURATION_PASSWORD) && senha.text.ToString().Equals (PlayerPrefs.GetString (PF_CONFIGURATION_PASSWORD))) {
			if (action == 1) {
				erro_alerta.SetActive (false);
				SystemBlocker.Stop ();
				SystemBlocker.OpenSettings ();
			} else if (action == 2) {
				erro_alerta.SetActive (false);
				// DeleteAll also removes the stored password key.
				PlayerPrefs.DeleteAll ();
				SceneUtils.LoadMainScene ();
			}
		} else {
			erro.text = "SENHA INVÁLIDA!";
			erro_alerta.SetActive (true);
		}
	}

	void Start () {
		hideLogin ();
	}

	void Update () {
	
	}

	/// <summary>
	/// Activates the overlay and the panel, then starts a 1 s iTween move to y -0.1; the coroutine
	/// yields once while the tween runs on its own.
	/// </summary>
	IEnumerator FadeIn(GameObject obj, float speed){
		fade.SetActive (true);
		obj.SetActive (true);
		iTween.MoveTo (obj, new Vector3 (0f, -0.1f, 0f), 1f);
		yield return null;
	}

	IEnumerator FadeOut(GameObject obj, float speed){
		// Moves the panel down to y -6.2 over 1 s; the overlay hides at once and the panel stays
		// active.
		iTween.MoveTo (obj, new Vector3 (0f, -6.2f, 0f), 1f);
		fade.SetActive (false);
		yield return null;
		
	}
}
