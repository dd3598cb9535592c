// Stand-in for the Unity engine: the UI components and UnityEvent, holding what the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToList()) call();
        }

        /// <summary>A copy whose listeners on mapped objects call the mapped objects.</summary>
        internal UnityEvent Copy(IDictionary<object, object> map) => new UnityEvent
        {
            listeners = listeners.Select(call => call.Target != null && map.TryGetValue(call.Target, out var target)
                ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method) : call).ToList()
        };
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
