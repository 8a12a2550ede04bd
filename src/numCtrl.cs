/*
 * Feeds an Animator's integer state parameter. setValor stores a value, or 255 when isBonus is
 * set, and Update pushes any nonzero state unless bonus is true.
 */
using UnityEngine;

public class numCtrl : MonoBehaviour
{

    public Animator animator;
    public int state;
    public bool bonus;


    public void setValor(int v, bool isBonus)
    {
        state = v;
        if(isBonus)
          state = 255;
    }

    public void setVisible(bool v)
    {

    }

    // Use this for initialization
    void Start()
    {
       animator = GetComponent<Animator>();
       // A setValor call made before Start is overwritten here.
       state = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(bonus==false)
        {
            if(state != 0)
                animator.SetInteger("state", state);
        }
    }
}
