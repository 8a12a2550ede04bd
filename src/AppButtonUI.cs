using UnityEngine;
using UnityEngine.UI;

public class AppButtonUI : MonoBehaviour
{
    [SerializeField]
    private Image iconImage;
    private string url;

    public Sprite Icon { set { this.iconImage.sprite = value; } }
    public string Url { set { this.url = value; } }

    public void OnClick()
    {

        BrowserUI.Instance.Show("http://" + url);
    }
}
