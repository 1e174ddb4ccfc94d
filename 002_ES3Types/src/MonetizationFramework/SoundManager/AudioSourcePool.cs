/*
 * Keeps two pools of audio players, one for music tracks and one for effects, each routed to a
 * group of its own mixer. Initialize must run first: it builds both lists and fills them with
 * clones of the serialized template units, up to the configured limits. A request for a unit
 * reuses one that is not playing, paused or fading out, and otherwise clones another and logs a
 * warning. Each unit drives its playback through one coroutine at a time: a play fades in and then
 * waits for the clip to end, a stop may fade out, and either path ends by running the unit's
 * one-shot stop callback. The on/off switches and maximum volumes are read from PlayerPrefs on
 * every access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Il2CppDummyDll;
using Marketing;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace MonetizationFramework.SoundManager
{
    [Token(Token = "0x2000288")]
    public class AudioSourcePool : MonoBehaviour
    {
        private const string MASTER_MIXER_GROUP_ID = "Master";

        private const string MASTER_MIXER_GROUP_VOLUME_KEY = "Master";

        private const string MAIN_MIXER_GROUP_ID = "Main";

        private const string ADDITIONAL_MIXER_GROUP_ID = "Additional";

        /// <summary>
        /// The on/off switches and the maximum volumes are saved, so they outlive the session.
        /// </summary>
        private const string TRACKS_ENABLED_KEY = "IsAudioEnabled";

        private const string SFX_ENABLED_KEY = "IsSfxEnabled";

        private const string TRACKS_VOLUME_KEY = "TracksVolume";

        private const string SFX_VOLUME_KEY = "SfxVolume";

        [SerializeField]
        private float defaultFadingDuration = 1f;

        public bool IsAudioEnabled
        {
            // A missing key counts as enabled because the default is 1, so a fresh install starts
            // with music on; only the stored value 1 reads as true.
            get => PlayerPrefs.GetInt(TRACKS_ENABLED_KEY, 1) == 1;
            set => PlayerPrefs.SetInt(TRACKS_ENABLED_KEY, value ? 1 : 0);
        }

        public bool IsSfxEnabled
        {
            get => PlayerPrefs.GetInt(SFX_ENABLED_KEY, 1) == 1;
            set => PlayerPrefs.SetInt(SFX_ENABLED_KEY, value ? 1 : 0);
        }

        /// <summary>
        /// Gives 0 while music is switched off and otherwise the saved maximum, which is 1 if it
        /// was never set. For example, enabled with 0.6 saved gives 0.6, and disabled gives 0
        /// whatever is saved.
        /// </summary>
        public float GlobalTracksVolume => IsAudioEnabled ? PlayerPrefs.GetFloat(TRACKS_VOLUME_KEY, 1f) : 0f;

        public float GlobalSfxVolume => SavedSfxVolume;

        /// <summary>
        /// Read from the saved settings, so PlaybackSettings.FromEffects can use it without a pool.
        /// </summary>
        public static float SavedSfxVolume => PlayerPrefs.GetInt(SFX_ENABLED_KEY, 1) == 1 ? PlayerPrefs.GetFloat(SFX_VOLUME_KEY, 1f) : 0f;

        public float DefaultFadingDuration => defaultFadingDuration;

        /// <summary>
        /// Only the stored maximum changes; units already playing keep their current volume until
        /// ChangeVolumeOfTrackUnits or a new Play sets it.
        /// </summary>
        public void SetMaximumTracksVolume(float volume) => PlayerPrefs.SetFloat(TRACKS_VOLUME_KEY, volume);

        public void SetMaximumSfxVolume(float volume) => PlayerPrefs.SetFloat(SFX_VOLUME_KEY, volume);

        /// <summary>
        /// Only the stored flag flips; nothing that is playing stops here, and the new value shows
        /// only through IsAudioEnabled and GlobalTracksVolume.
        /// </summary>
        public void SwitchTracksAvailability() => IsAudioEnabled = !IsAudioEnabled;

        public void SwitchSfxAvailability() => IsSfxEnabled = !IsSfxEnabled;

        /// <summary>
        /// Any type other than AudioTrack is served from the effects pool. A unit always comes back
        /// once Initialize has run, because a busy pool clones a new one.
        /// </summary>
        public AudioSourceUnit GetFreeUnit(ClipType type) => type == ClipType.AudioTrack ? TrackUnit : SfxUnit;

        /// <summary>
        /// The unit at index 0 of the track list serves as the main track.
        /// </summary>
        public void StopMainAudio() => TrackUnitFirst.Stop();

        public void StopParallelAudio(string clipName) => ReleaseTrackUnit(clipName);

        public void StopEveryParallelAudio()
        {
            // Starting at index 1 leaves the main track playing; every other track unit stops with
            // the default faded stop.
            for (int i = 1; i < _trackUnits.Count; i++)
                _trackUnits[i].Stop();
        }

        /// <summary>
        /// isSafe picks a short fade-out (true) or an immediate stop (false).
        /// </summary>
        public void StopAudioUnit(AudioSourceUnit unit, bool isSafe) => ReleaseSfxUnit(unit, isSafe);

        public void StopControllableSfxWithClipName(string clipName, bool isSafe) => ReleaseSfxUnit(clipName, isSafe);

        public void StopEveryControllableSfx() => ReleaseAllUnitsFor(ClipType.Sfx);

        /// <summary>
        /// Sets the live volume of every track unit, free or busy. A unit still fading in
        /// overwrites this on its next frame, because PlayCoroutine keeps moving toward the volume
        /// it was started with.
        /// </summary>
        public void ChangeVolumeOfTrackUnits(float volume) => _trackUnits.ForEach(unit => unit.AudioSource.volume = volume);

        public void ChangeVolumeOfNonTrackUnits(float volume) => _sfxUnits.ForEach(unit => unit.AudioSource.volume = volume);

        /// <summary>
        /// The number of units Initialize creates up front; more are cloned on demand past this
        /// count.
        /// </summary>
        [FieldOffset(Offset = "0x18")]
        [SerializeField]
        [Range(1f, 10f)]
        private int trackSourcesLimit;

        [FieldOffset(Offset = "0x1C")]
        [SerializeField]
        [Range(1f, 10f)]
        private int sfxSourcesLimit;

        /// <summary>
        /// Template cloned for every track unit; the clones become children of this pool's
        /// transform.
        /// </summary>
        [FieldOffset(Offset = "0x20")]
        [SerializeField]
        private AudioSourceUnit trackUnit;

        [FieldOffset(Offset = "0x28")]
        [SerializeField]
        private AudioSourceUnit sfxUnit;

        [FieldOffset(Offset = "0x30")]
        [SerializeField]
        private AudioMixer audioTrackMixer;

        [FieldOffset(Offset = "0x38")]
        [SerializeField]
        private AudioMixer sfxMixer;

        /// <summary>
        /// Both lists are null until Initialize runs, so every member that reads them depends on
        /// Initialize having run.
        /// </summary>
        [FieldOffset(Offset = "0x40")]
        private List<AudioSourceUnit> _trackUnits;

        [FieldOffset(Offset = "0x48")]
        private List<AudioSourceUnit> _sfxUnits;

        /// <summary>
        /// Returns the first free track unit in list order; when none is free, a clone is added and
        /// returned. Units are never removed, so the pool only grows.
        /// </summary>
        public AudioSourceUnit TrackUnit
        {
            [Token(Token = "0x6000F68")]
            [Address(RVA = "0x869DAC", Offset = "0x869DAC", VA = "0x869DAC")]
            get => _trackUnits.Find(unit => unit.IsFree) ?? CreateUnit(_trackUnits, trackUnit, TrackUnitsParallelMixerGroup);
        }

        /// <summary>
        /// If the list is empty this falls back to TrackUnit, which clones and adds a unit, so
        /// index 0 exists afterwards.
        /// </summary>
        public AudioSourceUnit TrackUnitFirst
        {
            [Token(Token = "0x6000F69")]
            [Address(RVA = "0x86A080", Offset = "0x86A080", VA = "0x86A080")]
            get => _trackUnits.Count > 0 ? _trackUnits[0] : TrackUnit;
        }

        public AudioSourceUnit SfxUnit
        {
            [Token(Token = "0x6000F6A")]
            [Address(RVA = "0x86A0E4", Offset = "0x86A0E4", VA = "0x86A0E4")]
            get => _sfxUnits.Find(unit => unit.IsFree) ?? CreateUnit(_sfxUnits, sfxUnit, SfxUnitsCancelableMixerGroup);
        }

        /// <summary>
        /// Takes the first group that matches the name, so the mixer must contain one; indexing an
        /// empty result throws.
        /// </summary>
        private AudioMixerGroup TrackUnitsParallelMixerGroup
        {
            [Token(Token = "0x6000F6B")]
            [Address(RVA = "0x869EEC", Offset = "0x869EEC", VA = "0x869EEC")]
            get => audioTrackMixer.FindMatchingGroups(MAIN_MIXER_GROUP_ID)[0];
        }

        private AudioMixerGroup SfxUnitsCancelableMixerGroup
        {
            [Token(Token = "0x6000F6C")]
            [Address(RVA = "0x86A224", Offset = "0x86A224", VA = "0x86A224")]
            get => sfxMixer.FindMatchingGroups(ADDITIONAL_MIXER_GROUP_ID)[0];
        }

        [Token(Token = "0x6000F6D")]
        [Address(RVA = "0x86A2A0", Offset = "0x86A2A0", VA = "0x86A2A0")]
        public void Initialize()
        {
            _trackUnits = new List<AudioSourceUnit>();
            _sfxUnits = new List<AudioSourceUnit>();
            // The mixer group is looked up once per pool here and shared by every unit created in
            // the initial fill.
            InitPoolFor(_trackUnits, trackUnit, TrackUnitsParallelMixerGroup, trackSourcesLimit);
            InitPoolFor(_sfxUnits, sfxUnit, SfxUnitsCancelableMixerGroup, sfxSourcesLimit);
        }

        [Token(Token = "0x6000F6E")]
        [Address(RVA = "0x86A30C", Offset = "0x86A30C", VA = "0x86A30C")]
        private void InitPoolFor(List<AudioSourceUnit> pool, AudioSourceUnit defaultUnit, AudioMixerGroup mixerGroup, int poolLimit)
        {
            // Passing false keeps the initial fill silent; only growth past the limit logs a
            // warning.
            for (int i = 0; i < poolLimit; i++)
                CreateUnit(pool, defaultUnit, mixerGroup, false);
        }

        [Token(Token = "0x6000F6F")]
        [Address(RVA = "0x86A3B4", Offset = "0x86A3B4", VA = "0x86A3B4")]
        public void ReleaseTrackUnit(string clipName, bool isSafe = true)
        {
            // Stops every track unit whose current clip has that name, not only the first. A name
            // with no match does nothing, and units without a clip have a null Name.
            _trackUnits.FindAll(unit => unit.Name == clipName).ForEach(unit => unit.Stop(isSafe));
        }

        [Token(Token = "0x6000F70")]
        [Address(RVA = "0x86A4E4", Offset = "0x86A4E4", VA = "0x86A4E4")]
        public void ReleaseSfxUnit(string clipName, bool isSafe = true)
        {
            _sfxUnits.FindAll(unit => unit.Name == clipName).ForEach(unit => unit.Stop(isSafe));
        }

        [Token(Token = "0x6000F71")]
        [Address(RVA = "0x86A5BC", Offset = "0x86A5BC", VA = "0x86A5BC")]
        public void ReleaseSfxUnit(AudioSourceUnit unit, bool isSafe = true)
        {
            // Stops the given unit, whichever pool it came from.
            unit.Stop(isSafe);
        }

        [Token(Token = "0x6000F72")]
        [Address(RVA = "0x86A65C", Offset = "0x86A65C", VA = "0x86A65C")]
        public void ReleaseAllUnitsFor(ClipType clipType)
        {
            (clipType == ClipType.AudioTrack ? _trackUnits : _sfxUnits).ForEach(unit => unit.Stop());
        }

        [Token(Token = "0x6000F73")]
        [Address(RVA = "0x869F68", Offset = "0x869F68", VA = "0x869F68")]
        private AudioSourceUnit CreateUnit(List<AudioSourceUnit> pool, AudioSourceUnit defaultUnit, AudioMixerGroup mixerGroup, bool showWarning = true)
        {
            if (showWarning)
                Debug.LogWarning($"Audio pool is full, one more unit is created for {defaultUnit.name}");
            // The clone is parented under this pool, so it lives and dies with the pool's object.
            var unit = Instantiate(defaultUnit, transform);
            InitUnit(unit, mixerGroup);
            pool.Add(unit);
            return unit;
        }

        [Token(Token = "0x6000F74")]
        [Address(RVA = "0x86A38C", Offset = "0x86A38C", VA = "0x86A38C")]
        private void InitUnit(AudioSourceUnit unit, AudioMixerGroup mixerGroup)
        {
            // playOnAwake is turned off so a freshly cloned unit stays silent until Play is
            // called.
            unit.AudioSource.playOnAwake = false;
            unit.AudioSource.outputAudioMixerGroup = mixerGroup;
        }

        [Token(Token = "0x6000F75")]
        [Address(RVA = "0x86A814", Offset = "0x86A814", VA = "0x86A814")]
        public void SetAudioMasterVolume(float volume)
        {
            // Sets the exposed mixer parameter stored under the volume key; the value goes in
            // unchanged, so it must be in that parameter's own units.
            audioTrackMixer.SetFloat(MASTER_MIXER_GROUP_VOLUME_KEY, volume);
        }

        [Token(Token = "0x6000F76")]
        [Address(RVA = "0x86A8D4", Offset = "0x86A8D4", VA = "0x86A8D4")]
        public void SetSfxMasterVolume(float volume)
        {
            sfxMixer.SetFloat(MASTER_MIXER_GROUP_VOLUME_KEY, volume);
        }

        [Token(Token = "0x6000F77")]
        [Address(RVA = "0x86A994", Offset = "0x86A994", VA = "0x86A994")]
        public void ResumeAll()
        {
            // Clearing the pause flag on every unit lets PlayCoroutine's wait end once each clip
            // finishes.
            _trackUnits.ForEach(unit => unit.Resume());
            _sfxUnits.ForEach(unit => unit.Resume());
        }

        [Token(Token = "0x6000F78")]
        [Address(RVA = "0x86AAA4", Offset = "0x86AAA4", VA = "0x86AAA4")]
        public void PauseAll()
        {
            // A paused unit is not free, so GetFreeUnit never hands it out, and its PlayCoroutine
            // keeps waiting instead of firing the stop callback.
            _trackUnits.ForEach(unit => unit.Pause());
            _sfxUnits.ForEach(unit => unit.Pause());
        }
    }

    [Token(Token = "0x2000289")]
    public class AudioSourceUnit : MonoBehaviour
    {
        public bool IsPlaying
        {
            [Token(Token = "0x6000F7A")]
            [Address(RVA = "0x86AEB0", Offset = "0x86AEB0", VA = "0x86AEB0")]
            get => audioSource.isPlaying;
        }

        /// <summary>
        /// A unit counts as free only when it is silent, not paused and not fading out; a unit
        /// paused mid-clip or fading out is never reused.
        /// </summary>
        public bool IsFree
        {
            [Token(Token = "0x6000F7B")]
            [Address(RVA = "0x86ACE0", Offset = "0x86ACE0", VA = "0x86ACE0")]
            get => !IsPlaying && !_isPaused && !IsStopping;
        }

        public bool IsStopping
        {
            [Token(Token = "0x6000F7C")]
            [Address(RVA = "0x86AECC", Offset = "0x86AECC", VA = "0x86AECC")]
            get => _isStopping;
        }

        public string Name
        {
            // The clip's asset name, or null when no clip is set; the pool matches stop requests
            // by clip name on this value.
            [Token(Token = "0x6000F7D")]
            [Address(RVA = "0x86ADE8", Offset = "0x86ADE8", VA = "0x86ADE8")]
            get => audioSource.clip != null ? audioSource.clip.name : null;
        }

        public AudioSource AudioSource
        {
            [Token(Token = "0x6000F7E")]
            [Address(RVA = "0x86AF44", Offset = "0x86AF44", VA = "0x86AF44")]
            get => audioSource;
        }

        [Token(Token = "0x6000F7F")]
        [Address(RVA = "0x86AF4C", Offset = "0x86AF4C", VA = "0x86AF4C")]
        public void PlayOneShot(AudioClip clip)
        {
            audioSource.PlayOneShot(clip);
        }

        [Token(Token = "0x6000F80")]
        [Address(RVA = "0x86AF68", Offset = "0x86AF68", VA = "0x86AF68")]
        public void Play(AudioClip clip, PlaybackSettings? settings)
        {
            // A null settings value means one non-looping play at full volume.
            Play(clip, settings ?? PlaybackSettings.Default, 0f);
        }

        public void Play(AudioClip clip, bool loop, float volume)
        {
            Play(clip, new PlaybackSettings(loop, volume), 0f);
        }

        /// <summary>
        /// Starts silent and rises to the volume over the fading duration.
        /// </summary>
        public void Play(AudioClip clip, float volume, float fadingDuration)
        {
            Play(clip, new PlaybackSettings(false, volume), fadingDuration);
        }

        private void Play(AudioClip clip, PlaybackSettings settings, float fadingDuration)
        {
            // Any running play or stop coroutine is halted first, so two coroutines never drive
            // the volume at once. Resetting the flags lets a paused or fading unit be reused at
            // once. A callback left waiting by an interrupted stop fires when this new play ends.
            if (_coroutine != null)
                StopCoroutine(_coroutine);
            _isPaused = false;
            _isStopping = false;
            audioSource.clip = clip;
            settings.ApplySettings(audioSource);
            audioSource.Play();
            // StartCoroutine runs the coroutine up to its first yield straight away, so a fade
            // sets the volume to 0 before this call returns, even though ApplySettings set the
            // full volume.
            _coroutine = StartCoroutine(PlayCoroutine(settings.Volume, fadingDuration));
        }

        /// <summary>
        /// Fades in, then waits for the clip to end and runs the stop callback.
        /// </summary>
        private IEnumerator PlayCoroutine(float volume, float fadingDuration)
        {
            // Uses scaled time, so timeScale 0 freezes the fade-in. For example, volume 0.8 over 2
            // seconds reaches 0.4 after 1 second. A fadingDuration of 0 skips the loop.
            for (float time = 0f; time < fadingDuration; time += Time.deltaTime)
            {
                audioSource.volume = Mathf.Lerp(0f, volume, time / fadingDuration);
                yield return null;
            }
            audioSource.volume = volume;
            // A looping clip keeps isPlaying true, so its callback fires only through Stop; a
            // paused unit also keeps waiting here.
            while (audioSource.isPlaying || _isPaused)
                yield return null;
            _coroutine = null;
            InvokeStopped();
        }

        private void InvokeStopped()
        {
            // The field is cleared before the call, so a callback runs at most once, and a
            // callback that calls SetOnStopped registers for the next stop without being erased.
            var onStopped = _onStopped;
            _onStopped = null;
            onStopped?.Invoke();
        }

        [Token(Token = "0x6000F81")]
        [Address(RVA = "0x86A4A0", Offset = "0x86A4A0", VA = "0x86A4A0")]
        public void Stop(bool isSafe = true)
        {
            if (_coroutine != null)
                StopCoroutine(_coroutine);
            // With isSafe false the coroutine never yields, so the source stops and the callback
            // runs before Stop returns.
            _coroutine = StartCoroutine(StopCoroutine(isSafe));
        }

        [Token(Token = "0x6000F82")]
        [Address(RVA = "0x86B108", Offset = "0x86B108", VA = "0x86B108")]
        public void SetOnStopped(Action act)
        {
            // Replaces any earlier callback; a unit holds only one.
            _onStopped = act;
        }

        [Token(Token = "0x6000F83")]
        [Address(RVA = "0x86AB84", Offset = "0x86AB84", VA = "0x86AB84")]
        public void Pause()
        {
            // The flag matters because isPlaying turns false while paused; without it
            // PlayCoroutine would treat the pause as the clip's end.
            _isPaused = true;
            audioSource.Pause();
        }

        [Token(Token = "0x6000F84")]
        [Address(RVA = "0x86AA74", Offset = "0x86AA74", VA = "0x86AA74")]
        public void Resume()
        {
            _isPaused = false;
            audioSource.UnPause();
        }

        [Token(Token = "0x6000F85")]
        [Address(RVA = "0x86B084", Offset = "0x86B084", VA = "0x86B084")]
        private IEnumerator StopCoroutine(bool isSafe)
        {
            // A safe stop fades the volume out first; otherwise the unit stops at once.
            _isStopping = true;
            // Lowers the volume by one full unit per SafeStopDuration of real time, so a fade from
            // 1 takes 0.25 s and a fade from 0.5 takes 0.125 s. Unscaled time lets it run while
            // timeScale is 0, and it ends early if the clip finishes first.
            for (float volume = audioSource.volume; isSafe && IsPlaying && volume > 0f; volume -= Time.unscaledDeltaTime / SafeStopDuration)
            {
                audioSource.volume = volume;
                yield return null;
            }
            audioSource.Stop();
            _isPaused = false;
            _isStopping = false;
            _coroutine = null;
            InvokeStopped();
        }

        private const float SafeStopDuration = 0.25f;

        private bool _isStopping;

        [FieldOffset(Offset = "0x18")]
        [SerializeField]
        private AudioSource audioSource;

        [FieldOffset(Offset = "0x20")]
        private Coroutine _coroutine;

        [FieldOffset(Offset = "0x28")]
        private Action _onStopped;

        [FieldOffset(Offset = "0x30")]
        private bool _isPaused;
    }

    [Serializable]
    [Token(Token = "0x200028B")]
    public struct PlaybackSettings
    {
        [FieldOffset(Offset = "0x0")]
        [SerializeField]
        private float _volume;

        public static PlaybackSettings Default
        {
            [Token(Token = "0x6000F87")]
            [Address(RVA = "0x86B038", Offset = "0x86B038", VA = "0x86B038")]
            get => new PlaybackSettings(false, 1f);
        }

        public static PlaybackSettings DefaultLoop
        {
            [Token(Token = "0x6000F88")]
            [Address(RVA = "0x860604", Offset = "0x860604", VA = "0x860604")]
            get => new PlaybackSettings(true, 1f);
        }

        /// <summary>
        /// A single play at the saved effects volume.
        /// </summary>
        public static PlaybackSettings FromEffects => new PlaybackSettings(false, AudioSourcePool.SavedSfxVolume);

        public bool Loop => _loop;

        public float Volume => _volume;

        [Token(Token = "0x6000F89")]
        [Address(RVA = "0x6A99CC", Offset = "0x6A99CC", VA = "0x6A99CC")]
        public PlaybackSettings(bool loop, float volume) : this()
        {
            _loop = loop;
            _volume = volume;
        }

        [Token(Token = "0x6000F8A")]
        [Address(RVA = "0x6A99DC", Offset = "0x6A99DC", VA = "0x6A99DC")]
        public void ApplySettings(AudioSource source)
        {
            // Sets loop and volume on the source directly; the clip and the playback state are
            // left to the caller.
            source.loop = _loop;
            source.volume = _volume;
        }

        [FieldOffset(Offset = "0x4")]
        [SerializeField]
        private bool _loop;
    }
}
