/*
 * Extends the draggable item so it swaps to an action sprite while touching a collider with a
 * given tag. The trigger callbacks set _actionState, and the pointer start and drag overrides read
 * it to apply _ActionStateImage as an override sprite. Leaving the collider clears that sprite.
 * ActionItemOnTrigger also pauses its Animator while touched and, on release, re-enables it and
 * sends the item back to its origin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Z {
    public class ActionItem : DragableItem {
        #region Variables

        public Sprite _ActionStateImage;
        public ActionState _actionState;
        ItemAnimationHelper _AnimationHelper;

        public string _OtherItemTag = string.Empty;

        protected virtual ItemAnimationHelper AnimationHelper {
            get {
                return _AnimationHelper;
            }

            set {
                _AnimationHelper = value;
            }
        }

        #endregion
        #region Unity Methods
        private void Awake() {
            base.Awake();

        }

        public void OnTriggerEnter2D(Collider2D other) {

            Debug.Log(" Triggered " + gameObject.name + " with " + other.name);

            // Only the tag set in the inspector counts, and leaving that collider sets the item
            // back to idle and clears the action sprite.
            if (other.tag == _OtherItemTag) {
                _actionState = ActionState.inAction;

            }
        }
        public void OnTriggerExit2D(Collider2D other) {
            if (other.tag == _OtherItemTag) {
                _actionState = ActionState.idle;
                _itemImage.overrideSprite = null;

            }
        }
        #endregion
        #region Implementation
        /// <summary>
        /// The sprite is applied on press as well as on drag, so an item already over its partner
        /// shows the action image at once.
        /// </summary>
        protected override void PointerStart() {
            base.PointerStart();
            if (_actionState == ActionState.inAction) {
                _itemImage.overrideSprite = _ActionStateImage;

            }
        }
        protected override void PointerDragged() {
            base.PointerDragged();
            if (_actionState == ActionState.inAction) {
                _itemImage.overrideSprite = _ActionStateImage;
            }

            // Any Animator on the item receives its "reset" trigger on every drag update.
            if (gameObject.GetComponent<Animator>()) {

                gameObject.GetComponent<Animator>().SetTrigger("reset");
            }

        }
        protected override void PointerReleased() {
            base.PointerReleased();

        }
        protected override void ObjectBackToOrigin() {
            base.ObjectBackToOrigin();
        }
        protected override void TouchBegin(PointerEventData eventdata) {
            base.TouchBegin(eventdata);

        }
        #endregion


    }
    public class ActionItemOnTrigger : ActionItem {
        #region Unity Methods

        private void OnTriggerEnter2D(Collider2D other) {
            base.OnTriggerEnter2D(other);

        }

        #endregion
        #region Implementation

        /// <summary>
        /// The Animator stays disabled from touch start until TouchEnd turns it back on.
        /// </summary>
        protected override void TouchBegin(PointerEventData eventdata) {
            base.TouchBegin(eventdata);
            GetComponent<Animator>().enabled = false;
        }
        /// <summary>
        /// Turns the Animator back on and returns the item to its origin, so this item never stays
        /// where it is released.
        /// </summary>
        protected override void TouchEnd(PointerEventData eventdata) {
            base.TouchEnd(eventdata);
            GetComponent<Animator>().enabled = true;
            ObjectBackToOrigin();
        }
        #endregion

    }
}
