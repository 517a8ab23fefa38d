// Stand-in for the base classes of the DigitalRuby PyroParticles package, a particle plug-in:
// a fire that plays its particle systems from Start until Duration has run or Stop is called, and
// a looping sound that fades in over its start time and out over its stop time.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public interface ICollisionHandler
    {
        void HandleCollision(GameObject obj, Collision col);
    }

    public class FireBaseScript : MonoBehaviour
    {
        public AudioSource AudioSource;
        public float StartTime = 1f;
        public float StopTime = 1f;
        public float Duration = 2f;
        float elapsed;
        bool stopped;

        protected virtual void Awake()
        {
            if (AudioSource == null) AudioSource = GetComponent<AudioSource>();
        }

        protected virtual void Start()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.Play();
        }

        protected virtual void Update()
        {
            elapsed += Time.deltaTime;
            if (!stopped && elapsed >= Duration) Stop();
        }

        public virtual void Stop()
        {
            stopped = true;
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) p.Stop();
        }
    }

    public class LoopingAudioSource
    {
        readonly AudioSource source;
        readonly float startTime, stopTime;
        float level, target;

        public LoopingAudioSource(MonoBehaviour behaviour, AudioSource source, float startTime, float stopTime)
        {
            this.source = source;
            this.startTime = startTime;
            this.stopTime = stopTime;
        }

        public void Play()
        {
            target = 1f;
            source.loop = true;
            source.volume = level;
            source.Play();
        }

        public void Stop() => target = 0f;

        public void Update()
        {
            float step = Time.deltaTime / Mathf.Clamp(target > level ? startTime : stopTime, 0.0001f, float.MaxValue);
            level = target > level ? Mathf.Clamp(level + step, 0f, target) : Mathf.Clamp(level - step, target, 1f);
            source.volume = level;
            if (target == 0f && level == 0f && source.isPlaying) source.Stop();
        }
    }
}
