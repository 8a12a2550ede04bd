using UnityEngine;

/// <summary>
/// Holds only the telasIni sprites; Start and Update are empty.
/// </summary>
public class TelaLoad : MonoBehaviour
{
    public Sprite[] telasIni;
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
}
