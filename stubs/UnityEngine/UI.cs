// Stand-in for Unity's UI and event types (not rebuilt here): components that hold what the game
// shows, and events with runtime listeners and the persistent ones a scene wires.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal List<(Object target, MethodInfo method, object[] args)> persistentCalls = new List<(Object, MethodInfo, object[])>();

        protected readonly List<UnityAction> calls = new List<UnityAction>();

        /// <summary>Removes the listeners added at run time; the scene's persistent ones stay.</summary>
        public void RemoveAllListeners() { calls.Clear(); }

        /// <summary>A copy for an instantiated object: persistent calls pointed at the clones, no run-time listeners.</summary>
        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistentCalls = persistentCalls
                .Select(c => (map.TryGetValue(c.target, out var mapped) ? mapped : c.target, c.method, c.args)).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (var call in persistentCalls.ToList())
                if (call.target != null) call.method.Invoke(call.target, call.args);
            foreach (var call in calls.ToList()) call();
        }
    }
}

namespace UnityEditor.Events
{
    /// <summary>What the editor does when a scene wires an event to a script's method.</summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEventBase unityEvent, UnityAction call)
        {
            unityEvent.persistentCalls.Add(((UnityEngine.Object)call.Target, call.Method, new object[0]));
        }

        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument)
        {
            unityEvent.persistentCalls.Add(((UnityEngine.Object)call.Target, call.Method, new object[] { argument }));
        }

        public static void AddStringPersistentListener(UnityEventBase unityEvent, UnityAction<string> call, string argument)
        {
            unityEvent.persistentCalls.Add(((UnityEngine.Object)call.Target, call.Method, new object[] { argument }));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;
    }
}
