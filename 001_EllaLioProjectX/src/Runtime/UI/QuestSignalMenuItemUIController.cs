/*
 * Fills one quest-signal menu row from a manual signal quest: the quest title, the accepting NPC's
 * name and head icon, a level label with its state, a recommended ship icon and an emergency
 * marker. SetManualSignalnfo has to run first, because it stores the quest config and emergency
 * flag that GetQuestConfInfo and IsEmergencyQuestSignal return later. The name the row reports to
 * the menu is the title text that this method writes.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class QuestSignalMenuItemUIController : MenuItemUIControllerBase
    {
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./TargetInfo/Info/QuestNameText")]
        public Text m_questNameText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./TargetInfo/Info/TextGroup/NpcNameText")]
        public Text m_npcNameText;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./TargetInfo/Info/IconImage")]
        public Image m_signalNpcIcon;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./TargetInfo/Info/ShipTypeImage")]
        public Image m_shipTypeIcon;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./TargetInfo/Info/LvText")]
        public Text m_levelText;
        /// <summary>
        /// This field binds to the same LvText node as m_levelText, so the state controller
        /// restyles the very label whose text is set.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./TargetInfo/Info/LvText")]
        public CommonUIStateController m_levelTextStateCtrl;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./TargetInfo/Info/DifficultyImage")]
        public GameObject m_emergencyImage;

        private ConfigDataQuestInfo m_questConfInfo;
        private bool m_isEmergencyQuestSignal;

        public void SetManualSignalnfo(LBSignalManualQuest manualSigInfo, Dictionary<string, Object> resDict, bool isEmergencySignal = false)
        {
            SetInstanceId(manualSigInfo.GetInstanceId());
            var n = QuestUIHelper.GetFreeSignalQuestSimpleName(manualSigInfo.GetQuestInfo());
            var m = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(manualSigInfo.GetQuestInfo().NameStrKey);
            // The title is the simple name from QuestUIHelper placed directly before the localized
            // quest name, with no separator.
            m_questNameText.text = n + m;
            var cdqi = manualSigInfo.GetQuestInfo();
            m_questConfInfo = cdqi;
            var isGlobalNpc = true;
            var npcDNId = QuestUIHelper.GetQuestAcceptNpcDNId(cdqi);
            // isGlobalNpc is overwritten by the out parameter and then picks which name
            // GetNpcNameByTalkerInfo returns.
            var cdnti = NPCChatHelper.GetNpcTalkerInfoByNpcDNId(npcDNId, out isGlobalNpc, cdqi.EnvTypeId);
            m_npcNameText.text = NPCChatHelper.GetNpcNameByTalkerInfo(cdnti, isGlobalNpc);
            var iconPath = NPCChatHelper.GetNpcHeadIconPathByTalkerInfo(cdnti, NpcEmotionType.NpcEmotionType_Default);
            m_signalNpcIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconPath, true);
            // For a quest level of 12 the label reads "Lv.12", and the same level chooses the
            // label's state.
            m_levelText.text = "Lv." + manualSigInfo.GetQuestLevel();
            CharacterUIHelper.SetTaskLevelState(m_levelTextStateCtrl, manualSigInfo.GetQuestLevel());
            var path = QuestUIHelper.GetQuestRecommendShipIconResPath(manualSigInfo.GetQuestInfo());
            if (!string.IsNullOrEmpty(path))
            {
                // The path must already be a key in resDict, since the indexer throws when it is
                // absent; an entry that is not a Sprite gives null.
                m_shipTypeIcon.sprite = resDict[path] as Sprite;
            }
            else
            {
                // A null or empty path clears the sprite, so an icon set by an earlier call does
                // not stay shown.
                m_shipTypeIcon.sprite = null;
            }

            m_isEmergencyQuestSignal = isEmergencySignal;
            m_emergencyImage.SetActive(m_isEmergencyQuestSignal);
        }

        public bool IsEmergencyQuestSignal()
        {
            return m_isEmergencyQuestSignal;
        }

        public override string GetMenuItemName()
        {
            // Returns the combined title built in SetManualSignalnfo.
            return m_questNameText.text;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.QuestSignal;
        }

        public ConfigDataQuestInfo GetQuestConfInfo()
        {
            return m_questConfInfo;
        }
    }

}
