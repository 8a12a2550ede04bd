/*
 * Fills three sprite arrays with the numbers 1–90, one array each for the _B, _P and _V variants,
 * and a fourth array with 92 ball sprites. Each sprite is loaded from Resources by appending the
 * index to a path prefix. Awake sets the prefixes and runs both loaders, so the arrays must
 * already be sized in the inspector.
 */
using UnityEngine;

public class Bolao : MonoBehaviour
{
    private string prefixNumSena, prefixBolas;
    public Animator faisca;
    public Sprite[] bolasSena;
    public Sprite[] numerosSenaB;
    public Sprite[] numerosSenaP;
    public Sprite[] numerosSenaV;

    private void Awake()
    {
        faisca.GetComponent<Animator>();
        prefixNumSena = "ImgSenaBomba/numeros/_DEZ_";
        prefixBolas = "ImgSenaBomba/Bolas/";
        loadNumeros(prefixNumSena);
        loadBolas(prefixBolas);        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void loadNumeros(string prefixNumSena)
    {
        // Index i-1 puts number 1 in slot 0, so each numerosSena array needs at least 90 slots.
        // Resources.Load gives null for a path with no sprite.
        for (int i = 1; i <= 90; i++)
        {
            numerosSenaB[i-1] = Resources.Load<Sprite>(prefixNumSena + i + "_B");
            numerosSenaP[i-1] = Resources.Load<Sprite>(prefixNumSena + i + "_P");
            numerosSenaV[i-1] = Resources.Load<Sprite>(prefixNumSena + i + "_V");
        }
    }

    public void loadBolas(string prefixBolas)
    {        
        // bolasSena needs at least 92 slots; ball 92 lands in index 91.
        for (int i = 1; i <= 92; i++)
        {
            bolasSena[i-1] = Resources.Load<Sprite>(prefixBolas + i + "_d1");
        }
    }
}
