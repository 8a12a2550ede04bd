/*
 * Static counters shared by all instances; CollScriptNine increments conta on each collision.
 */
using UnityEngine;

public class contanine : MonoBehaviour {

    public static int credito = 0;
    public static int conta;

}
