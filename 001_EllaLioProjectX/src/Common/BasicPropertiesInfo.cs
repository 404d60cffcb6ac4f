using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The four basic character properties a player spends points on.
    /// </summary>
    [Serializable]
    public class BasicPropertiesInfo
    {
        public int m_propertyBasicAttack;
        public int m_propertyBasicDefence;
        public int m_propertyBasicElectron;
        public int m_propertyBasicDrive;
    }
}
