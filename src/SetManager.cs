using UnityEngine;

/// <summary>
/// Sensitivity and the sound and music switches, kept in PlayerPrefs.
/// </summary>
public class SetManager
{
    public static SetManager Instance;

    public float Sensitivity
    {
        get { return PlayerPrefs.GetFloat("Sensitivity", 1); }
        set { PlayerPrefs.SetFloat("Sensitivity", value); }
    }
    public bool SoundMute
    {
        get { return PlayerPrefs.GetInt("SoundMute", 0) == 1; }
        set { PlayerPrefs.SetInt("SoundMute", value ? 1 : 0); }
    }
    public bool MusicMute
    {
        get { return PlayerPrefs.GetInt("MusicMute", 0) == 1; }
        set { PlayerPrefs.SetInt("MusicMute", value ? 1 : 0); }
    }

    public void SetButtonSound()
    {
        AudioSourceManager.Instance.soundSource.mute = SoundMute;
    }
    /// <summary>
    /// Muted music stops; PlayBackGroundMusic starts it again once it is on.
    /// </summary>
    public void SetBackGroundMusic()
    {
        AudioSourceManager.Instance.musicSource.mute = MusicMute;
        if (MusicMute)
        {
            AudioSourceManager.Instance.musicSource.Stop();
        }
    }
}
