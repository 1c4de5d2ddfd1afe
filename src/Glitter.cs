/*
 * Animates a sparkle. It grows from its current scale to maxScale, then shrinks to zero while
 * spinning, then waits a random one to two seconds before repeating. With canDestroy set, the
 * object destroys itself after its first cycle; otherwise it first waits one to five seconds so
 * separate sparkles fall out of step.
 */
using UnityEngine;

public class Glitter : MonoBehaviour
{
    public  bool canDestroy;
    Vector3 currentScale;
    Vector3 currentAngles;
    bool scaleUp = true;
    float scaleSpeed = 0.8f;
    float rotateSpeed = 7f;
    public  float maxScale = 1;
    private float delay;
    private float delayTimer;
    private bool canAnimate = true;
    // Use this for initialization
    void Start()
    {
        if (!canDestroy)
        {
            delay = Random.Range(1f, 5f);
            canAnimate = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (canAnimate)
        {
            currentScale = transform.localScale;
            if (scaleUp)
            {
                // Growth is 0.8 units per second on each axis, so going from 0 to a maxScale of 1
                // takes about 1.25 seconds; only x is tested against the limit.
                currentScale.x += Time.deltaTime * scaleSpeed;
                currentScale.y += Time.deltaTime * scaleSpeed;
                currentScale.z += Time.deltaTime * scaleSpeed;
                if (currentScale.x > maxScale)
                {
                    currentScale.x = maxScale; 
                    currentScale.y = maxScale; 
                    currentScale.z = maxScale;
                    scaleUp = false;
                }
            }
            else
            {
                currentScale.x -= Time.deltaTime * scaleSpeed;
                currentScale.y -= Time.deltaTime * scaleSpeed;
                currentScale.z -= Time.deltaTime * scaleSpeed;
                if (currentScale.x < 0)
                {
                    currentScale.x = 0;
                    currentScale.y = 0;
                    currentScale.z = 0;
                    scaleUp = true;
                    canAnimate = false;
                    delay = Random.Range(1f, 2f);
                    delayTimer = 0;
                    if (canDestroy)
                    {
                        Destroy(this.gameObject);
                    }
                }
            }
            transform.localScale = currentScale;
            currentAngles = transform.eulerAngles;
            // Rotation adds 7 degrees per frame, not per second, so spin speed follows the frame
            // rate.
            currentAngles.z += rotateSpeed;
            transform.eulerAngles = currentAngles;
        }
        else
        {
            // This waits until the accumulated time reaches delay, then resumes growing from the
            // clamped zero scale.
            if (delayTimer + Time.deltaTime < delay)
            {
                delayTimer += Time.deltaTime;
            }
            else
            {
                delayTimer = delay;
                canAnimate = true;
            }
        }
    }
}
