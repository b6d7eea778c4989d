using UnityEngine;

/// <summary>
/// Plays the background music and the button click through the AudioSource on its object, as the
/// settings allow.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioClip MusicStyle1;
    public AudioClip MusicStyle2;
    public AudioClip ButtonClick;

    private AudioSource audioSource;

    void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays the clip of the chosen style, looping, and switches clips when the style changed; does
    /// nothing while music is off.
    /// </summary>
    public void PlayBackgroundMusic()
    {
        if (SettingsManager.Instance.IsMusicOn)
        {
            audioSource.clip = SettingsManager.Instance.MusicStyle == 2 ? MusicStyle2 : MusicStyle1;
            audioSource.loop = true;
            audioSource.Play();
        }
    }

    public void StopBackgroundMusic()
    {
        audioSource.Stop();
    }

    public void PlayButtonClickSound()
    {
        if (SettingsManager.Instance.IsSoundsOn)
        {
            audioSource.PlayOneShot(ButtonClick);
        }
    }
}
