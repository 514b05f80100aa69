// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioClip, AudioListener.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public int channels { get; private set; }

        // A blank clip, lengthSamples / frequency seconds long.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { objName = name, channels = channels, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, spread, maxDistance = 500;
        public bool loop, ignoreListenerVolume;
        [NonSerialized] bool playing;
        [NonSerialized] double started;

        // Playing for the clip's length in game time, or until stopped when looping.
        public bool isPlaying
        {
            get { return playing && clip != null && enabled && gameObject.activeInHierarchy && (loop || Engine.time < started + clip.length - 1e-6); }
        }

        public void Play()
        {
            playing = true;
            started = Engine.time;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public sealed class AudioListener : Behaviour
    {
    }
}
