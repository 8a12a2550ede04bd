/*
 * Blinks up to 15 stone animators. pisca marks a stone, and a toggle repeating every 0.2 seconds
 * plays "vermelho" and then "trans" on every marked stone in turn. remove and desligaBloco unmark
 * stones and make them transparent, and reset clears all 15.
 */
using UnityEngine;

public class miniPShow : MonoBehaviour {

	public Animator[] pedras;

	bool cvm;

    /// <summary>
    /// Indexes match pedras and run from 0 to 14; larger values throw.
    /// </summary>
    bool[] vm = new bool[15];

	void verm(int n) {
		pedras[n].Play("vermelho");
	}

	void transp(int n) {
		pedras[n].Play("trans");
	}

	public void remove(int n) {
		vm[n] = false;
		pedras[n].Play("trans");
	}

	public void desligaBloco(int[] bl) {
		for (int i = 0; i < bl.Length; i++) {
			vm[bl[i]] = false;
			transp(bl[i]);
		}
	}

	public void pisca(int n) {
		vm[n] = true;
	}

	public void reset() {
		for (int i = 0; i < 15; i++) vm[i] = false;
		for (int i = 0; i < 15; i++) transp(i);
	}
	// Use this for initialization
	void Start () {
		InvokeRepeating("doPiscada", 0, 0.2f);
	}

	void doPiscada() {
		if (!cvm) {
			for (int i = 0; i < 15; i++) if (vm[i]) verm(i);
			cvm = true;
		} else {
			for (int i = 0; i < 15; i++) if (vm[i]) transp(i);
			cvm = false;
		}
	}
}
