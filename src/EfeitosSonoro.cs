/*
 * Empty behaviour: its Start and Update callbacks do nothing.
 */
using UnityEngine;

public class EfeitosSonoro : MonoBehaviour
{

    void Start()
    {

    }


    void Update()
    {
        
    }
}
