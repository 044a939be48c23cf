// Stand-in for Unity's AudioSource, AudioClip, AudioListener and AudioLowPassFilter (no sound: a source "plays" for its clip's length on the unscaled frame clock).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        // Unscaled time the clip started (moved forward by pauses), the time a Pause stopped the
        // clock at, and the end of the latest PlayOneShot.
        float startTime;
        float pausedAt = -1f;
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
                if (!playing || pausedAt >= 0f || clip == null)
                    return false;
                return loop || now - startTime < clip.length;
            }
        }

        // Position in the clip, in seconds.
        public float time
        {
            get
            {
                if (!playing || clip == null || clip.length <= 0f)
                    return 0f;
                float elapsed = (pausedAt >= 0f ? pausedAt : Time.unscaledTime) - startTime;
                return loop ? elapsed % clip.length : elapsed < clip.length ? elapsed : 0f;
            }
            set { startTime = (pausedAt >= 0f ? pausedAt : Time.unscaledTime) - value; }
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null)
                Play();
        }

        public void Play()
        {
            playing = true;
            pausedAt = -1f;
            startTime = Time.unscaledTime;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
                oneShotEnd = Mathf.Max(oneShotEnd, Time.unscaledTime + clip.length);
        }

        public void Stop()
        {
            playing = false;
            pausedAt = -1f;
            oneShotEnd = float.NegativeInfinity;
        }

        public void Pause()
        {
            if (playing && pausedAt < 0f)
                pausedAt = Time.unscaledTime;
        }

        public void UnPause()
        {
            if (pausedAt < 0f)
                return;
            startTime += Time.unscaledTime - pausedAt;
            pausedAt = -1f;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
        public float lowpassResonanceQ { get; set; } = 1f;
    }
}
