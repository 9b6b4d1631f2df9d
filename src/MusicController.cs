/*
 * Keeps the first instance across scene loads and destroys later copies; BG_menu plays the menu
 * clip.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	public static MusicController Music;
	public AudioSource audiosource;
	public AudioClip menu;

	void Awake(){
		if(Music == null){
			DontDestroyOnLoad(gameObject);
			Music = this;
		}else if(Music != this){
			Destroy(gameObject);
		}
	}

	public void BG_menu(){
		audiosource.clip = menu;
		audiosource.Play();
	}
}
