/*
 * Each frame sets this Text to gold when its text contains "Gr" (case-sensitive) and to pale cream
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CorNine : MonoBehaviour {

    // Update is called once per frame
    void Update () {

        if (gameObject.GetComponent<Text>().text.Contains("Gr"))
        {
            gameObject.GetComponent<Text>().color = new Color32(254, 203, 0, 255);
        }
        else
        {
            gameObject.GetComponent<Text>().color = new Color32(239, 225, 190, 255);
        }

    }
}
