/*
 * Cycles the image through the sprite array every Animation_Rate seconds, wrapping at the end; the
 * first swap shows index 1, or index 0 when there is a single sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class GifBehavior : MonoBehaviour
{

    public Image image;

    public Sprite[] sprites;
    int Index = 0;

    public float Animation_Rate = 0.01f;
    // Use this for initialization
    void Start()
    {

        InvokeRepeating("AlterImage", Animation_Rate, Animation_Rate);
    }

    public void AlterImage()
    {
        Index++;
        Index %= sprites.Length;
        image.sprite = sprites[Index];
    }


}
