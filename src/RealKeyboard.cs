/*
 * A Keyboard fed by physical key presses. While Started, each frame's Input.inputString is
 * appended to text, and StopInput hands the collected string to onDone once, then clears the
 * callback.
 */
using System;
using UnityEngine;

public class RealKeyboard : Keyboard {
    private string text = string.Empty;

    void Awake() {
    }

    public override void StartInput(Action<string> onDone) {
        base.StartInput(onDone);
        text = string.Empty;
    }

    public override void StopInput() {
        base.StopInput();

        if (onDone != null) {
            onDone(text);
            onDone = null;
        }
    }

    void Update() {
        if (Started) {
            text += Input.inputString;
        }
    }
}
