/*
 * Runs the title screen. On start it loads saved level results into the level buttons, makes sure
 * one music object and one ad manager exist, and shows the banner. Each frame, CheckInput reads
 * the escape key and the first touch, and then MoveContainer scrolls the level strip by whatever
 * speed the input left behind. A touch on a tagged object either sets a swipe speed or marks a
 * button as pressed. The pressed button's action runs only when the touch ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour {


	private float speed;
	private float maxSpeed = 20.0f;
	private float brakeSpeed = 5.0f;
	private Vector2 beginPoint;
	private Vector2 endPoint;
	public int totalLevels = 20;
	private bool levelHit;
	private bool rateHit;
	private bool soundHit;
	private bool moreGamesHit;
	public GameObject levelContainer;
	private GameObject mainMusic;
	public bool exitScreenShown;
	private int[] levelsDone;
	public GameObject exitScreen;
	public GameObject interfata;
	private bool yesHit;
	private bool noHit;
	private Transform buttonT;
	private GameObject adManager;
	// Use this for initialization
	void Start () 
	{
		// Sized to totalLevels, but replaced by the saved array when one exists, so its length
		// then follows the stored data.
		levelsDone = new int[totalLevels];
		
	
		
		// On first run a zeroed array is stored so the key exists afterwards.
		if(PlayerPrefsX.GetIntArray("Levels").Length > 0)
		{
			for(int i= 0; i < levelsDone.Length;i++)
			{
				levelsDone[i] = 0;
			}
			
			levelsDone = PlayerPrefsX.GetIntArray("Levels");
		}
		
		else
		{
			for(int i= 0; i < levelsDone.Length;i++)
			{
				levelsDone[i] = 0;
			}
			
			PlayerPrefsX.SetIntArray("Levels",levelsDone);
		}
		
		
		// Buttons are matched by name: the child named "3" reads levelsDone[2]; a non-zero value
		// shows its stars and zero shows them inactive.
		for(int i=0;i < levelContainer.transform.childCount; i++)
		{
				for(int j = 0;j < levelsDone.Length;j++)
				{
					string levelString =  (j + 1).ToString() ;
					if(levelContainer.transform.GetChild(i).gameObject.name == levelString)
					{
						if(levelsDone[j] > 0)
						{
							levelContainer.transform.GetChild(i).gameObject.GetComponent<LevelButton>().SetStars();
						}
						
						else
						{
							levelContainer.transform.GetChild(i).gameObject.GetComponent<LevelButton>().SetStarsInactive();
						}
					}
				}	
		}
		
		// Looked up by name so that returning to this scene doesn't create a second object; the
		// name set after instantiating makes the next lookup succeed.
		if(GameObject.Find("MainMusic") == null)
		{
			mainMusic = Instantiate(Resources.Load("Sounds/MainMusic")) as GameObject;
			mainMusic.transform.position = new Vector3(0,0,-9.3f);
			mainMusic.name = "MainMusic";
		}
		
		if(GameObject.Find("AdManager") == null)
		{
			adManager = Instantiate(Resources.Load("AdManager")) as GameObject;
			adManager.name = "AdManager";
			adManager.GetComponent<AdManager>().RequestSmartBanner();
			adManager.GetComponent<AdManager>().ShowBanner();
		}
		
		else
		{
			adManager = GameObject.Find("AdManager");
			adManager.GetComponent<AdManager>().RequestSmartBanner();
			adManager.GetComponent<AdManager>().ShowBanner();
		}
		
	}
	
	public void HideExitScreen()
	{
		interfata.SetActive(true);
		exitScreen.GetComponent<ExitScreen>().Hide();
	}
	
	public void ExitGame()
	{
		Application.Quit();
	}
	
	// Update is called once per frame
	void Update ()
	{
		CheckInput();
		MoveContainer();
	}
	
	private void MoveContainer()
	{
		// Positive speed moves the container left toward -63, and negative speed moves it right.
		levelContainer.transform.Translate(levelContainer.transform.right * -1 * Time.deltaTime * speed);
		
		// Clamps the container between x -63 and 0 and stops it at either end.
		if(levelContainer.transform.position.x < -63)
		{
			levelContainer.transform.position = new Vector3(-63,0,0);
			speed = 0;
		}
		
		if(levelContainer.transform.position.x > 0)
		{
			levelContainer.transform.position = new Vector3(0,0,0);
			speed = 0;
		}
		
		
		// Eases speed toward zero: at 60 fps, Lerp with 5/60 removes about 8% of the remaining
		// speed each frame.
		speed = Mathf.Lerp(speed,0,Time.deltaTime * brakeSpeed);
	}
	
	private void RateGame()
	{
		Application.OpenURL("market://details?id=com.elleto.carpuzzlesforkids");
	}
	
	private void DoMoreGames()
	{
		Application.OpenURL("http://www.elleto.com/more-kids-games.html");
	}
	
	private void CheckInput()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape toggles the exit screen and turns interfata off or on opposite to it.
			if(!exitScreen.GetComponent<ExitScreen>().screenShown)
			{
				interfata.SetActive(false);
				exitScreen.GetComponent<ExitScreen>().Show();
			}
			
			else
			{
				interfata.SetActive(true);
				exitScreen.GetComponent<ExitScreen>().Hide();
			}
		}
		
		if(Input.touchCount > 0 && !exitScreenShown)
		{
			Touch finger = Input.GetTouch(0);
			Ray ray = Camera.main.ScreenPointToRay(finger.position);
			RaycastHit hit;
			
			
			if(Physics.Raycast(ray,out hit,Mathf.Infinity))
			{

				// Only these tags take part; a touch on anything else clears every pending press.
				if(hit.transform.gameObject.tag == "back" || hit.transform.gameObject.tag == "level" || hit.transform.gameObject.tag == "soundButton" || hit.transform.gameObject.tag == "rateButton" 
					|| hit.transform.gameObject.tag == "doMoreGames"  || hit.transform.gameObject.tag == "yesButton" || hit.transform.gameObject.tag == "noButton")
				{
					// Began only records the start point; the later phases measure against it.
					if(finger.phase == TouchPhase.Began)
					{
						beginPoint = finger.position;
					}
					
					if(finger.phase == TouchPhase.Stationary || finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Moved)
					{
						endPoint = finger.position;
						
						// More than 20 pixels of horizontal travel counts as a swipe. For example,
						// 60 pixels leftward gives (60/100)*20 = 12, which is clamped to ±20. A
						// swipe also cancels any press, so the button under the finger doesn't
						// fire on release.
						if(Mathf.Abs(endPoint.x - beginPoint.x) > 20f)
						{
							speed = ((beginPoint.x - endPoint.x)/100) * maxSpeed;
							
							if(speed > maxSpeed)
							{
								speed = maxSpeed;
							}
							
							if(speed < -maxSpeed)
							{
								speed = -maxSpeed;
							}
							
							levelHit = false;
							soundHit = false;
							rateHit = false;
							moreGamesHit = false;
							yesHit = false;
							noHit = false;
							buttonT = null;
						}
						
						else
						{
							// Below the threshold, the touch counts as a press on the button under
							// the finger.
							if(hit.transform.gameObject.tag == "level")
							{
								levelHit = true;
							}
							
							if(hit.transform.gameObject.tag == "soundButton")
							{
								soundHit = true;
							}
							
							if(hit.transform.gameObject.tag == "rateButton")
							{
								rateHit = true;
							}
							
							if(hit.transform.gameObject.tag == "doMoreGames")
							{
								moreGamesHit = true;
							}
							
							// buttonT keeps the yes or no button so it can pulse on release.
							if(hit.transform.gameObject.tag == "noButton")
							{
								noHit = true;
								buttonT = hit.transform;
							}
							
							
							if(hit.transform.gameObject.tag == "yesButton")
							{
								yesHit = true;
								buttonT = hit.transform;
							}
						}
					}
				}
				
				else
				{
					levelHit = false;
					soundHit = false;
					rateHit = false;
					moreGamesHit = false;
					yesHit = false;
					noHit = false;
					buttonT = null;
				}
			}
			
			else
			{
				levelHit = false;
				soundHit = false;
				rateHit = false;
				moreGamesHit = false;
				yesHit = false;
				noHit = false;
				buttonT = null;
			}
			
				
				// Actions fire only in the Ended phase. A level button's name must parse as an
				// integer, or int.Parse throws; the number is saved as CurrentPuzzle, the banner
				// is hidden, and scene index 2 loads asynchronously.
				if(levelHit && finger.phase == TouchPhase.Ended)
				{
					string levelString = hit.transform.gameObject.name;
					int levelInt= int.Parse(levelString);
					PlayerPrefs.SetInt("CurrentPuzzle",levelInt);
					adManager.GetComponent<AdManager>().HideBanner();
					
					SceneManager.LoadSceneAsync(2);
					
				}
				
				if(rateHit && finger.phase == TouchPhase.Ended)
				{
					GameObject.Find("ClickSound").GetComponent<ButtonSound>().PlaySound();
					RateGame();
				}
				
				if(soundHit && finger.phase == TouchPhase.Ended)
				{
					GameObject.Find("ClickSound").GetComponent<ButtonSound>().PlaySound();
					hit.transform.gameObject.GetComponent<SoundButtonState>().ChangeState();
				}
				
				if(moreGamesHit && finger.phase == TouchPhase.Ended)
				{
					GameObject.Find("ClickSound").GetComponent<ButtonSound>().PlaySound();
					DoMoreGames();
				}
				
				// The yes and no buttons only pulse here.
				if(yesHit && finger.phase == TouchPhase.Ended)
				{
					if(buttonT != null)
					{
						buttonT.GetComponent<ButtonPulse>().Pulse();
					}
				}
				
				if(noHit && finger.phase == TouchPhase.Ended)
				{
					if(buttonT != null)
					{
						buttonT.GetComponent<ButtonPulse>().Pulse();
					}
				}
			}
		
		else
		{
			// With no touch, all press state is cleared, so a press never carries over to a later
			// touch.
			levelHit = false;
			soundHit = false;
			rateHit = false;
			moreGamesHit = false;
			yesHit = false;
			noHit = false;
			buttonT = null;
		}
	}
}
