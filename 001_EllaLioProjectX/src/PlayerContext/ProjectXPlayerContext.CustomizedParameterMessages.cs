using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The server changed some of the player's customized parameters: each is stored under its
        /// id, replacing the value held.
        /// </summary>
        public void OnCustomizedParameterUpdateNtf(CustomizedParameterUpdateNtf ntf)
        {
            if (ntf == null)
            {
                return;
            }
            Debug.Log(string.Format("OnCustomizedParameterUpdateNtf count {0}", ntf.ParameterList.Count));
            foreach (ProCustomizedParameterInfo parameter in ntf.ParameterList)
            {
                m_lbCustomizedParameter.PutKeyValue((CustomizedParameter)parameter.Id, parameter.Value);
            }
        }
    }
}
