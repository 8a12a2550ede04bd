/*
 * Reports the device's meter readings to the server. A reading update from GlobalDatabase triggers
 * an immediate send of the entry and exit totals. Credit, bet and prize changes only set a flag,
 * which Update turns into a throttled sync of credits, amount bet and amount won. Credits are
 * formatted as currency in the culture chosen from the stored country.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class LeituraSender : MonoBehaviour
{
    private Database database;

    private System.Globalization.CultureInfo cultureInfo;
    private float lastServerSendTime;
    private bool updateServer;

    private string Device => GlobalDatabase.Instance.DeviceID;

    private void Start()
    {
        database = new Database();

        UpdateCultureInfo();

        GlobalDatabase.Instance.OnLeituraUpdate += () => StartCoroutine(SendProcess());

        GlobalDatabase.Instance.OnCreditsUpdate += (credits) =>
        {

            updateServer = true;
        };

        Database.OnApostadoUpdate += (apostado) => updateServer = true;
        Database.OnPremiadoUpdate += (premiado) => updateServer = true;
    }

    /// <summary>
    /// An unlisted or missing country leaves cultureInfo null, so currency formatting falls back to
    /// the current culture.
    /// </summary>
    private void UpdateCultureInfo()
    {
        string country = PlayerPrefs.GetString("Country", string.Empty);

        if (country == "Brazil")
            cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("pt-BR");
        else if (country == "Portugal")
            cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("pt-PT");
        else if (country == "Spain")
            cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("es-ES");
        else if (country == "France")
            cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("fr-FR");
        else if (country == "England")
            cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");
        else if (country == "Germany")
            cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");

    }



    private IEnumerator SendProcess()
    {
        int entrada = GlobalDatabase.Instance.Entrada;
        int saida = GlobalDatabase.Instance.Saida;
        int entradaVirtual = GlobalDatabase.Instance.EntradaVirtual;
        int saidaVirtual = GlobalDatabase.Instance.SaidaVirtual;

        string url = Configs.Instance.Server.Address + "sendleiturarealtime.php?idprod=" + Device + "&entrada=" + entrada + "&saida=" + saida + "&entrada_virtual=" + entradaVirtual + "&saida_virtual=" + saidaVirtual;
        Debug.Log(url);
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            string content = www.text;
            string[] response = content.Split('#');
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }

    /// <summary>
    /// Changes are batched so that at most one sync starts every 5 seconds. If a change arrives at
    /// t=3 after a send at t=0, it waits for the first frame at or after t=5. Any further changes
    /// in between are merged into that single send.
    /// </summary>
    private void Update()
    {
        if (!updateServer) return;

        float elapsed = Time.time - lastServerSendTime;

        if (elapsed < 5) return;

        // The flag is cleared before the request starts, so a change during the request sets it
        // again and causes another sync later.
        lastServerSendTime = Time.time;
        updateServer = false;

        StartCoroutine(UpdateServerProcess());
    }

    private IEnumerator UpdateServerProcess()
    {
        // Waiting one frame lets other changes made in the same frame land before the values are
        // read.
        yield return null;

        int apostado = database.GetApostado();
        int premiado = database.GetPremiado();

        string url = Configs.Instance.Server.Address + "sendleiturarealtime_dbsync.php?idprod=" + Device + "&creditos=" + WWW.EscapeURL(GetCreditosFormatado()) + "&apostado=" + apostado + "&premiado=" + premiado;
        WWW www = new WWW(url);
        yield return www;
    }

    private string GetCreditosFormatado()
    {
        // Credits are stored in hundredths: 1250 becomes 12.5, which formats as "R$ 12,50" in
        // pt-BR.
        float val = database.GetCredito() / 100f;
        return val.ToString("C", cultureInfo);
    }
}
