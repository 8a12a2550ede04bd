using UnityEngine;

public class ApostaCtrl : MonoBehaviour {
    public Animator anim;
    public int i_state = 0;

    public void setState(int state)
    {
        i_state = state;
    }
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        // Copies i_state into the Animator "state" parameter every frame; setState only stores it.
        anim.SetInteger("state", i_state);
    }
}
