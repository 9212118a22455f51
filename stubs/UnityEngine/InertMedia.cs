// Stand-in for Unity's animation and audio (Animation, AnimationClip, AnimationEvent, Animator, AudioClip,
// AudioSource, Microphone): they keep their values and clip names; nothing is played, and the microphone records
// silence. The player has one microphone, named by the environment variable UNITY_MICROPHONE ("Microphone" when
// unset; none when set empty).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> clipEvents = new List<AnimationEvent>();

        public AnimationClip()
        {
        }

        public float length { get; set; }

        public AnimationEvent[] events
        {
            get { return clipEvents.ToArray(); }
            set { clipEvents.Clear(); clipEvents.AddRange(value); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            clipEvents.Add(evt);
        }
    }

    public sealed class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public float length { get { return clip.length; } }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    // Every clip asked for by name is a blank placeholder of no length, so a clip that is played is over at once.
    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public WrapMode wrapMode { get; set; }
        public string playing { get; private set; }
        public bool isPlaying { get { return false; } }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                // A name with no clip gets a new blank state here, where Unity's indexer gives
                // null for a name the Animation has no clip for.
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState { clip = new AnimationClip { name = name }, wrapMode = wrapMode };
                    states[name] = state;
                }
                return state;
            }
        }

        public AnimationClip GetClip(string name)
        {
            return this[name].clip;
        }

        /// <summary>
        /// Always returns true, even for a name with no clip, where Unity returns false when there
        /// is no clip of that name to play.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void CrossFade(string animation, float fadeLength)
        {
            playing = animation;
        }

        public void Stop()
        {
            playing = null;
        }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        // No state machine runs.
        public void Play(string stateName, int layer = -1, float normalizedTime = 0)
        {
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip()
        {
        }

        float[] sampleData = new float[0];

        public float length { get; set; }
        public int samples { get; private set; }
        public int channels { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, length = (float)lengthSamples / frequency, sampleData = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            int count = System.Math.Max(0, System.Math.Min(data.Length, sampleData.Length - start));
            System.Array.Copy(sampleData, start, data, 0, count);
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            int count = System.Math.Max(0, System.Math.Min(data.Length, sampleData.Length - start));
            System.Array.Copy(data, 0, sampleData, start, count);
            return true;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        // Nothing is heard: a placeholder clip is over as soon as it starts.
        public bool isPlaying { get { return false; } }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public sealed class Microphone
    {
        public static string[] devices
        {
            get
            {
                string name = System.Environment.GetEnvironmentVariable("UNITY_MICROPHONE") ?? "Microphone";
                return name.Length == 0 ? new string[0] : new[] { name };
            }
        }

        // A clip of lengthSec seconds of silence.
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            return AudioClip.Create(deviceName, lengthSec * frequency, 1, frequency, false, false);
        }

        public static void End(string deviceName)
        {
        }
    }
}
