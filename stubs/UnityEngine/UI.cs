// Stand-in for Unity's UI: UnityEngine.UI (Graphic, Text, Image, Button, ScrollRect),
// UnityEngine.Events (UnityEvent) and UnityEngine.EventSystems (pointer clicks). Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A call set up in a scene: a method of a target object, by name, with an optional argument.
    /// Instantiate copies it with the target pointed at the clone; listeners added in code are not copied.</summary>
    [Serializable]
    public class PersistentCall
    {
        [SerializeField] internal Object target;
        [SerializeField] internal string method;
        [SerializeField] internal object argument;
    }

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<PersistentCall> _calls = new List<PersistentCall>();
        [NonSerialized] List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            _calls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in _calls.ToArray())
            {
                var m = call.target.GetType().GetMethod(call.method);
                m.Invoke(call.target, m.GetParameters().Length == 1 ? new[] { call.argument } : null);
            }
            foreach (UnityAction call in _listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public void SetNativeSize() { }
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public float verticalNormalizedPosition = 1f;
    }
}
