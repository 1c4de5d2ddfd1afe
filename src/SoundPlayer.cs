/*
 * Plays the attached audio source on request when the saved sound setting is on, and can destroy
 * its own object a set time after the first request.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {

	private AudioSource myAudio;
	public bool canReplay;
	public bool canDestroy;
	public float destroyTimerMax = 3;
	private float destroyTimer;
	private bool played;
	public bool isParticle;
	public bool isOnTitle;
	/// <summary>
	/// 1 means sound on; it is also the default written to PlayerPrefs when no setting is stored
	/// yet.
	/// </summary>
	private int soundOn = 1;
	
	// Use this for initialization
	void Awake () 
	{	
		myAudio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The countdown starts once PlaySound has run, even if nothing played; with
		// destroyTimerMax 3 the object goes about 3 seconds later.
		if(canDestroy && played)
		{
			if(destroyTimer + Time.deltaTime < destroyTimerMax)
			{
				destroyTimer += Time.deltaTime;
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
	
	private void CheckSoundState()
	{
		if(PlayerPrefs.HasKey("SoundOn"))
		{
			soundOn = PlayerPrefs.GetInt("SoundOn");
		}
		
		else
		{
			PlayerPrefs.SetInt("SoundOn",soundOn);
		}
	}
	
	public void PlaySound()
	{
		CheckSoundState();
		
		if(soundOn == 1)
		{
			// Without replay, a request while the clip is still playing is ignored instead of
			// restarting it.
			if(!canReplay)
			{
				if(!myAudio.isPlaying)
				{
					myAudio.Play();
				}
			}
			
			else
			{
				myAudio.Play();
			}
		}
		
		// Set even when sound is off, so the destroy countdown still starts.
		played = true;
	}
}
