/*
 * Colors a status text on a timer: text containing "Aperte Jogar" alternates red and yellow, with
 * vm holding the phase; "BOLA EXTRA" stays red, which is also set every frame; any other text
 * turns yellow.
 */
using UnityEngine;
using UnityEngine.UI;

public class infoTurbo : MonoBehaviour
{
    public Text flashingText;
    public bool vm;

    public void blink()
    {
        if (flashingText.text.Contains("Aperte Jogar") && vm == false)
        {
            flashingText.color = Color.red;
            vm = true;
        }

        else if (flashingText.text.Contains("Aperte Jogar") && vm == true)
        {
            flashingText.color = Color.yellow;
            vm = false;
        }

        else if (flashingText.text != "BOLA EXTRA")
        {
            flashingText.color = Color.yellow;
        }

        else if (flashingText.text == "BOLA EXTRA")
        {
            flashingText.color = Color.red;
        }
    }

    void Start()
    {
        // Runs blink at once, then every 0.3 seconds.
        InvokeRepeating("blink", 0.0f, 0.3f);
    }
    void Update()
    {

        if (flashingText.text == "BOLA EXTRA")
        {
            flashingText.color = Color.red;

        }
    }
}
