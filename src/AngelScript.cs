using System.Collections;
using UnityEngine;

public class AngelScript : MonoBehaviour {
    public Animator anim;
    public int i_state = 0;

    /// <summary>
    /// Must run through StartCoroutine. State 1 reverts to 0 after 2.251 s; other states stay as
    /// set.
    /// </summary>
    public IEnumerator setState(int state)
    {
        i_state = state;
        if(state == 1)
        {
            yield return new WaitForSeconds(2.251f);
            i_state = 0;
        }
    }


	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        // Pushes i_state to the Animator "state" parameter every frame.
        anim.SetInteger("state", i_state);
    }
}
