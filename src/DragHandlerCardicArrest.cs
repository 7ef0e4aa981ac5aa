/*
 * Makes a UI object follow the pointer while it is dragged and publishes it through the static
 * beingDragged so drop slots can read it. On release the object either snaps into a new parent or
 * returns to where the drag started.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandlerCardicArrest : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
    public static GameObject beingDragged;
    [HideInInspector] public Vector3 startPosition;

    Transform prevParent;
    // Use this for initialization
    void Start() {

    }

    #region IBeginDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData) {
        beingDragged = gameObject;
        startPosition = transform.position;

    }

    #endregion

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData) {
        transform.position = Input.mousePosition;
        prevParent = transform.parent;

    }

    #endregion

    #region IEndDragHandler implementation

    /// <summary>
    /// Unity runs the drop handler before this. If a slot reparented the object, the parent differs
    /// from prevParent and the object centres in the slot; otherwise it goes back to startPosition.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData) {
        beingDragged = null;
        if (transform.parent != null) {
            if (transform.parent == prevParent) {
                transform.position = startPosition;
            }
            else {
                transform.localPosition = new Vector3(0, 0, 0);
            }
        }

    }

    #endregion
}
