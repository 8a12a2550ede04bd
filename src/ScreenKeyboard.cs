/*
 * A Keyboard backed by the on-screen keyboard. StartInput clears the input field and shows the
 * keyboard, and when that keyboard hides, StopInput passes the field's text to onDone once.
 */
using System;
using UnityEngine;

public class ScreenKeyboard : Keyboard {
    [SerializeField]
    private SubmitInputField submitInputField;

    void Awake() {
        instance = this;
    }

    public override void StartInput(Action<string> onDone) {
        base.StartInput(onDone);

        submitInputField.text = string.Empty;
        OnScreenKeyboardManager.Instance.OnHide += OnHideOnScreenKeyboard;
        OnScreenKeyboardManager.Instance.Show(submitInputField);
    }

    private void OnHideOnScreenKeyboard() {
        StopInput();
    }

    public override void StopInput() {
        base.StopInput();

        if (onDone != null) {
            onDone(submitInputField.text);
            onDone = null;
        }
    }
}
