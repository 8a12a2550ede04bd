// Stand-in of the iTween add-on: MoveTo puts a hidden iTween component on the object, which moves
// it each frame (easeOutExpo) until it reaches the position at the time given, then removes itself.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutExpo }

    Vector3 from, to;
    float duration, elapsed;
    bool isLocal;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (var old in target.GetComponents<iTween>()) Destroy(old);
        var tween = target.AddComponent<iTween>();
        tween.hideFlags = HideFlags.HideInHierarchy;
        tween.isLocal = args["isLocal"] is bool local && local;
        tween.to = (Vector3)args["position"];
        tween.duration = args["time"] is float t ? t : 1f;
        tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float k = duration <= 0 || elapsed >= duration ? 1 : 1 - Mathf.Pow(2, -10 * elapsed / duration);
        var at = Vector3.Lerp(from, to, k);
        if (isLocal) transform.localPosition = at; else transform.position = at;
        if (k >= 1) Destroy(this);
    }
}
