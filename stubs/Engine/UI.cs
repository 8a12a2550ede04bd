// Stand-in of UnityEngine.UI: the components keep their state (text, sprite, colour, interactable,
// isOn, value, options, fillAmount); Button.onClick and the other events run when the host clicks
// or types. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public Material material { get; set; }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        /// <summary>
        /// CrossFadeAlpha and CrossFadeColor write color at once and ignore the duration, unlike
        /// Unity, which tweens the renderer's colour over time and leaves the color property as it
        /// was.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color = new Color(color.r, color.g, color.b, alpha); }
        public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) { color = target; }
        public virtual void SetAllDirty() { }
        public virtual void SetNativeSize() { }
    }

    public class MaskableGraphic : Graphic { public bool maskable { get; set; } = true; }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public Font font { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool resizeTextForBestFit { get; set; }
        public bool supportRichText { get; set; } = true;
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite { get; set; }
        /// <summary>
        /// Setting overrideSprite replaces sprite in this stub, unlike Unity, which keeps the
        /// override apart and shows the sprite again once the override is cleared.
        /// </summary>
        public Sprite overrideSprite { get { return sprite; } set { sprite = value; } }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; }
        public float fillAmount { get; set; } = 1;
        public bool preserveAspect { get; set; }
        public bool fillClockwise { get; set; } = true;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public SpriteState spriteState { get; set; }
        public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
        public virtual void Select() { EventSystem.current?.SetSelectedGameObject(gameObject); }
        public bool IsInteractable() { return interactable && enabled; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public ToggleGroup group { get; set; }
        public Graphic graphic { get; set; }
        public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
        public void SetIsOnWithoutNotify(bool value) { on = value; }
        /// <summary>
        /// The group is never consulted, so turning one toggle on leaves the others in its group
        /// on, unlike Unity, where the group switches them off.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour { public bool allowSwitchOff { get; set; } }

    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        string value = "";
        /// <summary>
        /// characterLimit is not applied here, unlike Unity, which cuts text that is longer than a
        /// nonzero limit.
        /// </summary>
        public string text { get { return value; } set { if (this.value == (value ?? "")) return; this.value = value ?? ""; if (textComponent != null) textComponent.text = this.value; onValueChanged.Invoke(this.value); } }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public ContentType contentType { get; set; }
        public int characterLimit { get; set; }
        public bool isFocused { get; private set; }
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public int caretPosition { get; set; }
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }
        /// <summary>Selecting (or clicking) the field focuses it; the field selected before loses focus.</summary>
        public override void Select() { (EventSystem.current?.currentSelectedGameObject?.GetComponent<InputField>())?.DeactivateInputField(); base.Select(); ActivateInputField(); }
        public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) Select(); }
        public void SetTextWithoutNotify(string v) { value = v ?? ""; }
        void OnDisable() { DeactivateInputField(); }
        public virtual void OnSubmit(BaseEventData eventData) { }
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        int selected;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public Text captionText { get; set; }
        public Text itemText { get; set; }
        public int value
        {
            get { return selected; }
            set { int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1)); if (v == selected) return; selected = v; RefreshShownValue(); onValueChanged.Invoke(v); }
        }
        /// <summary>
        /// The index is stored without clamping here, unlike Unity, which clamps it to the option
        /// range; Show and Hide below open and close no list.
        /// </summary>
        public void SetValueWithoutNotify(int v) { selected = v; RefreshShownValue(); }
        public void AddOptions(List<string> list) { foreach (var s in list) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void AddOptions(List<OptionData> list) { options.AddRange(list); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); selected = 0; RefreshShownValue(); }
        public void RefreshShownValue() { if (captionText != null) captionText.text = options.Count > selected ? options[selected].text : ""; }
        public void Show() { }
        public void Hide() { }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float current;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public bool wholeNumbers { get; set; }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        /// <summary>
        /// wholeNumbers is ignored, so a value such as 2.6 stays 2.6, unlike Unity, which rounds it
        /// to 3 when wholeNumbers is set.
        /// </summary>
        public float value { get { return current; } set { var v = Mathf.Clamp(value, minValue, maxValue); if (v == current) return; current = v; onValueChanged.Invoke(v); } }
        public float normalizedValue { get { return maxValue > minValue ? (current - minValue) / (maxValue - minValue) : 0; } set { this.value = minValue + value * (maxValue - minValue); } }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public float verticalNormalizedPosition { get; set; }
        public float horizontalNormalizedPosition { get; set; }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(1920, 1080);
    }
    public class GraphicRaycaster : UIBehaviour { }
    public class LayoutGroup : UIBehaviour { }
    public class HorizontalLayoutGroup : LayoutGroup { }
    public class VerticalLayoutGroup : LayoutGroup { }
    public class GridLayoutGroup : LayoutGroup { public Vector2 cellSize { get; set; } }
    public class ContentSizeFitter : UIBehaviour { }
    public class Mask : UIBehaviour { }
    public static class LayoutRebuilder { public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { } }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public float scaleFactor { get; set; } = 1;
        public static void ForceUpdateCanvases() { }
    }
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
