using UnityEngine;

/// <summary>
/// Plays the scene's music; follows SoundsController's sound setting.
/// </summary>
public class LevelAudio : MonoBehaviour
{
    public enum Music
    {
        MainTheme
    }

    private static LevelAudio _instance;
    public static LevelAudio Instance
    {
        get
        {
            if (_instance)
            {
                return _instance;
            }

            _instance = FindObjectOfType<LevelAudio>();

            if (_instance == null)
            {
                GameObject go = new GameObject();
                _instance = go.AddComponent<LevelAudio>();
            }

            return _instance;
        }
    }

    public AudioClip MainTheme;

    /// <summary>
    /// Loops the theme; it starts muted when the player has turned sound off.
    /// </summary>
    public void PlayMusic(Music music)
    {
        AudioSource source = GetComponent<AudioSource>();
        // A LevelAudio made by Instance has no source and plays nothing.
        if (source == null)
            return;

        switch (music)
        {
            case Music.MainTheme:
                source.clip = MainTheme;
                break;
        }
        source.loop = true;
        source.mute = !SoundsController.Instance.SoundIsOn;
        if (source.clip != null)
            source.Play();
    }

    public void Mute()
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source != null)
            source.mute = true;
    }

    /// <summary>
    /// Stays muted while sound is off.
    /// </summary>
    public void UnMute()
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source != null && SoundsController.Instance.SoundIsOn)
            source.mute = false;
    }
}
