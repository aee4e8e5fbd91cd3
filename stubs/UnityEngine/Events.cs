// Stand-in for the Unity engine: UnityEvent. Listeners added at run time, and persistent calls that
// a scene or prefab keeps (they follow Instantiate to the copy).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    internal class PersistentCall
    {
        public Object target;
        public string method;
        public object[] args;
    }

    public abstract class UnityEventBase
    {
        internal readonly List<PersistentCall> persistentCalls = new List<PersistentCall>();

        protected void InvokePersistent(params object[] eventArgs)
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.target == null) continue;
                object[] args = call.args != null && call.args.Length > 0 ? call.args : eventArgs;
                if (Engine.HasMethod(call.target, call.method, args.Length)) Engine.Send(call.target, call.method, args);
                else Engine.Send(call.target, call.method);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}
