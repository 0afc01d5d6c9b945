// Stand-in for the Unity engine: audio. No sound is made; the clips, sources and mixer keep
// their state.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string _name, int _lengthSamples, int _channels, int _frequency, bool _stream)
        {
            return new AudioClip { name = _name, length = (float)_lengthSamples / _frequency };
        }//Create()
    }

    /// <summary>
    /// Plays from Play until Stop or, unless it loops, until its clip's length has passed.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _startTime;

        public AudioClip clip;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public bool isPlaying => _playing && (loop || Time.time - _startTime < clip.length);

        public void Play()
        {
            _playing = clip != null;
            _startTime = Time.time;
        }//Play()

        public void Stop()
        {
            _playing = false;
        }//Stop()
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    /// <summary>
    /// Keeps the values set on its parameters.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _parameters = new Dictionary<string, float>();

        public bool SetFloat(string _name, float _value)
        {
            _parameters[_name] = _value;
            return true;
        }//SetFloat()

        public bool GetFloat(string _name, out float _value) => _parameters.TryGetValue(_name, out _value);
    }
}
