using System;
using System.Collections;
using System.Collections.Generic;
using Il2CppDummyDll;
using Marketing;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Marketing
{
    /// <summary>
    /// A text field version of a settings element; its value is read from and written to the input
    /// field.
    /// </summary>
    [Token(Token = "0x2000285")]
    public class FieldUiElement : UiElementBase
    {
        [FieldOffset(Offset = "0x30")]
        [SerializeField]
        private InputField _text;
        public override string Value
        {
            [Token(Token = "0x6000F58")]
            [Address(RVA = "0x864A20", Offset = "0x864A20", VA = "0x864A20", Slot = "4")]
            get => null;
            [Token(Token = "0x6000F59")]
            [Address(RVA = "0x864A3C", Offset = "0x864A3C", VA = "0x864A3C", Slot = "5")]
            set { }
        }
    }

    /// <summary>
    /// A toggle version of a settings element; Value is a string, so the toggle state has to be
    /// turned into text and back.
    /// </summary>
    [Token(Token = "0x2000286")]
    public class ToggleUiElement : UiElementBase
    {
        [FieldOffset(Offset = "0x30")]
        [SerializeField]
        private Toggle _toggle;
        public override string Value
        {
            [Token(Token = "0x6000F5B")]
            [Address(RVA = "0x8658E4", Offset = "0x8658E4", VA = "0x8658E4", Slot = "4")]
            get => null;
            [Token(Token = "0x6000F5C")]
            [Address(RVA = "0x865920", Offset = "0x865920", VA = "0x865920", Slot = "5")]
            set { }
        }

        /// <summary>
        /// This overrides the base Awake, so it has to call base.Awake to keep the base class
        /// setup.
        /// </summary>
        [Token(Token = "0x6000F5D")]
        [Address(RVA = "0x8659E4", Offset = "0x8659E4", VA = "0x8659E4", Slot = "6")]
        protected override void Awake()
        {
        }

        [Token(Token = "0x6000F5E")]
        [Address(RVA = "0x865B6C", Offset = "0x865B6C", VA = "0x865B6C")]
        private void OnToggleValueChanged(bool arg0)
        {
        }
    }

    /// <summary>
    /// Base class for a settings row made of a label, an input and an apply button; subclasses
    /// provide Value as a string.
    /// </summary>
    [Token(Token = "0x2000287")]
    public abstract class UiElementBase : MonoBehaviour
    {
        /// <summary>
        /// Subscribers are told when the apply button is used.
        /// </summary>
        public event Action OnApplied;

        [FieldOffset(Offset = "0x20")]
        [SerializeField]
        private Text _label;

        [FieldOffset(Offset = "0x28")]
        [SerializeField]
        private Button _applyButton;

        public abstract string Value { get; set; }

        /// <summary>
        /// Label has a setter only, so callers can set the text but cannot read it back.
        /// </summary>
        public string Label
        {
            [Token(Token = "0x6000F62")]
            [Address(RVA = "0x86478C", Offset = "0x86478C", VA = "0x86478C")]
            set { }
        }

        [Token(Token = "0x6000F65")]
        [Address(RVA = "0x865A90", Offset = "0x865A90", VA = "0x865A90", Slot = "6")]
        protected virtual void Awake()
        {
        }

        [Token(Token = "0x6000F66")]
        [Address(RVA = "0x8659D0", Offset = "0x8659D0", VA = "0x8659D0")]
        protected void OnApplyButtonClicked()
        {
        }
    }
}

namespace MonetizationFramework.SoundManager
{
    /// <summary>
    /// Keeps separate pools of audio units for music and for effects, each routed through its own
    /// mixer.
    /// </summary>
    [Token(Token = "0x2000288")]
    public class AudioSourcePool : MonoBehaviour
    {
        /// <summary>
        /// The group ID and the volume key are separate constants that share the value "Master";
        /// changing one does not change the other.
        /// </summary>
        private const string MASTER_MIXER_GROUP_ID = "Master";

        private const string MASTER_MIXER_GROUP_VOLUME_KEY = "Master";

        /// <summary>
        /// This name is used exactly as written, so spell it the same way when renaming the mixer
        /// group.
        /// </summary>
        private const string MAIM_MIXER_GROUP_ID = "Main";

        private const string ADDITIONAL_MIXER_GROUP_ID = "Additional";

        /// <summary>
        /// The inspector clamps this to 1 through 10, but only in the editor; a value set from code
        /// or an edited asset is not clamped.
        /// </summary>
        [FieldOffset(Offset = "0x18")]
        [SerializeField]
        [Range(1f, 10f)]
        private int trackSourcesLimit;

        /// <summary>
        /// Same editor-only 1 to 10 range as the track limit, counted separately, so music and
        /// effects each have their own cap on sources.
        /// </summary>
        [FieldOffset(Offset = "0x1C")]
        [SerializeField]
        [Range(1f, 10f)]
        private int sfxSourcesLimit;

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

        [FieldOffset(Offset = "0x40")]
        private List<AudioSourceUnit> _trackUnits;

        [FieldOffset(Offset = "0x48")]
        private List<AudioSourceUnit> _sfxUnits;

        /// <summary>
        /// TrackUnit and TrackUnitFirst are two separate ways to get a track unit from the same
        /// pool.
        /// </summary>
        public AudioSourceUnit TrackUnit
        {
            [Token(Token = "0x6000F68")]
            [Address(RVA = "0x869DAC", Offset = "0x869DAC", VA = "0x869DAC")]
            get => null;
        }

        public AudioSourceUnit TrackUnitFirst
        {
            [Token(Token = "0x6000F69")]
            [Address(RVA = "0x86A080", Offset = "0x86A080", VA = "0x86A080")]
            get => null;
        }

        /// <summary>
        /// The property is spelled SxfUnit; references must use that exact name.
        /// </summary>
        public AudioSourceUnit SxfUnit
        {
            [Token(Token = "0x6000F6A")]
            [Address(RVA = "0x86A0E4", Offset = "0x86A0E4", VA = "0x86A0E4")]
            get => null;
        }

        private AudioMixerGroup TrackUnitsParallelMixerGroup
        {
            [Token(Token = "0x6000F6B")]
            [Address(RVA = "0x869EEC", Offset = "0x869EEC", VA = "0x869EEC")]
            get => null;
        }

        private AudioMixerGroup SfxUnitsCancelableMixerGroup
        {
            [Token(Token = "0x6000F6C")]
            [Address(RVA = "0x86A224", Offset = "0x86A224", VA = "0x86A224")]
            get => null;
        }

        [Token(Token = "0x6000F6D")]
        [Address(RVA = "0x86A2A0", Offset = "0x86A2A0", VA = "0x86A2A0")]
        public void Initialize()
        {
        }

        /// <summary>
        /// The pool, its template unit, its mixer group and its limit are passed in together so one
        /// routine can fill both the track pool and the effects pool; keep each argument matched to
        /// the same pool.
        /// </summary>
        [Token(Token = "0x6000F6E")]
        [Address(RVA = "0x86A30C", Offset = "0x86A30C", VA = "0x86A30C")]
        private void InitPoolFor(List<AudioSourceUnit> pool, AudioSourceUnit defaultUnit, AudioMixerGroup mixerGroup, int poolLimit)
        {
        }

        /// <summary>
        /// isSafe defaults to true here and on the other release methods, and it has the same name
        /// and default as the flag on AudioSourceUnit.Stop.
        /// </summary>
        [Token(Token = "0x6000F6F")]
        [Address(RVA = "0x86A3B4", Offset = "0x86A3B4", VA = "0x86A3B4")]
        public void ReleaseTrackUnit(string clipName, bool isSafe = true)
        {
        }

        [Token(Token = "0x6000F70")]
        [Address(RVA = "0x86A4E4", Offset = "0x86A4E4", VA = "0x86A4E4")]
        public void ReleaseSfxUnit(string clipName, bool isSafe = true)
        {
        }

        /// <summary>
        /// This overload takes the unit itself rather than a clip name, so the caller picks which
        /// instance to release.
        /// </summary>
        [Token(Token = "0x6000F71")]
        [Address(RVA = "0x86A5BC", Offset = "0x86A5BC", VA = "0x86A5BC")]
        public void ReleaseSfxUnit(AudioSourceUnit unit, bool isSafe = true)
        {
        }

        [Token(Token = "0x6000F72")]
        [Address(RVA = "0x86A65C", Offset = "0x86A65C", VA = "0x86A65C")]
        public void ReleaseAllUnitsFor(ClipType clipType)
        {
        }

        /// <summary>
        /// showWarning defaults to true, so a caller has to pass false on purpose to create a unit
        /// without a warning.
        /// </summary>
        [Token(Token = "0x6000F73")]
        [Address(RVA = "0x869F68", Offset = "0x869F68", VA = "0x869F68")]
        private AudioSourceUnit CreateUnit(List<AudioSourceUnit> pool, AudioSourceUnit defaultUnit, AudioMixerGroup mixerGroup, bool showWarning = true)
        {
            return null;
        }

        [Token(Token = "0x6000F74")]
        [Address(RVA = "0x86A38C", Offset = "0x86A38C", VA = "0x86A38C")]
        private void InitUnit(AudioSourceUnit unit, AudioMixerGroup mixerGroup)
        {
        }

        [Token(Token = "0x6000F75")]
        [Address(RVA = "0x86A814", Offset = "0x86A814", VA = "0x86A814")]
        public void SetAudioMasterVolume(float volume)
        {
        }

        [Token(Token = "0x6000F76")]
        [Address(RVA = "0x86A8D4", Offset = "0x86A8D4", VA = "0x86A8D4")]
        public void SetSfxMasterVolume(float volume)
        {
        }

        [Token(Token = "0x6000F77")]
        [Address(RVA = "0x86A994", Offset = "0x86A994", VA = "0x86A994")]
        public void ResumeAll()
        {
        }

        [Token(Token = "0x6000F78")]
        [Address(RVA = "0x86AAA4", Offset = "0x86AAA4", VA = "0x86AAA4")]
        public void PauseAll()
        {
        }
    }

    /// <summary>
    /// One pooled player that wraps a single AudioSource and keeps its own paused state and stop
    /// callback.
    /// </summary>
    [Token(Token = "0x2000289")]
    public class AudioSourceUnit : MonoBehaviour
    {
        public bool IsPlaying
        {
            [Token(Token = "0x6000F7A")]
            [Address(RVA = "0x86AEB0", Offset = "0x86AEB0", VA = "0x86AEB0")]
            get => false;
        }

        public bool IsFree
        {
            [Token(Token = "0x6000F7B")]
            [Address(RVA = "0x86ACE0", Offset = "0x86ACE0", VA = "0x86ACE0")]
            get => false;
        }

        public bool IsStopping
        {
            [Token(Token = "0x6000F7C")]
            [Address(RVA = "0x86AECC", Offset = "0x86AECC", VA = "0x86AECC")]
            get => false;
        }

        public string Name
        {
            [Token(Token = "0x6000F7D")]
            [Address(RVA = "0x86ADE8", Offset = "0x86ADE8", VA = "0x86ADE8")]
            get => null;
        }

        public AudioSource AudioSource
        {
            [Token(Token = "0x6000F7E")]
            [Address(RVA = "0x86AF44", Offset = "0x86AF44", VA = "0x86AF44")]
            get => null;
        }

        [Token(Token = "0x6000F7F")]
        [Address(RVA = "0x86AF4C", Offset = "0x86AF4C", VA = "0x86AF4C")]
        public void PlayOneShot(AudioClip clip)
        {
        }

        /// <summary>
        /// settings is nullable, so a call does not have to supply any playback settings.
        /// </summary>
        [Token(Token = "0x6000F80")]
        [Address(RVA = "0x86AF68", Offset = "0x86AF68", VA = "0x86AF68")]
        public void Play(AudioClip clip, PlaybackSettings? settings)
        {
        }

        [Token(Token = "0x6000F81")]
        [Address(RVA = "0x86A4A0", Offset = "0x86A4A0", VA = "0x86A4A0")]
        public void Stop(bool isSafe = true)
        {
        }

        /// <summary>
        /// Only one stop callback is held at a time.
        /// </summary>
        [Token(Token = "0x6000F82")]
        [Address(RVA = "0x86B108", Offset = "0x86B108", VA = "0x86B108")]
        public void SetOnStopped(Action act)
        {
        }

        [Token(Token = "0x6000F83")]
        [Address(RVA = "0x86AB84", Offset = "0x86AB84", VA = "0x86AB84")]
        public void Pause()
        {
        }

        [Token(Token = "0x6000F84")]
        [Address(RVA = "0x86AA74", Offset = "0x86AA74", VA = "0x86AA74")]
        public void Resume()
        {
        }

        /// <summary>
        /// This name hides MonoBehaviour.StopCoroutine, so calls to StopCoroutine inside this class
        /// need a matching argument type to reach the right method.
        /// </summary>
        [Token(Token = "0x6000F85")]
        [Address(RVA = "0x86B084", Offset = "0x86B084", VA = "0x86B084")]
        private IEnumerator StopCoroutine(bool isSafe)
        {
            return null;
        }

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

    /// <summary>
    /// A serializable struct, so it is copied by value; changes made to a copy never reach the
    /// original.
    /// </summary>
    [Serializable]
    [Token(Token = "0x200028B")]
    public struct PlaybackSettings
    {
        [FieldOffset(Offset = "0x0")]
        [SerializeField]
        private float _volume;

        /// <summary>
        /// Default and DefaultLoop are separate presets; pick the looping one for music that should
        /// repeat.
        /// </summary>
        public static PlaybackSettings Default
        {
            [Token(Token = "0x6000F87")]
            [Address(RVA = "0x86B038", Offset = "0x86B038", VA = "0x86B038")]
            get => default(PlaybackSettings);
        }

        public static PlaybackSettings DefaultLoop
        {
            [Token(Token = "0x6000F88")]
            [Address(RVA = "0x860604", Offset = "0x860604", VA = "0x860604")]
            get => default(PlaybackSettings);
        }

        /// <summary>
        /// Chaining to this() sets every field to zero or false before the body runs.
        /// </summary>
        [Token(Token = "0x6000F89")]
        [Address(RVA = "0x6A99CC", Offset = "0x6A99CC", VA = "0x6A99CC")]
        public PlaybackSettings(bool loop, float volume) : this()
        {
        }

        [Token(Token = "0x6000F8A")]
        [Address(RVA = "0x6A99DC", Offset = "0x6A99DC", VA = "0x6A99DC")]
        public void ApplySettings(AudioSource source)
        {
        }

        /// <summary>
        /// The loop flag is serialized next to the volume, so both are saved with the asset.
        /// </summary>
        [FieldOffset(Offset = "0x4")]
        [SerializeField]
        private bool _loop;
    }
}
