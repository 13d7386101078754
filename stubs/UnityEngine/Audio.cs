// Stands in for Unity's audio (AudioSource, AudioListener, UnityEngine.Audio's mixer types): holders of
// what is set; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        float level = 1f;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        /// <summary>Kept within 0..1.</summary>
        public float volume
        {
            get { return level; }
            set { level = Mathf.Clamp(value, 0f, 1f); }
        }

        public void PlayDelayed(float delay)
        {
        }
    }

    public class AudioListener : Behaviour
    {
    }
}

namespace UnityEngine.Audio
{
    // src names the namespace in a using
    public class AudioMixer : Object
    {
    }
}
