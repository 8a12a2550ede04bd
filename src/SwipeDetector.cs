/*
 * Watches the left mouse button each frame and, on release, fires one static event when the drag
 * since the press was mostly horizontal and at least minDistance pixels long.
 */
using System;
using UnityEngine;

/// <summary>
/// Raises OnSwipeLeft or OnSwipeRight when the pointer is dragged sideways and released.
/// </summary>
public class SwipeDetector : MonoBehaviour
{
    public static event Action OnSwipeLeft;
    public static event Action OnSwipeRight;

    [SerializeField] private float minDistance = 100f;

    private Vector3 downPosition;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            downPosition = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            float dx = Input.mousePosition.x - downPosition.x;
            float dy = Input.mousePosition.y - downPosition.y;
            // With the default 100, dx -150 and dy 80 fires OnSwipeLeft; dx 90, or dx 120 with dy
            // 130, fires nothing.
            if (Mathf.Abs(dx) < minDistance || Mathf.Abs(dx) < Mathf.Abs(dy))
                return;

            if (dx < 0)
            {
                if (OnSwipeLeft != null) OnSwipeLeft();
            }
            else if (OnSwipeRight != null)
            {
                OnSwipeRight();
            }
        }
    }
}
