// Stand-in for the Unity engine: audio, heard as lines on the output ("music X", "sound X").
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        static bool Audible(AudioSource s) { return !s.mute && !AudioListener.pause; }

        public void Play()
        {
            isPlaying = true;
            if (Audible(this)) Engine.Print((loop ? "music " : "sound ") + clip.name);
        }
        public void Stop()
        {
            if (isPlaying && loop) Engine.Print("music stop");
            isPlaying = false;
        }
        public void PlayOneShot(AudioClip clip)
        {
            if (Audible(this)) Engine.Print("sound " + clip.name);
        }
    }

    public class AudioListener : Behaviour
    {
        internal static bool paused;
        public static bool pause
        {
            get { return paused; }
            set { if (paused != value) Engine.Print(value ? "audio paused" : "audio resumed"); paused = value; }
        }
    }
}
