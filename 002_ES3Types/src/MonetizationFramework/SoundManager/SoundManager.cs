/*
 * Singleton front end for music and sound effects that resolves clip names through SoundDatabase
 * and plays them on units taken from AudioSourcePool. Initialize must run before playback so the
 * database dictionaries exist. A play request first passes name checks, and for effects a
 * restriction check. Play then fetches a free unit for the clip type and starts it with either
 * explicit settings or the pool's global volume and fade. Volume and availability changes update
 * the pool, then push the resulting global volume to every track or non-track unit.
 */
using UnityEngine;

namespace MonetizationFramework.SoundManager {
    public class SoundManager : SingletonMonoBehaviour<SoundManager> {

        /// <summary>
        /// These strings equal the names of the two static name-list methods below.
        /// </summary>
        public const string TracksMethod = "AvailableTracksNames";
        public const string SfxMethod = "AvailableEffectsNames";

        [SerializeField]
        private SoundDatabase soundDatabase;
        [SerializeField]
        private AudioSourcePool audioSourcePool;

        private SoundDatabase SoundDatabase => soundDatabase;

        public static string[] AvailableTracksNames() {
            return Instance.soundDatabase.AvailableTrackNames;
        }

        public static string[] AvailableEffectsNames() {
            return Instance.soundDatabase.AvailableEffectsNames;
        }

        public bool IsAudioEnabled {
            get { return audioSourcePool.IsAudioEnabled; }
            set { audioSourcePool.IsAudioEnabled = value; }
        }

        public bool IsSfxEnabled {
            get { return audioSourcePool.IsSfxEnabled; }
            set { audioSourcePool.IsSfxEnabled = value; }
        }

        /// <summary>
        /// A null or empty name means "no sound" and is never looked up.
        /// </summary>
        private bool IsEmptySound(string soundName) {
            return string.IsNullOrEmpty(soundName);
        }

        public override void Initialize() {
            SoundDatabase.Initialize();
            audioSourcePool.Initialize();
        }

        public AudioSourceUnit PlayMainAudio(string clipName, PlaybackSettings? settings = null) {
            // An empty name stops the main track instead of playing, so callers can silence music
            // by passing an empty name.
            if(IsEmptySound(clipName)) {
                audioSourcePool.StopMainAudio();
                return null;
            }
            return Play(clipName, ClipType.AudioTrack, settings);
        }

        public AudioSourceUnit PlayAudioInParallel(string clipName, PlaybackSettings? settings = null) {
            // Unlike PlayMainAudio, an empty name here returns null without stopping anything.
            if(IsEmptySound(clipName)) {
                return null;
            }
            return Play(clipName, ClipType.AudioTrack, settings);
        }

        public AudioSourceUnit PlaySfx(string clipName) {
            return PlaySfx(clipName, PlaybackSettings.FromEffects);
        }

        public AudioSourceUnit PlaySfx(string clipName, PlaybackSettings settings) {
            // Effects are also skipped, returning null, when SoundRepeater restricts the clip
            // name.
            if(IsEmptySound(clipName) || SoundRepeater.SoundIsRestricted(clipName)) {
                return null;
            }
            return Play(clipName, ClipType.Sfx, settings);
        }

        public void StopMainAudio() {
            audioSourcePool.StopMainAudio();
        }

        public void StopParallelAudio(string clipName) {
            audioSourcePool.StopParallelAudio(clipName);
        }

        public void StopEveryParallelAudio() {
            audioSourcePool.StopEveryParallelAudio();
        }

        public void StopSfx(AudioSourceUnit unit, bool isSafe = true) {
            // A null unit, such as one returned by a skipped play, is ignored.
            if(unit == null) {
                return;
            }
            audioSourcePool.StopAudioUnit(unit, isSafe);
        }

        public void StopControllableSfx(string clipName, bool isSafe = true) {
            audioSourcePool.StopControllableSfxWithClipName(clipName, isSafe);
        }

        public void StopEveryControllableSfx() {
            audioSourcePool.StopEveryControllableSfx();
        }

        public void SetTracksVolume(float volume) {
            audioSourcePool.SetMaximumTracksVolume(volume);
            // Pushes the new global track volume to existing track units so the change is heard
            // immediately.
            RefreshTracksVolume();
        }

        public void SwitchTracksAvailability() {
            audioSourcePool.SwitchTracksAvailability();
            RefreshTracksVolume();
        }

        public void SetSfxVolume(float volume) {
            audioSourcePool.SetMaximumSfxVolume(volume);
            RefreshSfxVolume();
        }

        public void SwitchSfxAvailability() {
            audioSourcePool.SwitchSfxAvailability();
            RefreshSfxVolume();
        }

        public void PauseAll() {
            audioSourcePool.PauseAll();
        }

        public void ResumeAll() {
            audioSourcePool.ResumeAll();
        }

        private AudioSourceUnit Play(string clipName, ClipType type, PlaybackSettings? settings) {
            var unit = audioSourcePool.GetFreeUnit(type);
            var track = SoundDatabase.GetAudio(type, clipName);

            // Explicit settings pass their loop flag and volume to the unit. Otherwise tracks
            // start at the global track volume with the pool's default fade, and effects start at
            // the global sfx volume with no fade.
            if(settings != null) {
                var p = settings.Value;
                unit.Play(track, p.Loop, p.Volume);
            } else {
                var isMainTrack     = type == ClipType.AudioTrack;
                
                var startVolume     = isMainTrack ? audioSourcePool.GlobalTracksVolume
                                                  : audioSourcePool.GlobalSfxVolume;

                var fadingDuration  = isMainTrack ? audioSourcePool.DefaultFadingDuration 
                                                  : 0.0f;
                unit.Play(track, startVolume, fadingDuration);
            }
            return unit;
        }

        private void RefreshTracksVolume() {
            audioSourcePool.ChangeVolumeOfTrackUnits(audioSourcePool.GlobalTracksVolume);
        }

        private void RefreshSfxVolume() {
            audioSourcePool.ChangeVolumeOfNonTrackUnits(audioSourcePool.GlobalSfxVolume);
        }

        private void OnValidate() {
            // Refreshes the database's stored name lists whenever the component changes in the
            // editor; the Refresh context menu runs the same path.
            SoundDatabase.ValidateInEditor();
        }

        #region Editor

        [ContextMenu("Refresh")]
        private void RefreshEditor() {
            OnValidate();
        }

        #endregion
    }
}
