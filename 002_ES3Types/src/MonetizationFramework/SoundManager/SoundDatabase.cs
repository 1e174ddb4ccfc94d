/*
 * Holds the inspector-assigned music tracks and sound effects and looks clips up by type and asset
 * name. Initialize builds the name-keyed dictionaries that GetAudio uses at runtime.
 * ValidateInEditor stores the clip names in hidden serialized arrays, so the name lists are
 * available without initialization.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MonetizationFramework.SoundManager {

    [System.Serializable]
    public class SoundDatabase {

        [SerializeField]
        private List<AudioClip> audioTracks;
        [SerializeField]
        private List<AudioClip> soundEffects;

        [HideInInspector]
        [SerializeField]
        private string[] _availableTrackNames;
        [HideInInspector]
        [SerializeField]
        private string[] _availableEffectsNames;

        private Dictionary<string, AudioClip> _tracks;
        private Dictionary<string, AudioClip> _effects;

        public string[] AvailableTrackNames => _availableTrackNames;
        public string[] AvailableEffectsNames => _availableEffectsNames;

        public void Initialize() {
            // ToDictionary throws if two clips share a name, so names must be unique within each
            // list.
            _tracks = audioTracks.ToDictionary(a => a.name, a => a);
            _effects = soundEffects.ToDictionary(a => a.name, a => a);        
        }

        public AudioClip GetAudio(ClipType type, string name) {
            switch(type) {
                case ClipType.AudioTrack: {
                    // The indexer throws KeyNotFoundException for an unknown name, and Initialize
                    // must have run first so the dictionary exists.
                    return _tracks[name];
                }
                case ClipType.Sfx: {
                    return _effects[name];
                }
                default: {
                    return null;
                }
            }
        }

        public void ValidateInEditor() {
            // Rebuilt from the current lists each time, so removed clips also disappear from the
            // saved name arrays.
            _availableTrackNames = audioTracks.Select(a => a.name).ToArray();
            _availableEffectsNames = soundEffects.Select(a => a.name).ToArray();
        }
    }
}
