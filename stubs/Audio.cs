// Stand-in for the Unity engine's audio, since the engine can't be had here: sources keep their
// clip and play state on the engine clock, the mixer keeps its floats; no sound is made.
using System.Collections.Generic;

namespace UnityEngine {

    public class AudioClip : Object {
        public float length { get; private set; }

        public static AudioClip Create( string _name, int _lengthSamples, int _channels, int _frequency, bool _stream) {
            return new AudioClip { name = _name, length = (float)_lengthSamples / _frequency };
        }
    }

    public class AudioSource : Behaviour {
        private bool m_Playing;
        private float m_StartTime;

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        // Holds from Play until Stop or, unless it loops, until the clip's length has passed.
        public bool isPlaying {
            get { return m_Playing && clip != null && ( loop || Host.time < m_StartTime + clip.length); }
        }

        public void Play() {
            m_Playing = true;
            m_StartTime = Host.time;
        }

        public void Stop() { m_Playing = false; }
    }
}

namespace UnityEngine.Audio {

    public class AudioMixer : Object {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public bool SetFloat( string _name, float _value) {
            m_Floats[_name] = _value;
            return true;
        }

        // False for a name never set.
        public bool GetFloat( string _name, out float _value) { return m_Floats.TryGetValue( _name, out _value); }
    }

    public class AudioMixerGroup : Object {
    }
}
