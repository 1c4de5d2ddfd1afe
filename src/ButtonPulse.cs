/*
 * Gives a button a press effect. Pulse jumps the scale to 1.3 times its starting size and plays a
 * sound, then each frame eases it back. Once the scale is back, the ButtonAction callback runs,
 * either at once or after delayTime seconds counted down in Update. Start must run before Pulse,
 * because the target scale is only set there.
 */
using UnityEngine;

public class ButtonPulse : MonoBehaviour
{
    public bool doEffect;
    public bool isTimeScaleIndependent;
    public GameObject playSound;
    private  Vector3 currentScale;
    private  Vector3 initScale;
    private  Vector3 wantedScale;
    private float speed = 10;
    public bool hasDelay;//to have action done after effect ends;
    public float delayTime=1;
    private bool effectDone;
    // Use this for initialization
    void Start()
    {
        initScale = this.transform.localScale;
        wantedScale = initScale*1.3f;
    }
	
    // Update is called once per frame
    void Update()
    {
        if (doEffect)
        {
            DoEffect();
        }
        else if (hasDelay && effectDone)
        {
            // The countdown is one-shot: delayTime is left at 0, so any later delayed pulse fires
            // its callback on the frame after the effect ends.
            if (delayTime - Time.deltaTime > 0)
            {
                delayTime -= Time.deltaTime;
            }
            else
            {
                delayTime = 0;
                effectDone = false;
                GetComponent<ButtonAction>().callback.Invoke();
            }
        }
    }
    public void Pulse()
    {
        transform.localScale = wantedScale;
        doEffect = true;
        playSound.GetComponent<SoundPlayer>().PlaySound();
    }
    private void DoEffect()
    {      
        currentScale = transform.localScale;
        if (!isTimeScaleIndependent)
        {
            currentScale = Vector3.Lerp(currentScale, initScale, Time.deltaTime * speed);
        }
        else
        {
            // This ignores Time.deltaTime and closes a fixed 10% of the gap each frame (speed 10
            // divided by 100), so the scale still settles when timeScale is 0.
            currentScale = Vector3.Lerp(currentScale, initScale, speed/100);
        }
        // The scale snaps once it is within 0.05 units, since easing alone would only approach
        // initScale and never reach it.
        if (Vector3.Distance(currentScale, initScale) < 0.05f)
        {
            currentScale = initScale;          
            if (!hasDelay)
            {
                GetComponent<ButtonAction>().callback.Invoke();
            }
            else
            {
                effectDone = true;
            }
            doEffect = false;
        }
        transform.localScale = currentScale;
    }
}
