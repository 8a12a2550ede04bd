/*
 * Holds one public Text field. Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class RequestInfo : MonoBehaviour
{
    public Text txtBackup;
    void Start()
    {
    }

    void Update()
    {
        
    }
}
