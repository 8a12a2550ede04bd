/*
 * Abstract base for on-screen keyboards. It holds a shared static instance and a started flag, and
 * StartInput records the completion callback once per input session, until StopInput clears the
 * flag.
 */
using UnityEngine;

/// <summary>
/// Base class for virtual keyboard implementations.
/// </summary>
public abstract class Keyboard : MonoBehaviour
{
    // Singleton instance
    protected static Keyboard instance;

    private bool started;

    // Callback to be called when input is done
    protected System.Action<string> onDone;

    /// <summary>
    /// Public access through the singleton instance
    /// </summary>
    public static Keyboard Instance
    {
        get {
            return instance;
        }
    }

    public bool Started
    {
        get {
            return started;
        }
    }

    /// <summary>
    /// Calls made while input is already started are ignored, so the first caller's callback stays
    /// in place until StopInput.
    /// </summary>
    public virtual void StartInput(System.Action<string> onDone)
    {
        if (started)
        {
            return;
        }

        this.onDone = onDone;
        started = true;
    }

    public virtual void StopInput()
    {
        started = false;
    }
}
