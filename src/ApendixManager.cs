/*
 * Shows an ordered list of panels one at a time and, once the list is used up, the end panel; the
 * task managers' EndTest advances it through a lazily found shared instance.
 */
using UnityEngine;

public class ApendixManager : MonoBehaviour {
    public GameObject[] panels;
    public GameObject gameEndPanel;
    public GameObject DummyPanel;

    public static ApendixManager _instance;
    public static ApendixManager Instance {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ApendixManager>();
            }
            return _instance;
        }
    }

    int currentPanel;
    public void CheckNextPanel () {
        panels[ currentPanel ].SetActive( false );
        currentPanel++;


        // With three panels, the third call raises the index to 3, so the end panel is shown
        // instead of a fourth entry.
        if ( currentPanel >= panels.Length ) {
            gameEndPanel.SetActive( true );
            if ( DummyPanel )
                DummyPanel.SetActive( true );
        }
        else {
            panels[ currentPanel ].SetActive( true );
        }



    }

    public void StartSurgery () {
        panels[ currentPanel ].SetActive( true );
    }
    public void LevelEnd()
    {
        Debug.Log("End Level");
        LevelManager.Instance.levelCompleted();
        
    }

}
