/*
 * Moves a jigsaw piece. While dragged it eases toward unit scale. When released without a snap, it
 * eases back to its starting scale and to the position stored by SetInitPos. Once wasSnapped is
 * set, it eases to unit scale and to the matching snapPieces entry on PuzzleManager. SetInitPos
 * must be called before release, or the piece returns to the world origin.
 */
using UnityEngine;

public class PiecePuzzle : MonoBehaviour
{
    Vector3 initPos;
    public bool draging;
    Vector3 currentScale;
    Vector3 initScale;
    float returnSpeed = 6f;
    float scaleSpeed = 3f;
    public int pieceID;
    GameObject puzzleManager;
    public bool wasSnapped;
    // Use this for initialization
    void Start()
    {
        initScale = this.transform.localScale;
        puzzleManager = GameObject.Find("PuzzleManager");
    }

    public void SetInitPos()
    {
        initPos = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (draging)
        {
            this.transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1, 1, 1), Time.deltaTime * scaleSpeed * 2);
        }
        else
        {
            if (!wasSnapped)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, initScale, Time.deltaTime * scaleSpeed);
                transform.position = Vector3.Lerp(transform.position, initPos, Time.deltaTime * returnSpeed);
            }
            else
            {
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1, 1, 1), Time.deltaTime * scaleSpeed * 2);
                // pieceID picks the target slot, and snapping moves five times faster than
                // returning.
                transform.position = Vector3.Lerp(transform.position, puzzleManager.GetComponent<PuzzleManager>().snapPieces[pieceID].transform.position, Time.deltaTime * returnSpeed * 5);
            }
        }
    }

    public void StartDraging()
    {
        draging = true;
        GetComponent<Renderer>().sortingOrder = -1;
    }

    public void Release()
    {
        draging = false;
        GetComponent<Renderer>().sortingOrder = -2;
    }
}
