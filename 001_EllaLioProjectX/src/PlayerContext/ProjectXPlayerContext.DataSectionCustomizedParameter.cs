using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The player's customized parameters, each a value stored under its parameter id.
        /// </summary>
        [Serializable]
        public class DataSectionCustomizedParameter : DataSection, ICustomizedParameterDataContainer
        {
            private readonly Dictionary<CustomizedParameter, string> m_parameterDict;

            public DataSectionCustomizedParameter()
            {
                m_parameterDict = new Dictionary<CustomizedParameter, string>();
            }

            /// <summary>
            /// The parameter section message carries its version alone.
            /// </summary>
            public void InitPlayerCustomizedParameterInfo(DSCustomizedParameterNtf msg)
            {
                SetVersion((ushort)msg.Version);
            }

            /// <summary>
            /// Null when the parameter is not set.
            /// </summary>
            public string GetParameterValue(CustomizedParameter parameterId)
            {
                string value;
                return m_parameterDict.TryGetValue(parameterId, out value) ? value : null;
            }

            public bool IsContainParameter(CustomizedParameter parameterId)
            {
                return m_parameterDict.ContainsKey(parameterId);
            }

            public void AddOrUpdateParameter(CustomizedParameter parameterId, string value)
            {
                m_parameterDict[parameterId] = value;
                SetDirty();
            }

            public void RemoveParameter(CustomizedParameter parameterId)
            {
                SetDirtyWhen(m_parameterDict.Remove(parameterId));
            }

            /// <summary>
            /// A fresh list of the parameters, each with its value as stored.
            /// </summary>
            public List<CustomizedParameterInfo> GetCustomizedParameterList()
            {
                var list = new List<CustomizedParameterInfo>();
                foreach (KeyValuePair<CustomizedParameter, string> pair in m_parameterDict)
                {
                    list.Add(new CustomizedParameterInfo { m_id = pair.Key, m_value = pair.Value });
                }
                return list;
            }
        }
    }
}
