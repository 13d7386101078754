// Stands in for Unity's ParticleSystem: Play and Stop do nothing; nothing is emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play(bool withChildren = true)
        {
        }

        public void Stop(bool withChildren = true)
        {
        }
    }
}
