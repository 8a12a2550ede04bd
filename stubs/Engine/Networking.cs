// Stand-in of Unity's WWW, WWWForm and UnityWebRequest: real HTTP through HttpClient. A request
// runs in the background; at the start of each frame the engine waits for the answers that are
// under way and hands them over, so a coroutine that yields on a request goes on the next frame.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        internal HttpContent Content() { return new FormUrlEncodedContent(fields); }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text { get; private set; } = "";
        public byte[] bytes { get; private set; } = new byte[0];
        /// <summary>
        /// Only 0 or 1 here; Unity reports partial progress.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        /// <summary>
        /// Never filled here, so it stays empty.
        /// </summary>
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
        public override bool keepWaiting { get { return !isDone; } }

        public WWW(string url) : this(url, (HttpContent)null) { }
        public WWW(string url, WWWForm form) : this(url, form.Content()) { }
        WWW(string url, HttpContent body)
        {
            this.url = url;
            Networking.Web.Send(body == null ? new HttpRequestMessage(HttpMethod.Get, url) : new HttpRequestMessage(HttpMethod.Post, url) { Content = body },
                r => { error = r.error; text = r.text; bytes = r.bytes; isDone = true; });
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s ?? ""); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s ?? ""); }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    static class Web
    {
        /// <summary>
        /// Every request uses this 20-second limit; UnityWebRequest.timeout is stored but not used.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        static readonly List<Task> running = new List<Task>();
        static readonly object gate = new object();

        internal class Answer { public string error; public string text = ""; public byte[] bytes = new byte[0]; public long code; }

        internal static void Send(HttpRequestMessage request, Action<Answer> done)
        {
            var task = Task.Run(async () =>
            {
                var a = new Answer();
                try
                {
                    using (var response = await client.SendAsync(request))
                    {
                        a.code = (long)response.StatusCode;
                        a.bytes = await response.Content.ReadAsByteArrayAsync();
                        a.text = System.Text.Encoding.UTF8.GetString(a.bytes);
                        if (!response.IsSuccessStatusCode) a.error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e) { a.error = "Cannot connect to destination host (" + e.GetBaseException().Message + ")"; }
                lock (gate) Runtime.pendingWeb.Add(() => done(a));
            });
            lock (gate) running.Add(task);
        }

        /// <summary>Waits (real time, bounded) for the requests under way, then hands their answers over.</summary>
        internal static void CompletePending()
        {
            Task[] tasks;
            lock (gate) { tasks = running.ToArray(); running.Clear(); }
            // Blocks the frame for up to 25 seconds of real time while requests run, where Unity
            // keeps frames going.
            if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(25));
            List<Action> ready;
            lock (gate) { ready = new List<Action>(Runtime.pendingWeb); Runtime.pendingWeb.Clear(); }
            foreach (var a in ready) a();
        }
    }

    public interface IMultipartFormSection { string sectionName { get; } byte[] sectionData { get; } string fileName { get; } }

    public class MultipartFormDataSection : IMultipartFormSection
    {
        public MultipartFormDataSection(string name, string data) { sectionName = name; sectionData = System.Text.Encoding.UTF8.GetBytes(data ?? ""); }
        public string sectionName { get; }
        public byte[] sectionData { get; }
        public string fileName { get { return null; } }
    }

    public class DownloadHandler
    {
        internal byte[] bytes = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public byte[] data { get { return bytes; } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        internal void Done() { Finish(); }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        HttpContent body;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public long responseCode { get; private set; }
        public Result result { get; private set; }
        /// <summary>
        /// Set for every request here, even one built with the public constructor, which in Unity
        /// has no download handler.
        /// </summary>
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }
        public static UnityWebRequest Post(string uri, WWWForm form) { return new UnityWebRequest(uri, "POST") { body = form.Content() }; }
        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> sections)
        {
            var content = new MultipartFormDataContent();
            foreach (var s in sections) content.Add(new ByteArrayContent(s.sectionData), s.sectionName);
            return new UnityWebRequest(uri, "POST") { body = content };
        }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            var request = new HttpRequestMessage(new HttpMethod(method), url) { Content = body };
            // Headers that HttpRequestHeaders refuses, such as Content-Type, are dropped silently
            // by TryAddWithoutValidation, where Unity sends them.
            foreach (var h in headers) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
            Web.Send(request, a =>
            {
                responseCode = a.code;
                downloadHandler.bytes = a.bytes;
                error = a.error;
                isNetworkError = a.code == 0;
                isHttpError = a.code >= 400;
                result = isNetworkError ? Result.ConnectionError : isHttpError ? Result.ProtocolError : Result.Success;
                isDone = true;
                op.Done();
            });
            return op;
        }

        public void Dispose() { }
    }
}
