/*
 * Shows one panel of level buttons at a time, picked from how many levels are unlocked, and pages
 * between panels with a sliding tween. Start calls RefreshStatus, which sets currentPanel;
 * LeftPanel and RightPanel page from that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionMenuManager : MonoBehaviour
{
	public GameObject [] panels;
	public GameObject unlockAllBtn;
	public ScrollRect LevelsGrid;
	private int currentPanel;
	public bool SetPos = false;
	public float Pos;
	private int levelsPerPanel = 8;

	private void Start()
	{
		RefreshStatus();
		if(LevelsGrid!=null)
		{	
			if(UserPrefs.unlockLevelsArrays[0]>3)
				LevelsGrid.verticalNormalizedPosition = 0.7f;
			// This check runs after the one above, so more than 6 unlocked scrolls to the bottom,
			// since 0 is the bottom.
			if(UserPrefs.unlockLevelsArrays[0]>6)
				LevelsGrid.verticalNormalizedPosition = 0.0f;
		}
	}

	public void RefreshStatus()
	{
		// With 8 per panel, 8 unlocked gives (8-1)/8 = 0 and 9 gives 1, so a full panel's last
		// level stays on its own panel.
		int panel = (UserPrefs.unlockLevelsArrays[0]-1)/levelsPerPanel;
		currentPanel = panel;
		for(int i=0;i<panels.Length;i++){
			if(i == panel)
				panels[i].SetActive(true);	
			else
				panels[i].SetActive(false);
		}
    }
	public void Back()
	{
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		SingeltonBase<MenuManager>.Instance.SwitchPreviousMenu();
		
	}

	public void Shop()
	{
		Resources.UnloadUnusedAssets();
		SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
	}

    public void UnlockAllLevels()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.UNLOCKALLLEVELS);
    }

	public void LeftPanel()
	{
		panels[currentPanel].SetActive(false);
		// Going left from the first panel wraps to the last.
		currentPanel = (currentPanel==0) ? panels.Length-1 : currentPanel-1;
		panels[currentPanel].SetActive(true);
		// Resetting first makes MoveFrom slide the panel in from x = -700 to the centre.
		panels[currentPanel].transform.localPosition = new Vector3(0,0,0);
		iTween.MoveFrom(panels[currentPanel], iTween.Hash("x", -700, "time", 1.3f,"isLocal",true,"easeType", iTween.EaseType.easeOutCubic));	
	}

	public void RightPanel()
	{
		panels[currentPanel].SetActive(false);
		currentPanel = (currentPanel==panels.Length-1) ? 0 : currentPanel+1 ;
		panels[currentPanel].SetActive(true);
		panels[currentPanel].transform.localPosition = new Vector3(0,0,0);
		iTween.MoveFrom(panels[currentPanel], iTween.Hash("x", 700, "time", 1.3f,"isLocal",true,"easeType", iTween.EaseType.easeOutCubic));	
		
	}
	
}
