using System;
using UnityEngine;
using UnityEngine.EventSystems;

public enum DragDirection
{
    both,
    horizontal,
    vertical
}

/// <summary>
/// This class is used to drag and Drop the object on Transfromation
/// </summary>
public class IEventSystemItemDrag : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerEnterHandler, IPointerUpHandler, IDropHandler
{
   
    #region Events
    public event Action PointerStart;
    public event Action PointerDragged;
    public event Action PointerReleased;
    public event Action ObjectBackToOrigin;
    #endregion

	#region Public Variables
	
    public bool ReturnToOrigin;
    public float MoveBackSpeed = 1f;

    public RectTransform _CustomStartPosition;

    public DragDirection _DragDirection = DragDirection.both ;    
    public Vector3 _Offset = Vector3.zero;

    public RectTransform RectTransform
    {
        get { return _rectTransform; }
    }
    #endregion


    #region Private variables
    /// <summary>
    /// -1 means no pointer owns the drag; only the pointer that pressed may move the item.
    /// </summary>
    int _pointerId = -1;
    /// <summary>
    /// _startPosition is a local position; lastPosition is stored from the world position.
    /// </summary>
    private Vector3 _startPosition, lastPosition;
	bool moveBackToOrigin;
	Vector3 _positionToMove;
	RectTransform _rectTransform;
    public bool _drag;
    float interpolateValue;
    #endregion

    void Start()
    {
        // The home point is the local position at Start; SetOrigin and
        // SetItemCustomStartToCurrentPoint can replace it later.
        _startPosition = transform.localPosition;
        
        _rectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {

		// if RetrunToOrigin is Enabled
		if (moveBackToOrigin)
		{

			// if item is Already not on position then move slowly on dragged Position; a custom start,
			// when one is set, is the position it moves to
			if (transform.localPosition != (_CustomStartPosition != null ? _CustomStartPosition.localPosition : _startPosition))
			{
                // interpolateValue grows from 0 at each release, so the lerp factor reaches 1 after
                // about 1 / MoveBackSpeed seconds (1 s at speed 1).
                interpolateValue += MoveBackSpeed * Time.deltaTime;
                //Lerp position slowly after each frame
                if (_CustomStartPosition != null)
                {
                    transform.localPosition = Vector2.Lerp(transform.localPosition, _CustomStartPosition.localPosition, Mathf.Clamp01(interpolateValue));
                }

                else
                {
                    transform.localPosition = Vector2.Lerp(transform.localPosition, _startPosition, Mathf.Clamp01(interpolateValue));
                }

			}
			else
			{
				// get notify on Origin that this object back to origin position
				moveBackToOrigin = false;
				if (ObjectBackToOrigin != null)
					ObjectBackToOrigin();
			}
		}
    }

    //Triggers when user Touches the Item
    public void OnPointerDown(PointerEventData eventData)
    {

        // The offset shifts the item under the finger as soon as it is touched; OnPointerUp
        // removes it when there is no return.
        transform.localPosition = transform.localPosition + _Offset;
        _drag = true;
		moveBackToOrigin = false;
        _pointerId = eventData.pointerId;

		// notify for Pointer start event
		if (PointerStart != null)
			PointerStart();
    }


    public void OnDrag(PointerEventData eventData)
    {
        // Drag events from other touches are ignored while one pointer holds the item.
        if (_pointerId == eventData.pointerId)
        {
            DragWithOffset2(eventData);
        }
    }

    private void DragWithOffset(PointerEventData eventData)
    {
        transform.localPosition = new Vector3(eventData.position.x, eventData.position.y, 0) + _Offset;

    }

    private void DragWithOffset2(PointerEventData eventData)
    {

        if (!_drag)
            return;

        Vector3 worldPoint;

              
        // The screen point is projected onto the parent Canvas plane; if it misses, the item stays
        // where it is this frame.
        if (!RectTransformUtility.ScreenPointToWorldPointInRectangle(GetComponentInParent<Canvas>().GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out worldPoint))
        {
            return;
        }

        Vector3 targetPosition = new Vector3(worldPoint.x, worldPoint.y, 0) + _Offset;

        // On a locked axis the current world coordinate is kept, so the item moves only along the
        // free axis.
        if (_DragDirection == DragDirection.horizontal)
            targetPosition = new Vector3(targetPosition.x, transform.position.y, targetPosition.z);


        if (_DragDirection == DragDirection.vertical)
            targetPosition = new Vector3(transform.position.x, targetPosition.y, targetPosition.z);

        _rectTransform.position = targetPosition;


		Vector3[] corners = new Vector3[4];
		GetComponent<RectTransform>().GetWorldCorners(corners);
		bool allow = false;
        

        // set Item to last locaation if anywhere violate the boundry
		if (allow)
		{
			transform.localPosition = lastPosition;
	        
		}


		// Notify For Dragged Event
		if (PointerDragged != null)
			PointerDragged();

		lastPosition = transform.position;


    }

    public void OnPointerEnter(PointerEventData eventData)
    {
     
    }

    


    public void OnPointerUp(PointerEventData eventData)
    {
        if (ReturnToOrigin)
        {
			moveBackToOrigin = true;
            interpolateValue = 0f;
        }

        else
        {
            // Without a return the item stays where it was dropped, less the offset that was added
            // on pointer down.
            transform.localPosition = transform.localPosition-_Offset;
        }

        // notify for Poibter Released Event
		if (PointerReleased != null)
			PointerReleased();

        _pointerId = -1;
        
        _drag = false;
    }




    #region Public Functions
    public void OnDrop(PointerEventData eventData)
    {
    }

    /// <summary>
    /// PointerReleased fires before the position is reset, so listeners see the release first.
    /// </summary>
    public void SetItemToOrigin()
    {
		_drag = false;

		if (PointerReleased != null)
			PointerReleased();

        transform.localPosition = _startPosition;

    }

    public void SetItemCustomStartToCurrentPoint()
    {
        _startPosition = transform.localPosition;

    }

    public void SetOrigin( Transform _origin)
    {
        _startPosition = _origin.localPosition;
    }
    #endregion
}
