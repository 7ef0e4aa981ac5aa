/*
 * Acts as a stitch slot. When something is dropped on an empty slot,
 * DragHandlerStitching.beingDragged becomes its child, the slot's StitchingWound runs Stitch, and
 * nextStitch is activated.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemToBePlacedStitching : MonoBehaviour,IDropHandler {

    public GameObject item
    {
        get
        {
            // The slot counts as filled once it has any child, so later drops onto it are ignored.
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }

    public GameObject nextStitch;

    public void OnDrop(PointerEventData eventData)
    {
        if (!item)
        {
            DragHandlerStitching.beingDragged.transform.SetParent(transform);
            GetComponent<StitchingWound>().Stitch();

            if (nextStitch)
                nextStitch.SetActive(true);
        }
    }
}
