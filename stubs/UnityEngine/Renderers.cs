// Stand-in for Unity's engine (UnityEngine): renderers and particle systems, which only hold their values.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool m_emissionEnabled = true;
        float m_emissionRate = 10f;

        public EmissionModule emission { get { return new EmissionModule(this); } }

        /// <summary>A view onto the system's emission settings, as Unity's module structs are.</summary>
        public struct EmissionModule
        {
            readonly ParticleSystem m_system;
            internal EmissionModule(ParticleSystem system) { m_system = system; }
            public bool enabled { get { return m_system.m_emissionEnabled; } set { m_system.m_emissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return m_system.m_emissionRate; } set { m_system.m_emissionRate = value.constant; } }
        }

        /// <summary>
        /// Only a constant rate is kept. Unity's MinMaxCurve can also hold a random range between
        /// two constants or a curve, which this struct cannot express.
        /// </summary>
        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve { constant = constant }; }
        }
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class LineRenderer : Component
    {
        Vector3[] m_positions = new Vector3[0];

        public int positionCount
        {
            get { return m_positions.Length; }
            set { System.Array.Resize(ref m_positions, value); }
        }

        public void SetPositions(Vector3[] positions)
        {
            System.Array.Copy(positions, m_positions, System.Math.Min(positions.Length, m_positions.Length));
        }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }
}
