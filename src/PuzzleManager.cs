/*
 * Runs one jigsaw-style level in which each sprite piece must be dragged onto its matching slot,
 * using the puzzle number and per-level results saved in PlayerPrefs. Start loads the piece
 * sprites for the current puzzle, shuffles the drag pieces, records their start positions and
 * requests an ad. Update runs as a small state machine: while unsolved it handles touch dragging
 * and dropping, then waits out a timer before showing a continue button. Drag pieces and snap
 * slots are paired by array index, so both arrays must be the same length and in matching order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuzzleManager : MonoBehaviour {

	/// <summary>
	/// One-based puzzle number; it is used directly in resource paths and minus one as the index
	/// into levelsDone.
	/// </summary>
	private int currentPuzzle = 1; //Default is 1

	public GameObject[] dragPieces;
	public GameObject[] snapPieces;
	private Sprite pieceSprite;
	/// <summary>
	/// Piece currently being dragged, or null between drags; set when a touch begins on a "drag"
	/// object and cleared on release.
	/// </summary>
	private GameObject dragger;
	/// <summary>
	/// Hit flags persist between frames and are reset only when a raycast misses or no finger is
	/// down.
	/// </summary>
	private bool draggerHit = false;
	private float dragSpeed = 10.0f;
	public float hitRange = 0.5f;
	private bool puzzleDone = false;
	public GameObject snapPanel;
	public GameObject dragPanel;
	public GameObject continueButton;
	private bool continueHit = false;
	private float continueTimer;
	private float continueTimerMax = 1.5f;
	private bool continueDone = false;
	private bool menuHit;
	/// <summary>
	/// Stored score per level, indexed by puzzle number minus one; solving a level writes 3 here.
	/// </summary>
	private int[] levelsDone;
	private int totalLevels = 20;
	public GameObject star;
	private GameObject adManager;

	// Use this for initialization
	void Start () {
	
		//Get current puzzle number from PlayerPrefs SO it's not default

		if(PlayerPrefs.HasKey("CurrentPuzzle"))
		{
			currentPuzzle = PlayerPrefs.GetInt("CurrentPuzzle");
		}
		else 
		{
			PlayerPrefs.SetInt("CurrentPuzzle", currentPuzzle);
		}

		//Load saved level info(1-3 stars), but first make default if they don't have any saved yet

		levelsDone = new int[totalLevels];


		// A saved array with any entries replaces the freshly zeroed one; otherwise the zeroed
		// array is saved as the default.
		if(PlayerPrefsX.GetIntArray("Levels").Length > 0)
		{
			for(int i = 0; i < levelsDone.Length; i++)
			{
				levelsDone[i] = 0;
			}
			levelsDone = PlayerPrefsX.GetIntArray("Levels");
		}
	    else
		{
			
			for(int i = 0; i < levelsDone.Length; i++)
			{
				levelsDone[i] = 0;
			}
			PlayerPrefsX.SetIntArray("Levels", levelsDone);
		}
	




		for(int i = 0; i < dragPieces.Length; i++)
		{
			// For puzzle 2 and i = 0 this builds "Graphics/Cars/Car2/car2_01"; the same sprite
			// goes to the drag piece and its matching slot.
			string cString = "Graphics/Cars/Car" + currentPuzzle + "/car" + currentPuzzle + "_0" + (i+1);

			pieceSprite = Instantiate(Resources.Load<Sprite>(cString));
			dragPieces[i].GetComponent<SpriteRenderer>().sprite = pieceSprite;
			dragPieces[i].GetComponent<PiecePuzzle>().pieceID = i;
			snapPieces[i].GetComponent<SpriteRenderer>().sprite = pieceSprite;
		}


		//Shuffle pieces...

		for(int i = 0; i < 20; i++)
		{

			int a, b;
			// Indices come from 0 to 5; when a and b are equal the swap leaves positions
			// unchanged.
			a = Random.Range(0,6);
			b = Random.Range(0,6);
			Vector3 origPos = dragPieces[a].transform.position;

			dragPieces[a].transform.position = dragPieces[b].transform.position;
			dragPieces[b].transform.position = origPos;
		}

		//Get initial positions


		for(int i = 0; i < dragPieces.Length; i++)
		{
			// Start positions are recorded only after shuffling, so the stored positions are the
			// shuffled ones.
			dragPieces[i].GetComponent<PiecePuzzle>().SetInitPos();
		}

		//Request ad...

		if(GameObject.Find("AdManager") != null)
		{
			adManager = GameObject.Find("AdManager");
			adManager.GetComponent<AdManager>().RequestInterstitial();
		}

	}
	
	// Update is called once per frame
	void Update () {
	
		if(!puzzleDone)
		{
			CheckInput();
		}
		else
		{
			if(!continueDone)
			{
				//Add part for making the cotinue active after time...
				if(continueTimer + Time.deltaTime < continueTimerMax)
				{
					continueTimer += Time.deltaTime;
				}
				else
				{
					continueTimer = continueTimerMax;
					continueDone = true;
					continueButton.SetActive(true);
				}
			}
			else
			{
				DoneInput();
			}
		}

	}

	void DoneInput()
	{
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);

			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hit;

			if(Physics.Raycast(ray, out hit, Mathf.Infinity))
			{

				// Only a hit on a "continue" object sets the flag, and only a miss clears it.
				if(hit.transform.gameObject.tag == "continue")
				{
					continueHit = true;
					
				}
			}
			else
			{
				continueHit = false;
			}


			if((continueHit) && (touch.phase == TouchPhase.Ended))
			{
				GameObject.Find("ClickSound").GetComponent<ButtonSound>().PlaySound();
				if(adManager != null)
				{
					adManager.GetComponent<AdManager>().ShowInterstitial();
				}
				SceneManager.LoadSceneAsync(1);
				
			}

			

		}
		else
		{
			continueHit = false;
		}
	}

	void CheckForDone()
	{
	    // The level counts as solved only when every drag piece has wasSnapped set.
	    bool ready = true;
		for(int i = 0; i < dragPieces.Length; i++)
		{

			if(dragPieces[i].GetComponent<PiecePuzzle>().wasSnapped == false)
			{
				ready = false;
			}
		}

		if(ready)
		{
			puzzleDone = true;
			GameObject.Find("DoneSound").GetComponent<ButtonSound>().PlaySound();
			snapPanel.GetComponent<MoveSnapPanel>().moveOut = true;
			dragPanel.GetComponent<MoveSnapPanel>().moveOut = true;
			// For puzzle 4 this writes 3 to index 3, and the whole array is saved again.
			levelsDone[currentPuzzle - 1] = 3;
			PlayerPrefsX.SetIntArray("Levels", levelsDone);
			star.GetComponent<StarScript>().Animate();
		}
	}


	void CheckInput()
	{

		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);

			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			
		
			if((touch.phase == TouchPhase.Moved) || (touch.phase == TouchPhase.Stationary))
			{
				if(dragger != null)
				{				
					if(dragger.GetComponent<PiecePuzzle> ().draging)
					{
					
						// The z of 9.3 is the distance from the camera used for the drag plane. A
						// lerp factor of deltaTime × 20 at 60 fps is about 0.33, so the piece
						// closes a third of the remaining gap each frame.
						Vector3 touchPos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y, 9.3f));
						dragger.transform.position = Vector3.Lerp (dragger.transform.position, touchPos, Time.deltaTime * dragSpeed * 2);
					}
				}
			}

		        

			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if(dragger != null)
				{

					//Check if it is snapping, otherwise go back...
					
					Vector3 snapPos = snapPieces[dragger.GetComponent<PiecePuzzle>().pieceID].transform.position;
					Vector3 dragPos = dragger.transform.position;
					
					
					
					// Snapping tests an axis-aligned square with strict bounds. With hitRange 0.5
					// and a slot at (1, 1), a drop at (1.4, 0.7) snaps, but a drop at (1.5, 1) or
					// (1.6, 1) does not.
					if(((dragPos.x > snapPos.x - hitRange) && (dragPos.x < snapPos.x + hitRange) && (dragPos.y > snapPos.y - hitRange) && (dragPos.y < snapPos.y + hitRange)))
					{
						dragger.GetComponent<PiecePuzzle>().wasSnapped = true;
					    dragger.GetComponent<PiecePuzzle>().Release();
						// With its collider off, the placed piece no longer blocks raycasts and
						// cannot be picked up again.
						dragger.GetComponent<BoxCollider>().enabled = false;
						GameObject.Find("PieceSound").GetComponent<ButtonSound>().PlaySound();
						snapPieces[dragger.GetComponent<PiecePuzzle>().pieceID].GetComponent<AdGlitter>().DoEffect();
						snapPieces[dragger.GetComponent<PiecePuzzle>().pieceID].transform.FindChild("Frame").gameObject.SetActive(false);
						// The dragger is cleared before the solved check so that no drag stays
						// active if the level ends here.
						dragger = null;
						CheckForDone();
					}
					else
					{
						GameObject.Find("ReleaseSound").GetComponent<ButtonSound>().PlaySound();
						dragger.GetComponent<PiecePuzzle>().Release();
						dragger = null;
					}
					
				}
			}


			RaycastHit hit;

			// The raycast runs after drop handling, so a touch that ends over a piece sets the
			// flag but starts no drag.
			if(Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
			  

			   
				if(hit.transform.gameObject.tag == "drag")
				{
					draggerHit = true;

				}
				if(hit.transform.gameObject.tag == "menuButton")
				{
					menuHit = true;
					
				}
			}
			else
			{
				draggerHit = false;
				menuHit = false;
			}


			if((draggerHit) && (touch.phase == TouchPhase.Began))
			{					
				// A drag begins only in the frame the touch starts, taking the object hit by that
				// frame's ray.
				dragger = hit.transform.gameObject;
				dragger.GetComponent<PiecePuzzle>().StartDraging();
				GameObject.Find("ClickSound").GetComponent<ButtonSound>().PlaySound();


			}

			if((menuHit) && (touch.phase == TouchPhase.Ended))
			{
				GameObject.Find("ClickSound").GetComponent<ButtonSound>().PlaySound();
				if(adManager != null)
				{
					adManager.GetComponent<AdManager>().ShowInterstitial();
				}
				SceneManager.LoadSceneAsync(1);
				
			}

		}
		else
		{

			draggerHit = false;
			menuHit = false;

		}
	}
}
