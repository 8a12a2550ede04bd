/*
 * Runs the main menu of a credit-based machine. It shows the balance and device ID, takes bill
 * input from joystick buttons, and runs server coroutines. realtimeServer polls every 5 seconds
 * for remote credits, the lock status and the unlock value. SincronizarParametros fetches the
 * parameter set once, and only when there is no credit. TravarAcumulado retries until the server
 * confirms a lock, and starts when the stored unlock value is -1. Credits are kept in cents in
 * GlobalDatabase, and idle and sync counters decide when to leave for another scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System;
using UnityEngine.UI;
using System.Globalization;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour {
	public GameObject btnKiosk;
	public GameObject objetosMenu;
	public GameObject painelPix;
	public Database dbase;
    public GameObject creditPriceUI;
    public Text versaoTxt;
    public Text txtGanho;
	public Text txtDispositivo;
    public GameObject kioskButton;
    UIGameList gameList = new UIGameList();

	public int credito;
	public string dispositivo;
	public double acumMin;
	public double acumMed;
	public double acumMax;
	public double acumMax2;
	public int lastversion;
	public CultureInfo ci;
	public HardLock script_hardLock;
	
	/// <summary>
	/// Countdown for the credit debounce: each bill resets it to 33 and preFix lowers it by one per
	/// step.
	/// </summary>
	public int waiter;
	/// <summary>
	/// Cents received from bills but not yet added to the balance.
	/// </summary>
	public double eFix;
	/// <summary>
	/// Seconds since the last successful realtime reply, raised by 5 per poll; once it reaches 40,
	/// the next failed poll loads the Bloqueado scene.
	/// </summary>
	public int lastSync;
	/// <summary>
	/// Idle counter, raised by 6 per poll and reset by key input or by remote credit; above 350 the
	/// main scene loads if kiosk mode is on.
	/// </summary>
	public int lastActivity;
    public bool kioskAtivado;

    void Awake()
	{
        kioskAtivado = SystemConfig.Instance.KioskStart;
        txtGanho = GameObject.Find("creditos").GetComponent<Text>();
        txtDispositivo = GameObject.Find("dispositivo").GetComponent<Text>();
        versaoTxt.text = "v " + Application.version;
        dbase = new Database();
		dbase.GetAdmin();
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            AdjustToWebGLVersion();
        }

		UpdateCI();
	}

    private void AdjustToWebGLVersion() {
        kioskButton.SetActive(false);
        RectTransform rect = txtDispositivo.GetComponent<RectTransform>();
        Vector3 pos = rect.localPosition;
        pos.x = 274.49f;
        rect.localPosition = pos;
        Vector2 delta = rect.sizeDelta;
        delta.x = 550.9f;
        rect.sizeDelta = delta;
    }

    /// <summary>
    /// Picks the currency culture from the saved Country preference; an unknown or empty country
    /// leaves ci as it was.
    /// </summary>
    private void UpdateCI() {
		string Country = PlayerPrefs.GetString("Country", string.Empty);
		if (Country == "Brazil")
		{
			ci = CultureInfo.CreateSpecificCulture("pt-BR");
		}
		else if (Country == "Portugal")
		{
			ci = CultureInfo.CreateSpecificCulture("pt-PT");
		}
		else if (Country == "Spain")
		{
			ci = CultureInfo.CreateSpecificCulture("es-ES");
		}
		else if (Country == "France")
		{
			ci = CultureInfo.CreateSpecificCulture("fr-FR");
		}
		else if (Country == "England")
		{
			ci = CultureInfo.CreateSpecificCulture("en-GB");
		}
		else if (Country == "Germany")
		{
			ci = CultureInfo.CreateSpecificCulture("de-DE");
		}
	}

    private string GetCreditosFormatado()
    {
        // Credits are in cents, so 1234 is shown as 12.34 in the currency format of ci.
        return ((double)(GlobalDatabase.Instance.Credits/100f)).ToString("C", ci);
    }

    void Start() {
		GameObject btnPix = btnKiosk;
		GameObject objMenu = objetosMenu;
		credito = GlobalDatabase.Instance.Credits;
		dispositivo = GlobalDatabase.Instance.DeviceID;
		txtDispositivo.text = "ID: " + dispositivo;
		acumMin = dbase.GetAcumulado(0);
		acumMed = dbase.GetAcumulado(1);
		acumMax = dbase.GetAcumulado(2);
		acumMax2 = dbase.GetAcumulado(3);
		lastversion = PlayerPrefs.GetInt("lastversion", 0);
		txtGanho.text = GetCreditosFormatado();

		StartCoroutine(SincronizarParametros());
		StartCoroutine(realtimeServer());
		script_hardLock = GameObject.Find("Persistent").GetComponent<HardLock>();

		if (dbase.GetDestrava() == -1) {
			StartCoroutine(TravarAcumulado());
		}
		if (dbase.GetTipoSys() != 0)
		{
			btnPix.SetActive(true);
		}
		else
		{
			btnPix.SetActive(false);
		}
		if (dbase.GetTipoTela() == 2)
		{
			objMenu.SetActive(true);
		}
		else
		{
			objMenu.SetActive(false);
		}
	}

	void Update () {
        onKey();
        interJoy();  
	}

	private void OnApplicationPause(bool pauseStatus) {
		if(!pauseStatus) {
            txtGanho.text = GetCreditosFormatado();
		}
	}

	void onKey() {
		// P and X only reset the idle counter, and only when keyboard credits are enabled; Escape
		// always returns to the main scene.
		if (dbase.GetCreditosPorTeclado()) 
		{
			if (Input.GetKeyDown (KeyCode.P))
				lastActivity = 0;
			if (Input.GetKeyDown (KeyCode.X))
				lastActivity = 0;
		}
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneUtils.LoadMainScene();
        }
    }

	void interJoy() {
		// Each joystick button stands for one bill value: the label shows the amount while
		// poeCredito receives it in cents, so button 5 shows 10,00 and adds 1000. Only the first
		// matching button in a frame is handled.
		if (Input.GetKeyDown(KeyCode.Joystick1Button2))
		{
			script_hardLock.txtValor.text = "R$ 1,00";
			StartCoroutine(piscaNoteiro());
			poeCredito(100);
		} else if (Input.GetKeyDown(KeyCode.Joystick1Button3))
		{
			script_hardLock.txtValor.text ="R$ 2,00";
			StartCoroutine(piscaNoteiro());
			poeCredito(200);
		} else if(Input.GetKeyDown(KeyCode.Joystick1Button4))
		{
			script_hardLock.txtValor.text ="R$ 5,00";
			StartCoroutine(piscaNoteiro());
			poeCredito(500);
		} else if(Input.GetKeyDown(KeyCode.Joystick1Button5))
		{
			script_hardLock.txtValor.text ="R$ 10,00";
			StartCoroutine(piscaNoteiro());
			poeCredito(1000);
		} else if(Input.GetKeyDown(KeyCode.Joystick1Button6))
		{
			script_hardLock.txtValor.text ="R$ 20,00";
			StartCoroutine(piscaNoteiro());
			poeCredito(2000);
		} else if(Input.GetKeyDown(KeyCode.Joystick1Button7))
		{
			script_hardLock.txtValor.text ="R$ 50,00";
			StartCoroutine(piscaNoteiro());
			poeCredito(5000);
		} else if(Input.GetKeyDown(KeyCode.Joystick1Button8))
		{
			script_hardLock.txtValor.text ="R$ 100,00";
			StartCoroutine(piscaNoteiro());
			poeCredito(10000);
		}
	}
	
	IEnumerator piscaNoteiro() {
		script_hardLock.noteiro.SetActive(true);
		script_hardLock.temCredito = true;
		script_hardLock.InsertCredit();
		yield return new WaitForSeconds(4);
		script_hardLock.noteiro.SetActive(false);
		script_hardLock.txtValor.text = "R$ 0,00";
		script_hardLock.temCredito = false;
	}
	
	/// <summary>
	/// Debounces bill input. Amounts add up in eFix, and a new preFix chain starts only when none
	/// is running; otherwise the countdown is just reset, so a burst of bills is credited once
	/// after the last one.
	/// </summary>
	public void poeCredito (int valor) {
			eFix += valor;
			if (waiter <= 0) {
				waiter = 33;
				StartCoroutine(preFix());
			} else {
				waiter = 33;
		}
	}
	
	/// <summary>
	/// Each step waits briefly, lowers waiter and restarts itself through callPrefix. When waiter
	/// drops below 1, the pending eFix is committed once and the chain ends.
	/// </summary>
	public IEnumerator preFix() {
			if (waiter < 1) {
				if (eFix > 0) {
					FixEntrada();
				}
				print("ja chamou essa merda: "+ eFix);
				waiter = 0;
				yield break;
			}
			yield return new WaitForSeconds(0.001f);
			waiter --;
			print("resta: "+ waiter.ToString());
			callPrefix();
	}
	
	public void callPrefix() {
			StartCoroutine(preFix());
	}
	
		/// <summary>
		/// Adds the pending amount to the local, global and entry totals and then clears it, so a
		/// repeat call without new input changes nothing.
		/// </summary>
		public void FixEntrada() {
		if (eFix > 0) {
			credito += (int)eFix;
			GlobalDatabase.Instance.Credits += (int)eFix;
			GlobalDatabase.Instance.IncreaseEntrada((int)eFix);
			txtGanho.text = GetCreditosFormatado();
			eFix = 0;
		}
	}

	IEnumerator realtimeServer()
	{
		while (true)
		{
			string verify_URL = Configs.Instance.Server.Address + "verificar_realtime.php?idprod=" + dispositivo + "&acum1=" + acumMin + "&acum2=" + acumMed + "&acum3=" + acumMax + "&acum4=" + acumMax2 + "&dispversion=" + lastversion;
			WWW verify = new WWW(verify_URL);
			yield return verify;
			if (string.IsNullOrEmpty(verify.error))
			{
				lastSync = 0;
				string creditos = verify.text;
				try {
				// Fields are split on '#': field 0 is remote credits or "SC", field 1 equal to
				// "OFF" loads the blocked scene, and field 3 is the unlock value. Missing fields
				// or bad numbers throw and are only logged, so that reply is skipped.
				string[] cut = creditos.Split('#');
				if (cut[1] == "OFF")
				{
					SceneManager.LoadScene("Bloqueado");
				}
				else if (dbase.GetDestrava() != -1)
				{
					dbase.SetDestrava(Int32.Parse(cut[3]));
				}
				if (cut[0] != "SC")
				{
					lastActivity = 0;
					int usocs = Int32.Parse(cut[0]);
					if (usocs > 0)
					{
						// Remote credits arrive in whole units and are stored in cents, so 5
						// becomes 500.
						usocs *= 100;
						credito += usocs;
						dbase.InsertCreditsFromExternal(usocs);
						txtGanho.text = GetCreditosFormatado();
					}
				}
				} catch (Exception e) {
					UnityEngine.Debug.Log("Realtime reply error: " + e.Message);
				}
			} else {
				// Only a successful reply resets lastSync, so each failure adds 5 seconds until
				// the blocked scene loads.
				if (lastSync >= 40) {
					SceneManager.LoadScene("Bloqueado");
				}
				UnityEngine.Debug.Log("WWW Error: "+ verify.error);
			}
			yield return new WaitForSeconds(5);
			lastSync = lastSync + 5;
			lastActivity = lastActivity + 6;
			if (lastActivity > 350) {
				if (kioskAtivado) SceneUtils.LoadMainScene();
			}
		}
	}

	IEnumerator SincronizarParametros()
	{
		if (dbase.GetCredito() <= 0)
		{
			string param = Configs.Instance.Server.Address + "verificar_parametros.php?idprod=" + dispositivo;
			WWW params_www = new WWW(param);
			yield return params_www;
			if (string.IsNullOrEmpty(params_www.error))
			{
				string delimitado = params_www.text;
				string[] arrayParametros = delimitado.Split('#');
				// Fields are read by fixed index, so a shorter reply throws and ends the
				// coroutine. The version-gated block runs only when field 0 is above the stored
				// version, and the new version is then saved.
				int versao = Int32.Parse(arrayParametros[0]);
				if (versao > lastversion)
				{
					acumMin = double.Parse(arrayParametros[4]);
					acumMed = double.Parse(arrayParametros[7]);
					acumMax = double.Parse(arrayParametros[10]);
					acumMax2 = double.Parse(arrayParametros[15]);
					dbase.SetAcumulado(0, acumMin);
					dbase.SetAcumulado(1, acumMed);
					dbase.SetAcumulado(2, acumMax);
					dbase.SetAcumulado(3, acumMax2);
					dbase.SetAcum6Max((double.Parse(arrayParametros[22]) * 100));
					dbase.SetAcumulado(5, (double.Parse(arrayParametros[21]) * 100));
					dbase.SetAcumMinSena(((int)(double.Parse(arrayParametros[66]))));
					dbase.SetAcumAtuSena(((int)(double.Parse(arrayParametros[67]))));
					dbase.SetAcumMaxSena(((int)(double.Parse(arrayParametros[68]))));
					dbase.SetAcumMinBomba(((int)(double.Parse(arrayParametros[69]))));
					dbase.SetAcumAtuBomba(((int)(double.Parse(arrayParametros[70]))));
					dbase.SetAcumMaxBomba(((int)(double.Parse(arrayParametros[71]))));
					print("Alterando informações");
					lastversion = versao;
					PlayerPrefs.SetInt("lastversion", lastversion);
				}
				dbase.SetAcum1Ini(double.Parse(arrayParametros[3]));
				dbase.SetAcum2Ini(double.Parse(arrayParametros[6]));
				dbase.SetAcum3Ini(double.Parse(arrayParametros[9]));
				dbase.SetAcum4Ini(double.Parse(arrayParametros[14]));
				dbase.SetAcum1Max(double.Parse(arrayParametros[5]));
				dbase.SetAcum2Max(double.Parse(arrayParametros[8]));
				dbase.SetAcum3Max(double.Parse(arrayParametros[11]));
				dbase.SetAcum4Max(double.Parse(arrayParametros[16]));
				dbase.SetAcumulado(4, double.Parse(arrayParametros[19]));
				dbase.SetAcuPor(double.Parse(arrayParametros[12]));
				bool somDesativado = int.Parse(arrayParametros[29]) == 1;
                bool paramChanged = dbase.dificul() != int.Parse(arrayParametros[1]);
                bool paramChanged2 = dbase.GetMatematicaSlot() != int.Parse(arrayParametros[30]);
                bool paramChanged3 = dbase.GetModoSlot() != int.Parse(arrayParametros[31]);
                // Virtual credits are cleared when field 29 is 1 or when difficulty, slot math or
                // slot mode differ from the stored values. This comparison must run before the new
                // values are written below.
                if(somDesativado || paramChanged || paramChanged2 || paramChanged3)
                {
                    GlobalDatabase.Instance.ClearVirtual(dbase);
                }
                dbase.SetDificul(int.Parse(arrayParametros[1]));
                dbase.SetCreditosPorTeclado(int.Parse(arrayParametros[23]) == 1);
                dbase.SetCentavosBingo(int.Parse(arrayParametros[24]));
                creditPriceUI.SendMessage("UpdateValue");
                dbase.SetMatematicaSlot(int.Parse(arrayParametros[30]));
                dbase.SetModoSlot(int.Parse(arrayParametros[31]));
                dbase.SetTipoSys(int.Parse(arrayParametros[64]));
                dbase.SetTipoTela(int.Parse(arrayParametros[65]));
                
                PlayerPrefs.SetString("GamesPassword", arrayParametros[73]);

                // The unlock value is overwritten only when no lock is pending, so a -1 stays
                // until TravarAcumulado confirms the lock.
                if (dbase.GetDestrava() != -1)
                {
                    dbase.SetDestrava(Int32.Parse(arrayParametros[13]));
                }
			} else {
				print("WWW Error: "+params_www.error);
			}
		}
	}
	
	/// <summary>
	/// Requests the lock once a second until the reply is exactly "OK", then stores 0. Setting -1
	/// first stops the realtime and parameter replies from overwriting the value in the meantime.
	/// </summary>
	IEnumerator TravarAcumulado() {
		if (dbase.GetDestrava () != -1) {
			dbase.SetDestrava (-1);
		}
		string link = Configs.Instance.Server.Address + "travar_acumulado.php?idprod=" + dispositivo;
		while(true) {
			UnityEngine.Debug.Log("Travando...");
			WWW www = new WWW(link);
			yield return www;
			if(!string.IsNullOrEmpty(www.error)) {
				UnityEngine.Debug.Log("WWW Error: "+ www.error);
			} else {
				if(www.text.Equals("OK")) {
					break;
				}
				UnityEngine.Debug.Log("Server Error: " + www.text);
			}
			yield return new WaitForSeconds(1);
		}
		UnityEngine.Debug.Log("Travado!");
		dbase.SetDestrava(0);
	}

	/// <summary>
	/// Re-reads the credit after the cash-out and shows it as a plain integer, not in the currency
	/// format.
	/// </summary>
	public void SacarCredito()
	{
		dbase.CashOut();
		credito = 0;
		dbase.GetAdmin();
		credito = dbase.GetCredito();
		txtGanho.text = credito.ToString();
	}

	public void AreaPix()
	{
		painelPix.SetActive(true);
	}
}
