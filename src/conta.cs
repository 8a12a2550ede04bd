/*
 * Static counters shared by all instances; nothing in this class changes them.
 */
using UnityEngine;

public class conta : MonoBehaviour {

    public static int credito = 0;
    public static int Conta;

}
