// Stand-in for the Unity engine (not Unity itself): UnityEvent.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }

    public class UnityEvent<T0>
    {
    }
}
