/*
 * Holds the shared music and sound-effect volumes and plays effects and background music through
 * two AudioSources that it adds in Start. While scene 1 is loaded it moves on through
 * SoundsProperties' song list each time a song ends. SaveVolumes and LoadVolumes keep the volumes
 * in PlayerPrefs. The static play methods go through Instance, so Awake and Start must have run
 * before they are called. The ButtonSound overloads draw an immediate-mode GUI button and play
 * ButtonsSound when it is clicked.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    /*
	 * Musica del juego
	 */
    public AudioListener listener;
    /// <summary>
    /// Plays music from its own source on the listener's object, apart from the effects source, so
    /// PlaySound's Stop never cuts the music.
    /// </summary>
    AudioSource musicSource;
    public static AudioController Instance;
    AudioSource source;
    /*
	 * Musica
	 */
    public static bool IsMusicEnabled { get; set; }
    /// <summary>
    /// Static, so other components such as BottlesSoundsController read the same values.
    /// </summary>
    public static float MusicVolume { get; set; }
    public static float SoundVolume { get; set; }

    //sound defaults
    public AudioClip ButtonsSound { get; set; }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        IsMusicEnabled = true;
        musicSource = listener.gameObject.AddComponent<AudioSource>();
        // Looping is off so that Update can see the song end and start the next one.
        musicSource.loop = false;
        source = Instance.gameObject.AddComponent<AudioSource>();

        LoadVolumes();
    }

    public static void SaveVolumes()
    {
        PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
        PlayerPrefs.SetFloat("AudioVolume", SoundVolume);
    }

    public static void LoadVolumes()
    {
        // The saved music volume is used only when the "rev" int is 0 or unset; any other value
        // mutes the music at 0.
        if(PlayerPrefs.GetInt("rev") == 0)
        {
            MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.7f);
        }
        else
        {
            MusicVolume = 0;
        }
        SoundVolume = PlayerPrefs.GetFloat("AudioVolume", 1f);

        // The "knackles" type overrides both cases above with 0.15.
        if (PlayerPrefs.GetString("sanicType").Equals("knackles"))
            MusicVolume = 0.15f;
    }

    void Update()
    {
        // Applied every frame, so a change to IsMusicEnabled or MusicVolume is heard on the next
        // frame.
        musicSource.volume = IsMusicEnabled ? MusicVolume : 0;
        if (Application.loadedLevel == 1)
        {
            if (!musicSource.isPlaying)
            {
                // For the "doll" type the music does not move on by itself, and nextSongButton
                // chooses its track instead.
                if (!PlayerPrefs.GetString("sanicType").Equals("doll"))
                {
                    // Moves to the next track and wraps around: with 16 clips, index 15 goes back
                    // to 0.
                    if (SoundsProperties.Instance.indexSound < SoundsProperties.Instance.BgmArray.Length - 1)
                    {
                        SoundsProperties.Instance.indexSound++;
                    }
                    else
                    {
                        SoundsProperties.Instance.indexSound = 0;
                    }
                    //Load song
                    PlayMusic(SoundsProperties.Instance.BgmArray[SoundsProperties.Instance.indexSound]);
                }

            }
        }
    }

    public void nextSongButton()
    {
        if (PlayerPrefs.GetString("sanicType").Equals("doll"))
        {
            // The "doll" type always plays element 15, so BgmArray needs at least 16 clips.
            PlayMusic(SoundsProperties.Instance.BgmArray[15]); 
        }
        else
        {
            if (SoundsProperties.Instance.indexSound < SoundsProperties.Instance.BgmArray.Length - 1)
            {
                SoundsProperties.Instance.indexSound++;
            }
            else
            {
                SoundsProperties.Instance.indexSound = 0;
            }
            //Load song
            PlayMusic(SoundsProperties.Instance.BgmArray[SoundsProperties.Instance.indexSound]);
        }
    }

    public static void PlaySound(AudioClip clip)
    {
        // Stopping first means each new effect cuts off the one before it, so only one effect
        // plays at a time on this source.
        Instance.source.Stop();
        Instance.source.clip = clip;
        Instance.source.volume = SoundVolume;
        // Setting minDistance equal to maxDistance leaves no distance range for rolloff to lower
        // the volume over.
        Instance.source.minDistance = Instance.source.maxDistance;
        Instance.source.Play();
    }

    public static void PlayMusic(AudioClip clip)
    {
        Instance.musicSource.clip = clip;
        Instance.musicSource.Play();
    }

    public static void StopMusic()
    {
        Instance.musicSource.Stop();
    }

#region ButtonSound

    public static void PlayButtonSound()
    {
        PlaySound(Instance.ButtonsSound);
    }

    /// <summary>
    /// Returns GUI.Button's result unchanged and, like GUI.Button, must be called from OnGUI.
    /// </summary>
    public static bool ButtonSound(Rect rect, Texture2D texture)
    {
        var result = GUI.Button(rect, texture);

        if (result)
        {
            PlayButtonSound();
        }

        return result;
    }

    public static bool ButtonSound(Rect rect, string caption)
    {
        var result = GUI.Button(rect, caption);

        if (result)
        {
            PlaySound(Instance.ButtonsSound);
        }

        return result;
    }

    public static bool ButtonSound(Rect rect, string caption, GUIStyle style)
    {
        var result = GUI.Button(rect, caption, style);

        if (result)
        {
            PlaySound(Instance.ButtonsSound);
        }

        return result;
    }

#endregion

}
