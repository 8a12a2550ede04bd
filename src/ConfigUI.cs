/*
 * Runs a settings panel whose edits are held in local fields until saved. Show loads the country,
 * time price and toggles from SystemConfig.Instance, clears the password buffers and subscribes to
 * session end; Hide unsubscribes and stops keyboard input. Save writes the price, the toggles and
 * any non-empty password back, then hides; Back hides without writing them. Picking a country is
 * the exception: it writes SystemConfig at once, which is why Back restores originalCountry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ConfigUI : MonoBehaviour
{
    [SerializeField] private GameObject content;

    [SerializeField] private Text versionText;

    /// <summary>
    /// Links a country value to the button whose position the marker jumps to.
    /// </summary>
    [System.Serializable]
    public class Country
    {
        public SystemConfig.CountryName countryName;
        public RectTransform button;
    }

    [SerializeField] private List<Country> countryButtons;
    [SerializeField] private RectTransform countryMarkerImg;

    [SerializeField] private ToggleButton configurationPasswordButton;
    [SerializeField] private ToggleButton gamesPasswordButton;

    [SerializeField] private Toggle kioskStartToggle;
    [SerializeField] private Toggle enableCardGamesToggle;

    [SerializeField] private Text priceText;

    [SerializeField] private float timePriceStep;
    public GameObject menuWeb;

    public bool Opened { get; private set; }

    public event System.Action OnShow;
    public event System.Action OnHide;

    /// <summary>
    /// This property has only a setter: the country goes to SystemConfig immediately, and the price
    /// text is redrawn because its currency symbol comes from the current country config.
    /// </summary>
    private SystemConfig.CountryName CurrentCountry
    {
        set
        {
            SystemConfig.Instance.Country = value;
            SetCountryMarkerPosition(value);
            UpdateTimePriceText();
        }
    }

    private float TimePrice
    {
        get { return timePrice; }
        set
        {
            // The price is clamped at zero: with price 0.50 and step 1, minus gives -0.50 and
            // stores 0.
            timePrice = Mathf.Max(value, 0);
            UpdateTimePriceText();
        }
    }

    private SystemConfig.CountryName originalCountry;
    private float timePrice;
    private string configurationPassword;
    private string gamesPassword;
    private bool kioskStart, enableCardGames;

    public void Show()
    {
        Opened = true;

        content.SetActive(true);

        configurationPasswordButton.Pressed = false;
        gamesPasswordButton.Pressed = false;

        // The buffers are cleared on each opening so that an entry from an earlier, unsaved
        // opening cannot be saved.
        configurationPassword = string.Empty;
        gamesPassword = string.Empty;

        versionText.text = Application.version;

        originalCountry = SystemConfig.Instance.Country;
        SetCountryMarkerPosition(SystemConfig.Instance.Country);

        TimePrice = SystemConfig.Instance.TimePrice;

        kioskStart = SystemConfig.Instance.KioskStart;
        kioskStartToggle.isOn = kioskStart;

        enableCardGames = SystemConfig.Instance.EnableCardGames;
        enableCardGamesToggle.isOn = enableCardGames;

        // Show and Hide must alternate; two Shows in a row subscribe OnEndSession twice.
        SessionManager.Instance.OnEndSession += OnEndSession;

        if (OnShow != null) OnShow();
    }

    public void Hide()
    {
        Opened = false;

        content.SetActive(false);

        Keyboard.Instance.StopInput();

        SessionManager.Instance.OnEndSession -= OnEndSession;

        if (OnHide != null) OnHide();
    }

    /// <summary>
    /// Closes the panel on session end without restoring originalCountry, so a country picked but
    /// not saved stays in SystemConfig.
    /// </summary>
    private void OnEndSession()
    {
        Hide();
        Keyboard.Instance.StopInput();
    }

    private void SetCountryMarkerPosition(SystemConfig.CountryName country)
    {
        // List.Find returns null when no entry has this country, and reading .button then throws.
        countryMarkerImg.position = countryButtons.Find(cb => cb.countryName == country).button.position;
    }

    private void UpdateTimePriceText()
    {
        // For example, symbol "$" and price 2.5 give "$2.50"; the decimal separator follows the
        // current culture.
        priceText.text = string.Format("{0}{1:F2}", SystemConfig.Instance.CurrentCountryConfig.CurrencySymbol, TimePrice);
    }

    // Callbacks

    public void OnCountryButtonClick(string countryName)
    {
        // Enum.Parse throws for a name that is not a CountryName member.
        CurrentCountry = (SystemConfig.CountryName)Enum.Parse(typeof(SystemConfig.CountryName), countryName);
    }

    public void OnMinusButtonClick()
    {
        TimePrice -= timePriceStep;
    }

    public void OnPlusButtonClick()
    {
        TimePrice += timePriceStep;
    }

    public void OnConfigurationPasswordButtonClick()
    {
        OnPasswordButtonClick(configurationPasswordButton, entry =>
        {
            if (!string.IsNullOrEmpty(entry))
            {
                configurationPassword = entry;

                Debug.Log("ConfigurationPassword changed");
            }
        });
    }

    public void OnGamesPasswordButtonClick()
    {
        OnPasswordButtonClick(gamesPasswordButton, entry =>
        {
            if (!string.IsNullOrEmpty(entry))
            {
                gamesPassword = entry;

                Debug.Log("GamesPassword changed");
            }
        });
    }

    public void OnPasswordButtonClick(ToggleButton button, Action<string> onDone)
    {
        // Started covers both password buttons, so pressing one while the other is collecting
        // input only stops that input.
        if (Keyboard.Instance.Started)
        {
            Keyboard.Instance.StopInput();
        }
        else
        {
            button.Pressed = true;
            Keyboard.Instance.StartInput(entry =>
            {
                button.Pressed = false;
                onDone(entry);
            });
        }
    }

    public void OnKioskStartToggle(bool enabled)
    {
        kioskStart = enabled;
    }

    public void OnEnableCardGamesToggle(bool enabled)
    {
        enableCardGames = enabled;
    }

    public void OnSystemButtonClick()
    {
        SystemBlocker.OpenSettings();
    }

    public void OnSaveButtonClick()
    {
        SystemConfig.Instance.TimePrice = TimePrice;

        // An empty buffer means no new entry was accepted, so the stored password stays.
        if (!string.IsNullOrEmpty(gamesPassword)) SystemConfig.Instance.GamesPassword = gamesPassword;
        if (!string.IsNullOrEmpty(configurationPassword)) SystemConfig.Instance.ConfigurationPassword = configurationPassword;

        SystemConfig.Instance.KioskStart = kioskStart;
        SystemConfig.Instance.EnableCardGames = enableCardGames;

        Hide();
    }

    public void OnBackButtonClick()
    {
        SystemConfig.Instance.Country = originalCountry;

        Hide();
    }
}
