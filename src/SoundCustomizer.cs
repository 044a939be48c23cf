/*
 * Keeps the background music's pitch and low-pass cutoff easing toward targets set by
 * RandomlyEffectMusic and DuckMusic, and plays short effects with slightly varied pitch. Update
 * lerps the current values every frame, so the changes glide rather than jump.
 */
using UnityEngine;

public class SoundCustomizer : MonoBehaviour {

    public AudioSource music;
    public AudioLowPassFilter filter;

    float musicPitch = 1f;
    float musicCurrentPitch = 1f;
    float pitchChangeSpeed = 1f;

    float musicCurrentFilter = 1f;
    float musicFilter = 1f;

    public AudioSource creak;
    public AudioSource twitch;
    public AudioSource cuckoo;
    public AudioSource shaker;

    public float randomPitchRange = .1f;

	void Start () {
        music.Play();
        musicPitch = 1f;
        // The current cutoff starts at 1, so the filter opens gradually toward 10000 instead of
        // starting open.
        musicFilter = 10000f;
	}
	
	void Update () {
        musicCurrentPitch = Mathf.Lerp(musicCurrentPitch, musicPitch, pitchChangeSpeed * Time.deltaTime);
        music.pitch = musicCurrentPitch;


        musicCurrentFilter = Mathf.Lerp(musicCurrentFilter, musicFilter, pitchChangeSpeed * Time.deltaTime);
        filter.cutoffFrequency = musicCurrentFilter;
        // The resonance follows the current pitch, so it moves within the same 0.25 to 1.75 range.
        filter.lowpassResonanceQ = musicCurrentPitch;
	}

    public void PlayCreak()
    {
        // With a range of 0.1, each play lands at a pitch between 0.9 and 1.1.
        creak.pitch = 1f + Random.Range(-randomPitchRange, randomPitchRange);
        creak.Play();
    }

    public void PlayTwitch()
    {
        twitch.pitch = 1f + Random.Range(-randomPitchRange, randomPitchRange);
        twitch.Play();
    }

    public void PlayCuckoo()
    {
        cuckoo.pitch = 1f + Random.Range(-randomPitchRange, randomPitchRange);
        cuckoo.Play();
    }

    public void PlayShaker()
    {
        shaker.pitch = 1f + Random.Range(-randomPitchRange, randomPitchRange);
        shaker.Play();
    }

    public void RandomlyEffectMusic()
    {
        // The easing rate is randomised too, so some changes settle within about a second and
        // others take several.
        pitchChangeSpeed = Random.Range(.25f, 1.75f);
        musicPitch = Random.Range(.25f, 1.75f);

        musicFilter = Random.Range(10f, 10000f);
    }

    public void DuckMusic()
    {
        musicPitch = .25f;
        musicFilter = 10f;
    }
}
