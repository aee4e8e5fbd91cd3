using System;
using System.Collections.Generic;

namespace EvtaRio.Library
{
    /// <summary>
    /// Static listeners per event type. A subclass such as PetEventCenter shares the same lists.
    /// </summary>
    public class EventCenter<TEvent, TData>
    {
        static Dictionary<TEvent, List<Action<TData>>> dictListeners = new Dictionary<TEvent, List<Action<TData>>>();

        public static void AddListener(TEvent type, Action<TData> listener)
        {
            List<Action<TData>> listeners;
            if (!dictListeners.TryGetValue(type, out listeners))
            {
                listeners = new List<Action<TData>>();
                dictListeners.Add(type, listeners);
            }
            listeners.Add(listener);
        }

        /// <summary>
        /// Removes one registration of the listener; one that was never added is ignored.
        /// </summary>
        public static void RemoveListener(TEvent type, Action<TData> listener)
        {
            List<Action<TData>> listeners;
            if (dictListeners.TryGetValue(type, out listeners))
            {
                listeners.Remove(listener);
            }
        }

        /// <summary>
        /// Calls the listeners in the order they were added. A copy is walked, so a listener may
        /// add or remove listeners while it runs.
        /// </summary>
        public static void Notify(TEvent type, TData data)
        {
            List<Action<TData>> listeners;
            if (!dictListeners.TryGetValue(type, out listeners))
            {
                return;
            }
            foreach (Action<TData> listener in listeners.ToArray())
            {
                listener(data);
            }
        }
    }
}
