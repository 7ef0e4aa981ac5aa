// Stand-in for Unity's UI, events and event system (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// the components' state and callbacks, with no drawing and no raycasting. The host presses a button with
// onClick.Invoke(), moves a slider by setting value, and calls the handler interfaces itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent {
        readonly List<UnityAction> calls = new List<UnityAction>();
        /// <summary>
        /// Listeners can only be added here; Unity's UnityEvent also has RemoveListener and
        /// RemoveAllListeners.
        /// </summary>
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI {
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic {
        public Sprite sprite;
        public Sprite overrideSprite;
        float _fillAmount = 1;
        /// <summary>Held within 0..1, as Unity holds it.</summary>
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic {
        /// <summary>
        /// Starts as null here, unlike Unity, whose Text starts with an empty string.
        /// </summary>
        public string text { get; set; }
    }

    public class Selectable : MonoBehaviour {
        public bool interactable = true;
    }

    public class Button : Selectable {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public float minValue;
        public float maxValue = 1;
        public SliderEvent onValueChanged = new SliderEvent();
        float _value;
        /// <summary>Held within minValue..maxValue; onValueChanged is raised when it changes.</summary>
        public float value {
            get { return _value; }
            set {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : MonoBehaviour {
        public float verticalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData {
        public int pointerId;
        public Vector2 position;
        /// <summary>
        /// Always null in this stub; in Unity it is the camera of the raycast that registered the
        /// press.
        /// </summary>
        public Camera pressEventCamera { get { return null; } }
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
