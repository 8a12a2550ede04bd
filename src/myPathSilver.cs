using UnityEngine;

/// <summary>
/// A drawn ball of Silver Ball: it shows its number (cor) through its Animator's "state" and runs
/// its path at speed (40 in turbo) until terminou.
/// </summary>
public class myPathSilver : MonoBehaviour
{
    public int cor;
    public float speed = 10f;
    public bool terminou;

    /// <summary>Length of the path, in the units speed runs per second.</summary>
    public float caminho = 10f;
    private float percorrido;

    public void setCor(int n)
    {
        cor = n;
        GetComponentInChildren<Animator>().SetInteger("state", n);
    }

    void Update()
    {
        if (terminou)
        {
            return;
        }
        percorrido += speed * Time.deltaTime;
        if (percorrido >= caminho)
        {
            percorrido = 0;
            terminou = true;
        }
    }
}
