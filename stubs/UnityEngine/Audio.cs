// Stand-in for the engine's audio module: no sound is made, but an AudioSource keeps its clip, volume,
// pitch, loop, mute and mixer group, plays for the clip's length (looping or not) in the frame loop,
// pauses, stops, and records the one-shots it was asked to play. AudioClip is a blank asset with a length.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; a blank clip (sound not here) has none unless a host sets it.</summary>
        public float length { get; set; }
    }

    public class AudioSource : Behaviour, IModuleTick
    {
        private float volumeValue = 1f, pitchValue = 1f, position;
        private bool playing, paused;

        public AudioSource() { ModuleClock.Ensure(); }

        public AudioClip clip { get; set; }
        public float volume { get => volumeValue; set => volumeValue = Mathf.Clamp01(value); }
        public float pitch { get => pitchValue; set => pitchValue = Mathf.Clamp(value, -3f, 3f); }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying => playing && !paused;
        public float time { get => position; set => position = Mathf.Max(0f, value); }

        /// <summary>Stand-in only: the clips PlayOneShot was asked to play, with their volume scale, in order.</summary>
        public List<(AudioClip clip, float volumeScale)> OneShots { get; } = new List<(AudioClip, float)>();

        public void Play()
        {
            if (!isActiveAndEnabled || clip == null) return;
            playing = true;
            paused = false;
            position = 0f;
        }
        public void Stop() { playing = paused = false; position = 0f; }
        public void Pause() { if (playing) paused = true; }
        public void UnPause() { paused = false; }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null && isActiveAndEnabled) OneShots.Add((clip, volumeScale));
        }

        internal override void OnEnabledMessage() { if (playOnAwake && clip != null) Play(); }
        internal override void OnDisabledMessage() => Stop();

        void IModuleTick.Tick(float scaledDelta, float unscaledDelta)
        {
            if (!isPlaying) return;
            position += unscaledDelta * Mathf.Abs(pitchValue);
            float length = clip != null ? clip.length : 0f;
            if (position < length) return;
            if (loop && length > 0f) position %= length;
            else Stop();
        }
    }
}
