using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A drawn ball on its way to the rack: once launched (terminou false) it rolls from where it was
/// made to its end point at speed units a second, turning while girar is set, and stops there
/// (terminou true). It shows its number (cor) on its animator and label. Base of the balls of Hot
/// Bingo, Turbo 90 and Show Ball.
/// </summary>
public class CaminhoBola : MonoBehaviour
{
    public int cor;
    public float speed = 5f;
    public bool terminou = true;
    public bool girar = true;
    public Transform fim;

    public void setCor(int n)
    {
        cor = n;
        Animator anim = GetComponent<Animator>();
        if (anim != null)
        {
            anim.SetInteger("state", n);
        }
    }

    protected virtual Transform destino()
    {
        return fim;
    }

    void Update()
    {
        Text numero = GetComponentInChildren<Text>();
        if (numero != null)
        {
            numero.text = cor.ToString();
        }
        Transform alvo = destino();
        if (terminou || alvo == null)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, alvo.position, speed * Time.deltaTime);
        if (girar)
        {
            transform.Rotate(0f, 0f, -360f * Time.deltaTime);
        }
        if (transform.position == alvo.position)
        {
            terminou = true;
        }
    }
}
