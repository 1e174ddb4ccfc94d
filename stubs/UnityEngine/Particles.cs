// Stand-in for the engine's ParticleSystem: nothing is drawn, but the system keeps its playing state,
// its time over the main module's duration (looping or not), the particles emitted by Emit and by the
// emission bursts with their lifetime, and Play/Stop/Clear spread to child systems as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component, IModuleTick
    {
        private float duration = 5f, systemTime;
        private bool looping = true, playing, emitting, paused;
        private MinMaxCurve startLifetime = 5f;
        private bool emissionEnabled = true;
        private Burst[] bursts = new Burst[0];
        private readonly HashSet<int> burstsDone = new HashSet<int>();
        /// <summary>
        /// Each particle is only its remaining lifetime in seconds, counted down by Tick. Unity
        /// particles also carry position, velocity, size and colour, which this stub does not have.
        /// </summary>
        private readonly List<float> particles = new List<float>();

        public ParticleSystem() { ModuleClock.Ensure(); }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public bool isPlaying => playing && !paused;
        public bool isEmitting => playing && emitting && !paused;
        public bool isStopped => !playing && !paused;
        public bool isPaused => paused;
        public float time { get => systemTime; set => systemTime = Mathf.Max(0f, value); }
        public int particleCount => particles.Count;

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.paused) { ps.paused = false; continue; }
                if (ps.playing && ps.emitting) continue;
                ps.playing = ps.emitting = true;
                ps.systemTime = 0f;
                ps.burstsDone.Clear();
                ps.EmitBursts();
            }
        }
        public void Stop() => Stop(true, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.emitting = ps.paused = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.particles.Clear();
                if (ps.particles.Count == 0) ps.playing = false;
            }
        }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) if (ps.playing) ps.paused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.particles.Clear();
                if (!ps.emitting) ps.playing = false;
            }
        }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) => Systems(withChildren).Any(ps => ps.isEmitting || ps.particles.Count > 0);

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++) particles.Add(startLifetime.constant);
        }

        private IEnumerable<ParticleSystem> Systems(bool withChildren) =>
            withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        private void EmitBursts()
        {
            if (!emissionEnabled) return;
            for (int i = 0; i < bursts.Length; i++)
                if (!burstsDone.Contains(i) && bursts[i].time <= systemTime)
                {
                    burstsDone.Add(i);
                    Emit(Mathf.RoundToInt(bursts[i].count.constant));
                }
        }

        void IModuleTick.Tick(float scaledDelta, float unscaledDelta)
        {
            if (!playing || paused) return;
            for (int i = particles.Count - 1; i >= 0; i--)
                if ((particles[i] -= scaledDelta) <= 0f) particles.RemoveAt(i);
            if (emitting)
            {
                systemTime += scaledDelta;
                EmitBursts();
                if (systemTime >= duration)
                {
                    if (looping) { systemTime -= duration; burstsDone.Clear(); EmitBursts(); }
                    else { systemTime = duration; emitting = false; }
                }
            }
            if (!emitting && particles.Count == 0) playing = false;
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public float duration { get => system.duration; set => system.duration = Mathf.Max(0.05f, value); }
            public bool loop { get => system.looping; set => system.looping = value; }
            public MinMaxCurve startLifetime { get => system.startLifetime; set => system.startLifetime = value; }
        }

        /// <summary>
        /// Emission here comes only from bursts and from Emit. There is no continuous rate like
        /// Unity's rateOverTime, so a playing system with no bursts emits nothing.
        /// </summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
            public int burstCount
            {
                get => system.bursts.Length;
                set { Array.Resize(ref system.bursts, Math.Max(0, value)); }
            }
            public Burst GetBurst(int index) => system.bursts[index];
            public void SetBurst(int index, Burst burst) => system.bursts[index] = burst;
            public void SetBursts(Burst[] bursts) => system.bursts = (Burst[])(bursts ?? new Burst[0]).Clone();
        }

        /// <summary>
        /// Only the constant mode is kept. Unity's MinMaxCurve can also pick between two constants
        /// or along curves.
        /// </summary>
        [Serializable]
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        /// <summary>
        /// Unity's Burst also has a cycle count, a repeat interval and a probability, which this
        /// stub lacks.
        /// </summary>
        [Serializable]
        public struct Burst
        {
            public float time;
            public MinMaxCurve count;
            public Burst(float time, MinMaxCurve count) { this.time = time; this.count = count; }
        }
    }
}
