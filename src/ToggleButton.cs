using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that stays pressed: Pressed swaps the button's image between its two sprites.
/// </summary>
public class ToggleButton : MonoBehaviour
{
    [SerializeField] private Sprite normalSprite;
    [SerializeField] private Sprite pressedSprite;

    private bool pressed;

    public bool Pressed
    {
        get { return pressed; }
        set
        {
            pressed = value;
            GetComponent<Image>().sprite = pressed ? pressedSprite : normalSprite;
        }
    }
}
