/*
 * Blinks flashingText: starting two seconds after Start, it flips the text's visibility every 0.3
 * s while varcolorHot.piscasuperlinha is set, and keeps it hidden otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperLinha : MonoBehaviour
{
    public Text flashingText;
    public bool ativo;

    public void blink()
    {
        if (varcolorHot.piscasuperlinha)
        {
            ativo = !ativo;
            flashingText.gameObject.SetActive(ativo);

        }
        else
        {
            flashingText.gameObject.SetActive(false);

        }
    }
    // Use this for initialization
    void Start()
    {
        // InvokeRepeating finds blink by its string name, so renaming the method stops the
        // blinking without an error.
        InvokeRepeating("blink", 2, .3f);
    }
}
