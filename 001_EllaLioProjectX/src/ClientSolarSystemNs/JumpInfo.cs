using Dest.Math;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// A jump being prepared: where it leads.
    /// </summary>
    public class JumpInfo
    {
        public Vector3D m_destLocation;
    }
}
