/*
 * Shows one driving license skill level as a toggle node, with an icon chosen from the config's
 * faction, type and level, and a state of Normal, Gray or Now. Init hooks the toggle to a single
 * outside handler that gets the node and its on state. UpdateDrivingLicenseNode sets the icon and
 * state and stores the level and config ID, which Level and ConfigID return.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ConfigData;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class DrivingLicenseNodeInfoUIController : UIControllerBase
    {
        private int m_level;
        private int m_id;
        private const string State_Normal = "Normal";
        private const string State_Gray = "Gray";
        private const string State_Now = "Now";
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_nodeState;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle NodeButton;
        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image IconImage;

        public void Init(Action<DrivingLicenseNodeInfoUIController, bool> nodeClickEvent = null)
        {
            // Removing before adding keeps a single listener when Init runs more than once.
            this.NodeButton.onValueChanged.RemoveListener(new UnityAction<bool>(this.OnNodeClick));
            this.NodeButton.onValueChanged.AddListener(new UnityAction<bool>(this.OnNodeClick));
            // Clearing first means Init keeps only the handler passed in, or none if it is null.
            this.EventOnNodeSelected = null;
            this.EventOnNodeSelected = (Action<DrivingLicenseNodeInfoUIController, bool>) Delegate.Combine(this.EventOnNodeSelected, nodeClickEvent);
        }

        /// <summary>
        /// Changing isOn raises onValueChanged, so this also reaches the handler when the value
        /// changes.
        /// </summary>
        public void SetToggleState(bool isOn)
        {
            this.NodeButton.isOn = isOn;
        }

        private void OnNodeClick(bool isOn)
        {
            // The event is null when Init got no handler, so clicks then do nothing.
            if (this.EventOnNodeSelected != null)
            {
                this.EventOnNodeSelected(this, isOn);
            }
        }

        public void UpdateDrivingLicenseNode(ConfigDataDrivingLicenseInfo configInfo, int currSkillLevel, int skillLevel, Dictionary<string, UnityEngine.Object> resDict, bool hasCurrState = false)
        {
            this.m_level = skillLevel;
            this.m_id = configInfo.ID;
            string iconPath = CommonUIUtil.GetLicenseNodeIcon(configInfo.GrandFaction, configInfo.Type, skillLevel);
            // The sprite is looked up in the resDict the caller passes in.
            this.IconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconPath, true);
            // Levels up to the current level show Normal and higher ones Gray; with current 3,
            // node 4 is Gray.
            if (skillLevel <= currSkillLevel)
            {
                this.m_nodeState.SetToUIStateExtra("Normal", false, true, null);
            }
            else
            {
                this.m_nodeState.SetToUIStateExtra("Gray", false, true, null);
            }
            // Now is set after Normal, so with current 3 and hasCurrState true, node 3 ends as
            // Now.
            if (hasCurrState && (skillLevel == currSkillLevel))
            {
                this.m_nodeState.SetToUIStateExtra("Now", false, true, null);
            }
        }

        public int Level =>
            this.m_level;

        public int ConfigID =>
            this.m_id;

        public event Action<DrivingLicenseNodeInfoUIController, bool> EventOnNodeSelected;
    }
}
