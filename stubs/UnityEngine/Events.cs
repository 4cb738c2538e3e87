// Stand-in for UnityEngine.Events: runtime listener lists; removal uses delegate equality, so a
// method group added twice is removed by the same method group.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        protected readonly List<UnityAction> listeners = new List<UnityAction>();

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.RemoveAll(l => l == call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                Engine.RunAs(call.Target as Component, () => call());
            }
        }
    }
}
