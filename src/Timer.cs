using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's time down while its text on the timer HUD is shown; at zero the level fails.
/// </summary>
public class Timer : MonoBehaviour {
    public Text timerText;
    public float levelTime = 120f;
    public bool stop;
    float timeLeft;

    void Awake() {
        ResetTimer();
    }

    void Update() {
        if (stop || !timerText.gameObject.activeInHierarchy) {
            return;
        }
        timeLeft = Mathf.Max(0f, timeLeft - Time.deltaTime);
        int seconds = Mathf.CeilToInt(timeLeft);
        timerText.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
        if (timeLeft == 0f) {
            stop = true;
            LevelManager.Instance.levelFailed();
        }
    }

    /// <summary>
    /// The whole seconds left become the time bonus.
    /// </summary>
    public void Stop_Timer() {
        stop = true;
        UserPrefs.timeBonus = Mathf.FloorToInt(timeLeft);
    }

    public void ResetTimer() {
        timeLeft = levelTime;
        stop = false;
    }
}
