/*
 * Every 0.3 s, after a 2-second delay, blinks the text in white while a static flag is set.
 * Otherwise it keeps the text visible in yellow.
 */
using UnityEngine;
using UnityEngine.UI;

public class HostPiscaLinha : MonoBehaviour
{
    public Text flashingText;
    public bool ativo;

    public void blink()
    {
        if (varcolorHot.piscalinha == true)
        {
            flashingText.color = Color.white;
            // Toggling on each call gives the on/off blink.
            ativo = !ativo;
            flashingText.gameObject.SetActive(ativo);
        }
        else
        {
            flashingText.color = Color.yellow;
            flashingText.gameObject.SetActive(true);
        }
    }

    private void Start()
    {
        InvokeRepeating("blink", 2, 0.3f);
    }

}
