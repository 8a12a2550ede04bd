using UnityEngine;

/// <summary>
/// Holds no behaviour; both Unity callbacks below are empty.
/// </summary>
public class TabRaspadinha : MonoBehaviour
{
    void Start()
    {

      

    }

    // Update is called once per frame
    void Update()
    {
    }
}
