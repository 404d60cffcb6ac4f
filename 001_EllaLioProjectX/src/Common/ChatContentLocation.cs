using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A link to a place: a solar system and a location in it.
    /// </summary>
    public class ChatContentLocation : ChatInfo
    {
        public int m_solarSystemId;
        public Vector3D m_location;
    }
}
