/*
 * Quits the application when the continue button is clicked.
 */
using UnityEngine;

public class ExceptionScene : MonoBehaviour 
{
    public void ContinueButtonClick ()
    {
        Application.Quit ();
    }
}
