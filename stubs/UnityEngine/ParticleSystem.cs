// Stand-in for UnityEngine.ParticleSystem: keeps whether it plays and how many particles it was asked for.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void Clear() => particleCount = 0;

        public void Emit(int count) => particleCount += count;
    }
}
