using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Z
{
    /// <summary>
    /// This class Hadle Event for Dragging and Droping Item on Canvas
    /// </summary>
    public class DragableItem : Item
    {

        public Sprite _normalSprite;
        public Sprite _selectedSprite;
        public Sprite _dragedSprite;

        [HideInInspector]
        public Item_Drag_State _dragState;


        /// <summary>
        /// this Event Catch when Drag State changed for Manage the Dragging State of Item
        /// </summary>
        public event Action<Item_Drag_State> DragStateChanged;


        [SerializeField]
        private bool _shouldMoveBack = true;

        public bool ShouldMoveBack
        {
            get
            {
                return _shouldMoveBack;
            }
            set
            {
                _shouldMoveBack = value;
				_dragComponent.ReturnToOrigin = value;
            }
        }

        IEventSystemItemDrag _dragComponent;     

        SortingLayer _sortinglayer;

        /// <summary>
        /// Item.Awake runs first so the base fields are set before the drag component is found or
        /// added below.
        /// </summary>
        protected void Awake()
        {
            base.Awake();

            // Adds the drag component when it is missing, so the getter that follows always finds
            // one and Awake leaves _dragComponent set.
            if (!GetComponent<IEventSystemItemDrag>())
            {
                gameObject.AddComponent<IEventSystemItemDrag>();
            }

            _dragComponent = GetComponent<IEventSystemItemDrag>();
            _dragComponent.MoveBackSpeed = 1;
            _dragComponent.ReturnToOrigin = _shouldMoveBack;
        }


        void Update()
        {

        }

        /// <summary>
        /// Handlers are added on every enable and removed on every disable, so one subscription
        /// stands at a time.
        /// </summary>
        void OnEnable()
        {
            // Subscribe for events for IEventSystemItemDragScript functions call for manage Item Drag
            _dragComponent.PointerStart += PointerStart;
            _dragComponent.PointerDragged += PointerDragged;
            _dragComponent.PointerReleased += PointerReleased;
            _dragComponent.ObjectBackToOrigin += ObjectBackToOrigin;

        }

        void OnDisable()
        {
            _dragComponent.PointerStart -= PointerStart;
            _dragComponent.PointerDragged -= PointerDragged;
            _dragComponent.PointerReleased -= PointerReleased;
            _dragComponent.ObjectBackToOrigin -= ObjectBackToOrigin;
        }



        protected virtual void PointerStart()
        {
            this._dragState = Item_Drag_State.OnOrigin;
            StateChanged();

        }

        protected virtual void PointerDragged()
        {
            this._dragState = Item_Drag_State.Draging;
            StateChanged();

        }


        /// <summary>
        /// Only a real drag with return enabled moves to MovingBack; a tap without dragging goes
        /// straight to OnOrigin.
        /// </summary>
        protected virtual void PointerReleased()
        {

            if (_dragState == Item_Drag_State.Draging && _shouldMoveBack)
                _dragState = Item_Drag_State.MovingBack;
            else
                _dragState = Item_Drag_State.OnOrigin;

            StateChanged();

           
        }

        protected virtual void ObjectBackToOrigin()
        {
            this._dragState = Item_Drag_State.OnOrigin;
            StateChanged();

        }



        //Disable Drag for Item for smooth dragging toolbox item
        public void PauseItem()
        {
            _dragComponent.enabled = false;
        }

        //Enable Drag for Item for smooth dragging  toolbox item
        public void ResumeItem()
        {
            _dragComponent.enabled = true;

        }


        public void StateChanged()
        {
            if (DragStateChanged != null)
                DragStateChanged(_dragState);
        }

        /// <summary>
        /// Snaps the item home and raises OnOrigin at once, without waiting for the lerp in the
        /// drag component.
        /// </summary>
        public void PlaceItemBackToOrigin()
        {
            _dragComponent.SetItemToOrigin();
            ObjectBackToOrigin();
        }

        public void SetOriginToCurrentPosition()
        {
            _dragComponent.SetItemCustomStartToCurrentPoint();
        }

        public void SetOrigin(RectTransform _origin)
        {
            _dragComponent.SetOrigin(_origin);
        }

        /// <summary>
        /// This offset is added on pointer down and on each drag position, and removed again on
        /// release when the item does not move back.
        /// </summary>
        public void SetTouchOffset(Vector3 m_offset)
        {
            _dragComponent._Offset = m_offset;
        }

        protected override void TouchBegin(PointerEventData eventdata)
        {
            base.TouchBegin(eventdata);    
  
        }



    }
}
