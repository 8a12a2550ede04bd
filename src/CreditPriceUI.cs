/*
 * Redraws the price only when LevelMenu2D's current item changes; the starting value of -1 forces
 * the first draw.
 */
using UnityEngine;
using UnityEngine.UI;


public class CreditPriceUI : MonoBehaviour
{
    [SerializeField] private Text priceText;

    private int currentIndex = -1;

    private void Update()
    {
        if (LevelMenu2D.I.CurrentItem == currentIndex) return;

        currentIndex = LevelMenu2D.I.CurrentItem;
        UpdateValue();
    }

    private void UpdateValue()
    {
        // Items below index 8 show 1¢; the others show the saved PlayerPrefs value, which defaults
        // to 1.
        if (currentIndex < 8)
        {
            priceText.text = "1¢";
        }
        else
        {
            priceText.text = PlayerPrefs.GetInt("hallo-centavos_bingo", 1) + "¢";
        }
    }
}
