// Stand-in for Unity's UI, Events and EventSystems (not Unity): UnityEvent listeners, pointer
// clicks and the uGUI components the game sets. Plain: nothing is laid out or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (UnityAction l in listeners.ToArray()) Engine.Guard(() => l()); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) Engine.Guard(() => l(arg0)); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
    public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Graphic : UIBehaviour { public Color color = Color.white; }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = string.Empty;
        public Font font;
        public TextAnchor alignment;
        public int fontSize = 14;
        public FontStyle fontStyle;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public Transition transition = Transition.ColorTint;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here and there is no interactable check. uGUI's Button
            // clicks only on the left button, and only while active and interactable.
            if (enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public class HorizontalLayoutGroup : UIBehaviour { }
    public class ContentSizeFitter : UIBehaviour { }
}

namespace UnityEngine.EventSystems
{
    using System.Collections.Generic;
    using UnityEngine.Events;

    public enum EventTriggerType { BeginDrag = 13, EndDrag = 15 }

    /// <summary>Runs the callbacks wired for a pointer event, as the inspector's EventTrigger does.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();

        /// <summary>
        /// Only begin-drag and end-drag entries can fire here, whereas Unity's EventTrigger runs
        /// entries for every event type.
        /// </summary>
        void Fire(EventTriggerType id, BaseEventData data) { foreach (Entry e in triggers) if (e.eventID == id) e.callback.Invoke(data); }
        public void OnBeginDrag(PointerEventData eventData) => Fire(EventTriggerType.BeginDrag, eventData);
        public void OnEndDrag(PointerEventData eventData) => Fire(EventTriggerType.EndDrag, eventData);
    }
}
