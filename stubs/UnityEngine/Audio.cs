// Stand-in for the engine's sound (UnityEngine): AudioClip, AudioSource and Resources.Load of the
// placeholder clips. Nothing is heard; a source keeps its clip, volume and play position.
using System;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;
        float delay, position;

        public bool isPlaying => playing;

        /// <summary>Playing and past its delay, so it is heard.</summary>
        internal bool audible => playing && enabled && delay <= 0f;

        public void Play() => PlayDelayed(0f);

        /// <summary>Counts as playing at once; the clip starts after the delay.</summary>
        public void PlayDelayed(float delay)
        {
            if (clip == null || !enabled || !gameObject.activeInHierarchy) return;
            playing = true;
            this.delay = delay;
            position = 0f;
        }

        public void Stop() => playing = false;

        public void Pause() => playing = false;

        internal override void Deactivated() => playing = false;

        /// <summary>A clip that does not loop stops by itself at its end.</summary>
        internal void Advance(float dt)
        {
            if (!playing || !enabled) return;
            if (delay > 0f) { delay -= dt; return; }
            position += dt;
            if (!loop && position >= clip.length) playing = false;
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.wav beside the program; no file gives null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (systemTypeInstance != typeof(AudioClip) || !File.Exists(file)) return null;
            byte[] wav = File.ReadAllBytes(file);
            int byteRate = 0, dataSize = 0;
            for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
            {
                string id = System.Text.Encoding.ASCII.GetString(wav, i, 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(wav, i + 16);
                if (id == "data") dataSize = BitConverter.ToInt32(wav, i + 4);
            }
            return new AudioClip { name = path, length = byteRate > 0 ? (float)dataSize / byteRate : 0f };
        }
    }
}
