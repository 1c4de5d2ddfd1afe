using UnityEngine;
using UnityEngine.Events;

public class ButtonAction : MonoBehaviour
{
    // Invoked by ButtonPulse when its pulse ends.
    public UnityEvent callback = new UnityEvent();
}
