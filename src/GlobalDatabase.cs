/*
 * Keeps the machine's credit balance and its cash-in and cash-out counters in PlayerPrefs, and
 * notifies listeners when they change. Each setter saves at once, so values persist across
 * restarts. Each counter has a real total and a virtual copy. ClearVirtual resets only the virtual
 * copies, here and in the other game databases. IncreaseEntrada and CashOut update both copies and
 * then raise OnLeituraUpdate.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalDatabase : MonoBehaviour
{
    private static GlobalDatabase instance = null;
    public event Action<int> OnCreditsUpdate = null;
    public event Action OnLeituraUpdate = null;
    private int pendingEntrada;
    private const string PF_USERNAME = "username";
    private const string PF_DEVICEID = "dispositivo";
    private const string PF_CREDITS = "Credits";
    private const string PF_ENTRADA = "Entrada";
    private const string PF_SAIDA = "Saida";
    private const string PF_ENTRADA_VIRTUAL = "EntradaVirtual";
    private const string PF_SAIDA_VIRTUAL = "SaidaVirtual";

    /// <summary>
    /// Looked up lazily with FindObjectOfType on first use. The Unity bool check also triggers a
    /// new lookup after the cached object is destroyed.
    /// </summary>
    public static GlobalDatabase Instance
    {
        get
        {
            if (!instance) instance = FindObjectOfType<GlobalDatabase>();
            return instance;
        }
    }

    public string Username
    {
        get { return PlayerPrefs.GetString(PF_USERNAME, string.Empty); }
        set
        {
            PlayerPrefs.SetString(PF_USERNAME, value);
            PlayerPrefs.Save();
        }
    }

    public string DeviceID
    {
        get { return PlayerPrefs.GetString(PF_DEVICEID, string.Empty); }
        set
        {
            PlayerPrefs.SetString(PF_DEVICEID, value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Any non-empty saved username counts as registered.
    /// </summary>
    public bool IsRegistered { get { return !string.IsNullOrEmpty(Username); } }

    public int Credits
    {
        // PlayerPrefs.GetInt returns 0 when the key has never been written, so a fresh install
        // starts at zero credits.
        get { return PlayerPrefs.GetInt(PF_CREDITS); }
        set
        {
            // Saved before the event fires, so a listener that reads Credits sees the new value.
            PlayerPrefs.SetInt(PF_CREDITS, value);
            PlayerPrefs.Save();
            OnCreditsUpdate?.Invoke(value);
        }
    }

    public int Entrada
    {
        get { return PlayerPrefs.GetInt(PF_ENTRADA); }
        set
        {
            PlayerPrefs.SetInt(PF_ENTRADA, value);
            PlayerPrefs.Save();
        }
    }

    public int Saida
    {
        get { return PlayerPrefs.GetInt(PF_SAIDA); }
        set
        {
            PlayerPrefs.SetInt(PF_SAIDA, value);
            PlayerPrefs.Save();
        }
    }

    public int EntradaVirtual
    {
        get { return PlayerPrefs.GetInt(PF_ENTRADA_VIRTUAL); }
        set
        {
            PlayerPrefs.SetInt(PF_ENTRADA_VIRTUAL, value);
            PlayerPrefs.Save();
        }
    }

    public int SaidaVirtual
    {
        get { return PlayerPrefs.GetInt(PF_SAIDA_VIRTUAL); }
        set
        {
            PlayerPrefs.SetInt(PF_SAIDA_VIRTUAL, value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Adds to both totals. For example, amount 10 with Entrada 50 and EntradaVirtual 5 gives 60
    /// and 15.
    /// </summary>
    public void IncreaseEntrada(int amount)
    {
        Entrada += amount;
        EntradaVirtual += amount;

        // The amount is only remembered inside a scene whose name contains "GameMenu". It replaces
        // the value rather than adding to it, so only the latest deposit waits for
        // RescuePendingEntrada.
        if (SceneManager.GetActiveScene().name.Contains("GameMenu"))
        {
            pendingEntrada = amount;
        }

        OnLeituraUpdate?.Invoke();
    }

    /// <summary>
    /// Moves the whole given amount into the cash-out totals and then zeroes the balance. That also
    /// fires OnCreditsUpdate with 0.
    /// </summary>
    public void CashOut(int credits)
    {
        Saida += credits;
        SaidaVirtual += credits;
        Credits = 0;

        OnLeituraUpdate?.Invoke();
    }

    /// <summary>
    /// The real Entrada and Saida totals are kept. Only the virtual counters are reset, in this
    /// class and in the other databases.
    /// </summary>
    public void ClearVirtual(Database database = null)
    {
        int defaultValue = 0;
        SaidaVirtual = defaultValue;
        EntradaVirtual = defaultValue;
        ClearHalloweenBingo(database);
        ClearEvbeVia();

        OnLeituraUpdate?.Invoke();
    }

    private void ClearHalloweenBingo(Database database)
    {
        // Creates a Database on the spot when the caller passes none.
        if (database == null)
            database = new Database();

        database.ClearVirtual();
    }

    private void ClearEvbeVia()
    {
        EvbeVia.Databases.Player.ClearVirtual();
        EvbeVia.Databases.TorveRo.ClearVirtual();
    }

    /// <summary>
    /// Read-and-clear: a second call returns 0 until IncreaseEntrada records another amount.
    /// </summary>
    public int RescuePendingEntrada()
    {
        int pendingEntradaAux = pendingEntrada;
        pendingEntrada = 0;
        return pendingEntradaAux;
    }

    private IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
        }
    }

    private void LogGlobal()
    {
        Debug.Log("GLOBAL - Ent: " + Entrada + " - Sai: " + Saida +
            " - EntV: " + EntradaVirtual + " - SaiV: " + SaidaVirtual);
    }

    private void LogTVM()
    {
        // These keys default to 0 when absent.
        int tvmEntrada = PlayerPrefs.GetInt("EvbeVia-Entrada", 0);
        int tvmSaida = PlayerPrefs.GetInt("EvbeVia-Saida", 0);
        Debug.Log("TVM - Ent: " + tvmEntrada + " - Sai: " + tvmSaida);
    }

    private void LogHalloween()
    {
        int halloweenEntrada = PlayerPrefs.GetInt("hallo-entrada");
        int halloweenSaida = PlayerPrefs.GetInt("hallo-saida");
        Debug.Log("HALLO - Ent: " + halloweenEntrada + " - Sai: " + halloweenSaida);
    }
}
