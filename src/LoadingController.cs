/*
 * Shows the loading scene for four seconds, then loads HomeScene by name.
 */
using UnityEngine;
using System.Collections;

public class LoadingController : MonoBehaviour {

	void Start () {
		StartCoroutine(LoadLevelByFade());
	}

	IEnumerator LoadLevelByFade() 
	{
		yield return new WaitForSeconds(4.0f);
		Application.LoadLevel("HomeScene");
	}

}
