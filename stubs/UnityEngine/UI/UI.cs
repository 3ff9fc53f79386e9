// Stand-in for Unity's UI and event system: components that hold their values, and events that call their listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();

        /// <summary>
        /// A copy whose listeners bound to remapped objects are bound to their counterparts.
        /// </summary>
        internal UnityEventBase CloneWith(Func<object, object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            // Every listener is carried over, including those added by AddListener, while Unity's
            // Instantiate copies only the listeners saved with the object.
            copy.listeners = listeners.Select(d => remap(d.Target) == d.Target ? d : Delegate.CreateDelegate(d.GetType(), remap(d.Target), d.Method)).ToList();
            return copy;
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        protected void Each<T>(Action<T> call) where T : Delegate
        {
            foreach (T d in listeners.ToArray())
                call(d);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { Each<UnityAction>(d => d()); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { Each<UnityAction<T0>>(d => d(arg0)); }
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
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();
        float min, max = 1, current;

        public float minValue
        {
            get { return min; }
            set { min = value; this.value = current; }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; this.value = current; }
        }

        /// <summary>
        /// Clamped to minValue..maxValue; a change calls onValueChanged.
        /// </summary>
        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, min, max);
                if (v == current)
                    return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        /// <summary>
        /// This is a plain field that scrolls nothing, while Unity's property moves the content to
        /// match.
        /// </summary>
        public float horizontalNormalizedPosition;
    }

    public class HorizontalLayoutGroup : Behaviour
    {
        public float spacing;
    }
}
