// Stand-in for the engine's ParticleSystem (UnityEngine): counts the particles it gives off, by Emit
// and, while playing, by its emission rate.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float pending;

        public float emissionRate;
        /// <summary>A system plays from the start, as one set to play on awake.</summary>
        public bool isPlaying { get; private set; } = true;
        public int particleCount { get; private set; }

        public void Emit(int count) => particleCount += count;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        internal void Advance(float dt)
        {
            if (!isPlaying) return;
            pending += emissionRate * dt;
            particleCount += (int)pending;
            pending -= (int)pending;
        }
    }
}
