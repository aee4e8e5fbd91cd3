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

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>
        /// Only persistent calls run here, because this stub's UnityEvent&lt;T0&gt; keeps no
        /// run-time listeners, while Unity's UnityEvent&lt;T0&gt; also calls those added with
        /// AddListener.
        /// </summary>
        public void Invoke(T0 arg0) { InvokePersistent(arg0); }
    }
}
