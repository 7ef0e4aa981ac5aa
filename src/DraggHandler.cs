/*
 * Moves a UI tool with the pointer: an ordinary tool is carried through the event system's drag
 * callbacks, while a laser tool tracks the mouse every frame and plays a sprite animation when
 * clicked. The static beingDragged field marks which object is under a drag, so Update moves only
 * that one. OnBeginDrag records the start position and stops the CanvasGroup blocking raycasts,
 * letting targets beneath receive the pointer. OnEndDrag restores that and then either returns the
 * tool or centres it in a new parent. The AnimPlay coroutine sets isAnimationPlaying, which holds
 * the laser still while its frames play.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraggHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Shared by every instance: the last tool to begin a drag overwrites it, and any tool ending a
    /// drag clears it to null.
    /// </summary>
    public static GameObject beingDragged;

    [HideInInspector] public Vector3 startPosition;
    private Transform prevParent;
    // Laser
    public bool isLaser;
    public GameObject effect;
    private float nextTimeOfEffect;
    public float LifeTimeOfeffect = 0.5f;
    public Sprite[] laserAnim;
    public static bool CanClickNext = true;
    public Vector3 DragOffset;
    public float Wait;
    public Vector3 offset;
    private bool isAnimationPlaying;

    /// <summary>
    /// A laser follows the pointer every frame and stays still while its animation plays; another
    /// tool follows it only while it is dragged, so a tool that no slot took stays where it returned.
    /// </summary>
    private void Update()
    {
        
        if (isLaser)
        {
            if (!isAnimationPlaying)
            {
                transform.position = Input.mousePosition + DragOffset;

            }
        }
        else if (beingDragged == gameObject)
        {
            transform.position = Input.mousePosition;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
      
        beingDragged = gameObject;
        startPosition = transform.position;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
        // Recorded on each drag frame, so OnEndDrag can tell whether the tool was reparented after
        // the last frame of the drag.
        prevParent = transform.parent;
        // Throttles spawning: with LifeTimeOfeffect at 0.5, a drag spawns at most one effect every
        // half second, placed 50 units nearer on z.
        if (effect && Time.time > nextTimeOfEffect)
        {
            nextTimeOfEffect = Time.time + LifeTimeOfeffect;
            Instantiate(effect, transform.position+new Vector3(0f,0f,-50f), transform.rotation);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
     
        beingDragged = null;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        if (transform.parent != null)
        {
            // An unchanged parent means no target accepted the tool, so it goes back to where the
            // drag began; a new parent gets the tool centred at its local origin.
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
    public void OnLaserPointerClick()
    {
        // A click is ignored while frames are playing, so the animation cannot restart midway.
        if (isLaser && !isAnimationPlaying)
        {
            transform.position = Input.mousePosition+ DragOffset;
            Debug.Log("Laser");
            StartCoroutine("AnimPlay");
        }
    }

    private System.Collections.IEnumerator AnimPlay()
    {
          if (!isAnimationPlaying)
            {
                SingeltonBase<SoundManager>.Instance.PlayLaserSound();
                isAnimationPlaying = true;
                foreach (var item in laserAnim)
                {
                    GetComponent<Image>().sprite = item;
                    // Each frame waits 0.01 s, so the length of laserAnim sets the animation time.
                    yield return new WaitForSeconds(0.01f);
                }
                isAnimationPlaying = false;
            }
            Debug.Log("Can Play Next");
            CanClickNext = false;
    }
}
