/*
 * Plays music and effects through its own audio sources, making any source not set in the
 * inspector. Music loops from Awake, with its mute taken from UserPrefs.isMusic at that moment.
 * Each effect goes through PlayEffect, which checks UserPrefs.isSound on every call. The mute
 * states act on the sources separately from those flags.
 */
using UnityEngine;

/// <summary>
/// Plays the game's music and effects. The clips are set in the inspector; the sources are made when
/// missing. Effects play only while UserPrefs.isSound.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager> {
    public AudioClip music;
    public AudioClip buttonClickSound;
    public AudioClip applauseSound;
    public AudioClip levelFailSound;
    public AudioClip cutSound;
    public AudioClip swipeSound;
    public AudioClip stitchSound;
    public AudioClip iceSound;
    public AudioClip shockSound;
    public AudioClip laserSound;

    public AudioSource musicSource;
    public AudioSource effectsSource;
    public AudioSource vehicleEngineSoundSource;

    void Awake() {
        if (!musicSource) {
            musicSource = gameObject.AddComponent<AudioSource>();
        }
        if (!effectsSource) {
            effectsSource = gameObject.AddComponent<AudioSource>();
        }
        if (!vehicleEngineSoundSource) {
            vehicleEngineSoundSource = gameObject.AddComponent<AudioSource>();
        }
        // isMusic is read only here, and later changes arrive as MUTEMUSIC or UNMUTEMUSIC.
        musicSource.mute = !UserPrefs.isMusic;
        musicSource.loop = true;
        musicSource.clip = music;
        // The music plays even while muted, so unmuting makes it heard at once without a restart.
        musicSource.Play();
    }

    public void ChangeState(GameManager.SoundState soundState) {
        switch (soundState) {
            case GameManager.SoundState.BUTTONCLICKSOUND:
                PlayEffect(buttonClickSound);
                break;
            case GameManager.SoundState.APPLAUSESOUND:
                // On the effects source itself, so that StopLevelCompleteSound can stop it.
                if (UserPrefs.isSound) {
                    effectsSource.clip = applauseSound;
                    effectsSource.Play();
                }
                break;
            case GameManager.SoundState.LEVELFAILSOUND:
                PlayEffect(levelFailSound);
                break;
            case GameManager.SoundState.MUTEMUSIC:
                musicSource.mute = true;
                break;
            case GameManager.SoundState.UNMUTEMUSIC:
                musicSource.mute = false;
                break;
            case GameManager.SoundState.MUTESOUND:
                effectsSource.mute = true;
                break;
            case GameManager.SoundState.UNMUTESOUND:
                effectsSource.mute = false;
                break;
        }
    }

    /// <summary>
    /// PlayOneShot leaves effectsSource.clip as it was, so effects can overlap the applause without
    /// replacing it.
    /// </summary>
    void PlayEffect(AudioClip clip) {
        if (UserPrefs.isSound) {
            effectsSource.PlayOneShot(clip);
        }
    }

    public void PlayCutSound() { PlayEffect(cutSound); }
    public void PlaySwipeSound() { PlayEffect(swipeSound); }
    public void PlayStitchSound() { PlayEffect(stitchSound); }
    public void PlayIceSound() { PlayEffect(iceSound); }
    public void PlayShockSound() { PlayEffect(shockSound); }
    public void PlayLaserSound() { PlayEffect(laserSound); }

    /// <summary>
    /// Stops whatever clip was started with Play on the effects source, such as the applause.
    /// </summary>
    public void StopLevelCompleteSound() {
        effectsSource.Stop();
    }
}
