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

        public void Play()
        {
            isPlaying = true;
            if (!mute) Engine.Print((loop ? "music " : "sound ") + clip.name);
        }
        public void Stop()
        {
            if (isPlaying && loop) Engine.Print("music stop");
            isPlaying = false;
        }
        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) Engine.Print("sound " + clip.name);
        }
    }
}
