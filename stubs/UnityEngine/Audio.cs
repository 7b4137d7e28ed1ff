// Stand-in for the Unity engine: audio sources, clips and the listener (no sound; playing lasts the clip's length).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        float left, oneShotLeft;

        public bool isPlaying { get { return playing || oneShotLeft > 0; } }

        public void Play()
        {
            playing = clip != null;
            left = playing ? clip.length : 0;
        }

        public void Stop()
        {
            playing = false;
            oneShotLeft = 0;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            // volumeScale is ignored and nothing sounds; a one-shot only keeps isPlaying true for
            // the length of the longest clip given.
            if (clip != null) oneShotLeft = System.Math.Max(oneShotLeft, clip.length);
        }

        internal override void Tick(float dt)
        {
            if (AudioListener.pause) return;
            oneShotLeft -= dt;
            left -= dt;
            if (left <= 0 && !loop) playing = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;

        internal static void Reset()
        {
            volume = 1;
            pause = false;
        }
    }
}
