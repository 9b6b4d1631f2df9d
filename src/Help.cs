using UnityEngine;

public class Help : MonoBehaviour {
	public static Help help;
	public GameObject hint;

	void Awake(){
		help = this;
	}

	public void DiableHelp(bool b){
		hint.SetActive(!b);
	}

	public void HelpStart(){
		hint.SetActive(true);
	}
}
