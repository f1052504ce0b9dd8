// Stand-in for Unity's UI, event and input-event types: the widgets hold their state, the
// start presses them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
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
        public RectTransform rectTransform => (RectTransform)transform;
        /// <summary>
        /// No sprite gives size zero here, where Unity leaves the size unchanged.
        /// </summary>
        public void SetNativeSize() => rectTransform.sizeDelta = sprite ? sprite.size : Vector2.zero;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}
