// Stand-in for Unity's ParticleSystem (modules, Particle, Burst, MinMaxCurve) and ParticleSystemStopBehavior:
// particles in the system's local space, emitted while playing or by Emit, aged and removed as frames pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        readonly List<Particle> m_particles = new List<Particle>();
        readonly List<Burst> m_bursts = new List<Burst>();
        float m_duration = 5f, m_time, m_toEmit;
        bool m_loop = true, m_emitting;
        int m_maxParticles = 1000;
        MinMaxCurve m_startLifetime = 5f, m_startSize = 1f, m_rateOverTime = 10f;

        static ParticleSystem() => StandInEngine.Frame += AdvanceAll;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);

        public void Play(bool withChildren = true)
        {
            foreach (var s in Systems(withChildren))
                if (!s.m_emitting) { s.m_emitting = true; s.m_time = s.m_toEmit = 0f; }
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (var s in Systems(withChildren))
            {
                s.m_emitting = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) s.Clear();
            }
        }

        public void Clear() => m_particles.Clear();

        public void Emit(int count)
        {
            // Each particle starts at the local origin with zero velocity, so it stays there until
            // its lifetime runs out. Unity's default system gives particles a start speed and
            // spreads them through its shape module.
            for (int i = 0; i < count && m_particles.Count < m_maxParticles; i++)
                m_particles.Add(new Particle
                {
                    remainingLifetime = m_startLifetime.constant,
                    startSize = m_startSize.constant
                });
        }

        public int GetParticles(Particle[] particles)
        {
            int n = System.Math.Min(particles.Length, m_particles.Count);
            m_particles.CopyTo(0, particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            m_particles.Clear();
            for (int i = 0; i < size && i < particles.Length; i++) m_particles.Add(particles[i]);
        }

        IEnumerable<ParticleSystem> Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        static void AdvanceAll()
        {
            foreach (var s in FindObjectsOfType<ParticleSystem>()) s.Advance(Time.deltaTime);
        }

        void Advance(float dt)
        {
            for (int i = m_particles.Count - 1; i >= 0; i--)
            {
                var p = m_particles[i];
                p.remainingLifetime -= dt;
                p.position += p.velocity * dt;
                if (p.remainingLifetime <= 0f) m_particles.RemoveAt(i);
                else m_particles[i] = p;
            }
            if (!m_emitting) return;
            float from = m_time, to = m_time + dt;
            EmitBursts(from, to);
            m_toEmit += m_rateOverTime.constant * dt;
            int n = (int)m_toEmit;
            m_toEmit -= n;
            Emit(n);
            for (m_time = to; m_time >= m_duration && m_emitting; m_time -= m_duration)
            {
                if (!m_loop) m_emitting = false;
                else if (m_duration > 0f) EmitBursts(0f, m_time - m_duration);
                else break;
            }
        }

        void EmitBursts(float from, float to)
        {
            foreach (var b in m_bursts)
                if (b.time >= from && b.time < to && b.time < m_duration) Emit(b.count);
        }

        public struct MainModule
        {
            readonly ParticleSystem m_system;
            internal MainModule(ParticleSystem system) { m_system = system; }

            public int maxParticles => m_system.m_maxParticles;
            public MinMaxCurve startLifetime { set => m_system.m_startLifetime = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_system;
            internal EmissionModule(ParticleSystem system) { m_system = system; }

            public MinMaxCurve rateOverTime => m_system.m_rateOverTime;

            public void SetBurst(int index, Burst burst)
            {
                while (m_system.m_bursts.Count <= index) m_system.m_bursts.Add(default);
                m_system.m_bursts[index] = burst;
            }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct Burst
        {
            public float time;
            public short count;
            public Burst(float time, short count) { this.time = time; this.count = count; }
        }

        public struct Particle
        {
            public Vector3 position, velocity;
            public float remainingLifetime, startSize;
        }
    }
}
