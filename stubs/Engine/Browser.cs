// Stand-in of the ZenFulcrum Embedded Browser add-on: no page is fetched or drawn. The browser keeps
// the address history; each load reports the address through onFetch and onLoad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenFulcrum.EmbeddedBrowser
{
    /// <summary>The add-on's JSON value; here a plain value or a dictionary of them.</summary>
    public class JSONNode
    {
        public object Value;
        public JSONNode(object value) { Value = value; }
    }

    public class CookieManager
    {
        public void ClearAll() { }
    }

    public class Browser : MonoBehaviour
    {
        readonly List<string> history = new List<string>();
        int current = -1;

        public event Action<JSONNode> onFetch;
        public event Action<JSONNode> onLoad;
        public CookieManager CookieManager { get; } = new CookieManager();
        public string Url { get { return current < 0 ? "" : history[current]; } }
        public bool CanGoBack { get { return current > 0; } }
        public bool CanGoForward { get { return current < history.Count - 1; } }

        /// <summary>Loading the address already shown reloads it, as a browser does, adding no history.</summary>
        public void LoadURL(string url, bool force)
        {
            if (url != Url)
            {
                history.RemoveRange(current + 1, history.Count - current - 1);
                history.Add(url);
                current++;
            }
            Go(current);
        }

        public void GoBack() { if (CanGoBack) Go(current - 1); }
        public void GoForward() { if (CanGoForward) Go(current + 1); }
        public void Reload(bool force) { if (current >= 0) Go(current); }

        void Go(int index)
        {
            current = index;
            Debug.Log("Browser: " + Url);
            var data = new JSONNode(new Dictionary<string, JSONNode> { { "url", new JSONNode(Url) } });
            if (onFetch != null) onFetch(data);
            if (onLoad != null) onLoad(data);
        }
    }
}
