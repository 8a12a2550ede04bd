using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The on-screen keyboard: its keys (under the child "Main") type into the focused field. Telling
/// it to show or hide raises OnActiveUpdate.
/// </summary>
public class OnScreenKeyboard : MonoBehaviour
{
    public event Action<bool> OnActiveUpdate;

    private InputField focus;

    public bool isActive { get; private set; }

    public void SetActiveFocus(InputField inputField)
    {
        focus = inputField;
        focus.ActivateInputField();
        SetActive(true);
    }

    public void SetActive(bool active)
    {
        isActive = active;
        transform.Find("Main").gameObject.SetActive(active);
        if (!active && focus) focus.DeactivateInputField();
        if (OnActiveUpdate != null) OnActiveUpdate(active);
    }
}
