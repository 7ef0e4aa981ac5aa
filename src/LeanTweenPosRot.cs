/*
 * Tweens a RectTransform toward a final position, rotation and/or scale over animTime, with each
 * kind switched on by its own flag. The tweens run at Start or whenever PlayTween is called. The
 * three LeanTweenType fields are passed to setLoopType, not setEase.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeanTweenPosRot : MonoBehaviour
{

    public bool isToRotate;
    public bool isToMove;
    public bool isToScale;

    public RectTransform gObject;

    public Vector3 finalPosition;
    public Vector3 finalRotation;
    public Vector3 finalScale;

    public float animTime;
    public LeanTweenType PositionTweenType;
    public LeanTweenType RotationTweenType;
    public LeanTweenType ScaleTweenType;

    public bool isPlayAtStart = true;

    // Use this for initialization
    void Start()
    {
        if (!isPlayAtStart)
            return;

        PlayTween();



    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayTween() {

        // Falls back to this object's own RectTransform when none is assigned.
        if (!gObject)
        {
            gObject = GetComponent<RectTransform>();
        }

        if (isToMove)
        {
            LeanTween.move(gObject, finalPosition, animTime).setLoopType(PositionTweenType);
        }
        if (isToRotate)
        {
            LeanTween.rotate(gObject, finalRotation, animTime).setLoopType(RotationTweenType);
        }
        if (isToScale)
        {
            LeanTween.scale(gObject, finalScale, animTime).setLoopType(ScaleTweenType);
        }
    }
}
