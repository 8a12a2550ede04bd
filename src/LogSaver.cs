/*
 * Keeps a rolling record of every Unity log message. When an exception is logged, it posts the
 * whole record, with device ID, OS and app version, to the server's crash-log endpoint. The buffer
 * is emptied after each send, whether the post succeeded or not.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class LogSaver : MonoBehaviour {
    private static LogSaver instance;

    private List<string> log;
    /// <summary>
    /// This counts buffer entries, not messages: each message adds four, so about 1250 messages
    /// fit.
    /// </summary>
    private const int MAX_LOGS = 5000;

    private void Awake() {
        instance = this;
        log = new List<string>();
        Application.logMessageReceived += OnLogMessageReceived;
    }

    private void OnLogMessageReceived(string logString, string stackTrace, LogType type)
    {
        AddToLog("Type: " + type.ToString());
        AddToLog(logString);
        AddToLog(stackTrace);
        AddToLog("___");

        if (type == LogType.Exception)
        {
            StartCoroutine(SendLog());
        }
    }

    private IEnumerator SendLog()
    {
        string url = Configs.Instance.Server.Address + "add_crashlog.php";
        string idprod = GlobalDatabase.Instance.DeviceID;
        string platform = SystemInfo.operatingSystem;
        string version = Application.version;

        StringBuilder builder = new StringBuilder();
        // Each entry becomes one line of the text form field.
        log.ForEach((text) => builder.AppendLine(text));
        string textToSend = builder.ToString();
        
        List<IMultipartFormSection> formData = new List<IMultipartFormSection>();
        formData.Add(new MultipartFormDataSection("idprod", idprod));
        formData.Add(new MultipartFormDataSection("platform", platform));
        formData.Add(new MultipartFormDataSection("version", version));
        formData.Add(new MultipartFormDataSection("text", textToSend));

        UnityWebRequest www = UnityWebRequest.Post(url, formData);
        yield return www.SendWebRequest();

        // The results logged here go back through OnLogMessageReceived and into the buffer
        // themselves.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log("Error: " + www.error);
        }
        else
        {
            Debug.Log("Result: " + www.downloadHandler.text);
        }

        log.Clear();
    }

    private void AddToLog(string text)
    {
        log.Add(text);

        // Once the 5001st entry is added the oldest is dropped, holding the count at 5000.
        if (log.Count > MAX_LOGS)
            log.RemoveAt(0);
    }
}
