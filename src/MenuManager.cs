using UnityEngine;

/// <summary>
/// Shows one menu at a time, each the prefab "MenusNew/&lt;name&gt;".
/// </summary>
public class MenuManager : SingeltonBase<MenuManager> {
    GameObject currentMenu;
    string currentMenuName;
    string previousMenuName;

    public void ShowMenu(string menuName) {
        if (currentMenu) {
            Destroy(currentMenu);
        }
        previousMenuName = currentMenuName;
        currentMenuName = menuName;
        currentMenu = (GameObject)Instantiate(Resources.Load("MenusNew/" + menuName));
    }

    /// <summary>
    /// Goes back to the menu shown before the current one.
    /// </summary>
    public void SwitchPreviousMenu() {
        if (previousMenuName != null) {
            ShowMenu(previousMenuName);
        }
    }
}
