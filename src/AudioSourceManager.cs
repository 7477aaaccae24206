using UnityEngine;

/// <summary>
/// One source for the looping music and one for the sounds; clips come from Resources/Sounds.
/// </summary>
public class AudioSourceManager : MonoBehaviour
{
    public static AudioSourceManager Instance;

    public AudioSource musicSource;
    public AudioSource soundSource;

    void Awake()
    {
        Instance = this;
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        soundSource = gameObject.AddComponent<AudioSource>();
        SetManager.Instance.SetButtonSound();
        SetManager.Instance.SetBackGroundMusic();
    }

    /// <summary>
    /// Keeps the music going when that clip already plays; silent while the music is muted.
    /// </summary>
    public void PlayBackGroundMusic(string name)
    {
        if (musicSource.mute || (musicSource.isPlaying && musicSource.clip.name == name))
        {
            return;
        }
        musicSource.clip = Resources.Load<AudioClip>("Sounds/" + name);
        musicSource.Play();
    }

    public void PlayButtonSound(string name)
    {
        soundSource.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + name));
    }

    public void PlayGameSound(string name)
    {
        PlayButtonSound(name);
    }
}
