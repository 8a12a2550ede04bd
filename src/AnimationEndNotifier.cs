/*
 * Forwards calls to private RaiseAnimationEnd to OnAnimationEnd subscribers, doing nothing when
 * none subscribed.
 */
using System;
using UnityEngine;

public class AnimationEndNotifier : MonoBehaviour
{
    public event Action OnAnimationEnd;

    private void RaiseAnimationEnd()
    {
        if (OnAnimationEnd != null) OnAnimationEnd();
    }
}
