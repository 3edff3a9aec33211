// Stand-in for UnityEngine (Unity engine): ParticleSystem holding its settings and emitted particles (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private sealed class Settings
        {
            public MinMaxCurve startLifetime = new MinMaxCurve(5f), startSize = new MinMaxCurve(1f),
                startRotation = new MinMaxCurve(0f), startSpeed = new MinMaxCurve(5f);
            public MinMaxGradient startColor = new MinMaxGradient(Color.white);
            public bool loop = true;
            public int maxParticles = 1000;
            public bool emissionEnabled = true;
            public MinMaxCurve rateOverTime = new MinMaxCurve(10f), rateOverDistance = new MinMaxCurve(0f);
            public bool velocityEnabled;
            public MinMaxCurve velX, velY, velZ;
            public bool shapeEnabled = true;
            public float radius = 1f;
        }

        private readonly Settings m_Settings = new Settings();
        private readonly List<Particle> m_Particles = new List<Particle>();
        private bool m_Playing, m_Paused;

        public bool isPlaying => m_Playing && !m_Paused;
        public bool isPaused => m_Paused;
        public bool isStopped => !m_Playing;
        public int particleCount => m_Particles.Count;

        public MainModule main => new MainModule(m_Settings);
        public EmissionModule emission => new EmissionModule(m_Settings);
        public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule(m_Settings);
        public ShapeModule shape => new ShapeModule(m_Settings);

        public void Play() { m_Playing = true; m_Paused = false; }
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() { m_Paused = true; }
        public void Clear() => m_Particles.Clear();

        public void Emit(int count)
        {
            for (int i = 0; i < count && m_Particles.Count < m_Settings.maxParticles; i++)
            {
                m_Particles.Add(new Particle
                {
                    position = transform != null ? transform.position : Vector3.zero,
                    startLifetime = m_Settings.startLifetime.constant,
                    remainingLifetime = m_Settings.startLifetime.constant,
                    startSize = m_Settings.startSize.constant,
                    rotation = m_Settings.startRotation.constant * 57.29578f,
                    startColor = m_Settings.startColor.color,
                });
            }
        }

        public int GetParticles(Particle[] particles)
        {
            if (particles == null) return 0;
            int n = Math.Min(particles.Length, m_Particles.Count);
            for (int i = 0; i < n; i++) particles[i] = m_Particles[i];
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles.Clear();
            if (particles == null) return;
            for (int i = 0; i < size && i < particles.Length; i++) m_Particles.Add(particles[i]);
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { this.constant = constant; constantMin = constant; constantMax = constant; }
            public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color) { this.color = color; }
            public Color color { get; set; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float rotation { get; set; }
            public float startSize { get; set; }
            public Color32 startColor { get; set; }
            public float startLifetime { get; set; }
            public float remainingLifetime { get; set; }
        }

        public struct MainModule
        {
            private readonly Settings m_S;
            internal MainModule(object s) { m_S = (Settings)s; }
            public MinMaxCurve startLifetime { get => m_S.startLifetime; set => m_S.startLifetime = value; }
            public MinMaxCurve startSize { get => m_S.startSize; set => m_S.startSize = value; }
            public MinMaxCurve startRotation { get => m_S.startRotation; set => m_S.startRotation = value; }
            public MinMaxCurve startSpeed { get => m_S.startSpeed; set => m_S.startSpeed = value; }
            public MinMaxGradient startColor { get => m_S.startColor; set => m_S.startColor = value; }
            public bool loop { get => m_S.loop; set => m_S.loop = value; }
            public int maxParticles { get => m_S.maxParticles; set => m_S.maxParticles = value; }
        }

        public struct EmissionModule
        {
            private readonly Settings m_S;
            internal EmissionModule(object s) { m_S = (Settings)s; }
            public bool enabled { get => m_S.emissionEnabled; set => m_S.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => m_S.rateOverTime; set => m_S.rateOverTime = value; }
            public MinMaxCurve rateOverDistance { get => m_S.rateOverDistance; set => m_S.rateOverDistance = value; }
        }

        public struct VelocityOverLifetimeModule
        {
            private readonly Settings m_S;
            internal VelocityOverLifetimeModule(object s) { m_S = (Settings)s; }
            public bool enabled { get => m_S.velocityEnabled; set => m_S.velocityEnabled = value; }
            public MinMaxCurve x { get => m_S.velX; set => m_S.velX = value; }
            public MinMaxCurve y { get => m_S.velY; set => m_S.velY = value; }
            public MinMaxCurve z { get => m_S.velZ; set => m_S.velZ = value; }
        }

        public struct ShapeModule
        {
            private readonly Settings m_S;
            internal ShapeModule(object s) { m_S = (Settings)s; }
            public bool enabled { get => m_S.shapeEnabled; set => m_S.shapeEnabled = value; }
            public float radius { get => m_S.radius; set => m_S.radius = value; }
        }
    }
}
