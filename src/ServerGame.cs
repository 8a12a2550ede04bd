/*
 * Keeps the device's game parameters in step with a remote server. Start runs three polling
 * coroutines that read '#'-separated replies and write into one shared Database. One loop
 * refreshes accumulated values and limits only while there is no credit, another refreshes
 * StatsParameters every 30 seconds, and a third reports the acum fields every 3 seconds, stores a
 * pending value for getValor and can load the Bloqueado scene. While GetDestrava returns -1,
 * TravarAcumulado retries a lock request, and the other loops leave destrava untouched until it
 * sets 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using System.Globalization;

public class ServerGame : MonoBehaviour
{
    public string dispositivo;
    /// <summary>
    /// Newest parameter version applied. It is kept in PlayerPrefs under lastversion and sent back
    /// on each realtime request.
    /// </summary>
    public int lastversion;
    /// <summary>
    /// Start replaces this with a new Database, whatever was assigned before, and every coroutine
    /// reads it.
    /// </summary>
    public Database dbase;
    /// <summary>
    /// Database accumulated indices 0 to 3. They are loaded in Start, replaced only when a newer
    /// version arrives, and reported on every realtime request.
    /// </summary>
    public double acumMin;
    public double acumMed;
    public double acumMax;
    public double acumMax2;
    public double acumBingo;
    public int credito;
    /// <summary>
    /// Seconds counted by realtimeServer in steps of 3. It is reset by resetActivity whenever a
    /// reply carries a value.
    /// </summary>
    public int lastActivity;
    public int centavos;
    /// <summary>
    /// Count of consecutive failed realtime requests, set back to 0 on any successful one.
    /// </summary>
    public int erros;

    /// <summary>
    /// When true, realtime values are divided by GetCentavosBingo after being scaled by 100.
    /// </summary>
    public bool useCentavosBingo = true;

    /// <summary>
    /// Last value parsed from a realtime reply, read through getValor and cleared through
    /// resetValor.
    /// </summary>
    private float valor;
    /// <summary>
    /// Culture used for currency text. It stays null for unlisted countries, and then ToString
    /// falls back to the current culture.
    /// </summary>
    public CultureInfo ci;


    private void Awake()
    {
        UpdateCI();
    }

    /// <summary>
    /// Maps the Country PlayerPrefs string to a specific culture. An empty or unknown country
    /// leaves ci as it was.
    /// </summary>
    private void UpdateCI()
    {
        var country = PlayerPrefs.GetString("Country", string.Empty);

        if (country == "Brazil")
            ci = CultureInfo.CreateSpecificCulture("pt-BR");
        else if (country == "Portugal")
        {
            ci = CultureInfo.CreateSpecificCulture("pt-PT");
        }
        else if (country == "Spain")
            ci = CultureInfo.CreateSpecificCulture("es-ES");
        else if (country == "France")
            ci = CultureInfo.CreateSpecificCulture("fr-FR");
        else if (country == "England")
            ci = CultureInfo.CreateSpecificCulture("en-GB");
        else if (country == "Germany")
            ci = CultureInfo.CreateSpecificCulture("de-DE");
    }

    /// <summary>
    /// Treats GetCredito as hundredths: 1250 becomes 12.5, which pt-BR formats as R$ 12,50.
    /// </summary>
    private string GetCreditosFormatado()
    {
        return ((double)(dbase.GetCredito() / 100f)).ToString("C", ci);
    }

    void Start()
    {
        // dbase must exist before the coroutines start, since each reads it on its first step.
        dbase = new Database();
        dispositivo = GlobalDatabase.Instance.DeviceID;
        lastversion = PlayerPrefs.GetInt("lastversion", 0);
        acumMin = dbase.GetAcumulado(0);
        acumMed = dbase.GetAcumulado(1);
        acumMax = dbase.GetAcumulado(2);
        acumMax2 = dbase.GetAcumulado(3);


        StartCoroutine(SincronizarParametros());

        StartCoroutine(SincronizarMeuParametros());

        StartCoroutine(realtimeServer());

        // Restarts the lock request whenever the stored destrava is -1, the value TravarAcumulado
        // holds until the server answers OK.
        if (dbase.GetDestrava() == -1)
        {
            StartCoroutine(TravarAcumulado());
        }
    }

    IEnumerator SincronizarParametros()
    {
        while (true)
        {
            // While credit remains, this loop only yields each frame and applies nothing. With no
            // credit, it requests again as soon as the previous reply is handled.
            if (dbase.GetCredito() <= 0)
            {
                String url = Configs.Instance.Server.Address + "verificar_parametros.php?idprod=" + dispositivo;

                WWW www = new WWW(url);
                yield return www;

                if (www.error == null)
                {

                    string ret = www.text;

                    // Fields are read by fixed index. A missing or non-numeric field throws an
                    // exception that is not caught here, which stops this coroutine.
                    string[] valores = ret.Split("#"[0]);

                    Debug.Log("Retorno Sincronizar: " + ret);
                    int dispVersion = int.Parse(valores[0]);

                    // Accumulated values are overwritten only for a newer version, for example 7
                    // against a stored 5. Persisting the version stops a restart from applying the
                    // same values again.
                    if (dispVersion > lastversion)
                    {


                        acumMin = double.Parse(valores[4]);
                        acumMed = double.Parse(valores[7]);
                        acumMax = double.Parse(valores[10]);
                        acumMax2 = double.Parse(valores[15]);

                        dbase.SetAcumulado(0, acumMin);
                        dbase.SetAcumulado(1, acumMed);
                        dbase.SetAcumulado(2, acumMax);
                        dbase.SetAcumulado(3, acumMax2);
                        // These two fields are multiplied by 100 before storage, while indices 0
                        // to 3 are stored as received.
                        dbase.SetAcum6Max(double.Parse(valores[22]) * 100);
                        dbase.SetAcumulado(5, double.Parse(valores[21]) * 100);
                        dbase.SetAcumAtuSena((int)double.Parse(valores[67]));

                        Debug.Log("Alterando informações");

                        lastversion = dispVersion;

                        PlayerPrefs.SetInt("lastversion", lastversion);
                    }

                    Debug.Log(lastversion);
                    Debug.Log(dispVersion);


                    // Initial and maximum limits are applied on every successful reply, whatever
                    // the version.
                    dbase.SetAcum1Ini(double.Parse(valores[3]));
                    dbase.SetAcum2Ini(double.Parse(valores[6]));
                    dbase.SetAcum3Ini(double.Parse(valores[9]));
                    dbase.SetAcum4Ini(double.Parse(valores[14]));
                    dbase.SetAcum1Max(double.Parse(valores[5]));
                    dbase.SetAcum2Max(double.Parse(valores[8]));
                    dbase.SetAcum3Max(double.Parse(valores[11]));
                    dbase.SetAcum4Max(double.Parse(valores[16]));
                    dbase.SetAcumMinSena((int)(double.Parse(valores[66])));
                    dbase.SetAcumMaxSena((int)(double.Parse(valores[68])));
                    dbase.SetAcuPor(double.Parse(valores[12]));
                    
                    // The comparisons must run before the Set calls below, which would make the
                    // values equal. Virtual state is cleared when index 29 is 1 or when dificul,
                    // slot math or slot mode differ from the reply.
                    bool shouldClear = int.Parse(valores[29]) == 1;
                    bool dificuldadeAlterada = dbase.dificul() != int.Parse(valores[1]);
                    bool matematicaSlotAlterada = dbase.GetMatematicaSlot() != int.Parse(valores[30]);
                    bool modoSlotAlterada = dbase.GetModoSlot() != int.Parse(valores[31]);

                    if (shouldClear || dificuldadeAlterada || matematicaSlotAlterada || modoSlotAlterada)
                        GlobalDatabase.Instance.ClearVirtual(dbase);

                    dbase.SetDificul(int.Parse(valores[1]));
                    dbase.SetCreditosPorTeclado(int.Parse(valores[23]) == 1);
                    dbase.SetCentavosBingo(int.Parse(valores[24]));

                    dbase.SetMatematicaSlot(int.Parse(valores[30]));
                    dbase.SetModoSlot(int.Parse(valores[31]));

                    // While the lock is pending, the server value is ignored so the -1 survives
                    // until TravarAcumulado finishes.
                    if (dbase.GetDestrava() != -1)
                    {
                        dbase.SetDestrava(int.Parse(valores[13]));
                    }

                    dbase.SetRetencaoSlot(int.Parse(valores[32]));

                    Debug.Log("Parâmetros sincronizados ServerGame");
                }
                else
                {
                    Debug.Log("WWW Error: " + www.error);
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Polls the same endpoint every 30 seconds whatever the credit, and applies the fields only
    /// when destrava is not -1.
    /// </summary>
    IEnumerator SincronizarMeuParametros()
    {

        String url;
        while (true)
        {
            url = Configs.Instance.Server.Address + "verificar_parametros.php?idprod=" + this.dispositivo;

            WWW www = new WWW(url);
            yield return www;

            if (www.error == null)
            {
                string ret = www.text;

                string[] valores = ret.Split("#"[0]);

                if (dbase.GetDestrava() != -1)
                {
                    Debug.Log(float.Parse(valores[55]));

                    dbase.SetRetencaoSlot(int.Parse(valores[32]));
                    dbase.SetDificulBonus(int.Parse(valores[33]));
                    // float.Parse without a culture uses the thread's current culture, so the
                    // reply's decimal separator must match it.
                    StatsParameters.MaxRate = float.Parse(valores[34]);
                    StatsParameters.HighMaxRateOffset = float.Parse(valores[35]);
                    StatsParameters.SpentStepReduction = int.Parse(valores[36]);
                    StatsParameters.MinExtrasByRoutine = int.Parse(valores[37]);
                    StatsParameters.MinBalanceForAccumulated = int.Parse(valores[38]);
                    StatsParameters.MaxPrizesRange = int.Parse(valores[40]);
                    StatsParameters.MinBalanceForBingoG1 = int.Parse(valores[41]);
                    StatsParameters.MinBalanceForBingoG2 = int.Parse(valores[42]);
                    StatsParameters.MinBalanceForBingoG3 = int.Parse(valores[43]);
                    StatsParameters.ShowBallLimitLevel2 = float.Parse(valores[59]);
                    StatsParameters.ShowBallLimitLevel3 = float.Parse(valores[60]);
                    StatsParameters.ShowBallLimitLevel4 = float.Parse(valores[61]);
                    
                    StatsParameters.BadMode.GamesAmount = int.Parse(valores[44]);
                    StatsParameters.BadMode.PrizesProbability = float.Parse(valores[45]);
                    StatsParameters.BadMode.MaxRateChange = float.Parse(valores[46]);
                    
                    StatsParameters.MediumMode.GamesAmount = int.Parse(valores[47]);
                    StatsParameters.MediumMode.PrizesProbability = float.Parse(valores[48]);
                    StatsParameters.MediumMode.MaxRateChange = float.Parse(valores[49]);
                    
                    StatsParameters.NeutralMode.GamesAmount = int.Parse(valores[50]);
                    StatsParameters.NeutralMode.PrizesProbability = float.Parse(valores[51]);
                    StatsParameters.NeutralMode.MaxRateChange = float.Parse(valores[52]);
                    
                    StatsParameters.LuckMode.GamesAmount = int.Parse(valores[53]);
                    StatsParameters.LuckMode.PrizesProbability = float.Parse(valores[54]);
                    StatsParameters.LuckMode.MaxRateChange = float.Parse(valores[55]);
                    
                    StatsParameters.ModerateMode.GamesAmount = int.Parse(valores[56]);
                    StatsParameters.ModerateMode.PrizesProbability = float.Parse(valores[57]);
                    StatsParameters.ModerateMode.MaxRateChange = float.Parse(valores[58]);

                    // Saved once per successful poll, after every field has been assigned.
                    StatsParameters.Save();
                }
            }

            yield return new UnityEngine.WaitForSeconds(30);
        }
    }

    //Essa Courotina é responsável por travar o no acumulado de um dispositivo para que não aconteça sorteios sem que o contador esteja iniciado
    IEnumerator TravarAcumulado()
    {
        // Storing -1 first means a restart before OK reruns this from Start, and it keeps the
        // other loops from replacing destrava meanwhile.
        if (dbase.GetDestrava() != -1)
        {
            dbase.SetDestrava(-1);
        }

        String url = Configs.Instance.Server.Address + "travar_acumulado.php?idprod=" + dispositivo;
        // Retries once per second until the reply text is exactly OK. Other text or a network
        // error loops again with no limit.
        while (true)
        {
            Debug.Log("Travando...");

            WWW www = new WWW(url);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                if (www.text.Equals("OK"))
                {
                    break;
                }
                else
                {
                    Debug.Log("Server Error: " + www.text);
                }
            }
            else
            {
                Debug.Log("WWW Error: " + www.error);
            }
            yield return new WaitForSeconds(1);
        }

        Debug.Log("Travado!");
        // 0 marks the lock as done, and realtimeServer and SincronizarParametros may then
        // overwrite it with server values.
        dbase.SetDestrava(0);
    }

    /// <summary>
    /// Restarts the idle count that realtimeServer uses to return to the main scene.
    /// </summary>
    public void resetActivity()
    {
        lastActivity = 0;
    }

    /// <summary>
    /// Returns the latest realtime value, which stays until resetValor or the next reply with a
    /// value.
    /// </summary>
    public float getValor()
    {
        return valor;
    }

    public void resetValor()
    {
        valor = 0;
    }

    /// <summary>
    /// Every 3 seconds reports the acum fields and lastversion, then applies the reply.
    /// </summary>
    IEnumerator realtimeServer()
    {
        while (true)
        {
            String url = Configs.Instance.Server.Address + "verificar_realtime.php?idprod=" + dispositivo + "&acum1=" + acumMin + "&acum2="
                + acumMed + "&acum3=" + acumMax + "&acum4=" + acumMax2 + "&dispversion=" + lastversion;
            WWW www = new WWW(url);
            yield return www;
            if (www.error == null)
            {
                erros = 0;
                string ret = www.text;
                // Parsing errors are logged and swallowed, so this loop keeps polling after a bad
                // reply.
                try {
                String[] valores = ret.Split("#"[0]);
                // Index 1 equal to OFF loads Bloqueado. Otherwise index 3 becomes destrava, unless
                // the lock is pending.
                if (valores[1] == "OFF")
                {
                    SceneManager.LoadScene("Bloqueado");
                }
                else if (dbase.GetDestrava() != -1)
                {
                    dbase.SetDestrava(int.Parse(valores[3]));
                }

                // A first field other than SC is parsed as a value. For example, 2.5 becomes 250,
                // then 25 if GetCentavosBingo returns 10. The value -7 is kept unscaled.
                if (valores[0] != "SC")
                {
                    resetActivity();
                    valor = float.Parse(valores[0]);

                    if (valor != -7)
                    {
                        valor *= 100;

                        if (useCentavosBingo)
                            valor /= dbase.GetCentavosBingo();
                    }
                }
                } catch (Exception e) {
                    Debug.Log("Realtime reply error: " + e.Message);
                }
            }
            else
            {
                // The sixth consecutive network failure loads Bloqueado, because the count must
                // exceed 5.
                erros++;
                if (erros > 5)
                {
                    SceneManager.LoadScene("Bloqueado");
                }
            }

            yield return new UnityEngine.WaitForSeconds(3);
            // After 100 cycles (300 seconds) with zero credit, the main scene loads. The count is
            // not reset here, so the check repeats each cycle until activity resets it.
            lastActivity += 3;
            if (lastActivity >= 300 && dbase.GetCredito() == 0)
            {
                SceneUtils.LoadMainScene();
            }
        }
    }
}
