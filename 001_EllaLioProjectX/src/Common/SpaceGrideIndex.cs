using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The index of one cell of the solar system's space grid on each axis; cell (0, 0, 0) is
    /// centered on the origin (see CommonDefine_SolarSystemUtil).
    /// </summary>
    [Serializable]
    public struct SpaceGrideIndex
    {
        public int X;
        public int Y;
        public int Z;
    }
}
