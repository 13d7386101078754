// Stands in for Unity's audio (AudioSource, AudioListener, UnityEngine.Audio's mixer types): holders of
// what is set; nothing is heard. A clip counts as playing from Play until its length has passed.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float level = 1f;
        bool playing;
        float endsAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        /// <summary>Kept within 0..1.</summary>
        public float volume
        {
            get { return level; }
            set { level = Mathf.Clamp(value, 0f, 1f); }
        }

        /// <summary>True from Play (or PlayDelayed) until Stop or the clip's end; a looping clip does not end.</summary>
        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null || !isActiveAndEnabled)
                    return false;
                return loop || Time.unscaledTime < endsAt;
            }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            if (clip == null)
                return;
            playing = true;
            // audio runs on real time, not on Time.timeScale
            endsAt = Time.unscaledTime + Mathf.Max(0f, delay) + clip.length;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }

    public class AudioMixerGroup : Object
    {
    }
}
