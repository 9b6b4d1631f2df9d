/*
 * Shows or hides a hint object; DisableHelp(true) hides it.
 */
using UnityEngine;

public class Help : MonoBehaviour {
	public static Help help;
	public GameObject hint;

	void Awake(){
		help = this;
	}

	public void DisableHelp(bool disable){
		hint.SetActive(!disable);
	}

	public void HelpStart(){
		hint.SetActive(true);
	}
}
