using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A fleet the player has named in the fleet list.
    /// </summary>
    [Serializable]
    public class FleetInfo
    {
        public string m_name;
    }
}
