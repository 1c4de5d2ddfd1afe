/*
 * Fades the text in and out forever, swinging its alpha between 0 and 1 at speed per second.
 */
using UnityEngine;

public class TapToContinue : MonoBehaviour 
{
	private bool goDown;
	private Color myColor;
	private float speed = 1;

	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
		myColor = GetComponent<TextMesh>().color;
		if(goDown)
		{
			// Clamping at each end keeps alpha within 0..1 and flips direction; with speed 1 each
			// fade takes about one second.
			if(myColor.a - Time.deltaTime * speed > 0)
			{
				myColor.a -= Time.deltaTime * speed;
			}
			
			else
			{
				myColor.a = 0;
				goDown = false;
			}
		}
		
		else
		{
			if(myColor.a + Time.deltaTime * speed < 1)
			{
				myColor.a += Time.deltaTime * speed;
			}
			
			else
			{
				myColor.a = 1f;
				goDown = true;
			}
		}
		
		GetComponent<TextMesh>().color = myColor;
	}
}
