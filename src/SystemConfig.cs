/*
 * Scene singleton for device settings: country, time price, two passwords, kiosk start and
 * card-game toggle. Awake overwrites the Inspector values of Parameters with the saved PlayerPrefs
 * values or their defaults. Each setter writes to PlayerPrefs, flushes, then raises its matching
 * event. Start re-assigns Country, so listeners receive the matching CountryConfig once at
 * startup. Country data such as the currency, kiosk icon and app list, and the key-to-credits
 * mapping, are read-only lists configured in the Inspector.
 */
using System;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class SystemConfig : MonoBehaviour
{
    public enum CountryName
    {
        Undefined,
        Portugal,
        Brazil,
        Spain,
        France,
        England,
        Germany,
        Switzerland
    }

    [System.Serializable]
    public class Parameters
    {
        public CountryName country;
        public float timePrice;
        public string gamesPassword;
        public string configurationPassword;
        public bool kioskStart;
        public bool enableCardGames;
    }

    [System.Serializable]
    public class AppConfig
    {
        [SerializeField]
        private Sprite icon;
        [SerializeField]
        private string url;        

        public Sprite Icon
        {
            get
            {
                return icon;
            }
        }

        public string Url
        {
            get
            {
                return url;
            }
        }
    }

    [System.Serializable]
    public class CountryConfig
    {
        [SerializeField]
        private CountryName country;
        [SerializeField]
        private string currencySymbol;
        [SerializeField]
        private Sprite kioskIcon;
        [SerializeField]
        private List<AppConfig> appConfigs;

        public CountryName Country
        {
            get
            {
                return country;
            }
        }        

        public string CurrencySymbol
        {
            get
            {
                return currencySymbol;
            }
        }

        public Sprite KioskIcon
        {
            get
            {
                return kioskIcon;
            }
        }

        public List<AppConfig> AppConfigs
        {
            get
            {
                return appConfigs;
            }
        }
    }

    /// <summary>
    /// Maps one key press to a credit amount; entries are set only in the Inspector and read
    /// through CreditInputs.
    /// </summary>
    [System.Serializable]
    public class CreditInput
    {
        [SerializeField]
        private KeyCode keyCode;        
        [SerializeField]
        private float credits;

        public KeyCode KeyCode
        {
            get
            {
                return keyCode;
            }
        }        

        public float Credits
        {
            get
            {
                return credits;
            }
        }
    }

    /// <summary>
    /// PlayerPrefs keys for the persisted settings; renaming one makes the saved value unreachable,
    /// and the default applies again.
    /// </summary>
    public const string PF_COUNTRY = "Country";
    public const string PF_TIME_PRICE = "TimePrice";
    public const string PF_GAMES_PASSWORD = "GamesPassword";
    public const string PF_CONFIGURATION_PASSWORD = "ConfigurationPassword";
    public const string PF_KIOSK_START = "KioskStart";
    public const string PF_ENABLE_CARD_GAMES = "EnableCardGames";
    public const string PF_DEVICE_ID = "dispositivo";
    public const string PF_USERNAME = "username";

    private static SystemConfig instance;

    [SerializeField]
    private Parameters parameters;
    [SerializeField]
    private List<CountryConfig> countriesConfigs;
    [SerializeField]
    private List<CreditInput> creditInputs;    

    /// <summary>
    /// Lazily searches the scene on first use or after the cached object is destroyed, which
    /// Unity's bool conversion treats as false. Returns null when no SystemConfig exists.
    /// </summary>
    public static SystemConfig Instance
    {
        get
        {
            if(!instance)
            {
                instance = FindObjectOfType<SystemConfig>();
            }

            return instance;
        }
    }    

    public event Action<CountryConfig> OnCountryUpdate;
    public event Action<float> OnTimePriceUpdate;
    public event Action<string> OnGamesPasswordUpdate;
    public event Action<string> OnConfigurationPasswordUpdate;
    public event Action<bool> OnKioskStartUpdate;
    public event Action<bool> OnEnableCardGamesUpdate;
    public event Action<string> OnDeviceIDUpdate;
    public event Action<string> OnUsernameUpdate;

    /// <summary>
    /// List.Find returns null when no entry matches the current country, so callers and
    /// OnCountryUpdate handlers can receive null.
    /// </summary>
    public CountryConfig CurrentCountryConfig
    {
        get
        {
            return countriesConfigs.Find(c => c.Country == parameters.country);
        }
    }    

    public CountryName Country
    {
        get
        {
            return parameters.country;
        }
        set
        {
            // Unlike the other setters, there is no equality check. Assigning the same country
            // still saves and raises OnCountryUpdate, which Start relies on.
            parameters.country = value;

            PlayerPrefs.SetString(PF_COUNTRY, parameters.country.ToString());
            PlayerPrefs.Save();

            if (OnCountryUpdate != null)
            {
                OnCountryUpdate(CurrentCountryConfig);
            }
        }
    }

    public float TimePrice
    {
        get
        {
            return parameters.timePrice;
        }
        set
        {
            // Exact float comparison: only a bit-identical value skips the save and the event.
            if (parameters.timePrice == value)
            {
                return;
            }

            parameters.timePrice = value;

            PlayerPrefs.SetFloat(PF_TIME_PRICE, parameters.timePrice);
            PlayerPrefs.Save();

            if (OnTimePriceUpdate != null)
            {
                OnTimePriceUpdate(value);
            }
        }
    }

    public string GamesPassword
    {
        get
        {
            return parameters.gamesPassword;
        }
        set
        {
            if (parameters.gamesPassword == value)
            {
                return;
            }

            parameters.gamesPassword = value;

            PlayerPrefs.SetString(PF_GAMES_PASSWORD, parameters.gamesPassword);
            PlayerPrefs.Save();

            if (OnGamesPasswordUpdate != null)
            {
                OnGamesPasswordUpdate(value);
            }
        }
    }

    public string ConfigurationPassword
    {
        get
        {
            return parameters.configurationPassword;
        }
        set
        {
            if (parameters.configurationPassword == value)
            {
                return;
            }

            parameters.configurationPassword = value;

            PlayerPrefs.SetString(PF_CONFIGURATION_PASSWORD, parameters.configurationPassword);
            PlayerPrefs.Save();

            if (OnConfigurationPasswordUpdate != null)
            {
                OnConfigurationPasswordUpdate(value);
            }
        }
    }

    public bool KioskStart
    {
        get
        {
            return parameters.kioskStart;
        }
        set
        {
            if (parameters.kioskStart == value)
            {
                return;
            }

            parameters.kioskStart = value;

            // Stored as 1 or 0; Awake reads it back as "== 1", so any other stored integer means
            // false.
            PlayerPrefs.SetInt(PF_KIOSK_START, (parameters.kioskStart ? 1 : 0));
            PlayerPrefs.Save();

            if (OnKioskStartUpdate != null)
            {
                OnKioskStartUpdate(value);
            }
        }
    }

    public bool EnableCardGames
    {
        get
        {
            return parameters.enableCardGames;
        }
        set
        {
            if (parameters.enableCardGames == value)
            {
                return;
            }

            parameters.enableCardGames = value;

            PlayerPrefs.SetInt(PF_ENABLE_CARD_GAMES, (parameters.enableCardGames ? 1 : 0));
            PlayerPrefs.Save();

            if (OnEnableCardGamesUpdate != null)
            {
                OnEnableCardGamesUpdate(value);
            }
        }
    }

    public List<CreditInput> CreditInputs
    {
        get
        {
            return creditInputs;
        }
    }

    /// <summary>
    /// Runs before Start, so the loaded values are in place when Start broadcasts the country.
    /// Anything edited on the Parameters fields in the Inspector is replaced here.
    /// </summary>
    private void Awake()
    {
        // Enum.Parse throws if the saved string is not a CountryName member name. With no saved
        // value, the default is Brazil.
        parameters.country = (CountryName)System.Enum.Parse(typeof(CountryName), PlayerPrefs.GetString(PF_COUNTRY, CountryName.Brazil.ToString()));
        parameters.timePrice = PlayerPrefs.GetFloat(PF_TIME_PRICE, 1);            
        parameters.configurationPassword = PlayerPrefs.GetString(PF_CONFIGURATION_PASSWORD, "cfg");
        parameters.gamesPassword = PlayerPrefs.GetString(PF_GAMES_PASSWORD, "1020");
        // With no KioskStart key, the value falls back to the int under "tipo-sys", then to 0.
        // Likewise, EnableCardGames falls back to "tipo-tela", then to 1, which means enabled.
        parameters.kioskStart = PlayerPrefs.GetInt(PF_KIOSK_START, PlayerPrefs.GetInt("tipo-sys", 0)) == 1;
        parameters.enableCardGames = PlayerPrefs.GetInt(PF_ENABLE_CARD_GAMES, PlayerPrefs.GetInt("tipo-tela", 1)) == 1;
    }

    private void Start()
    {
        // Re-assigning through the setter persists the country and notifies listeners that
        // subscribed during their own Awake.
        Country = parameters.country;
    }

   
}
