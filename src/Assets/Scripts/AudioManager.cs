using UnityEngine;

/// <summary>
/// Plays sound effects and background music, and stores the on/off choices in PlayerPrefs.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance; // Singleton instance for global access

    public AudioSource bgMusicSource; // Background music audio source
    public AudioSource soundSource;   // Sound effects audio source

    // -------- Sound Effects -------- //
    public AudioClip tap;       // UI tap button
    public AudioClip gameWin;   // Level complete
    public AudioClip rewarrd;   // Reward 
    public AudioClip hit;       // Player hit
    public AudioClip mouseMove;
    public AudioClip wrongNode;


    void Awake()
    {
        // Ensure only one instance of AudioManager exists
        if (Instance == null)
        {
            // The first instance survives scene loads. Any later copy destroys itself, so only one
            // set of audio sources is ever active.
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Re-applies the saved choices through the setters so the source volumes match the stored
    /// values. A missing key means on.
    /// </summary>
    void Start()
    {
        // Check if sound setting exists in PlayerPrefs
        if (!PlayerPrefs.HasKey("sound"))
        {
            IsSound = true; // Default value = true
        }
        else
        {
            if (PlayerPrefs.GetInt("sound", 1) == 1)
            {
                IsSound = true;
            }
            else
            {
                IsSound = false;
            }
        }

        // Check if music setting exists in PlayerPrefs
        if (!PlayerPrefs.HasKey("music"))
        {
            isMusic = true; // Default value = true
        }
        else
        {
            if (PlayerPrefs.GetInt("music", 1) == 1)
            {
                isMusic = true;
            }
            else
            {
                isMusic = false;
            }
        }
    }

    // Property for Sound setting (ON/OFF)
    public bool IsSound
    {
        // Reads PlayerPrefs on every access, so the value survives restarts and is shared with
        // anything else using the "sound" key.
        get
        {
            return (PlayerPrefs.GetInt("sound", 1) == 1);
        }

        // Muting sets volume to 0 rather than stopping playback. soundSource must be assigned, or
        // this throws.
        set
        {
            if (value)
            {
                soundSource.volume = 1.0f; // Enable sound
                PlayerPrefs.SetInt("sound", 1); // Save in PlayerPrefs
            }
            else
            {
                soundSource.volume = 0f; // Mute sound
                PlayerPrefs.SetInt("sound", 0);
            }
        }
    }

    // Property for Music setting (ON/OFF)
    public bool isMusic
    {
        get
        {
            // A missing key reads as on, matching the default in Start.
            return (PlayerPrefs.GetInt("music", 1) == 1);
        }

        set
        {
            if (value)
            {
                bgMusicSource.volume = 1f; // Enable music
                PlayerPrefs.SetInt("music", 1);
            }
            else
            {
                bgMusicSource.volume = 0f; // Mute music
                PlayerPrefs.SetInt("music", 0);
            }
        }
    }

    // -------- Sound Playback Functions -------- //

    public void ButtonClick()
    {
        // Every playback method checks the setting first, so nothing is queued while sound is off.
        if (IsSound)
        {
            soundSource.PlayOneShot(tap); // Play 'tap' sound once
        }
    }

    public void GameWin()
    {
        if (IsSound)
        {
            soundSource.PlayOneShot(gameWin); // Play 'gameWin' sound once
        }
    }

    public void Reward()
    {
        if (IsSound)
        {
            soundSource.PlayOneShot(rewarrd); // Play 'rewarrd' sound once
        }
    }

    public void Hit()
    {
        if (IsSound)
        {
            soundSource.PlayOneShot(hit); // Play 'hit' sound once
        }
    }

    public void MouseMove()
    {
        if (IsSound)
        {
            soundSource.PlayOneShot(mouseMove); // Play 'mouseMove' sound once
        }
    }
    public void WrongNode()
    {
        if (IsSound)
        {
            soundSource.PlayOneShot(wrongNode); // Play 'wrongNode' sound once
        }
    }
}
