/*
 * A lasting sound player: the first instance survives scene loads and later copies destroy
 * themselves; the methods mute, pause or resume its source, and Play(i) plays clips[i] once over
 * whatever is playing.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	public static SoundController Sound;
	public AudioSource audiosource;
	public AudioClip[] clips;

	void Awake(){
		if(Sound == null){
			DontDestroyOnLoad(gameObject);
			Sound = this;
		}else if(Sound != this){
			Destroy(gameObject);
		}
	}

	public void SoundON(){
		audiosource.mute = false;
	}

	public void SoundMute(){
		audiosource.mute = true;
	}

	public void SoundPause(){
		audiosource.Pause();
	}

	public void SoundResume(){
		audiosource.UnPause();
	}

	public void Play(int i){
		audiosource.PlayOneShot(clips[i]);
	}
}
