using UnityEngine;

public class CtrlNine : MonoBehaviour {
    public Animator anim;
    public int i_state;

    public void setState(int state) {
        i_state = state;
    }

    // Use this for initialization
    void Start() {
        // Replaces any Animator assigned in the Inspector.
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update() {
        // Sent every frame, so only the latest setState value is used.
        anim.SetInteger("state", i_state);
    }
}
