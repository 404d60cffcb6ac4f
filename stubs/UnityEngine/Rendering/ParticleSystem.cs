// Stand-in for the Unity engine: ParticleSystem. It keeps its settings (the modules are handles on
// the system, as in the engine) and its play state and time, which advance with the player loop
// while it plays; no particles are simulated or drawn.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Unlike Unity's MinMaxCurve, which can also hold curves or two constants, this one keeps
        /// a single constant.
        /// </summary>
        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MainModule
        {
            readonly ParticleSystem m_system;
            internal MainModule(ParticleSystem system) { m_system = system; }

            public float duration { get { return m_system.m_duration; } set { m_system.m_duration = value; } }
            public bool loop { get { return m_system.m_loop; } set { m_system.m_loop = value; } }
            public MinMaxCurve startDelay { get { return m_system.m_startDelay; } set { m_system.m_startDelay = value.constant; } }
            public float startDelayMultiplier { get { return m_system.m_startDelay; } set { m_system.m_startDelay = value; } }
            public MinMaxCurve startSize { get { return m_system.m_startSize; } set { m_system.m_startSize = value.constant; } }
            public float startSizeMultiplier { get { return m_system.m_startSize; } set { m_system.m_startSize = value; } }
            public ParticleSystemScalingMode scalingMode { get { return m_system.m_scalingMode; } set { m_system.m_scalingMode = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem m_system;
            internal VelocityOverLifetimeModule(ParticleSystem system) { m_system = system; }

            public bool enabled { get { return m_system.m_velocityEnabled; } set { m_system.m_velocityEnabled = value; } }
            public MinMaxCurve x { get { return m_system.m_velocity.x; } set { var v = m_system.m_velocity; v.x = value.constant; m_system.m_velocity = v; } }
            public MinMaxCurve y { get { return m_system.m_velocity.y; } set { var v = m_system.m_velocity; v.y = value.constant; m_system.m_velocity = v; } }
            public MinMaxCurve z { get { return m_system.m_velocity.z; } set { var v = m_system.m_velocity; v.z = value.constant; m_system.m_velocity = v; } }
        }

        float m_duration = 5f;
        bool m_loop = true;
        float m_startDelay;
        float m_startSize = 1f;
        ParticleSystemScalingMode m_scalingMode = ParticleSystemScalingMode.Local;
        bool m_velocityEnabled;
        Vector3 m_velocity;
        [System.NonSerialized] bool m_playing;
        [System.NonSerialized] float m_time;
        [System.NonSerialized] int m_lastFrame = -1;

        public MainModule main { get { return new MainModule(this); } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }

        void Advance()
        {
            if (m_lastFrame == Time.frameCount) return;
            if (m_playing && m_lastFrame >= 0)
            {
                m_time += Time.deltaTime;
                if (m_time >= m_startDelay + m_duration)
                {
                    if (m_loop) m_time = m_startDelay + (m_time - m_startDelay) % Mathf.Max(m_duration, 1e-4f);
                    else m_playing = false;
                }
            }
            m_lastFrame = Time.frameCount;
        }

        public float time { get { Advance(); return m_time; } set { Advance(); m_time = Mathf.Max(0f, value); } }
        public bool isPlaying { get { Advance(); return m_playing; } }
        public bool isStopped { get { Advance(); return !m_playing; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            Advance();
            m_playing = true;
            if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Play(false);
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            Advance();
            m_playing = false;
            if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.Stop(false);
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; } = ParticleSystemRenderMode.Billboard;
        public float velocityScale { get; set; }
        public Mesh mesh { get; set; }
    }

    public enum ParticleSystemScalingMode
    {
        Hierarchy = 0,
        Local = 1,
        Shape = 2
    }

    public enum ParticleSystemRenderMode
    {
        Billboard = 0,
        Stretch = 1,
        HorizontalBillboard = 2,
        VerticalBillboard = 3,
        Mesh = 4,
        None = 5
    }
}
