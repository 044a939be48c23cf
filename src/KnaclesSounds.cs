/*
 * Plays a random clip from VRAudios at intervals while the source is silent, and PlayRandomAudio
 * plays one on demand. Update tracks the moment of the last clip and the wait that follows it.
 */
using UnityEngine;

public class KnaclesSounds : MonoBehaviour
{

    public AudioSource KnaclesAudioSource;
    public AudioClip[] VRAudios;
    int i;

    private bool canPlaySound;
    float soundTime;
    float soundTimeDuration;
    float IdleSoundDelay = 3f;
    // Start is called before the first frame update
    void Start()
    {
        soundTime = Time.time;
        soundTimeDuration = Random.Range(8, IdleSoundDelay);
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > soundTime + soundTimeDuration && KnaclesAudioSource.isPlaying == false)
        {
            Debug.Log("SUENAAA SUENAA SIN AAARARR");
            //Get random Vr sounds
            i = Random.Range(0, VRAudios.Length);
            KnaclesAudioSource.PlayOneShot(VRAudios[i]);

            soundTimeDuration = Random.Range(7, IdleSoundDelay);


            // A clip longer than the new wait pushes the next clip to five seconds after this one
            // ends. For a 10 s clip, the wait becomes 15 s.
            if (VRAudios[i].length > soundTimeDuration)
            {
                Debug.Log("Al terminar deberemos esperar 5 segundos...");
                soundTimeDuration = VRAudios[i].length + 5;
                    
            }


            soundTime = Time.time;

        }
    }

    public void PlayRandomAudio()
    {
        // VRAudios must not be empty, because Range(0, 0) returns 0 and indexing an empty array
        // throws.
        int i = Random.Range(0, VRAudios.Length);

        if (KnaclesAudioSource.isPlaying == false)
        {
            KnaclesAudioSource.PlayOneShot(VRAudios[i]);
        }
    }

}
