/*
 * Lets a UI object be dragged with the mouse and records it in the static beingDragged so a drop
 * target can reparent it. On release, the object snaps back to its start position if its parent is
 * unchanged; if its parent changed during the drag, it centres on the new parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandlerStitching : MonoBehaviour, IBeginDragHandler, IDragHandler,IEndDragHandler
{

    public static GameObject beingDragged;
    [HideInInspector]
    public Vector3 startPosition;

    Transform prevParent;
    public void OnBeginDrag(PointerEventData eventData)
    {
        beingDragged = gameObject;
        startPosition = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {        
        transform.position = Input.mousePosition;
        // prevParent is refreshed on every drag frame, so it still holds the parent from before a
        // drop handler reparents the object.
        prevParent = transform.parent;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        beingDragged = null;
        if (transform.parent != null)
        {
            if (transform.parent == prevParent)
            {
                transform.position = startPosition;
            }
            else
            {
                transform.localPosition = new Vector3(0, 0, 0);
            }
        } 
    }
}
