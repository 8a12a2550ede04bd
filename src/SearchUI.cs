/*
 * Password box on the start screen. Search checks text typed in the field, or entered through the
 * on-screen keypad, against two passwords from SystemConfig. The configuration password opens
 * configUI, the games password loads the game menu, and any other non-empty text shows
 * scriptConfigUi.menuWeb; each case clears the input. Search runs from the field's submit event
 * while a session is active, from Update on Submit or Return, and from entraSenha. Ending a
 * session clears the field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SearchUI : MonoBehaviour {
	const string BASE_URL = "https://www.google.com/search?q=";

	[SerializeField]
	SubmitInputField searchInputField = null;

	[SerializeField]
	ConfigUI configUI = null;

	bool wasFocused;

	public ConfigUI scriptConfigUi;

	public GameObject baseTeclado;

	public InputField inputSenha;

	public Text idDispositivo;

	bool tecladoAberto = false;

	string senha = string.Empty;

	void Awake(){
		scriptConfigUi = FindObjectOfType(typeof(ConfigUI)) as ConfigUI;
		SessionManager.Instance.OnEndSession += OnEndSession;
		searchInputField.OnInputSubmit += SearchInputField_OnInputSubmit;
	}

	void Start() {
		Text texto = idDispositivo.GetComponent<Text>();
		idDispositivo.text = "ID: "+GlobalDatabase.Instance.DeviceID;
		searchInputField.Select();
	}

	void OnEndSession() {
		Clear();
	}

	void SearchInputField_OnInputSubmit() {
		if(SessionManager.Instance.SessionActive) {
			Search();
		}
	}

	public void Search() {
		var searchWord = searchInputField.text;
		// Empty text returns at once, so repeated triggers after a clear do nothing.
		if(searchWord.Length == 0) {
			return;
		}
		if(searchWord.Equals(SystemConfig.Instance.ConfigurationPassword)) {
			limpaSenha();
			configUI.Show();
		}
		else if(searchWord.Equals(SystemConfig.Instance.GamesPassword)){
			limpaSenha();
			SceneUtils.LoadGameMenu(false);
		}
		else {
			limpaSenha();
			scriptConfigUi.menuWeb.SetActive(true);
		}
		Clear();
	}

	void Update() {
		// wasFocused is updated after this check, so it holds last frame's focus, which still
		// counts if submitting has already unfocused the field.
		if(Input.GetButtonDown("Submit") && wasFocused) {
			Search();
		}
		else if(Input.GetKey(KeyCode.Return)){
			Search();
		}
		wasFocused = searchInputField.isFocused;
	}

	void Clear() {
		searchInputField.text = string.Empty;
	}

	public void teclado(string numero){
		// Each keypad digit is appended to senha and mirrored into both fields, so Search reads
		// the keypad entry too.
		senha += numero;
		searchInputField.text = senha;
		inputSenha.text = senha;
	}

	public void limpaSenha(){
		inputSenha.text = string.Empty;
		searchInputField.text = string.Empty;
		senha = string.Empty;
	}

	public void entraSenha(){
		Search();
	}

	public void abreTeclado(){
		// Each call flips the keypad between shown and hidden.
		tecladoAberto = !tecladoAberto;
		if (tecladoAberto) {
			baseTeclado.SetActive (true);
		
		} else {
			baseTeclado.SetActive (false);
		}
	}
}
