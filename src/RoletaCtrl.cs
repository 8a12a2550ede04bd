using UnityEngine;

/// <summary>
/// Caches its own GameObject. F1 is polled every frame.
/// </summary>
public class RoletaCtrl : MonoBehaviour {
    public Animator animator;
    public GameObject roleta;

    // Use this for initialization
    void Start() {
        roleta = gameObject;
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.F1)) {
        }
    }
}
