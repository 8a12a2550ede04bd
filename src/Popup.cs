/*
 * Slides its content between the position it had at Awake and hidePosition using iTween, and
 * toggles a shadow object. Show and Hide set visible before animating. Half-way through the
 * animation a coroutine either raises OnShown or deactivates the content and raises OnHidden.
 * OnHide fires as soon as hiding starts. Registration calls are forwarded to the assigned
 * PopupManager, which decides when Show and Hide run.
 */
using System;
using System.Collections;
using UnityEngine;

public class Popup : MonoBehaviour
{
    [SerializeField]
    private int priority;
    [SerializeField]
    private PopupManager popupManager;
    [SerializeField]
    private GameObject content;
    [SerializeField]
    private GameObject shadow;
    [SerializeField]
    private float animationTime;
    [SerializeField]
    private Vector3 hidePosition;

    private Vector3 showPosition;

    public event Action<Popup> OnShown;
    public event Action<Popup> OnHide;
    public event Action<Popup> OnHidden;

    private bool visible;
    public bool Visible { get { return visible; } }

    public int Priority { get { return priority; } }

    protected virtual void Awake()
    {
        // The layout position in the scene is taken as the on-screen position, so the content must
        // be placed there in the editor.
        showPosition = content.transform.localPosition;
    }

    public bool IsRegisteredToShow(PopupManager.TimeToShow timeToShow)
    {
        return popupManager.IsRegisteredToShow(this, timeToShow);
    }

    public void RegisterToShow(PopupManager.TimeToShow timeToShow)
    {
        popupManager.RegisterToShow(this, timeToShow);
    }

    public void UnregisterToShow(PopupManager.TimeToShow timeToShow)
    {
        popupManager.UnregisterToShow(this, timeToShow);
    }

    public virtual void Show()
    {
        visible = true;
        // Jumping to hidePosition first makes every show slide in from the same place, even if a
        // hide was still running.
        content.transform.localPosition = hidePosition;
        StartAnimation(showPosition);
        content.SetActive(visible);
        shadow.SetActive(visible);
    }

    public virtual void Hide()
    {
        visible = false;
        shadow.SetActive(visible);
        content.transform.localPosition = showPosition;
        StartAnimation(hidePosition);
        if (OnHide != null)
            OnHide(this);
    }

    private void StartAnimation(Vector3 toPosition)
    {
        iTween.MoveTo(content, iTween.Hash("position", toPosition,
                                           "time", animationTime,
                                           "easetype", iTween.EaseType.easeOutExpo,
                                           "isLocal", true));

        StartCoroutine(HandleAnimationTime());
    }

    private IEnumerator HandleAnimationTime()
    {
        // Fires at half the animation time, not at its end. With animationTime 1, the events come
        // after 0.5 s while the tween is still easing. Visible is checked at that moment, so the
        // latest Show or Hide decides which branch runs.
        yield return new WaitForSeconds(animationTime * 0.5f);

        if (visible)
        {
            if (OnShown != null)
                OnShown(this);
        }
        else
        {
            content.SetActive(false);
            if (OnHidden != null)
                OnHidden(this);
        }
    }
}
