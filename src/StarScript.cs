/*
 * Moves a star toward endPos once Animate is called, starts a linked star when close, and plays a
 * sound once on arrival.
 */
using UnityEngine;

public class StarScript : MonoBehaviour {

	private Vector3 currentPos;
	public Vector3 endPos;
	public float speed = 4.0f;
	public bool hasOther = true;
	private bool otherDone;
	public GameObject other;
	private bool animate;
	private bool soundPlayed;
	public GameObject soundToPlay;

	// Use this for initialization
	void Start () 
	{
	
	}

	public void Animate()
	{
		animate = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(animate)
		{
			currentPos = transform.localPosition;
			
			// Moves at most speed units per second in local space, so it never overshoots endPos.
			currentPos = Vector3.MoveTowards(currentPos,endPos, Time.deltaTime  * speed);
			
			// Within 4 units the linked star starts, so the stars' movements overlap instead of
			// running strictly one after another.
			if(Vector3.Distance(currentPos,endPos) < 4)
			{
				if(hasOther && !otherDone)
				{
					other.GetComponent<StarScript>().Animate();
				}
			}
			
			if(Vector3.Distance(currentPos,endPos) < 1)
			{
				// soundPlayed limits the sound to a single play.
				if(!soundPlayed)
				{
					soundToPlay.GetComponent<ButtonSound>().PlaySound();
					soundPlayed = true;
				}
			}
			transform.localPosition = currentPos;
		}
	}
}
