/*
 * Loads each language's key-value text table on Awake and switches the active table whenever
 * SystemConfig reports a country, picking the first language that lists that country.
 * OnLanguageUpdate fires only when the active language actually changes, and GetText looks keys up
 * in the active table.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
    [System.Serializable]
    public class Language
    {
        public List<SystemConfig.CountryName> countries;
        public TextAsset textAsset;

        [HideInInspector] public Dictionary<string, string> texts;
    }

    public event System.Action OnLanguageUpdate;

    [SerializeField] private List<Language> languages;

    private Language currentLanguage;

    private static Localization instance;
    public static Localization Instance { get { if (!instance) instance = FindObjectOfType<Localization>(); return instance; } }

    private void Awake()
    {
        foreach (var language in languages)
        {
            language.texts = new Dictionary<string, string>();
            string[] lines = language.textAsset.text.Split('\n');

            foreach (var line in lines)
            {
                // Each line must be exactly key,value: "title,Hi" is kept, while a line with a
                // second comma or with none is skipped.
                string[] split = line.Split(',');

                if (split.Length != 2)
                    continue;

                string key = split[0];
                string value = split[1];

                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
                    continue;

                // A key repeated within one file makes Add throw, which stops the rest of Awake.
                language.texts.Add(key, value);
            }            
        }

        SystemConfig.Instance.OnCountryUpdate += OnCountryUpdate;
    }

    private void OnCountryUpdate(SystemConfig.CountryConfig countryConfig)
    {
        // With no matching language this gives null, after which GetText returns null for every
        // key.
        var newLanguage = languages.Find((language) => language.countries.Contains(countryConfig.Country));

        if (currentLanguage != newLanguage)
        {
            currentLanguage = newLanguage;

            if (OnLanguageUpdate != null) OnLanguageUpdate();
        }
    }

    public string GetText(string key)
    {
        if (currentLanguage == null)
            return null;

        string result;
        if (currentLanguage.texts.TryGetValue(key, out result))
            return result;

        return null;
    }
}
