using UnityEngine;

public class MusicScript : MonoBehaviour {
	AudioSource myAudio;
	int soundOn=1;
	// Use this for initialization
	void Start () {
		myAudio = GetComponent<AudioSource> ();
		PlaySound ();
	}
	
	// Update is called once per frame
	void Update () {
		// Polling the shared "SoundOn" pref every frame lets a toggle change the music volume
		// within one frame.
		CheckSoundState ();
	}
	void CheckSoundState()
	{ 
		//check music state
		if(PlayerPrefs.HasKey("SoundOn"))
		{
			soundOn = PlayerPrefs.GetInt("SoundOn");
		}
		else
		{
			PlayerPrefs.SetInt("SoundOn",soundOn);
		}
		if (soundOn==1) {
			this.myAudio.volume=1;
		}
		else
		{
			this.myAudio.volume=0;
		}
	}
	public void PlaySound()
	{
		CheckSoundState ();
		// A clip that is already playing is not restarted.
		if (soundOn==1 && myAudio.isPlaying==false) {
			myAudio.Play();
		}
	}
}
