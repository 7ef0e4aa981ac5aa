/*
 * Base for touchable UI items. Pointer down, up, enter and exit each go through a virtual Touch
 * method that stores the matching Item_Touch_Events value and then raises two events. The
 * per-instance ItemTouchEvents receives the pointer data, and the static itemTouched receives the
 * item itself. Subclasses that override a Touch method must call the base version to keep both
 * events firing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



namespace Z
{
    public class Item : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public event Action<PointerEventData, Item_Touch_Events> ItemTouchEvents;
        /// <summary>
        /// Because this event is static, a listener hears every Item, and it stays referenced until
        /// it unsubscribes.
        /// </summary>
        public static event Action<Item, Item_Touch_Events> itemTouched;

        protected Image _itemImage;

        protected Item_Touch_Events _itemTouchState;

        protected virtual void Awake()
        {
            // This is null when the object has no Image.
            _itemImage = gameObject.GetComponent<Image>();
        }

        protected virtual void TouchBegin(PointerEventData eventData)
        {
            _itemTouchState = Item_Touch_Events.OnTouchStart;    
            EventCaller(eventData);
        }

        protected virtual void TouchEnd(PointerEventData eventData)
        {
            _itemTouchState = Item_Touch_Events.OnTouchEnd;
            EventCaller(eventData);
        }

        protected virtual void TouchEnter(PointerEventData eventData)
        {
            _itemTouchState = Item_Touch_Events.OnTouchEnter;
            EventCaller(eventData);
        }

        protected virtual void TouchExit(PointerEventData eventData)
        {
            _itemTouchState = Item_Touch_Events.OnTouchExit;
            EventCaller(eventData);
        }

        /// <summary>
        /// The instance event fires first and the static one second, both with the state that was
        /// just stored.
        /// </summary>
        private void EventCaller(PointerEventData eventData)
        {
            if (ItemTouchEvents != null)
                ItemTouchEvents(eventData, _itemTouchState);

            if (itemTouched != null)
                itemTouched(this, _itemTouchState);
        }



        public void OnPointerDown(PointerEventData eventData)
        {
            TouchBegin(eventData);       
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            TouchEnd(eventData);  

        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            TouchEnter(eventData);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            TouchExit(eventData);
        }
    }


}
