using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screens shown over the gameplay, each the prefab "MenusNew/&lt;name&gt;", and the HUD under them.
/// </summary>
public class SubMenusManager : SingeltonBase<SubMenusManager> {
    readonly List<GameObject> screens = new List<GameObject>();

    public void ShowScreen(string screenName) {
        screens.Add((GameObject)Instantiate(Resources.Load("MenusNew/" + screenName)));
    }

    public void CloseScreens() {
        foreach (GameObject screen in screens) {
            Destroy(screen);
        }
        screens.Clear();
    }

    /// <summary>
    /// The HUD is hidden by its canvas, so that its Timer stays findable and LevelManager can stop it.
    /// </summary>
    public void EnableHud() {
        if (HUDManager.instance) {
            HUDManager.instance.GetComponent<Canvas>().enabled = true;
        }
    }

    public void DisableHud() {
        if (HUDManager.instance) {
            HUDManager.instance.GetComponent<Canvas>().enabled = false;
        }
    }

    public void DestroyHud() {
        if (HUDManager.instance) {
            Destroy(HUDManager.instance.gameObject);
        }
    }
}
