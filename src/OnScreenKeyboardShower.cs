/*
 * Caches the InputField on this object. Its click handler does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnScreenKeyboardShower : MonoBehaviour
{
    private InputField inputField;

    private void Awake()
    {
        inputField = GetComponent<InputField>();
    }

    public void OnPointerClick()
    {
    }
}
