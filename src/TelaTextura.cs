/*
 * Reads the skin's line count in Awake. When it is 20, Start swaps this object's SpriteRenderer
 * sprite to telaImg; otherwise the sprite is left unchanged.
 */
using UnityEngine;

public class TelaTextura : MonoBehaviour
{
    public Sprite telaImg;
    private SpriteRenderer telaHallo;
    public int gameLines;

    void Awake()
    {
        gameLines = Skin.Manager.Instance.GameLines;
    }

    void Start()
    {
        telaHallo = GetComponent<SpriteRenderer>();

        if(gameLines == 20)
        {
            telaHallo.sprite = telaImg;
        }        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
