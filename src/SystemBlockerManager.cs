/*
 * Only stores a ConfigUI reference assigned in the Inspector.
 */
using UnityEngine;

public class SystemBlockerManager : MonoBehaviour
{
    [SerializeField]
    private ConfigUI configUI;    
}
