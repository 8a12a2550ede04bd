using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SubmitInputField : InputField
{
    /// <summary>
    /// Holds the focus state from the previous frame. A Submit press that ends editing in the
    /// current frame still counts as focused.
    /// </summary>
    private bool wasFocused;    

    public event Action OnInputSubmit;

    private void Update()
    {
        if (Input.GetButtonDown("Submit") && wasFocused)
        {
            if (OnInputSubmit != null)
            {
                OnInputSubmit();
            }
        }

        wasFocused = isFocused;
    }

    /// <summary>
    /// Only activates the field: Update's Submit-button check raises OnInputSubmit, once a press.
    /// </summary>
    public override void OnSubmit(BaseEventData eventData)
    {
        base.OnSubmit(eventData);
    }
}
