/*
 * Coordinates an on-screen keyboard found in each loaded scene. It forwards the keyboard's active
 * changes as OnShow and OnHide events and hides it on clicks outside it. Show focuses the keyboard
 * on a field and subscribes to that field's submit event if it is a SubmitInputField, so a submit
 * hides the keyboard. Only one submit subscription is held at a time. Show, Hide and the click
 * check all do nothing outside the listed platforms.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class OnScreenKeyboardManager : MonoBehaviour
{
    private static OnScreenKeyboardManager instance;
    public static OnScreenKeyboardManager Instance
    {
        get
        {
            // Unity's overloaded truth test treats a destroyed instance as missing, so a fresh
            // lookup replaces it.
            if(!instance)
            {
                instance = FindObjectOfType<OnScreenKeyboardManager>();
            }
            return instance;
        }
    }

    public event System.Action OnShow;
    public event System.Action OnHide;

    private OnScreenKeyboard onScreenKeyboard;
    private RectTransform mainTransform;

    /// <summary>
    /// On any other platform, Show, Hide and Update return at once.
    /// </summary>
    private bool ActivePlatform =>
        Application.platform == RuntimePlatform.WindowsPlayer ||
        Application.platform == RuntimePlatform.WindowsEditor ||
        Application.platform == RuntimePlatform.OSXEditor ||
        Application.platform == RuntimePlatform.WebGLPlayer;

    private void Awake()
    {
        // Registered in Awake, so each scene loaded afterwards rebinds to that scene's keyboard.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        if(onScreenKeyboard)
        {
            // Detaches from the previous keyboard, if it still exists, so its updates stop
            // reaching this manager.
            onScreenKeyboard.OnActiveUpdate -= OnScreenKeyboard_OnActiveUpdate;
        }

        onScreenKeyboard = FindObjectOfType<OnScreenKeyboard>();
        if(onScreenKeyboard)
        {
            onScreenKeyboard.OnActiveUpdate += OnScreenKeyboard_OnActiveUpdate;
            // The child named Main gives the screen height that Update compares clicks against.
            mainTransform = onScreenKeyboard.transform.Find("Main") as RectTransform;
        }
    }

    private void OnScreenKeyboard_OnActiveUpdate(bool active)
    {
        if(active && OnShow != null)
        {
            OnShow();
        }
        else if(!active && OnHide != null)
        {
            OnHide();
        }
    }

    private void Update()
    {
        if(!ActivePlatform)
        {
            return;
        }

        if(!onScreenKeyboard)
        {
            return;
        }

        if(!onScreenKeyboard.isActive)
        {
            return;
        }

        if(!Input.GetMouseButtonDown(0))
        {
            return;
        }

        // If the main position is above the Input position,  hide.
        var y = Camera.main.WorldToScreenPoint(mainTransform.position).y;
        // Clicks below Main's screen y count as presses on the keyboard and leave it open.
        if(Input.mousePosition.y < y)
        {
            return;
        }

        // If inside the current InputField, return.
        var go = EventSystem.current.currentSelectedGameObject;
        if(go && go.GetComponent<InputField>())
        {
            return;
        }

        Hide();
    }

    private SubmitInputField currentSubmitInputField;

    private void OnInputSubmit()
    {
        Hide();
    }

    public void Show(InputField inputField)
    {
        if(!ActivePlatform)
        {
            return;
        }

        if(onScreenKeyboard)
        {
            onScreenKeyboard.SetActiveFocus(inputField);
        }

        // Removing before adding keeps at most one field subscribed, even when Show is called
        // again for the same field.
        RemoveInputSubmitListener();
        AddInputSubmitListener(inputField);
    }

    public void Hide()
    {
        if(!ActivePlatform)
        {
            return;
        }

        if(onScreenKeyboard)
        {
            onScreenKeyboard.SetActive(false);
        }

        RemoveInputSubmitListener();
    }

    private void AddInputSubmitListener(InputField inputField)
    {
        // Plain InputFields get no submit handling. Only Hide or an outside click closes the
        // keyboard for them.
        var sInputField = inputField as SubmitInputField;
        if(!sInputField)
        {
            return;
        }

        sInputField.OnInputSubmit += OnInputSubmit;
        currentSubmitInputField = sInputField;
    }

    private void RemoveInputSubmitListener()
    {
        if(currentSubmitInputField == null)
        {
            return;
        }

        currentSubmitInputField.OnInputSubmit -= OnInputSubmit;
        currentSubmitInputField = null;
    }
}
