using UnityEngine;

public class SoundButtonState : MonoBehaviour 
{
		private int state = 1; //1 is default(on), 0 is(off) we'll save the state to PlayerPrefs SO it's saved between sessions and we'll read it from there too obviously...

		public Sprite soundOn;
		public Sprite soundOff;

		// Use this for initialization
		void Start () 
		{
				CheckState ();
		}
	
		// Update is called once per frame
		void Update () {
	
		}

		public void ChangeState()
		{
				// Any stored value other than 1 counts as off, so toggling from it turns sound on.
				if(state == 1)
				{
						state = 0;
						PlayerPrefs.SetInt ("SoundOn", state);
						GetComponent<SpriteRenderer>().sprite = soundOff;
				}
				else
				{
						state = 1;
						PlayerPrefs.SetInt ("SoundOn", state);
						GetComponent<SpriteRenderer>().sprite = soundOn;
				}
			

		}

		private void CheckState()
		{
				if(PlayerPrefs.HasKey("SoundOn"))
				{
						state = PlayerPrefs.GetInt ("SoundOn");

				}
				else
				{
						// Writes the default on first run so the key exists next session.
						PlayerPrefs.SetInt ("SoundOn", state);
				}


				// Only 1 shows the on sprite.
				if(state == 1)
				{
						GetComponent<SpriteRenderer>().sprite = soundOn;
				}
				else
				{
						GetComponent<SpriteRenderer>().sprite = soundOff;
				}
		}




}
