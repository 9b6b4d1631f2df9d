/*
 * Sets Level to the saved LASTINDEX plus one, 1 if unset, then loads play.
 */
using UnityEngine;

public class Preload : MonoBehaviour {
	public static string map = DataLoader.MyData[0];

	void Start(){
		PLayerInfo.MapPlayer.Level = PlayerPrefs.GetInt("LASTINDEX", 0) + 1;
		Application.LoadLevel(Valuables.SCENE_PLAY);
	}
}
