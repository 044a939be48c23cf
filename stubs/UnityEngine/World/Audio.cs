// Stand-in for Unity's AudioSource, AudioClip, AudioListener and AudioLowPassFilter (no sound: a source "plays" for its clip's length on the unscaled frame clock).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // A frequency of 0 or less gives length 0 here, where Unity throws an
            // ArgumentException; channels and stream go unused.
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioSource : Behaviour
    {
        // Unscaled time the clip started, and the end of the latest PlayOneShot.
        float startTime;
        bool playing;
        float oneShotEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;

        public bool isPlaying
        {
            get
            {
                float now = Time.unscaledTime;
                if (now < oneShotEnd)
                    return true;
                if (!playing || clip == null)
                    return false;
                // Pitch is ignored, so the clip runs its plain length, unlike Unity, where pitch
                // changes the playback speed.
                return loop || now - startTime < clip.length;
            }
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null)
                Play();
        }

        public void Play()
        {
            playing = true;
            startTime = Time.unscaledTime;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
                oneShotEnd = Mathf.Max(oneShotEnd, Time.unscaledTime + clip.length);
        }

        public void Stop()
        {
            playing = false;
            oneShotEnd = float.NegativeInfinity;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
        public float lowpassResonanceQ { get; set; } = 1f;
    }
}
