// Stand-in for Unity's audio: nothing is heard; each sound that plays is logged with its clip name.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float volume = 1;
        public float pitch = 1;
        private bool playing;

        // Clips are blank, so only a looping source keeps playing.
        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = loop;
            Engine.Log("sound: " + (loop ? "music " : "") + Name(clip) + (mute ? " (muted)" : ""));
        }

        public void PlayOneShot(AudioClip shot)
        {
            Engine.Log("sound: " + Name(shot) + (mute ? " (muted)" : ""));
        }

        public void Stop()
        {
            if (playing)
            {
                Engine.Log("sound: stop " + Name(clip));
            }
            playing = false;
        }

        private static string Name(AudioClip c)
        {
            return c != null ? c.name : "none";
        }
    }
}
