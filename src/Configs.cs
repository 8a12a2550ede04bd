/*
 * Caches the scene's Configs, found on first use and searched for again once destroyed, and
 * exposes its ServerConfigs.
 */
using UnityEngine;


public class Configs : MonoBehaviour
{
    private static Configs instance;

    [SerializeField] private ServerConfigs serverConfigs;

    public static Configs Instance => instance ? instance : instance = FindObjectOfType<Configs>();

    public ServerConfigs Server => serverConfigs;
}
