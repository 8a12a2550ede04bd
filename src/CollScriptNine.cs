/*
 * On each 2D collision, stops this body by making it kinematic and zeroing its velocity and
 * constant force, then adds one to contanine.conta.
 */
using UnityEngine;

public class CollScriptNine : MonoBehaviour {

    void OnCollisionEnter2D(Collision2D collision)
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.isKinematic = true;
        rb.velocity = Vector3.zero;
        gameObject.GetComponent<ConstantForce2D>().force = Vector3.zero;
        contanine.conta++;
    }
}
