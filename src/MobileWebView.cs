/*
 * Meets the WebView contract with stored settings only. Margins and the loading message are kept
 * in fields, CanGoBack and CanGoForward always return false, and Show, Hide, LoadUrl, Reload,
 * GoBack and GoForward contain no code, so ShowWithUrl just calls two empty methods.
 */
using UnityEngine;

public class MobileWebView : WebView {

    [SerializeField]
    private GameObject uniWebViewPrefab;

    private int top = 0;
	private int left = 0;
    private int bottom = 0;
    private int right = 0;
	private string loadingMessage;

	public override string LoadingMessage {
		set {
			loadingMessage = value;
		}
	}

	public override bool CanGoBack {
		get {
			return false;
		}
	}

	public override bool CanGoForward {
		get {
			return false;
		}
	}

	void Awake() {
		
	}

	public override void SetMargins(int left, int top, int right, int bottom) {
		this.left = left;
		this.top = top;
		this.right = right;
		this.bottom = bottom;
	}

	public override void ShowWithUrl(string url) {
		Show();
		LoadUrl(url);
	}

	public override void Show() {
    }

	public override void Hide() {
	}

	public override void LoadUrl(string url) {
	}

	public override void Reload() {
	}

	public override void GoBack() {
		// do nothing
	}

	public override void GoForward() {
		// do nothing
	}
}
