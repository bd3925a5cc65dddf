/*
 * Settings screen. On start, the toggles show the current sound and music flags, and the camera's
 * music source is set from those flags at full volume. Flipping a toggle updates the shared
 * GameData flag, applies it, and saves it as 1 or 0 under SoundValue or BgmValue in PlayerPrefs.
 */
using UnityEngine;

public class SettingControl : MonoBehaviour
{
    public tk2dUIToggleButton soundToggle;
    public tk2dUIToggleButton musicToggle;

    // Use this for initialization
    void Start()
    {
        if (soundToggle != null)
        {
            soundToggle.IsOn = GameData.isOnSound;
        }

        if (musicToggle != null)
        {
            musicToggle.IsOn = GameData.isOnBgm;
        }

        // Background music volume is reset to 1 each time this screen starts.
        GameData.bgmValue = 1.0f;
        Camera.main.GetComponent<AudioSource>().mute = !GameData.isOnBgm;
        Camera.main.GetComponent<AudioSource>().volume = GameData.bgmValue;
    }

    public void OnBack()
    {
        GameData.LoadStartSurface();
    }

    private void SaveBgmSetting()
    {
        if (GameData.isOnBgm)
        {
            PlayerPrefs.SetInt("BgmValue", 1);
        }
        else
        {
            PlayerPrefs.SetInt("BgmValue", 0);
        }
    }
    private void SaveSoundSetting()
    {
        if (GameData.isOnSound)
        {
            PlayerPrefs.SetInt("SoundValue", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SoundValue", 0);
        }
    }

    public void ToggleSoundState(tk2dUIToggleButton evt)
    {
        GameData.SetSound(evt.IsOn);

        SaveSoundSetting();
    }

    public void ToggleMusicState(tk2dUIToggleButton evt)
    {
        GameData.isOnBgm = evt.IsOn;
        Camera.main.GetComponent<AudioSource>().mute = !evt.IsOn;

        SaveBgmSetting();
    }
}
