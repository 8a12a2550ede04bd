/*
 * Forwards each 2D collision on this object to the ScriptDados component that Start looks up on
 * the object named dadosCam.
 */
using UnityEngine;

public class DadoCollide : MonoBehaviour {

	public ScriptDados sdados;
	// Use this for initialization
	void Start () {
		sdados=GameObject.Find("dadosCam").GetComponent<ScriptDados>();
	}

	void OnCollisionEnter2D(Collision2D collision){
		sdados.OnCollide (collision);
	}
}
