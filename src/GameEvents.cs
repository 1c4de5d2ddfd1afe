/*
 * Declares StringEvent, a UnityEvent that passes one string to its listeners.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameEvents : MonoBehaviour
{
    public class StringEvent:UnityEvent<string>
    {
    }
}
