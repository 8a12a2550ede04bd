/*
 * Editor-created asset holding a server address string, exposed read-only.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Server Configs")]
public class ServerConfigs : ScriptableObject
{
    [SerializeField]
    string address;

    public string Address {
        get { return address; }
    }
}
