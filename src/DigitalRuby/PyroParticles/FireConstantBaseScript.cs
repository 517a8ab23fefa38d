using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Base script for repeating fires and smoke
    /// </summary>
    public class FireConstantBaseScript : FireBaseScript
    {
        /// <summary>
        /// Audio loop
        /// </summary>
        [HideInInspector]
        public LoopingAudioSource LoopingAudioSource;

        /// <summary>
        /// Awake
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // Built after base.Awake, so it receives the AudioSource and the start and stop times
            // as they stand after base setup. Start and Update rely on it existing.
            LoopingAudioSource = new LoopingAudioSource(this, AudioSource, StartTime, StopTime);
            // A huge duration of 1e9 seconds means the effect never ends on its own. It keeps
            // repeating until Stop is called.
            Duration = 1e+09f;
        }

        /// <summary>
        /// Update
        /// </summary>
        protected override void Update()
        {
            base.Update();
            LoopingAudioSource.Update();
        }

        /// <summary>
        /// Start
        /// </summary>
        protected override void Start()
        {
            base.Start();
            LoopingAudioSource.Play();
        }

        /// <summary>
        /// Shutdown - fade out light / sound
        /// </summary>
        public override void Stop()
        {
            LoopingAudioSource.Stop();
            base.Stop();
        }
    }
}
