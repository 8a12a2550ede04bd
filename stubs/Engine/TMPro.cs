// Stand-in of TextMeshPro (TMPro): text, input field and dropdown components that keep their state,
// on the UI stand-in's components.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public float fontSize { get; set; } = 36;
        public bool enableAutoSizing { get; set; }
        public TextAlignmentOptions alignment { get; set; }
        public void SetText(string value) { text = value; }
    }

    public enum TextAlignmentOptions { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        string value = "";
        /// <summary>
        /// Setting text leaves textComponent unchanged in this stub, unlike TextMeshPro, whose
        /// field shows the new text.
        /// </summary>
        public string text { get { return value; } set { if (this.value == (value ?? "")) return; this.value = value ?? ""; onValueChanged.Invoke(this.value); } }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public ContentType contentType { get; set; }
        public int characterLimit { get; set; }
        public bool isFocused { get; private set; }
        public TMP_Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }
        public void SetTextWithoutNotify(string v) { value = v ?? ""; }
    }

    public class TMP_Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        int selected;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public TMP_Text captionText { get; set; }
        public int value
        {
            get { return selected; }
            set { int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1)); if (v == selected) return; selected = v; RefreshShownValue(); onValueChanged.Invoke(v); }
        }
        /// <summary>
        /// The index is stored without clamping to the option range here, unlike TextMeshPro, which
        /// clamps it as the value setter does.
        /// </summary>
        public void SetValueWithoutNotify(int v) { selected = v; RefreshShownValue(); }
        public void AddOptions(List<string> list) { foreach (var s in list) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void AddOptions(List<OptionData> list) { options.AddRange(list); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); selected = 0; RefreshShownValue(); }
        public void RefreshShownValue() { if (captionText != null) captionText.text = options.Count > selected ? options[selected].text : ""; }
    }
}
