/*
 * Fills a skill tree panel. The caller sets the name, icon, level totals and type info, then
 * passes per-skill learning data that is laid onto the prefab's node list by position. Each node
 * gets its config, icon, level and lock flag, plus a red point when its skill is in the learnable
 * list. The link lines leading into a node light up once it has a level. Click handlers and Clear
 * are passed on to every node.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterSkillTreeUIController : UIControllerBase
    {
        [AutoBind("./ShowEffect", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_panelStateCtrl;

        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public CharacterSkillTreeDesc m_skillTreeDesc;

        [AutoBind("./SkillLevelCountInfo/SkillTreeNameText", AutoBindAttribute.InitState.NotInit)]
        public Text m_skillTreeNameText;

        [AutoBind("./SkillLevelCountInfo/CurrSkillLevelCountText", AutoBindAttribute.InitState.NotInit)]
        public Text m_currSkillLevelCountText;

        [AutoBind("./SkillLevelCountInfo/MaxSkillLevelCountText", AutoBindAttribute.InitState.NotInit)]
        public Text m_maxSkillLevelCountText;

        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit)]
        public Image m_iconImage;

        private ConfigDataPassiveSkillTypeInfo m_skillTreeTypeInfo;

        public ConfigDataPassiveSkillTypeInfo SkillTreeTypeInfo { get { return m_skillTreeTypeInfo; } }

        /// <summary>
        /// Activates the object before requesting the Show state, so the state change runs on an
        /// active panel.
        /// </summary>
        public void ShowSKillTreePanel()
        {
            gameObject.SetActive(true);
            m_panelStateCtrl.SetToUIStateExtra("Show", false, true);
        }

        public void SetSkillTreeName(string name)
        {
            m_skillTreeNameText.text = name;
        }

        public void SetSkillTreeIcon(Sprite sprite)
        {
            m_iconImage.sprite = sprite;
        }

        public void SetSkillLevelCountInfo(int currCount,int maxCount)
        {
            m_currSkillLevelCountText.text = (currCount).ToString();
            m_maxSkillLevelCountText.text = (maxCount).ToString();
        }

        public void SetSkillTreeTypeInfo(ConfigDataPassiveSkillTypeInfo info)
        {
            m_skillTreeTypeInfo = info;
        }

        /// <summary>
        /// One row of input per tree node, given in the same order as the prefab's node list.
        /// </summary>
        public class SkillLearningInfoForSkillTree
        {
            public ConfigDataPassiveSkillInfo m_skillInfo;

            public Sprite m_skillIcon;

            public int m_currSkillLevel;

            public bool m_isLocked;
        }

        public void SetSkillLearningInfo(List<SkillLearningInfoForSkillTree> skillLearningInfoList, List<ConfigDataPassiveSkillInfo> canLearnSkillList)
        {
            // Entry i drives node i, so the node list must hold at least as many entries as
            // skillLearningInfoList. Nodes past the end of the input are left as they were.
            for (int i = 0; i < skillLearningInfoList.Count; i++)
            {
                var skillInfo = skillLearningInfoList[i];
                var nodeInfo = m_skillTreeDesc.m_skillTreeNodeInfoList[i];
                // A null learnable list means no red points. Otherwise a node shows one when any
                // learnable skill has the same ID.
                var canLearn = canLearnSkillList != null ? canLearnSkillList.Find(item => item.ID == skillInfo.m_skillInfo.ID) != null : false;
                var nodeUIController = nodeInfo.m_nodeObject.GetComponent<CharacterSkillTreeNodeUIController>();
                nodeUIController.SetUIInfoBySkillConfigData(skillInfo.m_skillInfo, skillInfo.m_skillIcon, skillInfo.m_currSkillLevel, skillInfo.m_isLocked, canLearn);

                // Lines leading into this node show only once its skill reaches level 1 or more,
                // whether or not it is locked.
                foreach (var prevLineObj in nodeInfo.m_prevLinkLineObjects)
                {
                    prevLineObj.SetActive(skillInfo.m_currSkillLevel > 0);
                }
            }
        }

        /// <summary>
        /// The same handler goes to every node, replacing whatever each node held before.
        /// </summary>
        public void RegEventOnSkillTreeNodeClick(System.Action<ConfigDataPassiveSkillInfo> onClick)
        {
            foreach (CharacterSkillTreeDesc.SkillTreeNodeInfo nodeInfo in m_skillTreeDesc.m_skillTreeNodeInfoList)
            {
                var nodeUIController = nodeInfo.m_nodeObject.GetComponent<CharacterSkillTreeNodeUIController>();
                nodeUIController.RegEventOnSkillTreeNodeClick(onClick);
            }
        }

        public void SetSkillGenericName(List<SkillLearningInfoForSkillTree> skillLearnInfoList)
        {
            // Names come from every third entry: text k reads entry 3k. With 7 entries and 4
            // texts, texts 0 to 2 read entries 0, 3 and 6. The loop stops at the fourth text
            // because 9 is past the end, leaving that text unchanged.
            int index = 0;
            foreach (Text genericText in m_skillTreeDesc.m_skillGenericNameTextList)
            {
                if (index >= skillLearnInfoList.Count)
                {
                    break;
                }

                ConfigDataPassiveSkillInfo skillInfo = skillLearnInfoList[index].m_skillInfo;
                // The key is resolved through the default string table of the game's string table
                // manager.
                genericText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(skillInfo.GenericNameStrKey);
                index += 3;
            }
        }

        public override void Clear()
        {
            // Each node is cleared first, which drops its click handler, before the panel's own
            // base clear.
            foreach (CharacterSkillTreeDesc.SkillTreeNodeInfo nodeInfo in m_skillTreeDesc.m_skillTreeNodeInfoList)
            {
                var nodeUIController = nodeInfo.m_nodeObject.GetComponent<CharacterSkillTreeNodeUIController>();
                nodeUIController.Clear();
            }

            base.Clear();
        }
    }
}
