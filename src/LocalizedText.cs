/*
 * Keeps the Text component on the same object filled with the string for its key, refreshing on
 * enable and whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    [SerializeField] private string key;

    private Text text;

    private void Awake()
    {
        text = GetComponent<Text>();
    }

    private void OnEnable()
    {
        UpdateText();
        Localization.Instance.OnLanguageUpdate += OnLanguageUpdate;
    }

    private void OnDisable()
    {
        // The guard skips unsubscribing when Localization is already gone.
        if (Localization.Instance)
            Localization.Instance.OnLanguageUpdate -= OnLanguageUpdate;
    }

    private void UpdateText()
    {
        string localizedText = Localization.Instance.GetText(key);
        // A missing key or language leaves whatever text the component already holds.
        if (localizedText != null)
        {
            text.text = localizedText;
        }
    }

    private void OnLanguageUpdate()
    {
        UpdateText();
    }
}
