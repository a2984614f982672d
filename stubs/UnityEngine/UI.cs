// Stand-in for the engine's UI packages (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// the widgets keep their state and raise their events as the engine's do; drawing and the event
// system's pointer routing are not rebuilt, so a caller hands events to the handlers itself.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnRectTransformDimensionsChange()
        {
        }
    }

    public class EventSystem : UIBehaviour
    {
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    /// <summary>Each handler does nothing until a subclass overrides it.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnDrop(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        private Material materialValue;

        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>Without one set, the graphic makes its own default material.</summary>
        public Material material
        {
            get
            {
                if (materialValue == null)
                {
                    materialValue = new Material(Shader.Find("UI/Default"));
                }
                return materialValue;
            }
            set { materialValue = value; }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
    }

    public class Outline : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }

    public struct SpriteState
    {
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>
        /// Unity's check also needs every enclosing CanvasGroup to allow interaction; canvas groups
        /// are not consulted in this stub.
        /// </summary>
        protected bool IsInteractable() { return interactable && isActiveAndEnabled; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>A click on an active, interactable button invokes onClick.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // eventData is ignored, so any pointer button clicks the button here, unlike Unity,
            // which reacts only to the left button.
            if (IsInteractable())
            {
                onClick.Invoke();
            }
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool isOnValue;
        private ToggleGroup groupValue;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public ToggleGroup group
        {
            get { return groupValue; }
            set
            {
                // The toggle is added to the group's list only when it is on, and an old group's
                // list keeps it; Unity registers it with the new group either way and unregisters
                // it from the old one.
                groupValue = value;
                if (value != null && isOnValue)
                {
                    value.NotifyToggleOn(this);
                }
            }
        }

        /// <summary>A change fires onValueChanged; in a group, turning on turns the others off.</summary>
        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue == value)
                {
                    return;
                }
                isOnValue = value;
                if (value && groupValue != null)
                {
                    groupValue.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>A click flips the toggle, but one in a group cannot be switched off.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            // The pointer button is not checked here, unlike Unity, which toggles only on a left
            // click, and groups here have no allowSwitchOff option to let the last toggle turn
            // off.
            if (IsInteractable() && !(isOnValue && groupValue != null))
            {
                isOn = !isOn;
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        private readonly List<Toggle> toggles = new List<Toggle>();

        internal void NotifyToggleOn(Toggle toggle)
        {
            if (!toggles.Contains(toggle))
            {
                toggles.Add(toggle);
            }
            foreach (var other in toggles.ToArray())
            {
                if (other != toggle && other.group == this)
                {
                    other.isOn = false;
                }
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = string.Empty;
    }
}
