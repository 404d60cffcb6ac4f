/*
 * Drives one driving-license row: a ship-type title, one node per license level, an action button
 * and a level effect. Init wires the button and gathers existing node children.
 * UpdateDrivingLiscesceNodeListItem then reads the player's passive skill and its config. It grows
 * or hides the node pool to match the license's max level and picks the button state. That state
 * is Lock when a dependent skill is missing, Done at max level and Normal otherwise. Node clicks
 * and button clicks are re-raised through this row's events, and GetCurrentButtonState turns the
 * button's current state back into a code plus a level.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DrivingLiscesceNodeListItemUIController : UIControllerBase
    {

        /* Data */
        private List<DrivingLicenseNodeInfoUIController> m_drivingLiscenseNodeCtrlList;
        private int m_skillId;
        private ConfigData.RankType m_needSkillRanktype;
        /// <summary>
        /// Set only when an update finds a missing dependency, so it stays -1 until a row has been
        /// locked.
        /// </summary>
        private int m_needSkillID = -1;
        private int m_needSkillLevel = -1;
        private int m_skillLevel;
        /// <summary>
        /// Player level required by the license's current level config, reported by
        /// GetCurrentButtonState while locked.
        /// </summary>
        private int m_requireLevel = 0;
        const string ButtonState_Lock = "Lock";
        const string ButtonState_Complete = "Done";
        const string ButtonState_Normal = "Normal";
        const string DrvingLearningState_0 = "0Done";
        const string DrvingLearningState_1 = "1Done";
        const string DrvingLearningState_2 = "2Done";
        const string DrvingLearningState_3 = "3Done";
        const string DrvingLearningState_4 = "4Done";
        const string DrvingLearningState_5 = "5Done";

        /* Component */
        [AutoBind("./Title/IconImage")]
        public Image ShipTypeIcon;
        [AutoBind("./Title/TitleText")]
        public Text ShipTypeName;
        [AutoBind("./Button")]
        public ButtonEx Button;
        [AutoBind("./Button")]
        public CommonUIStateController m_buttonCtrl;
        [AutoBind("./Button/LockButton/Text")]
        public Text LockedText;
        [AutoBind("./Effect")]
        public CommonUIStateController m_levelEffectCtrl;
        [AutoBind("./Node")]
        public GameObject NodeItemGoInstance;

        /// <summary>
        /// Removing before adding keeps the onClick listener from stacking across repeated Init
        /// calls. Setting both events to null before adding the new handlers means only the latest
        /// callbacks stay attached.
        /// </summary>
        public void Init(Action<DrivingLiscesceNodeListItemUIController> gotoButtonCickEvent = null, Action<DrivingLicenseNodeInfoUIController, bool> nodeSelectedEvent=null)
        {
            Button.onClick.RemoveListener(OnButtonClick);
            Button.onClick.AddListener(OnButtonClick);
            EventOnGoToButtonClick = null;
            EventOnNodeItemClick = null;

            EventOnGoToButtonClick += gotoButtonCickEvent;
            EventOnNodeItemClick += nodeSelectedEvent;

            // next instantiate nodes
            m_drivingLiscenseNodeCtrlList = new List<DrivingLicenseNodeInfoUIController>();
            // Without includeInactive, only active child nodes are collected, and each is wired to
            // forward its clicks through this row.
            var nodeCtrlList = GetComponentsInChildren<DrivingLicenseNodeInfoUIController>();
            foreach (DrivingLicenseNodeInfoUIController nodeCtrlItem in nodeCtrlList)
            {
                m_drivingLiscenseNodeCtrlList.Add(nodeCtrlItem);
                nodeCtrlItem.Init(OnDrivingNodeClick);
            }
        }
        // update the subitem
        public void UpdateDrivingLiscesceNodeListItem(int skillId, int currLevel,  Dictionary<string, UnityEngine.Object> resDict)
        {
            m_skillId = skillId;
            // Stays 0 when the player has not learned this license.
            int level = 0;
            // Update basic info of Node
            var tLBCharacterSkill = GameManager.Instance.GetPlayerContext<ProjectXPlayerContext>().GetLBCharacterSkill();
            var drivingLicense = tLBCharacterSkill.GetPassiveSkill(skillId, 0);
            if (drivingLicense == null)
            {
                // An unlearned license gets a level-1 skill object only so that its config and
                // first-level requirements can be read. The displayed level remains 0.
                drivingLicense = new LBPassiveSkill(skillId, 1);
            }
            else
            {
                level = drivingLicense.GetLevel();
            }
            m_skillLevel = level; // update skill level
            ConfigData.ConfigDataDrivingLicenseInfo drivingLicenseInfo = drivingLicense.GetDrivingLicenseInfo();
            ConfigDataPassiveSkillLevelInfo drivingLicenseLevelInfo = drivingLicense.GetConfPassiveSkillLevelConfInfo();

            ShipTypeName.text = StoreItemUIHelper.GetShipTypeName(drivingLicenseInfo.Type);
            string shipTypeIconPath = ClientStoreItemBaseHelper.GetShipTypeIconByShipType(drivingLicenseInfo.Type);
            ShipTypeIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, shipTypeIconPath);

            // Reuses pooled nodes and instantiates extra copies of the node template only when the
            // pool is short. For example, with MaxLevel 5 and 3 pooled nodes, two are created.
            // Each node is updated with the current level and its own 1-based level number.
            for (int index = 0; index < drivingLicenseInfo.MaxLevel; ++index)
            {
                if (index >= m_drivingLiscenseNodeCtrlList.Count)
                {
                    var nodeGo = GameObject.Instantiate(NodeItemGoInstance);
                    nodeGo.transform.SetParent(transform, false);
                    var nodeCtrl = nodeGo.GetComponent<DrivingLicenseNodeInfoUIController>();
                    nodeCtrl.Init(OnDrivingNodeClick);
                    m_drivingLiscenseNodeCtrlList.Add(nodeCtrl);
                }
                m_drivingLiscenseNodeCtrlList[index].gameObject.SetActive(true);
                m_drivingLiscenseNodeCtrlList[index].UpdateDrivingLicenseNode(drivingLicenseInfo, level, index + 1, resDict);
            }

            // Hides leftover nodes. With 7 pooled nodes and MaxLevel 5, nodes at indices 5 and 6
            // are deactivated.
            for (int index = drivingLicenseInfo.MaxLevel; index < m_drivingLiscenseNodeCtrlList.Count; index++)
            {
                m_drivingLiscenseNodeCtrlList[index].gameObject.SetActive(false);
            }

            m_requireLevel = drivingLicenseLevelInfo.PlayerLevelRequire;
            bool isValidSkill = true;
            ConfIdLevelInfo dependon = null;

            // Stops at the first dependency the player lacks at the required level, and that entry
            // decides the lock text and the NeedSkill values.
            foreach(var skill in drivingLicenseLevelInfo.DependPassiveSkillList)
            {
                var sk = GameManager.Instance.GetPlayerContext<ProjectXPlayerContext>().GetLBCharacterSkill().GetPassiveSkill(skill.Id, skill.Level);
                if(sk == null)
                {
                    isValidSkill = false;
                    dependon = skill;
                    break;
                }
            }

            if (isValidSkill)
            {
                // A valid license shows Done only at exactly MaxLevel, and Normal for any lower
                // level.
                if (level == drivingLicenseInfo.MaxLevel)
                {
                    m_buttonCtrl.SetToUIStateExtra(ButtonState_Complete);
                    
                }
                else
                {
                    m_buttonCtrl.SetToUIStateExtra(ButtonState_Normal);
                }
            }
            else
            {
                var dependDrivingLicense = ConfigDataHelper.ConfigDataLoader.GetConfigDataDrivingLicenseInfo(dependon.Id);
                m_needSkillRanktype = dependDrivingLicense.Rank;
                m_needSkillID = dependon.Id;
                m_needSkillLevel = dependon.Level;
                m_buttonCtrl.SetToUIStateExtra(ButtonState_Lock);
                string unlockDrivingLicenseStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UnLockDrivingLicense);
                string skillNameStr = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(dependDrivingLicense.ShortNameStrKey);
                // The lock text is the localized unlock format filled with the dependency's short
                // name and its level converted by ConvertIntToRomeNum.
                LockedText.text = string.Format(unlockDrivingLicenseStr, skillNameStr, StringFormatUtil.ConvertIntToRomeNum(dependon.Level));

            }
            ShowDrivingLevelAnim(level);
               
        }

        /// <summary>
        /// Flickers the first node whose Level equals needLevel. If no node matches, nothing
        /// changes.
        /// </summary>
        public void NoticePlayerNeedSkill(int needLevel)
        {
            foreach(DrivingLicenseNodeInfoUIController drrivingLicenseNodeUIController in m_drivingLiscenseNodeCtrlList)
            {
                if(drrivingLicenseNodeUIController.Level == needLevel)
                {
                    drrivingLicenseNodeUIController.GetComponent<CommonUIStateController>().SetToUIStateExtra("Flicker");
                    break;
                }
            }
        }

        private void ShowDrivingLevelAnim(int level)
        {
            // Moving the effect to the last sibling draws it above the nodes, including ones
            // instantiated during the update.
            m_levelEffectCtrl.transform.SetAsLastSibling();
            // Only levels 0 to 5 have an effect state, and any other level leaves the effect in
            // its previous state.
            switch (level)
            {
                case 0:
                    m_levelEffectCtrl.SetToUIStateExtra(DrvingLearningState_0);
                    break;
                case 1:
                    m_levelEffectCtrl.SetToUIStateExtra(DrvingLearningState_1);
                    break;
                case 2:
                    m_levelEffectCtrl.SetToUIStateExtra(DrvingLearningState_2);
                    break;
                case 3:
                    m_levelEffectCtrl.SetToUIStateExtra(DrvingLearningState_3);
                    break;
                case 4:
                    m_levelEffectCtrl.SetToUIStateExtra(DrvingLearningState_4);
                    break;
                case 5:
                    m_levelEffectCtrl.SetToUIStateExtra(DrvingLearningState_5);
                    break;
            }
        }

        private void OnDrivingNodeClick(DrivingLicenseNodeInfoUIController ctrl,bool isOn)
        {
            if(EventOnNodeItemClick != null)
            {
                EventOnNodeItemClick(ctrl,isOn);
            }
        }

        private void OnButtonClick()
        {
            if(EventOnGoToButtonClick != null)
            {
                EventOnGoToButtonClick(this);
            }
        }

        /// <summary>
        /// Maps the button state to a code and an out level. Lock returns 2 with the required
        /// player level, Done returns 1 with level 0, and Normal returns 0 with the current skill
        /// level. Any other state name returns -1 with level 0.
        /// </summary>
        public int GetCurrentButtonState(out int level)
        {
            level = 0;
            switch (m_buttonCtrl.GetCurrentUIState().StateName)
            {
                case ButtonState_Lock:
                    level = m_requireLevel;
                    return 2;
                case ButtonState_Complete:
                    return 1;
                case ButtonState_Normal:
                    level = m_skillLevel;
                    return 0;
            }
            return -1;
        }

        public event Action<DrivingLiscesceNodeListItemUIController> EventOnGoToButtonClick;
        public event Action<DrivingLicenseNodeInfoUIController,bool> EventOnNodeItemClick;

        /// <summary>
        /// The NeedSkill values below describe the dependency found by the most recent locked
        /// update.
        /// </summary>
        public int SkillID { get {return m_skillId; } }
        public int NeedSkillID { get {return m_needSkillID; } }
        public int NeedSkillLevel { get { return m_needSkillLevel; } }
        public ConfigData.RankType NeedSkillRankType { get {return m_needSkillRanktype; } }

    }
}
