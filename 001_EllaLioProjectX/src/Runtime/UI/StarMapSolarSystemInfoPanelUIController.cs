using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The panel of a solar system on the star maps: its name and security level, the guild
    /// that holds it, and a detail panel the player opens and closes.
    /// </summary>
    public class StarMapSolarSystemInfoPanelUIController : UIControllerBase
    {
        [AutoBind("./SolarSystemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_solarSystemNameText;

        [AutoBind("./SecurityLevelText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_securityLevelText;

        [AutoBind("./OccupyGuildNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_occupyGuildNameText;

        [AutoBind("./SolarSystemInfoDetailInfoButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button SolarSystemInfoDetailInfoButton;

        [AutoBind("./DetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_detailInfoPanel;

        [AutoBind("./DetailInfoPanel/BgButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button SolarSystemDetailInfoPanelBgButton;

        [AutoBind("./DetailInfoPanel/FlourishValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_flourishValueText;

        [AutoBind("./DetailInfoPanel/ManifestoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_occupyGuildManifestoText;

        /// <summary>
        /// Shows the system and the guild holding it; without guild data the guild lines are
        /// empty. The security level is shown with one decimal.
        /// </summary>
        public void UpdateGuildSolarSystemInfo(GDBSolarSystemInfo solarSystemInfo, GuildSolarSystemInfoClient guildSolarSystemInfo, Dictionary<string, Object> dynamicResCacheDict)
        {
            if (solarSystemInfo == null)
            {
                return;
            }
            m_solarSystemNameText.text = CommonLogicUtil.GetSolarSystemName(solarSystemInfo);
            m_securityLevelText.text = CommonLogicUtil.GetSolarSystemSecurityLevel(solarSystemInfo.Id, solarSystemInfo).ToString("F1");
            if (guildSolarSystemInfo == null || guildSolarSystemInfo.m_occupyGuildInfo == null)
            {
                m_occupyGuildNameText.text = string.Empty;
                m_flourishValueText.text = string.Empty;
                m_occupyGuildManifestoText.text = string.Empty;
                return;
            }
            GuildSolarSystemInfoClient.OccupyGuildInfo occupyGuildInfo = guildSolarSystemInfo.m_occupyGuildInfo;
            m_occupyGuildNameText.text = CharacterUIHelper.GetPlayerFullName(occupyGuildInfo.m_guildName, occupyGuildInfo.m_guildCodeName);
            m_flourishValueText.text = guildSolarSystemInfo.m_flourishValue.ToString();
            m_occupyGuildManifestoText.text = occupyGuildInfo.m_occupiedGuildManifesto;
        }

        public void SwitchGuildSolarSystemDetailInfoPanelVisibleState()
        {
            UnityUtil.SetGameObjectActive(m_detailInfoPanel, !m_detailInfoPanel.activeSelf);
        }

        /// <summary>
        /// The detail panel is closed when the map pauses, so it does not come back open.
        /// </summary>
        public void ClearOnPasue()
        {
            UnityUtil.SetGameObjectActive(m_detailInfoPanel, false);
        }
    }
}
