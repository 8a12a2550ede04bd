/*
 * Defines an abstract web view component that concrete platform views derive from. Subclasses
 * implement navigation and visibility, set CurrentUrl, and call the protected raise methods so
 * listeners receive URL, load and back/forward updates. Instance only reads the protected static
 * field; this class never assigns it.
 */
using UnityEngine;
using System;

public abstract class WebView : MonoBehaviour {

    protected static WebView instance;

    public event Action<string> OnCurrentUrlUpdate;
    public event Action<string> OnLoaded;
    public event Action OnCanGoBackForwardUpdate;

    public static WebView Instance
    {
        get
        {
            return instance;
        }
    }

    public abstract bool CanGoBack { get; }
    public abstract bool CanGoForward { get; }

    /// <summary>
    /// Callers can set the message, but only subclasses can read it.
    /// </summary>
    public virtual string LoadingMessage { protected get; set; }

    private string currentUrl = string.Empty;
    public string CurrentUrl
    {
        get {
            return this.currentUrl;
        }
        protected set
        {
            // Null or empty URLs and repeats of the current URL are ignored, so OnCurrentUrlUpdate
            // fires only on a real change.
            if (string.IsNullOrEmpty(value))
                return;

            if (this.currentUrl.Equals(value))
                return;

            this.currentUrl = value;

            if (OnCurrentUrlUpdate != null)
                OnCurrentUrlUpdate(this.currentUrl);
        }
    }

    public abstract void SetMargins (int left, int top, int right, int bottom);
    public abstract void ShowWithUrl(string url);
    public abstract void Show();
    public abstract void Hide();
    public abstract void LoadUrl(string url);
    public abstract void Reload();
    public abstract void GoBack();
    public abstract void GoForward();

    protected void RaiseOnLoaded()
    {
        // Listeners receive the URL held at the time of the call, which may be the initial empty
        // string.
        if (OnLoaded != null)
            OnLoaded(this.CurrentUrl);
    }

    protected void RaiseOnCanGoBackForwardUpdate()
    {
        if (OnCanGoBackForwardUpdate != null)
            OnCanGoBackForwardUpdate();
    }
}
