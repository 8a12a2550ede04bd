/*
 * Desynchronizes this Animator. For 0.1 seconds after start, and again after each re-enable, it
 * runs at a random integer speed from 1 to 29, then goes back to normal speed.
 */
using System.Collections;
using UnityEngine;

public class rnd_rolo : MonoBehaviour {
    public bool needFix;
    public Animator ani;

    // Use this for initialization
    void Start() {
        StartCoroutine(fix());
    }

    IEnumerator fix() {
        ani = GetComponent<Animator>();
        ani.speed = UnityEngine.Random.Range(1, 30);
        yield return new WaitForSeconds(0.1f);
        ani.speed = 1f;
        needFix = false;
    }

    void OnDisable() {
        needFix = true;
    }

    void Update() {
        if (needFix) {
            StartCoroutine(fix());
        }
    }
}
