using UnityEngine;

public class MoveSnapPanel : MonoBehaviour
{
    public bool moveOut;
    public Vector3 endPos;
    public float speed = 20.0f;

    // Update is called once per frame
    void Update()
    {
        // While moveOut is set the panel slides to endPos, off the screen.
        if (moveOut)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPos, Time.deltaTime * speed);
        }
    }
}
