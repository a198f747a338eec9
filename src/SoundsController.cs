using UnityEngine;

/// <summary>
/// Plays the sound effects and keeps the player's sound setting.
/// </summary>
public class SoundsController : MonoBehaviour
{
    private static SoundsController _instance;
    public static SoundsController Instance
    {
        get
        {
            if (_instance)
            {
                return _instance;
            }

            _instance = FindObjectOfType<SoundsController>();

            if (_instance == null)
            {
                GameObject go = new GameObject();
                _instance = go.AddComponent<SoundsController>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Indexed by (int)Sounds.
    /// </summary>
    public AudioClip[] SoundClips;

    /// <summary>
    /// Saved in PlayerPrefs; sound is on until the player turns it off.
    /// </summary>
    public bool SoundIsOn
    {
        get
        {
            return PlayerPrefs.GetInt("SoundIsOn", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("SoundIsOn", value ? 1 : 0);
        }
    }

    public void PlaySound(Sounds sound)
    {
        if (!SoundIsOn)
            return;

        int index = (int)sound;
        // A controller made by Instance has no clips and no source, so it stays silent.
        if (SoundClips == null || index >= SoundClips.Length || SoundClips[index] == null)
            return;

        AudioSource source = GetComponent<AudioSource>();
        if (source == null)
            return;

        source.PlayOneShot(SoundClips[index]);
    }
}
