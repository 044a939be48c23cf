/*
 * Plays the bottle pickup sound from a ring of AudioSources, so that quick pickups overlap instead
 * of cutting each other off. Start chooses the clip by the "rev" preference and adds sourcesCount
 * sources, and Play takes them in turn.
 */
using UnityEngine;

public class BottlesSoundsController : MonoBehaviour
{
    public AudioClip bottlesSound;

    public int sourcesCount;
    public float deltaPitch;

    AudioSource[] audioSource;

    int nextSourceToPlay;
    float pitch;

    int bottlesPlayed;
    public static BottlesSoundsController Instance;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start ()
	{
        if(PlayerPrefs.GetInt("rev")==0)
        {
            bottlesSound = SoundsProperties.Instance.bottlesSound;
        }
        else
        {
            bottlesSound = SoundsProperties.Instance.bottlesSoundRev;
        } 

	    // sourcesCount must be positive, because Play takes its index modulo this count.
	    audioSource = new AudioSource[sourcesCount];
	    for (int i = 0; i != sourcesCount; i++)
	    {
	        audioSource[i] = gameObject.AddComponent<AudioSource>();
	        audioSource[i].clip = bottlesSound;
	        audioSource[i].volume = AudioController.SoundVolume;
	        audioSource[i].playOnAwake = false;
	        audioSource[i].minDistance = audioSource[i].maxDistance;
	    }

	    nextSourceToPlay = 0;
	    bottlesPlayed = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {
	   
	}

    void Play()
    {
        // Each play sets the volume to 0.09, replacing the SoundVolume value set in Start.
        audioSource[nextSourceToPlay].volume = 0.09f;
        audioSource[nextSourceToPlay].Play();

        nextSourceToPlay++;
        // Wraps the index around: with 4 sources the order is 0, 1, 2, 3, 0.
        nextSourceToPlay = nextSourceToPlay % sourcesCount;

        bottlesPlayed++;
    }

    public static void PlayNew()
    {
        // Resets bottlesPlayed to 0 and then plays, so it ends at 1.
        Instance.bottlesPlayed = 0;
        Instance.Play();
    }

    public static void PlayNext()
    {
        Instance.Play(); 
    }
}
