/*
 * Keeps the whole GameObject alive across scene loads, starting from Awake.
 */
using UnityEngine;

public class PersistentObject : MonoBehaviour {

	void Awake(){
		DontDestroyOnLoad (this.gameObject);
	}
}
