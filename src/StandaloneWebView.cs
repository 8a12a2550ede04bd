/*
 * Implements WebView on top of an embedded Browser component. Show instantiates the render prefab,
 * takes its Browser and subscribes to fetch and load events; Hide clears cookies, unsubscribes and
 * destroys the instance. Navigation calls go straight to the browser, so Show must run before
 * them. While the view is visible, Update polls back and forward availability and raises the
 * update event only when either flag changes.
 */
using ZenFulcrum.EmbeddedBrowser;
using UnityEngine;

public class StandaloneWebView : WebView
{
    [SerializeField] private GameObject renderPrefab;
    [SerializeField] private Transform renderParent;

    private bool visible;
    private GameObject render;
    private Browser browser;

    private bool canGoBack;
    private bool canGoForward;

    public override bool CanGoBack => browser.CanGoBack;

    public override bool CanGoForward => browser.CanGoForward;

    private void Awake()
    {
        // Stores this component in the inherited instance field during Awake.
        instance = this;
    }

    private void Update()
    {
        if (!visible)
            return;

        if (CanGoBack == canGoBack && canGoForward == CanGoForward)
            return;

        canGoBack = CanGoBack;
        canGoForward = CanGoForward;

        RaiseOnCanGoBackForwardUpdate();
    }

    private void Browser_onFetch(JSONNode obj)
    {
        var dictionary = (System.Collections.Generic.Dictionary<string, JSONNode>) obj.Value;
        // Sets CurrentUrl from the "url" entry of each fetch event's payload.
        CurrentUrl = (string) dictionary["url"].Value;
    }

    private void Browser_onLoad(JSONNode obj)
    {
        RaiseOnLoaded();
    }

    public override void Show()
    {
        visible = true;
        // The cached flags start false, so a page that already allows going back or forward raises
        // the update event on the first visible Update.
        canGoBack = false;
        canGoForward = false;
        
        render = Instantiate(renderPrefab, renderParent, false);
        browser = render.GetComponent<Browser>();

        browser.onFetch += Browser_onFetch;
        browser.onLoad += Browser_onLoad;
    }
    
    public override void ShowWithUrl(string url)
    {
        Show();
        LoadUrl(url);
    }

    public override void Hide()
    {
        if (!visible)
            return;
        
        visible = false;
        browser.CookieManager.ClearAll();

        browser.onFetch -= Browser_onFetch;
        browser.onLoad -= Browser_onLoad;
        
        Destroy(render);
    }

    public override void GoBack()
    {
        browser.GoBack();
    }

    public override void GoForward()
    {
        browser.GoForward();
    }

    public override void LoadUrl(string url)
    {
        browser.LoadURL(url, false);
    }

    public override void Reload()
    {
        browser.Reload(false);
    }

    public override void SetMargins(int left, int top, int right, int bottom)
    {
        // no-op
    }
}
