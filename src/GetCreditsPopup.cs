/*
 * Shows one title string for the popup. The enum value is compared against 0, which is the first
 * member, GetCredits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GetCreditsPopup : Popup
{
    private const string PF_CREDITS = "credito";

    [SerializeField] private Text titleText = null;
    [SerializeField] private MessagePopup messagePopup = null;
    [SerializeField] private DatabaseHandler databaseHandler = null;
    private int valuePurchased;

    public enum Title
    {
        GetCredits,
        InsufficientCredits
    }

    /// <summary>
    /// Write-only: only sets the label text. A value that is neither member leaves the current text
    /// unchanged.
    /// </summary>
    public Title TitleToShow
    {
        set
        {
            if (value == 0)
            {
                titleText.text = "OBTER CRÉDITOS";
            }
            else if (value == Title.InsufficientCredits)
            {
                titleText.text = "CRÉDITOS INSUFICIENTES";
            }
        }
    }

}
