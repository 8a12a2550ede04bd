/*
 * Start sets US English as the current thread's culture and UI culture, which later
 * culture-sensitive formatting on that thread uses.
 */
using UnityEngine;
using System.Globalization;
using System.Threading;

public class CultureDetection : MonoBehaviour
{

    void Start()
    {
        CultureInfo culture = new CultureInfo("en-US");
        SetCulture(culture);
    }


    void SetCulture (CultureInfo culture)
    {
        Thread.CurrentThread.CurrentCulture = culture;
        Thread.CurrentThread.CurrentUICulture = culture;
    }

}
