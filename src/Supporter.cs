/*
 * Keeps its latest instance statically; DisableSP hides its hint.
 */
using UnityEngine;

public class Supporter : MonoBehaviour {
	public static Supporter sp;
	public GameObject hint;

	void Awake(){
		sp = this;
	}

	public void DisableSP(){
		hint.SetActive(false);
	}
}
