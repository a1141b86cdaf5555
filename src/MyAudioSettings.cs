using UnityEngine;

/// <summary>
/// The player's sound settings, 1 for on and 0 for off. PlaySound reads them from the prefs
/// "BackgroundSound" and "SFX", which the toggles here save.
/// </summary>
public static class MyAudioSettings
{
    public static int background = 1;            // background music on / off
    public static int soundEffects = 1;          // effects, engine and fly loops on / off

    public static int ToggleSaveBackgroundSoundSettings()
    {
        background = background == 1 ? 0 : 1;
        PlayerPrefs.SetInt("BackgroundSound", background);
        PlayerPrefs.Save();
        return background;
    }

    public static int ToggleSaveSoundEffectsSettings()
    {
        soundEffects = soundEffects == 1 ? 0 : 1;
        PlayerPrefs.SetInt("SFX", soundEffects);
        PlayerPrefs.Save();
        return soundEffects;
    }
}
