using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This struct defines a message which JavaScript code passes to native code.
/// </summary>
public struct UniWebViewMessage {
    /// <summary>
    /// Gets the raw message string.
    /// </summary>
    public string rawMessage {
        get;
        private set;
    }

    /// <summary>
    /// Gets the scheme name of the message. It should be always "uniwebview".
    /// </summary>
    public string scheme {
        get;
        private set;
    }

    /// <summary>
    /// Gets the path of the message.
    /// </summary>
    public string path {
        get;
        private set;
    }

    /// <summary>
    /// Gets the arguments dictionary of the message.
    /// </summary>
    public Dictionary<string, string> args {
        get;
        private set;
    }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="UniWebViewMessage"/> struct with raw message string waiting to be parsed.
    /// </summary>
    /// <param name="rawMessage">The raw message waiting to be parsed..</param>
    public UniWebViewMessage(string rawMessage) : this() {
        this.rawMessage = rawMessage;
        
        string[] separators = new string[] { "://" };
        string[] messages = rawMessage.Split(separators, System.StringSplitOptions.None);
        
        if (messages.Length >= 2) {			
            this.scheme = messages[0];

            // For https or other normal scheme, it might come with some more "//" after first two characters.
            // So we need to check again here to process the left message correctly.
            
            string leftMessage = string.Empty;

            for (int i = 1; i < messages.Length; i++) {
                leftMessage += messages[i];
            }

            string[] mes = leftMessage.Split(new char[] { '?' });
            // Trailing slashes are removed, so "move/" becomes "move".
            this.path = mes[0].TrimEnd (new char[] { '/' });
            
            this.args = new Dictionary<string, string>();
            
            if (mes.Length > 1) {
                // Only the text between the first and second '?' is read as arguments.
                string[] argArray = mes[1].Split(new char[] { '&' });
                foreach (string eachArg in argArray) {
                    string[] kv = eachArg.Split(new char[] { '=' });
                    // Pieces without '=' are skipped, a repeated key keeps its last value, and
                    // anything after a second '=' is dropped; only values are unescaped.
                    if (kv.Length > 1) {
                        args[kv[0]] = WWW.UnEscapeURL(kv[1]);
                    }
                }
            }
        } else {
            // When parsing fails, scheme, path and args all stay null.
            Debug.LogError ("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }
}
