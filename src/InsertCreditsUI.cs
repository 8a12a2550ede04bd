/*
 * Shows a blinking prompt between sessions: SessionManager's new-session and end-session events
 * deactivate and reactivate this object, and each activation starts a coroutine that toggles the
 * text's visibility every blinkTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InsertCreditsUI : MonoBehaviour
{
    [SerializeField] private float blinkTime = default;
    [SerializeField] private Text insertCreditsText = default;

    private void Awake()
    {
        SessionManager.Instance.OnNewSession += OnNewSession;
        SessionManager.Instance.OnEndSession += OnEndSession;
    }

    private void OnDestroy()
    {
        // Skips unsubscribing when the manager is null or already destroyed.
        if (SessionManager.Instance)
        {
            SessionManager.Instance.OnNewSession -= OnNewSession;
            SessionManager.Instance.OnEndSession -= OnEndSession;
        }
    }

    private void OnNewSession()
    {
        gameObject.SetActive(false);
    }

    private void OnEndSession()
    {
        gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        StartCoroutine(BlinkTextProcess());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void Update()
    {

    }

    private IEnumerator BlinkTextProcess()
    {
        // Starts visible, since disabling may have stopped the blink while the text was hidden.
        insertCreditsText.gameObject.SetActive(true);


        while (true)
        {
            yield return new WaitForSeconds(blinkTime);
            insertCreditsText.gameObject.SetActive(!insertCreditsText.gameObject.activeSelf);

        }
    }
}
