// Stand-in of the LeanTween add-on, only the calls GainCoinsFX makes: moveLocalX/moveLocalY put a
// hidden component on the object that moves that axis of its local position to the value in the
// time given (linear; setEase keeps the type but every ease runs as linear), then removes itself.
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeOutBack, easeInBack }

public class LTDescr : MonoBehaviour
{
    internal int axis;
    internal float from, to, time, elapsed;
    public LeanTweenType easeType = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType type) { easeType = type; return this; }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
        var p = transform.localPosition;
        if (axis == 0) p.x = Mathf.Lerp(from, to, k); else p.y = Mathf.Lerp(from, to, k);
        transform.localPosition = p;
        if (k >= 1) Destroy(this);
    }
}

public static class LeanTween
{
    public static LTDescr moveLocalX(GameObject target, float to, float time) { return Move(target, 0, to, time); }

    public static LTDescr moveLocalY(GameObject target, float to, float time) { return Move(target, 1, to, time); }

    static LTDescr Move(GameObject target, int axis, float to, float time)
    {
        var tween = target.AddComponent<LTDescr>();
        tween.hideFlags = HideFlags.HideInHierarchy;
        tween.axis = axis;
        tween.from = axis == 0 ? target.transform.localPosition.x : target.transform.localPosition.y;
        tween.to = to;
        tween.time = time;
        return tween;
    }
}
