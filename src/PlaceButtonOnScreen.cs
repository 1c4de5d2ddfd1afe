/*
 * Pins the object to a screen corner, edge midpoint or centre by converting a viewport point to
 * world space through the main camera. This repeats every frame, so the object follows resolution
 * and camera changes.
 */
using UnityEngine;

public class PlaceButtonOnScreen : MonoBehaviour
{
	
    public OrientationX positioningX;
    public OrientationY positioningY;
    /// <summary>
    /// Viewport coordinates run from 0 to 1 starting at the bottom-left, and z 9.2 is the distance
    /// in front of the camera.
    /// </summary>
    Vector3 pos = new Vector3(0, 0, 9.2f);

    // Use this for initialization
    void Start()
    {
        SetPositionOnScreen();
    }

    public enum OrientationX
    { Left, Right, Center 
    }

    public enum OrientationY
    { Top, Bottom, Center 
    }
    // Update is called once per frame
    void Update()
    {
        SetPositionOnScreen();
    }

    void SetPositionOnScreen()
    {
        switch (positioningX)
        {
            case OrientationX.Left:
                pos.x = 0;
                break;
            case OrientationX.Right:
                pos.x = 1; 
                break;
            case OrientationX.Center:
                pos.x = 0.5f;
                break;
        }

        switch (positioningY)
        {
            case OrientationY.Top:
                pos.y = 1; 
                break;
            case OrientationY.Bottom:
                pos.y = 0; 
                break;
            case OrientationY.Center:
                pos.y = 0.5f;
                break;
        }

        this.transform.position = Camera.main.ViewportToWorldPoint(pos);
    }
}
