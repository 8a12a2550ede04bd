/*
 * Raises OnEnter when the scene starts and when the app resumes, and OnExit when it pauses or
 * quits, so listeners get one hook for both ends of a session.
 */
using UnityEngine;

public class LifeCycle : MonoBehaviour
{
    public event System.Action OnEnter;
    public event System.Action OnExit;

    private static LifeCycle instance;
    /// <summary>
    /// Found once by scene search and then cached; it stays null if no LifeCycle exists.
    /// </summary>
    public static LifeCycle Instance { get { if (!instance) instance = FindObjectOfType<LifeCycle>(); return instance; } }

    private void Start()
    {
        RaiseOnEnter();
    }

    private void OnApplicationQuit()
    {
        RaiseOnExit();
    }

    private void OnApplicationPause(bool paused)
    {
        if (paused)
            RaiseOnExit();
        else
            RaiseOnEnter();
    }

    private void RaiseOnEnter()
    {
        if (OnEnter != null)
            OnEnter();
    }

    private void RaiseOnExit()
    {
        if (OnExit != null)
            OnExit();
    }
}
