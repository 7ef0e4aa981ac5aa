/*
 * Holds HUD object references in a static instance, which is set by whichever copy ran Awake most
 * recently.
 */
using UnityEngine;

public class HUDManager : MonoBehaviour
{

    public static HUDManager instance;
    public GameObject Timer_Hud;
    public GameObject MessageBox;
    public Timer timer;
    void Awake()
    {
        instance = this;
    }
}
