using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// One player-set parameter and its value.
    /// </summary>
    [Serializable]
    public class CustomizedParameterInfo
    {
        public CustomizedParameter m_id;
        public string m_value;
    }
}
