/*
 * Keeps the machine's accounting and settings in PlayerPrefs: money in (hallo-entrada), money out
 * (hallo-saida), bet and paid totals, per-slot increments, jackpot pools, lottery numbers and many
 * options, while the credits live in GlobalDatabase.Instance.Credits. Most getters read
 * PlayerPrefs on every call, so the int fields entrada, saida and credito are caches that the
 * percentage methods reload before computing. GetAdmin should run first: it loads the jackpot
 * limits and AcuPor, adds any pending entrada from GlobalDatabase into hallo-entrada, and finds
 * the DatabaseHandler that is told about later changes. The payout percentage, total returned
 * (saida plus credits plus bonus plus slot increments) times 100 over entrada, drives the
 * retention and difficulty decisions.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;



public class Database{

	/// <summary>
	/// These three static events are shared by every Database instance and fire from SetCredito,
	/// SetApostado and SetPremiado with the new value, after the DatabaseHandler has been told.
	/// </summary>
	public static event Action<int> OnCreditsUpdate;

	public static event Action<int> OnApostadoUpdate;

	public static event Action<int> OnPremiadoUpdate;

	int leitura;

	/// <summary>
	/// Jackpot ceilings and, below, starting values, copied from PlayerPrefs by GetAdmin; they stay
	/// 0 until it runs.
	/// </summary>
	public double acum1max;
	public double acum2max;
	public double acum3max;
	public double acum4max;
	public double acum6max;

	public double acum1ini;
	public double acum2ini;
	public double acum3ini;
	public double acum4ini;
	public double acum6ini;

	/// <summary>
	/// Scratch percentage shared by porcentagemAtual, downDificult and Sobra; each call overwrites
	/// it.
	/// </summary>
	double porcentagem=0;
	public double acupor;
	/// <summary>
	/// Cached copies of hallo-entrada and hallo-saida; the methods that compute from them reload
	/// PlayerPrefs first, and the writers update both the cache and the key.
	/// </summary>
	int entrada;
	int saida;
	/// <summary>
	/// Cache of GlobalDatabase.Instance.Credits, refreshed by GetCredito and the percentage
	/// methods; SetCredito compares new values against it.
	/// </summary>
	int credito=0;
	public int retencaoBonus=0;
	public int saldoRejogo=0;

	public int percentAtual=0;

	int totalCaixa=0;

	int centavosBingo;

	/// <summary>
	/// Found by name in GetAdmin; null before that or when no such object exists, in which case
	/// only the static events are raised.
	/// </summary>
	DatabaseHandler databaseHandler;

	//************************************************
	//ADMIN
	//************************************************

	
	public void GetAdmin(){


		// The literal defaults apply only when the key was never stored.
		acum1max=GetDouble("hallo-Acum1Max",500);
		acum2max=GetDouble("hallo-Acum2Max",1000);
		acum3max=GetDouble("hallo-Acum3Max",1500);
		acum4max=GetDouble("hallo-Acum4Max",300);
		acum6max=GetDouble("hallo-Acum6Max",160000);
		
		// Starting values come from their own keys through the AcumNIni getters, which carry their
		// own defaults.
		acum1ini=Acum1Ini();
		acum2ini=Acum2Ini();
		acum3ini=Acum3Ini();
		acum4ini=Acum4Ini();
		acum6ini=Acum6Ini();
		
		acupor=GetDouble("hallo-AcuPor",5);

		entrada=PlayerPrefs.GetInt("hallo-entrada",0);
		saida=PlayerPrefs.GetInt("hallo-saida",0);

		// Runs after entrada is loaded, so a pending amount is added to the loaded value instead
		// of being overwritten by it.
		RescuePendingEntrada();

		GameObject dbh=GameObject.Find ("DatabaseHandler");
		if (dbh!=null) {
			databaseHandler=dbh.GetComponent<DatabaseHandler>();
		}
	}

	/// <summary>
	/// Adds the amount GlobalDatabase reports as pending to hallo-entrada and saves at once, but
	/// only while the active scene is Game or GameClassico; a zero result returns with nothing
	/// written.
	/// </summary>
	void RescuePendingEntrada() {
		int pending = GlobalDatabase.Instance.RescuePendingEntrada();
		if (pending == 0) {
			return;
		}
		String level = SceneManager.GetActiveScene().name;
		if (level.Equals("Game") || level.Equals("GameClassico")) {
			entrada += pending;
			PlayerPrefs.SetInt("hallo-entrada", entrada);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Returns (saida + credits + bonus + IncSlot4) * 100 / entrada; for example saida 300, credits
	/// 100, bonus 50, IncSlot4 50 and entrada 1000 give 50. It also refreshes the cached fields and
	/// saldoRejogo, which is apostado minus premiado.
	/// </summary>
	public double porcentagemAtual(int bonus){

		saida=PlayerPrefs.GetInt("hallo-saida",0);
		entrada=PlayerPrefs.GetInt("hallo-entrada",0);
		credito = GlobalDatabase.Instance.Credits;
		saldoRejogo=GetApostado()-GetPremiado();
		float total=saida+credito+bonus+GetIncSlot(4);
		Debug.Log(porcentagem=(100f*(total/entrada)));
		return porcentagem=(100f*(total/entrada));

	}

	/// <summary>
	/// Decides whether the player may lose (cair), from the payout percentage, the stored
	/// ativa-retencao flag and the retencao-slots switch.
	/// </summary>
	public bool downDificult(int bonus){

		porcentagem=0;

		saida=PlayerPrefs.GetInt("hallo-saida",0);
		entrada=PlayerPrefs.GetInt("hallo-entrada",0);
		credito = GlobalDatabase.Instance.Credits;
		saldoRejogo=GetApostado()-GetPremiado();
		float total=saida+credito+bonus+GetIncSlot(4);



		bool cair=false;
		// Both flags are read before the update below, so a change to ativa-retencao made in this
		// call only takes effect on the next call.
		int ativaRetencao=GetAtivaRetencao();
		int ativaRetencaoSlot=GetRetencaoSlot();
		// Hysteresis: credits at or above hallo-dificul-bonus turn retention on, credits at or
		// below half of it turn it off, and in between the stored flag is kept. With the default
		// of 0, zero credits meet both tests and the second write wins.
		if(credito>=GetDificulBonus()){
			SetAtivaRetencao(1);
		}
		if(credito<=(GetDificulBonus()/2)){
			SetAtivaRetencao(0);
		}
		// With no entrada the percentage stays 0, which passes the dificul test below for any
		// non-negative setting.
		if(entrada>0){
			porcentagem=(100 * (total/entrada));
		}
		// Example: saida 300, credits 100, bonus 0, IncSlot4 0 and entrada 1000 give 40; with
		// dificul 40 and a flag of 0, cair becomes true.
		if(porcentagem<=dificul() && ativaRetencao==0){
			cair=true;
		}
		// retencao-slots set to 0 forces false whatever the percentage.
		if(ativaRetencaoSlot==0){
			cair=false;
		}
		Debug.Log(cair ? "RETENÇÃO DESATIVADA" : "RETENÇÃO ATIVADA");
		return cair;

	}


	/// <summary>
	/// Money kept: stored entrada minus stored saida.
	/// </summary>
	public float balanco(){
		float ainicio=GetEntrada();
		float afinal=GetSaida();
		float val=ainicio - afinal;
		return val;
	}

	public float ReJogo(){
		return 100f * GetPremiado()/GetApostado();

	}

	public float PerPremios(){
		return 100f * GetSaida()/ GetEntrada();
	}

	/// <summary>
	/// Integer payout percentage, 0 when there is no entrada; MatematicaSlot mode 1 counts only
	/// IncSlot4, and any other mode adds IncSlot1 to IncSlot8.
	/// </summary>
	public int getSaldo(){
		saida=PlayerPrefs.GetInt("hallo-saida",0);
		entrada=PlayerPrefs.GetInt("hallo-entrada",0);
		credito = GlobalDatabase.Instance.Credits;

		int saldo;

		if(entrada==0){
			return 0;
		}

		if(GetMatematicaSlot()==1){
			// The cast truncates the float sum before the integer multiply and divide, so the
			// result rounds down: saida 500, credits 105 and entrada 1000 give 605*100/1000 = 60.
			saldo=(int)(saida+credito+GetIncSlot(4))*100/entrada;

		}else{
			saldo=(int)(saida+credito+GetIncSlot(1)+GetIncSlot(2)+GetIncSlot(3)+GetIncSlot(4)+GetIncSlot(5)+GetIncSlot(6)+GetIncSlot(7)+GetIncSlot(8))*100/entrada;
		}
		return saldo;
	}

	/// <summary>
	/// Returns how many percentage points the current payout sits below the target, negative when
	/// above. The target is dificul() in MatematicaSlot mode 1; otherwise ModoSlot picks it: 1
	/// gives 80, 2 gives 70, 3 gives 60, anything else 50.
	/// </summary>
	public int Sobra(int bonus){
		int bo=0;// FATOR DE CORREÇÃO

		porcentagem=0;

		saida=PlayerPrefs.GetInt("hallo-saida",0);
		entrada=PlayerPrefs.GetInt("hallo-entrada",0);
		credito = GlobalDatabase.Instance.Credits;

		//calculo total
		float lucroTotal;
		int percentualTotal;
		if(GetMatematicaSlot()==1){
			percentualTotal=dificul();
			lucroTotal=saida+credito+bonus+GetIncSlot(4);;
		}else{
			Debug.Log("Matematica NIVEL");
			if(GetModoSlot()==1){
				percentualTotal=80;
			} else if(GetModoSlot()==2){
				percentualTotal=70;
			} else if(GetModoSlot()==3){
				percentualTotal=60;
			} else {
				percentualTotal=50;
			}

			lucroTotal=saida+credito+bonus+GetIncSlot(1)+GetIncSlot(2)+GetIncSlot(3)+GetIncSlot(4)+GetIncSlot(5)+GetIncSlot(6)+GetIncSlot(7)+GetIncSlot(8);;

		}

		if(entrada>0){
			porcentagem=(100 * (lucroTotal/entrada));
		}

		MainScript ms=new MainScript();
		// The percentage is truncated toward zero before subtracting. Example: ModoSlot 2 targets
		// 70, and a total of 650 on entrada 1000 is 65, so sobra is 5.
		int sobra=percentualTotal+bo-(int)porcentagem;
		Debug.Log("*******************************************");
		Debug.Log( "Quanto veio de bonus para somar: " + bonus);
		Debug.Log("PERCE CONFI: "+ percentualTotal);
		Debug.Log("PERCE ATUAL: "+ porcentagem);
		Debug.Log("PERCE SOBRA: "+ sobra);

		Debug.Log("*******************************************");
		return sobra;
	}

	/// <summary>
	/// Always sums IncSlot1 to IncSlot8, whatever MatematicaSlot is; the result is truncated to int
	/// and is 0 when entrada is 0.
	/// </summary>
	public int porcentAtual(int valor){
		float porcentagem=0;
		float total=(GetSaida()+GlobalDatabase.Instance.Credits+valor + GetIncSlot (1) + GetIncSlot (2) + GetIncSlot (3) + GetIncSlot (4) + GetIncSlot (5) + GetIncSlot (6) + GetIncSlot (7) + GetIncSlot (8));
		if(GetEntrada()>0){
			porcentagem=100*(total/GetEntrada());
		}
		return (int)porcentagem;
	}

	//********************************************
	//JOGO
	//********************************************

	public static void SetDouble(string key, double val) {
		// PlayerPrefs has no double type, so doubles are stored as strings in round-trip "R"
		// format to keep every digit.
		PlayerPrefs.SetString(key, DoubleToString(val));
		PlayerPrefs.Save ();
	}

	public static double GetDouble(string key, double defaultValue) {
		// The default is formatted the same way, so a missing key parses back to exactly
		// defaultValue.
		string dstr = DoubleToString (defaultValue);
		return StringToDouble (PlayerPrefs.GetString (key, dstr));
	}

	private static string DoubleToString(double target) {
		return target.ToString("R");
	}

	private static double StringToDouble(string target) {
		// An empty string gives 0; other text that does not parse throws from double.Parse.
		if (string.IsNullOrEmpty(target))
			return (double)0.0;
		return double.Parse(target);
	}

	public string pegaSigla(){
		return PlayerPrefs.GetString("hallo-Sigla","000000");
	}

	public void pegaSigla(string sig){
		PlayerPrefs.SetString ("hallo-Sigla", sig);
	}

	public void SetAcumefect(double n){
		SetDouble ("hallo-Acumefect",n);
	}

	public double GetAcumefect(){
		return GetDouble ("hallo-Acumefect",0);
	}
	
	public float GetScore(){
		return PlayerPrefs.GetFloat ("hallo-score");
	}
	
	public void SetScore(float score){
		PlayerPrefs.SetFloat ("hallo-score",score);
	}
	
	public int GetCredito(){
		// Refreshes the cache as a side effect, which CashOut depends on.
		credito=GlobalDatabase.Instance.Credits;
		return credito;
	}

	public float GetCreditoBingo(){
		// Credits in bingo units: 500 credits with hallo-centavos_bingo at 50 give 10.
		return ((float) GetCredito()) / ((float) GetCentavosBingo());
	}
	
	public void SetCredito(int cred){
		// Returns early when cred equals the cached credito, so an unchanged value raises no
		// notification; otherwise it writes GlobalDatabase, then tells the handler, then raises
		// the static event.
		if (credito == cred) {
			return;
		}

		credito=cred;
		GlobalDatabase.Instance.Credits = cred;

		if (databaseHandler!=null) {
			databaseHandler.RaiseOnSetCredits(this, cred);
		}

		if(OnCreditsUpdate != null) {
			OnCreditsUpdate(credito);
		}
	}

	public void SetCreditoBingo(int cred){
		SetCredito (cred * GetCentavosBingo ());
	}


	public void InsertCreditsFromExternal(int amount) {
		// Credits, the global entrada and the local hallo-entrada all grow by the same amount, once:
		// nothing is left pending for the game to add to hallo-entrada again.
		SetCredito (GetCredito() + amount);
		GlobalDatabase.Instance.IncreaseEntrada (amount);
		GlobalDatabase.Instance.RescuePendingEntrada ();
		// Adds to the cached entrada, which holds what GetAdmin or a percentage method last
		// loaded, then stores and saves it.
		entrada += amount;
		PlayerPrefs.SetInt ("hallo-entrada", entrada);
		PlayerPrefs.Save ();
	}

	public void InsertCreditsBingoFromExternal(int amount) {
		// The amount arrives in bingo units and is converted to credits first: 3 units at 50 cents
		// add 150 to credits and to both entrada counters.
		amount *= GetCentavosBingo ();
		GlobalDatabase.Instance.IncreaseEntrada (amount);

		SetCredito (GetCredito() + amount);
		entrada += amount;
		PlayerPrefs.SetInt ("hallo-entrada", entrada);
		PlayerPrefs.Save ();
	}

	public void setPhone(string phone){
		PlayerPrefs.SetString ("phone", phone);
	}

	public string getPhone(){
		return PlayerPrefs.GetString ("phone","00000000000");
	}

	public void CashOut(){
		// GetCredito refreshes credito, so the same value is added to saida, passed to
		// GlobalDatabase.CashOut and then zeroed through SetCredito, which raises the credit
		// events.
		saida+=GetCredito();
		PlayerPrefs.SetInt("hallo-saida",saida);
		PlayerPrefs.Save();
		GlobalDatabase.Instance.CashOut (credito);
		SetCredito (0);
	}

	public void CashOutBingo(){
		// Pays out the credito field as last cached and leaves hallo-saida unchanged.
		GlobalDatabase.Instance.CashOut (credito);
		SetCredito (0);
	}
	
	/// <summary>
	/// Target payout percentage for downDificult and for Sobra in mode 1; 40 when unset.
	/// </summary>
	public int dificul(){
		return PlayerPrefs.GetInt("hallo-dificul",40);
	}

	public void SetDificul(int dif){
		// Reads with a default of 0, not 40, so an unset key is written unless dif is 0.
		int actual = PlayerPrefs.GetInt("hallo-dificul",0);	
		if (actual == dif) {
			return;
		}

		PlayerPrefs.SetInt("hallo-dificul",dif);
		PlayerPrefs.Save();
	}

	public void ClearVirtual(){
		// Zeroes entrada, saida, the bet and paid totals (raising their events) and IncSlot1 to
		// IncSlot10; credits are left as they are.
		entrada=0;
		PlayerPrefs.SetInt("hallo-entrada",0);
		saida=0;
		PlayerPrefs.SetInt("hallo-saida",0);
		SetApostado(0);
		SetPremiado(0);

		PlayerPrefs.SetFloat ("hallo-IncSlot1", 0);
		PlayerPrefs.SetFloat ("hallo-IncSlot2", 0);
		PlayerPrefs.SetFloat ("hallo-IncSlot3", 0);
		PlayerPrefs.SetFloat ("hallo-IncSlot4", 0);
		PlayerPrefs.SetFloat ("hallo-IncSlot5", 0);
		PlayerPrefs.SetFloat ("hallo-IncSlot6", 0);
		PlayerPrefs.SetFloat ("hallo-IncSlot7", 0);
		PlayerPrefs.SetFloat ("hallo-IncSlot8", 0);
		PlayerPrefs.SetFloat ("hallo-IncSlot9", 0);
		PlayerPrefs.SetFloat ("hallo-IncSlot10", 0);

		PlayerPrefs.Save ();
	}
	
	public int GetCentavosBingo(){
		// Credits per bingo unit; 1 when unset, which makes the bingo conversions leave amounts
		// unchanged.
		return PlayerPrefs.GetInt ("hallo-centavos_bingo", 1);
	}

	public void SetCentavosBingo(int centavos){
		PlayerPrefs.SetInt ("hallo-centavos_bingo", centavos);
		PlayerPrefs.Save ();
	}

	public void SetAcumefect(int id, double valor){
		SetDouble("hallo-Acumefect"+id, valor);
	}
	
	public double GetAcumefect(int id){
		return GetDouble("hallo-Acumefect"+id,0);
	}
	
	public float GetIncSlot(int id){
		// Per-slot accumulators that feed the payout totals, which read only ids 1 to 8.
		return PlayerPrefs.GetFloat("hallo-IncSlot"+id,0);
	}


	
	public void SetIncSlot(int id,float valor){
		PlayerPrefs.SetFloat("hallo-IncSlot"+id,valor);
		PlayerPrefs.Save();
	}

	public void IncSlot(int id, float valor){
		// Read-modify-write that saves through SetIncSlot.
		SetIncSlot(id,GetIncSlot(id)+valor);
	}

	public int GetApostado() {
		int ap=PlayerPrefs.GetInt("hallo-apostado",0);
		return ap;
	}

	public void IncreaseApostado(int valor) {
		SetApostado (GetApostado () + valor);
	}

	/// <summary>
	/// Private, so the bet total changes only through IncreaseApostado and ClearVirtual; each write
	/// saves, then tells the handler and raises the event.
	/// </summary>
	private void SetApostado(int valor) {
		PlayerPrefs.SetInt("hallo-apostado", valor);	
		PlayerPrefs.Save();

		if (databaseHandler!=null) {
			databaseHandler.RaiseOnSetApostado(this, valor);
		}

		if(OnApostadoUpdate != null) {
			OnApostadoUpdate(valor);
		}
	}

	public int GetPremiado() {
		int pr=PlayerPrefs.GetInt("hallo-premiado",0);
		return pr;
	}

	public void IncreasePremiado(int valor) {
		SetPremiado (GetPremiado () + valor);
	}

	public void IncreasePremiadoBingo(int valor) {
		// Converts bingo units to credits before adding to the paid total.
		valor *= GetCentavosBingo ();
		IncreasePremiado (valor);
	}

	private void SetPremiado(int valor) {
		PlayerPrefs.SetInt("hallo-premiado", valor);	
		PlayerPrefs.Save();

		if (databaseHandler!=null) {
			databaseHandler.RaiseOnSetPremiado(this, valor);
		}

		if(OnPremiadoUpdate != null) {
			OnPremiadoUpdate(valor);
		}
	}

	public bool GetCreditosPorTeclado(){
		return PlayerPrefs.GetInt ("hallo-creditos_por_teclado", 1) == 1;
	}

	public void SetCreditosPorTeclado(bool habilitado){
		PlayerPrefs.SetInt("hallo-creditos_por_teclado", habilitado ? 1 : 0);
		PlayerPrefs.Save();
	}
	
	public double Acum1Ini(){
		return GetDouble("hallo-Acum1Ini",100);
	}
	
	public double Acum2Ini(){
		return GetDouble("hallo-Acum2Ini",700);
	}
	
	public double Acum3Ini(){
		return GetDouble("hallo-Acum3Ini",200);
	}
	
	public double Acum4Ini(){
		return GetDouble("hallo-Acum4Ini",100);
	}
	
	public double Acum6Ini(){
		return GetDouble("hallo-Acum6Ini",300);
	}

	public void SetAcum1Ini(double v) {
		SetDouble ("hallo-Acum1Ini", v);
	}

	public void SetAcum2Ini(double v) {
		SetDouble ("hallo-Acum2Ini", v);
	}

	public void SetAcum3Ini(double v) {
		SetDouble ("hallo-Acum3Ini", v);
	}
	
	public void SetAcum4Ini(double v) {
		SetDouble ("hallo-Acum4Ini", v);
	}
	
	public void SetAcum6Ini(double v) {
		SetDouble ("hallo-Acum6Ini", v);
	}

	public void SetAcum1Max(double v)
	{
		SetDouble("hallo-Acum1Max", v);
	}

	public void SetAcum2Max(double v)
	{
		SetDouble("hallo-Acum2Max", v);
	}

	public void SetAcum3Max(double v)
	{
		SetDouble("hallo-Acum3Max", v);
	}

	public void SetAcum4Max(double v)
	{
		SetDouble("hallo-Acum4Max", v);
	}

	public void SetAcum6Max(double v)
	{
		SetDouble("hallo-Acum6Max", v);
	}
	
	public double AcuPor(){
		return GetDouble("hallo-AcuPor",5);
	}

	public void SetAcuPor(double val) {
		SetDouble ("hallo-AcuPor", val);
	}

	public void SetMatematicaSlot(int val){
		PlayerPrefs.SetInt("hallo-MatematicaSlot",val);
		PlayerPrefs.Save();
	}

	public int GetMatematicaSlot(){
		return PlayerPrefs.GetInt("hallo-MatematicaSlot",1);
	}

	public void SetModoSlot(int val){
		PlayerPrefs.SetInt("hallo-ModoSlot",val);
		PlayerPrefs.Save();
	}

	public int GetModoSlot(){
		return PlayerPrefs.GetInt("hallo-ModoSlot",1);
	}

	/// <summary>
	/// n is zero-based: 0 to 3 map to Acum1 to Acum4, 4 to the int key Acum5 (30000 when unset) and
	/// 5 to Acum6; any other n returns 0. Unset pools fall back to their starting values.
	/// </summary>
	public double GetAcumulado(int n){
		double val=0;
		if(n==0){
			val=GetDouble("hallo-Acum1",Acum1Ini());
		}else if(n==1){
			val=GetDouble("hallo-Acum2",Acum2Ini());
		}else if(n==2){
			val=GetDouble("hallo-Acum3",Acum3Ini());
		}else if(n==3){
			val=GetDouble("hallo-Acum4",Acum4Ini());
		}else if(n==4){
			val=PlayerPrefs.GetInt("hallo-Acum5", 30000);
		}else if(n==5){
			val=GetDouble("hallo-Acum6",Acum6Ini());
		}
		return val;
	}

	public int GetDestrava(){
		return PlayerPrefs.GetInt("hallo-destrava",0);
	}

	public void SetDestrava(int value){
		PlayerPrefs.SetInt("hallo-destrava",value);
		PlayerPrefs.Save();
	}

	public void ResetAcumulado(){
		// Only pool index 0 is reset to its starting value.
		SetDouble("hallo-Acum1",Acum1Ini());
	}

	/// <summary>
	/// Same index mapping as GetAcumulado; index 4 is stored as an int, truncating n2, and other
	/// indexes write nothing.
	/// </summary>
	public void SetAcumulado(int n,double n2){
		if(n==0){
			SetDouble("hallo-Acum1",n2);
		}else if(n==1){
			SetDouble("hallo-Acum2",n2);
		}else if(n==2){
			SetDouble("hallo-Acum3",n2);
		}else if(n==3){
			SetDouble("hallo-Acum4",n2);
		}else if(n==4){
			PlayerPrefs.SetInt("hallo-Acum5",(int)n2);
			PlayerPrefs.Save();
		}else if(n==5){
			SetDouble("hallo-Acum6",n2);
		}
	}

	/// <summary>
	/// Integer percentage of (premiado + bonus) over apostado, 0 when nothing was bet or the sum is
	/// not positive; premiado 30, bonus 10 and apostado 200 give 20.
	/// </summary>
	public int GetRejogo(int bonus){
		int ret=0;
		if(GetApostado()>0&&(GetPremiado()+bonus)>0){
			ret=(GetPremiado()+bonus)*100/GetApostado();
		}
		return ret;
	}

	
	public int letraAtul(){
		return PlayerPrefs.GetInt("hallo-letra",0);
	}
	
	public void setLetra(int l){
		// Writes without PlayerPrefs.Save, as several setters below do; the value persists at the
		// next Save by any method or when Unity saves on quit.
		PlayerPrefs.SetInt("hallo-letra",l);
	}

	public int GetSaida() {
		// No default given, so an unset key reads as 0.
		return PlayerPrefs.GetInt ("hallo-saida");
	}

	public int GetEntrada() {
		return PlayerPrefs.GetInt ("hallo-entrada");
	}

	public void SetSaida(int n) {
		PlayerPrefs.SetInt ("hallo-saida",n);
	}

	public void SetEntrada(int n) {
		PlayerPrefs.SetInt ("hallo-entrada",n);
	}


	public int GetApMax() {
		return PlayerPrefs.GetInt ("hallo-ApMax", 10);
	}

	public void SetApMax(int apMax) {
		PlayerPrefs.SetInt ("hallo-ApMax", apMax);
	}

	public int GetRetencaoSlot() {
		// A stored 0 blocks the losing path in downDificult; 1 when unset.
		return PlayerPrefs.GetInt ("retencao-slots", 1);
	}
	public void SetRetencaoSlot(int retencao) {
		PlayerPrefs.SetInt ("retencao-slots", retencao);
	}
	public int GetRetencaoBonus() {
		return PlayerPrefs.GetInt ("retencao-bonus", 1);
	}

	public void SetRetencaoBonus(int retencao) {
		PlayerPrefs.SetInt ("retencao-bonus", retencao);
	}
	public void SetDificulBonus(int bonus) {
		PlayerPrefs.SetInt ("hallo-dificul-bonus", bonus);
	}

	public int GetDificulBonus() {
		return PlayerPrefs.GetInt ("hallo-dificul-bonus", 0);
	}
	public void SetAtivaRetencao(int ativa) {
		PlayerPrefs.SetInt ("ativa-retencao", ativa);
	}
	public int GetAtivaRetencao() {
		// Hysteresis flag written by downDificult; 0 when unset.
		return PlayerPrefs.GetInt ("ativa-retencao", 0);
	}
	public void SetValorBau(float valor) {
		PlayerPrefs.SetFloat ("valor-bau", valor);
	}
	public float GetValorBau() {
		return PlayerPrefs.GetFloat ("valor-bau", 0);
	}
	public void SetTipoSys(int tipoSis) {
		PlayerPrefs.SetInt ("tipo-sys", tipoSis);
	}
	public int GetTipoSys() {
		return PlayerPrefs.GetInt ("tipo-sys", 0);
	}
	public void SetTipoTela(int tipoTela) {
		PlayerPrefs.SetInt ("tipo-tela", tipoTela);
	}
	public int GetTipoTela() {
		return PlayerPrefs.GetInt ("tipo-tela", 0);
	}

	public void SetAcumMinSena(int valor){
		PlayerPrefs.SetInt ("acum-min-sena", valor);
		PlayerPrefs.Save();
	}

	public int GetAcumMinSena(){
		return PlayerPrefs.GetInt ("acum-min-sena", 20);
	}

	public void SetAcumAtuSena(int valor){
		PlayerPrefs.SetInt ("acum-atu-sena", valor);
		PlayerPrefs.Save();
	}
	
	public int GetAcumAtuSena(){
		return PlayerPrefs.GetInt ("acum-atu-sena", 20);
	}
	
	public void SetAcumMaxSena(int valor){
		PlayerPrefs.SetInt ("acum-max-sena", valor);
		PlayerPrefs.Save();
	}
	
	public int GetAcumMaxSena(){
		return PlayerPrefs.GetInt ("acum-max-sena", 20);
	}



	public void SetAcumMinBomba(int valor){
		PlayerPrefs.SetInt ("acum-min-Bomba", valor);
		PlayerPrefs.Save();
	}
	
	public int GetAcumMinBomba(){
		return PlayerPrefs.GetInt ("acum-min-Bomba", 20);
	}
	
	public void SetAcumAtuBomba(int valor){
		PlayerPrefs.SetInt ("acum-atu-Bomba", valor);
		PlayerPrefs.Save();
	}
	
	public int GetAcumAtuBomba(){
		return PlayerPrefs.GetInt ("acum-atu-Bomba", 20);
	}
	
	public void SetAcumMaxBomba(int valor){
		PlayerPrefs.SetInt ("acum-max-Bomba", valor);
		PlayerPrefs.Save();
	}
	
	public int GetAcumMaxBomba(){
		return PlayerPrefs.GetInt ("acum-max-Bomba", 20);
	}


	public void SetNumerosSena(int numero, int posicao){

		// posicao 0 to 5 map to keys ns1 to ns6; any other position writes nothing, though Save
		// still runs.
		if (posicao == 0) {
			PlayerPrefs.SetInt("ns1", numero);
		} else if ( posicao == 1 ) {
			PlayerPrefs.SetInt("ns2", numero);
		} else if ( posicao == 2 ) {
			PlayerPrefs.SetInt("ns3", numero);
		} else if ( posicao == 3 ) {
			PlayerPrefs.SetInt("ns4", numero);
		} else if ( posicao == 4 ) {
			PlayerPrefs.SetInt("ns5", numero);
		} else if ( posicao == 5 ) {
			PlayerPrefs.SetInt("ns6", numero);
		}



		PlayerPrefs.Save ();

	}

	public int GetNumerosSena(int posicao){
		
		int valorLido = 0;
		
		// Same mapping as SetNumerosSena; out-of-range positions and unset keys read 0.
		if (posicao == 0) {
			valorLido = PlayerPrefs.GetInt("ns1", 0);
		} else if ( posicao == 1 ) {
			valorLido = PlayerPrefs.GetInt("ns2", 0);
		} else if ( posicao == 2 ) {
			valorLido = PlayerPrefs.GetInt("ns3", 0);
		} else if ( posicao == 3 ) {
			valorLido = PlayerPrefs.GetInt("ns4", 0);
		} else if ( posicao == 4 ) {
			valorLido = PlayerPrefs.GetInt("ns5", 0);
		} else if ( posicao == 5 ) {
			valorLido = PlayerPrefs.GetInt("ns6", 0);
		}
		
		return valorLido;
	}


	public void SetNumAcerto(int numero, int posicao){
		
		// posicao 0 to 5 map to keys nac1 to nac6, the same scheme as the numbers above.
		if (posicao == 0) {
			PlayerPrefs.SetInt("nac1", numero);
		} else if ( posicao == 1 ) {
			PlayerPrefs.SetInt("nac2", numero);
		} else if ( posicao == 2 ) {
			PlayerPrefs.SetInt("nac3", numero);
		} else if ( posicao == 3 ) {
			PlayerPrefs.SetInt("nac4", numero);
		} else if ( posicao == 4 ) {
			PlayerPrefs.SetInt("nac5", numero);
		} else if ( posicao == 5 ) {
			PlayerPrefs.SetInt("nac6", numero);
		}
		
		
		
		PlayerPrefs.Save ();
		
	}
	
	public int GetNumAcerto(int posicao){
		
		int valorLido = 0;
		
		if (posicao == 0) {
			valorLido = PlayerPrefs.GetInt("nac1", 0);
		} else if ( posicao == 1 ) {
			valorLido = PlayerPrefs.GetInt("nac2", 0);
		} else if ( posicao == 2 ) {
			valorLido = PlayerPrefs.GetInt("nac3", 0);
		} else if ( posicao == 3 ) {
			valorLido = PlayerPrefs.GetInt("nac4", 0);
		} else if ( posicao == 4 ) {
			valorLido = PlayerPrefs.GetInt("nac5", 0);
		} else if ( posicao == 5 ) {
			valorLido = PlayerPrefs.GetInt("nac6", 0);
		}
		
		return valorLido;
	}


	public void SetCaixaSena(int valor){
		PlayerPrefs.SetInt ("caixa-sena", valor);
		PlayerPrefs.Save();
	}
	
	public int GetCaixaSena(){
		return PlayerPrefs.GetInt ("caixa-sena", 100000);
	}

	public void SetSomaCaixaSena(int valor){
		PlayerPrefs.SetInt ("soma-caixa-sena", valor);
		PlayerPrefs.Save();
	}
	
	public int GetSomaCaixaSena(){
		return PlayerPrefs.GetInt ("soma-caixa-sena", 200000);
	}

	public void SetSaldoSena(int valor){
		PlayerPrefs.SetInt ("saldo-sena", valor);
		PlayerPrefs.Save();
	}
	
	public int GetSaldoSena(){
		return PlayerPrefs.GetInt ("saldo-sena", 0);
	}

	public void SetTravaAcumSena(int valor){
		PlayerPrefs.SetInt ("trava-acum-sena", valor);
		PlayerPrefs.Save();
	}
	
	public int GetTravaAcumSena(){
		return PlayerPrefs.GetInt ("trava-acum-sena", 1);
	}

	public void SetPodeGerarSena(int valor){
		PlayerPrefs.SetInt ("pode-gerarSena", valor);
		PlayerPrefs.Save();
	}
	
	public int GetPodeGerarSena(){
		return PlayerPrefs.GetInt ("pode-gerarSena", 0);
	}
	public void SetTipoInterf(int tipo){
		PlayerPrefs.SetInt ("tipoInterf", tipo);
		PlayerPrefs.Save();
	}
	
	public int GetTipoInterf(){
		return PlayerPrefs.GetInt ("tipoInterf", 0);
	}
	public void SetValorRaspa(int valor){
		PlayerPrefs.SetInt ("valorRaspa", valor);
		PlayerPrefs.Save();
	}
	
	public int GetValorRaspa(){
		return PlayerPrefs.GetInt ("valorRaspa", 10);
	}


}
