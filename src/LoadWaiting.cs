/*
 * Fills the load bar by 1/120 per frame over 120 frames, then loads HomeScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadWaiting : MonoBehaviour
{
    public Image loadbar;

    IEnumerator Start(){
        for (int x=0; x<120; x++) {
	        loadbar.fillAmount = loadbar.fillAmount + 0.008333334f;
			yield return new WaitForEndOfFrame();
		}
        Application.LoadLevel("HomeScene");
    }

}
