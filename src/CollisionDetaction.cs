/*
 * Acts as a drop target. When a tool object enters its trigger, the tool's exact name decides
 * which images to swap and which manager call to make, and for most tools CuttingPanelManager's
 * current state must match too. Most branches then deactivate this target so it reacts once. In
 * the retractor and rod pairs, the first branch switches on a second object (refractor2, rod2)
 * that the second branch hides again. The scissors branch keeps the object alive to run a timed
 * sprite sequence that ends the step and hides the parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollisionDetaction : MonoBehaviour {
    public Sprite[] cuttOpeningSprites;
    public Sprite[] drillSprites;
    public Sprite[] appendixCuttingSprites;

    public GameObject refractor2;
    public GameObject appendixCuttingPanel;

    public GameObject refractor1Image;
    public GameObject refractor2Image;
    public GameObject cuttingImage;
    public GameObject rod1Image;
    public GameObject rod2Image;
    public GameObject rod2;
    public GameObject scssorImage;
    public Image animShow;
    public Image apendixShow;

    public GameObject[] drillButtons;
    public GameObject[] screwButtons;

    public GameObject Tutorial;
    /// <summary>
    /// Any entry, whether it matches a tool or not, hides the tutorial.
    /// </summary>
    private void OnTriggerEnter ( Collider other ) {
        if ( Tutorial )
            Tutorial.SetActive( false );
        Debug.Log( other.gameObject.name );
        if ( other.gameObject.name == "Scalpel" && CuttingPanelManager.Instance.taskState == CuttingPanelManager.States.Cutting ) {
            other.gameObject.SetActive( false );
            CuttingPanelManager.Instance.ActiveItem( 0 );
            this.gameObject.SetActive( false );
        }
        else if ( other.gameObject.name == "Retractor" && CuttingPanelManager.Instance.taskState == CuttingPanelManager.States.CuttOpening ) {
            refractor1Image.SetActive( true );
            CuttingPanelManager.Instance.ActiveItem( 0 );
            refractor2.SetActive( true );
            this.gameObject.SetActive( false );

        }
        else if ( other.gameObject.name == "Retractor1" && CuttingPanelManager.Instance.taskState == CuttingPanelManager.States.CuttOpening ) {
            refractor2Image.SetActive( true );
            CuttingPanelManager.Instance.ActiveItem( 1 );
            refractor2.SetActive( false );
            this.gameObject.SetActive( false );
            animShow.gameObject.SetActive( false );
            refractor2Image.SetActive( false );
            refractor1Image.SetActive( false );
            cuttingImage.SetActive( false );

        }

        else if ( other.gameObject.name == "Scissors" && CuttingPanelManager.Instance.taskState == CuttingPanelManager.States.Scissors ) {
            // Only the image is hidden, not the GameObject, because deactivating it would stop the
            // coroutine started below before the step ends.
            this.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
            scssorImage.SetActive( true );
            other.gameObject.SetActive( false );
            StartCoroutine( AnimPlayDelayAppendix() );

        }
        else if ( other.gameObject.name == "Drill" && CuttingPanelManager.Instance.taskState == CuttingPanelManager.States.Scissors ) {
            CuttingPanelManager.Instance.medicEquipments[ 2 ].SetActive( false );

            foreach ( var item in drillButtons ) {
                item.SetActive( true );
            }
            this.gameObject.SetActive( false );

        }
        else if ( other.gameObject.name == "Rod" ) {
            rod1Image.SetActive( true );
            CuttingPanelManager.Instance.ActiveItem( 0 );
            rod2.SetActive( true );
            other.gameObject.SetActive( false );
            this.gameObject.SetActive( false );
        }
        else if ( other.gameObject.name == "Rod1" ) {
            rod2Image.SetActive( true );
            rod2.SetActive( false );
            CuttingPanelManager.Instance.EndTask();
            this.gameObject.SetActive( false );
        }
        else if ( other.gameObject.name == "Screw" ) {
            CuttingPanelManager.Instance.medicEquipments[ 5 ].SetActive( false );

            foreach ( var item in screwButtons ) {
                item.SetActive( true );
            }
            this.gameObject.SetActive( false );

        }
    }

    /// <summary>
    /// Same pattern for the cut-opening sprites, at 0.05 seconds each.
    /// </summary>
    IEnumerator AnimPlayDelay () {
        foreach ( Sprite spr in cuttOpeningSprites ) {

            animShow.sprite = spr;
            yield return new WaitForSeconds( 0.05f );
        }
        CuttingPanelManager.Instance.EndTask();
    }

    /// <summary>
    /// Steps through the sprites at 0.5 seconds each, so six sprites take three seconds before
    /// EndTask; deactivating the parent last also hides this object.
    /// </summary>
    IEnumerator AnimPlayDelayAppendix () {
        foreach ( Sprite spr in appendixCuttingSprites ) {

            apendixShow.sprite = spr;
            yield return new WaitForSeconds( 0.5f );
        }
        CuttingPanelManager.Instance.EndTask();
        transform.parent.gameObject.SetActive( false );
    }
}
