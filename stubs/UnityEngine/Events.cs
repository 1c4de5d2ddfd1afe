// Stand-in for the Unity engine (not Unity itself): UnityEvent, and the UI namespace that a script names.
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

namespace UnityEngine.UI
{
}
