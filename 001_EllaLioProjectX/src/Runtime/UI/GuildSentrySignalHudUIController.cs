using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The marker of one scene watched by the guild's sentries on the solar system star map: its
    /// tracking level (from the scene's threat) and ship count. A click reports the scene's
    /// instance id.
    /// </summary>
    public class GuildSentrySignalHudUIController : UIControllerBase
    {
        [AutoBind("./")]
        public CommonUIStateController m_levelStateCtrl;
        [AutoBind("./HudButton")]
        public ButtonEx m_hudButton;
        [AutoBind("./ShipCount/CountText")]
        public Text m_shipCountText;

        public event Action<ulong> EventOnHudItemClicked;

        private ulong m_sceneInstanceId;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_hudButton.onClick.AddListener(OnHudButtonClick);
        }

        public void UpdateGuildSentrySignalHud(GuildSentryInterestScene sceneInfo)
        {
            m_sceneInstanceId = sceneInfo.instanceId;
            m_shipCountText.text = sceneInfo.shipCount.ToString();
            ConfigDataGuildSentryTargetTrackingLevelInfo trackingLevelInfo = StarMapUIHelper.GetGuildSentryTargetTrackingLevelInfo(sceneInfo.totalThreatValue);
            m_levelStateCtrl.SetToUIStateExtra(GetLevelState(trackingLevelInfo == null ? 0 : trackingLevelInfo.ID), false, true);
        }

        /// <summary>
        /// Tracking levels 2 to 4 are shown as low, middle and high threat; the rest as normal.
        /// </summary>
        private static string GetLevelState(int level)
        {
            switch (level)
            {
                case 2: return "Low";
                case 3: return "Middle";
                case 4: return "High";
                default: return "Normal";
            }
        }

        private void OnHudButtonClick()
        {
            if (EventOnHudItemClicked != null)
            {
                EventOnHudItemClicked(m_sceneInstanceId);
            }
        }
    }
}
