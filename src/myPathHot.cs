using UnityEngine;

/// <summary>The ball of Hot Bingo: the balls launched to the left side (esquerda) end at fimEsquerda.</summary>
public class myPathHot : CaminhoBola
{
    public bool esquerda;
    public Transform fimEsquerda;

    protected override Transform destino()
    {
        return esquerda && fimEsquerda != null ? fimEsquerda : fim;
    }
}
