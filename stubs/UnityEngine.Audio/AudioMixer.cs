// Stand-in for the engine's audio mixer assets: a mixer keeps its exposed parameters (SetFloat/GetFloat)
// and its groups by name; the mixer asset is not here, so a group asked for by name is a blank group of
// that mixer, the same one on every later request.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> exposed = new Dictionary<string, float>();
        private readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();

        public bool SetFloat(string name, float value) { exposed[name] = value; return true; }
        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            AudioMixerGroup group = groups.FirstOrDefault(g => g.name == subPath);
            if (group == null) groups.Add(group = new AudioMixerGroup { name = subPath, audioMixer = this });
            return new[] { group };
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }
}
