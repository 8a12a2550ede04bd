/*
 * Watches the game's result grid and payout rate, and recovers a pending prize when an exception
 * is logged. WatchDog is found through a lazily cached static lookup; Awake builds a
 * value-to-limit dictionary from the inspector list and subscribes to Unity's log so any exception
 * restores the stored prize before loading the "Exception" scene. LimitValues,
 * ChangeAnyToMinorValue and MaxRateWasExtrapolated operate on grids and PlayerPrefs counters
 * supplied by callers. The same file holds a self-destroying version display, an on-screen log
 * singleton, a readings screen and an object activator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class VersionDisplayer : MonoBehaviour
{
    Text text;
    void Awake()
    {
        // The object removes itself as soon as it wakes, so its text field is never read.
        Destroy(this.gameObject);
        
    }
}

public class WatchDog : MonoBehaviour
{
    static WatchDog instance;

    [Serializable]
    public class ValueLimit
    {
        public int value;
        public int limit;
    }

    [SerializeField]
    List<ValueLimit> valueLimits;

    [SerializeField]
    int minorValue = 3;

    [SerializeField]
    float maxRate = 0.8f;

    [SerializeField]
    int maxRateAttempts = 5;

    Dictionary<int, int> valueLimitsDictionary;

    public static WatchDog Instance
    {
        get
        {
            // Unity's bool conversion is false for destroyed objects too, so a destroyed instance
            // triggers a fresh search; the result is null when no WatchDog exists.
            if (!instance)
            {
                instance = GameObject.FindObjectOfType<WatchDog>();
            }

            return instance;
        }
    }

    public int MaxRateAttempts { get { return maxRateAttempts; } }

    void Awake()
    {
        valueLimitsDictionary = new Dictionary<int, int>();
        // Dictionary.Add throws if two entries in valueLimits share the same value.
        valueLimits.ForEach(vl => {
            valueLimitsDictionary.Add(vl.value, vl.limit);
        });

        Application.logMessageReceived += LogMessageReceived;
    }

    void OnDestroy()
    {
        // Unsubscribing matters because the static log event would otherwise keep calling this
        // destroyed component.
        Application.logMessageReceived -= LogMessageReceived;
    }

    void LogMessageReceived(string condition, string stackTrace, LogType type)
    {
        if (type != LogType.Exception)
            return;
        // The prize is credited before the scene change so it is not lost when the current scene
        // unloads.
        RestorePremio();
        SceneManager.LoadScene("Exception");
    }

    /// <summary>
    /// Limits the number of values equal to those in the table
    /// </summary>
    /// <param name="values">Values of the table</param>
    public void LimitValues(int[,] values)
    {
        // Counts are per call, so limits apply to one grid at a time; the grid is modified in
        // place, scanning row by row.
        var used = new Dictionary<int, int>();

        for (int y = 0; y < values.GetLength(0); y++)
        {
            for (int x = 0; x < values.GetLength(1); x++)
            {
                int value = values[y, x];
                int limit;
                // minorValue cells and values absent from the limit table are left untouched.
                if (value != minorValue && valueLimitsDictionary.TryGetValue(value, out limit))
                {
                    int count;
                    if (!used.TryGetValue(value, out count))
                    {
                        count = 0;
                        used.Add(value, count);
                    }

                    // Example: with a limit of 2 for the value 7 and three 7s in the grid, the
                    // first two stay and the third becomes minorValue (3 by default).
                    if (count < limit)
                    {
                        used[value]++;
                    }
                    else
                    {
                        values[y, x] = minorValue;
                    }
                }
            }
        }
    }
public  bool  MaxRateWasExtrapolated (int prize) {
	
	int saidaReal = PlayerPrefs.GetInt("hallo-saida", 0);
		int entradaReal = PlayerPrefs.GetInt("hallo-entrada", 0);
		int creditoReal = PlayerPrefs.GetInt("hallo-credito", 0);
		float rateCorrente = 0;
		
		// With no recorded input the rate stays 0, so the method returns false for any
		// non-negative maxRate.
		if(entradaReal > 0) {
			// Example: saida 50, credito 20, prize 10 and entrada 100 give 0.8, which is not above
			// the default 0.8, so the result is false.
			rateCorrente = (float) (saidaReal + creditoReal + prize) / entradaReal;
		}
        return rateCorrente > this.maxRate;
}
    public void ChangeAnyToMinorValue(int[,] values)
    {
        int x, y;
        // Random.Range with ints excludes the upper bound, so indices stay in range; the grid
        // needs at least one cell other than minorValue, since drawing repeats until it finds one.
        do
        {
            x = UnityEngine.Random.Range(0, values.GetLength(0));
            y = UnityEngine.Random.Range(0, values.GetLength(1));
        }
        while (values[x, y] == minorValue);

        values[x, y] = minorValue;
    }

    public static void RestorePremio()
    {
        int premio = PlayerPrefs.GetInt("hallo-premio", 0);

       

        if (premio > 0)
        {
            GlobalDatabase.Instance.Credits += premio;
            // The stored prize is zeroed and saved right after crediting, so a later call cannot
            // credit it twice.
            PlayerPrefs.SetInt("hallo-premio", 0);
            PlayerPrefs.Save();
        }
    }
}
public class VisibleLog : MonoBehaviour {

    static VisibleLog instance;

    List<string> logs = new List<string>();

    void Awake()
    {
        // Only the first VisibleLog survives; later copies destroy themselves, and the survivor
        // persists across scene loads.
        if (instance)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    static public void Add(string text)
    {
        instance.logs.Add(text);
    }

    void OnGUI()
    {
        // Messages are drawn in the right half of the screen, one label per entry in insertion
        // order.
        GUILayout.BeginArea(new Rect(Screen.width * 0.5f, 0, Screen.width * 0.5f, Screen.height));

        for(int i = 0; i < logs.Count; i++)
        {
            GUILayout.Label(logs[i]);
        }

        GUILayout.EndArea();
    }
}
    
        public class VerLeitura : MonoBehaviour
        {

           
            InterfaceController interfController;

            public Text txtEntrada;
            public Text txtSaida;
            public Text txtAposta;
            public Text txtPremios;
            public Text txtPerPremios;
            public Text txtBalanco;
            public Text txtPerPagamentos;
            public Text txtSerial;
            //
            Database dbase;

            void Start()
            {
                // Texts are filled once on Start from Database, rounding both percentages up
                // before formatting them with two decimals.
                interfController = new InterfaceController();
                dbase = new Database();
            
                float perPremios = Mathf.Ceil(dbase.PerPremios());
                float rejogo = Mathf.Ceil(dbase.ReJogo());
				txtEntrada.text = dbase.GetEntrada()+ "";
				txtSaida.text = dbase.GetSaida() + "";
				txtAposta.text = dbase.GetApostado() + "";
				txtPremios.text = dbase.GetPremiado() + "";
				txtPerPremios.text = perPremios.ToString("F2");
				txtBalanco.text = dbase.balanco() + "";
				txtPerPagamentos.text = rejogo.ToString("F2");
				txtPerPagamentos.text = rejogo.ToString("F2");
            
                txtSerial.text = "ID DISPOSITIVO: "+ GlobalDatabase.Instance.DeviceID;
           
            }

        void Update()
            {
            
                // Keys come from interfController.interf, indexed by the interface type stored in
                // Database and a column: 10 returns to the menu, 1 opens "entradas" and 5 opens
                // "saidas".
                if (Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 10]))
                {
                    SceneUtils.LoadGameMenu();
                }
                if (Input.GetKeyDown(KeyCode.A))
                {
                
				}
				if (Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 1]))
				{
					SceneManager.LoadScene("entradas");
				}
                if (Input.GetKeyDown(interfController.interf[dbase.GetTipoInterf(), 5]))
                {
					SceneManager.LoadScene("saidas");
                }

            }
        
    }










    
public class VersionResolver : MonoBehaviour
{
    [SerializeField]
    List<GameObject> tvmObjects;

    [SerializeField]
    List<GameObject> debugObjects;

    void Awake()
    {
          
        // Both flags are fixed to false, so every listed object is deactivated on Awake.
        bool debug = false;
        bool isTVM = false;

        foreach(var obj in this.tvmObjects)
            obj.SetActive(isTVM);

        foreach(var obj in this.debugObjects)
            obj.SetActive(debug);
    }
}
