using UnityEngine;

public class TriggerAfterHits : MonoBehaviour
{
    public int noOfHits = 1;

    private int totalHits;

    public CutAndWoundManager.CutAndWoundEvent OnHitsCompeleted;

    bool isDone =false;

    public GameObject CurrentWound;

    public GameObject NextWound;

    private void Awake()
    {
        totalHits = noOfHits;
    }

    /// <summary>
    /// The sound plays on every hit. Completion fires on the hit that brings totalHits to zero, so
    /// noOfHits = 1 needs one hit; isDone keeps it from firing again.
    /// </summary>
    public void Hit()
    {
        SingeltonBase<SoundManager>.Instance.PlayIceSound();    
        totalHits--;
        if (!isDone && totalHits == 0)
        {
            isDone = true;
            OnHitsCompeleted.Invoke(0);
            Debug.Log("Section Completed");
            if(CurrentWound)
              CurrentWound.SetActive(false);
            if (NextWound)
                NextWound.SetActive(true);
        }
    }
    
    
}
