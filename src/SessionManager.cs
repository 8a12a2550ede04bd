/*
 * Runs a timed play session measured in seconds. Each configured credit key pressed during Update
 * adds time priced by TimePrice, starts a session if none is active, and raises events for
 * listeners. Time counts down only while a session is active and the ConfigUI is closed, and
 * reaching zero ends the session. With TimePrice 0, a session starts in Start and the timer stays
 * at 0 without ending.
 */
using System;
using UnityEngine;

public class SessionManager : MonoBehaviour
{
    public event Action OnNewSession;
    public event Action OnEndSession;
    public event Action OnInsertCredits;
    public event Action<float> OnTimeLeftUpdate;

    private static SessionManager instance;
    /// <summary>
    /// Found in the scene on first access and cached; this returns null if no SessionManager
    /// exists.
    /// </summary>
    public static SessionManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType<SessionManager>();
            }
            return instance;
        }
    }

    [SerializeField]
    private ConfigUI configUI;

    private bool sessionActive = false;
    public bool SessionActive { get { return sessionActive; } }

    private float timeLeft;
    public float TimeLeft
    {
        get { return timeLeft; }
        // Notifies only on an actual change, so repeatedly assigning 0 raises no event.
        set
        {
            if (timeLeft == value) return;
            timeLeft = value;
            if (OnTimeLeftUpdate != null) OnTimeLeftUpdate(timeLeft);
        }
    }

    private void Start()
    {
        if (SystemConfig.Instance.TimePrice == 0) NewSession();
    }

    private void Update()
    {
        CheckInsertCredits();
        UpdateTimeLeft();
    }

    private void CheckInsertCredits()
    {
        bool credited = false;

        var creditInputs = SystemConfig.Instance.CreditInputs;
        float timePrice = SystemConfig.Instance.TimePrice;

        for (int i = 0; i < creditInputs.Count; i++)
        {
            // Credits over TimePrice gives hours. For example, 5 credits at 10 per hour add 0.5 ×
            // 3600 = 1800 seconds, and several keys pressed in one frame each add their own share.
            if (Input.GetKeyDown(creditInputs[i].KeyCode))
            {
                credited = true;

                //Soma tempo sessão
                TimeLeft += (creditInputs[i].Credits / timePrice * 3600);

                if (OnInsertCredits != null) OnInsertCredits();
            }
        }

        if (!sessionActive && credited)
        {
            NewSession();
        }
    }

    private void NewSession()
    {
        sessionActive = true;
        if (OnNewSession != null) OnNewSession();
    }

    private void UpdateTimeLeft()
    {
        // The timer pauses while the config screen is open.
        if (!sessionActive || configUI.Opened) return;

        if (SystemConfig.Instance.TimePrice == 0)
        {
            TimeLeft = 0;
            return;
        }

        // Counts down in frame time. Crossing zero calls EndSession, which clamps the value back
        // to 0.
        TimeLeft -= Time.deltaTime;

        if (TimeLeft <= 0) EndSession();
    }

    private void EndSession()
    {
        sessionActive = false;
        TimeLeft = 0;
        if (OnEndSession != null) OnEndSession();
    }

    /// <summary>
    /// Adds 300 seconds and raises OnNewSession even when a session is already active, unlike
    /// CheckInsertCredits.
    /// </summary>
    public void FakeInsertCredits()
    {
        TimeLeft += 60 * 5;
        if (OnInsertCredits != null) OnInsertCredits();
        sessionActive = true;
        if (OnNewSession != null) OnNewSession();
    }
}
