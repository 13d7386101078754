// Stands in for Unity's ParticleSystem: remembers whether it plays; nothing is emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // Unity's default is to play on awake, so a new system counts as playing
        bool playing = true;

        /// <summary>Playing and on an active object.</summary>
        public bool isPlaying => playing && gameObject.activeInHierarchy;

        /// <summary>Plays this system and, by default, the systems below it.</summary>
        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
                p.playing = true;
        }

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
                p.playing = false;
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }
}
