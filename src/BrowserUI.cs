/*
 * Wraps a WebView in a browser panel. Show makes the panel visible, sets the web view's top margin
 * from a marker, sets the loading text and opens the URL; Hide closes both. WebView events keep
 * the address field and the back and forward buttons in step. SessionManager events hide the panel
 * when the session ends and update the time-left text. Pressing Submit in the address field loads
 * its URL only while a session is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BrowserUI : MonoBehaviour
{
    private static BrowserUI instance;
    /// <summary>
    /// Lazy lookup: the first call searches the scene and caches the result. If no BrowserUI exists
    /// it returns null and searches again on the next call.
    /// </summary>
    public static BrowserUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<BrowserUI>();
            }

            return instance;
        }
    }

    [SerializeField] private GameObject content;
    [SerializeField] private SubmitInputField addressInputField;
    [SerializeField] private NavigationButton backButton, forwardButton;
    [SerializeField] private Text timeLeftText;
    [SerializeField] private RectTransform webViewMarker;

    private bool wasFocused;

    #region MonoBehaviour Functions

    private void Start()
    {
        // WebView events are hooked once in Start. Session events follow OnEnable and OnDisable,
        // so they only reach a panel that is enabled.
        WebView.Instance.OnCurrentUrlUpdate += OnCurrentUrlUpdate;
        WebView.Instance.OnLoaded += OnLoaded;
        WebView.Instance.OnCanGoBackForwardUpdate += OnCanGoBackForwardUpdate;
    }

    private void OnEnable()
    {
        SessionManager.Instance.OnEndSession += OnEndSession;
        SessionManager.Instance.OnTimeLeftUpdate += OnTimeLeftUpdate;
    }

    private void OnDisable()
    {
        // Unity objects test false once destroyed, so this skips unhooking when SessionManager is
        // already gone during teardown.
        if (SessionManager.Instance)
        {
            SessionManager.Instance.OnEndSession -= OnEndSession;
            SessionManager.Instance.OnTimeLeftUpdate -= OnTimeLeftUpdate;
        }
    }

    #endregion

    #region Event Handlers

    private void OnEndSession()
    {
        Hide();
    }

    private void OnTimeLeftUpdate(float timeLeft)
    {
        // "hh" is the hours part only: 3725 s shows 01:02:05, and 90000 s (1 day 1 hour) shows
        // 01:00:00.
        timeLeftText.text = TimeSpan.FromSeconds(timeLeft).ToString(@"hh\:mm\:ss");
    }

    private void OnCurrentUrlUpdate(string url)
    {
        // Assigns only when the text differs, so an unchanged URL does not rewrite the field.
        if (!addressInputField.text.Equals(url))
        {
            addressInputField.text = url;
        }
    }

    private void OnLoaded(string url)
    {
        UpdateNavigationButtonsState();
    }

    private void OnCanGoBackForwardUpdate()
    {
        UpdateNavigationButtonsState();
    }

    private void AddressInputField_OnInputSubmit()
    {
        if (SessionManager.Instance.SessionActive)
        {
            LoadUrl();
        }
    }

    #endregion

    public void Show(string url)
    {
        content.SetActive(true);
        addressInputField.text = url;
        // Screen y is measured from the bottom, so height minus the marker's y gives the gap from
        // the top. On a 1080-pixel screen with the marker at y 980, the margin is 100.
        int topMargin = Screen.height - (int)Camera.main.WorldToScreenPoint(webViewMarker.position).y;
        WebView.Instance.SetMargins(0, topMargin, 0, 0);
        WebView.Instance.LoadingMessage = Localization.Instance.GetText("Loading");
        WebView.Instance.ShowWithUrl(url);
        UpdateNavigationButtonsState();
    }

    public void Hide()
    {
        content.SetActive(false);
        WebView.Instance.Hide();
    }

    #region Buttons

    public void OnBackButtonClick()
    {
        WebView.Instance.GoBack();
        // Button state is refreshed at once, and again when WebView raises OnLoaded or
        // OnCanGoBackForwardUpdate.
        UpdateNavigationButtonsState();
    }

    public void OnForwardButtonClick()
    {
        WebView.Instance.GoForward();
        UpdateNavigationButtonsState();
    }

    public void OnReloadButtonClick()
    {
        WebView.Instance.Reload();
        UpdateNavigationButtonsState();
    }

    public void OnHomeButtonClick()
    {
        Hide();
    }

    public void OnGoButtonClick()
    {
        LoadUrl();
    }

    #endregion

    private void LoadUrl()
    {
        WebView.Instance.LoadUrl(addressInputField.text);
    }

    private void UpdateNavigationButtonsState()
    {
        UpdateNavigationButtonState(backButton, WebView.Instance.CanGoBack);
        UpdateNavigationButtonState(forwardButton, WebView.Instance.CanGoForward);
    }

    private void UpdateNavigationButtonState(NavigationButton navigationButton, bool enabled)
    {
        navigationButton.button.GetComponent<Image>().sprite = enabled ? navigationButton.enabledSprite : navigationButton.disabledSprite;
        navigationButton.button.interactable = enabled;
    }

    private void Update()
    {
        // wasFocused holds the field's focus from the previous frame, because it is updated after
        // this check. A Submit press counts if the field was focused just before, even if focus
        // changes this frame.
        if (Input.GetButtonDown("Submit") && wasFocused)
        {
            AddressInputField_OnInputSubmit();
        }
        wasFocused = addressInputField.isFocused;
    }

    /// <summary>
    /// Serializable so each button's sprite pair can be set in the inspector.
    /// </summary>
    [Serializable]
    public class NavigationButton
    {
        public Button button;
        public Sprite enabledSprite;
        public Sprite disabledSprite;
    }
}
