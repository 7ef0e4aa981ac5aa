/*
 * Every second, shows the first down sprite and then the second one half a second later, making a
 * two-frame loop; disabling the object destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScissorAnim : MonoBehaviour {

	public Sprite[] DownSprite;
    // Use this for initialization
    void Start () {
		InvokeRepeating("StartAnim",1f,1f);
    }
    void StartAnim()
    {
        StartCoroutine(ChangeSprite());
    }
    IEnumerator ChangeSprite()
	{
		// DownSprite needs at least two entries.
		GetComponent<Image>().sprite = DownSprite[0];
		yield return new WaitForSeconds(0.5f);
		
		GetComponent<Image>().sprite = DownSprite[1];
	}
	
    private void OnDisable()
    {
        Destroy(gameObject);
    }


}
