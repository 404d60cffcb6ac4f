/*
 * Drives one node of a passive skill tree. The owning panel fills it with a skill's config, icon,
 * level, lock flag and red point flag. A click on the node button reports that stored config to a
 * single registered handler. The click listener is attached once field binding completes, and
 * Clear drops the handler.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterSkillTreeNodeUIController : UIControllerBase
    {

        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_nodeStateCtrl;

        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_nodeButton;

        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit)]
        public Image m_skillIconImage;

        [AutoBind("./Text", AutoBindAttribute.InitState.NotInit)]
        public Text m_levelInfoText;

        /// <summary>
        /// Binds the same child path as m_levelInfoText, here as a state controller so the level
        /// text can be switched to its Yellow or White state.
        /// </summary>
        [AutoBind("./Text", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_levelState;

        [AutoBind("./RedPoint", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_redPoint;

        private ConfigDataPassiveSkillInfo m_skillConfigData;

        public event Action<ConfigDataPassiveSkillInfo> EventOnSkillTreeNodeClick;

        public ConfigDataPassiveSkillInfo SkillConfigData
        {
            get { return m_skillConfigData; }
            private set { m_skillConfigData = value; }
        }

        /// <summary>
        /// The button listener is attached only after base binding finishes, because m_nodeButton
        /// is one of the bound fields.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            SetButtonClickListener("m_nodeButton", OnSkillTreeNodeClick);
        }

        /// <summary>
        /// Assigns rather than adds, so a second call replaces the earlier handler instead of
        /// stacking a second one.
        /// </summary>
        public void RegEventOnSkillTreeNodeClick(Action<ConfigDataPassiveSkillInfo> onClick)
        {
            EventOnSkillTreeNodeClick = onClick;
        }

        public void SetUIInfoBySkillConfigData(ConfigDataPassiveSkillInfo skillInfo, Sprite icon, int skillLevel, bool isLocked, bool showRedPoint)
        {
            // Stored so later clicks report this skill; a click before this method has run passes
            // null.
            m_skillConfigData = skillInfo;
            // Shows current level over max level, where max is the count of level entries; for
            // example, level 3 with 5 entries reads "3/5".
            m_levelInfoText.text = $"{skillLevel}/{skillInfo.LevelInfoIdList.Count}";
            m_skillIconImage.sprite = icon;

            // The lock check comes before the level, so a locked node shows the lock even when its
            // level is above zero.
            if (isLocked)
            {
                // 锁定状态 显示为锁
                m_nodeStateCtrl.SetToUIStateExtra("Lock", false, true);
            }
            else
            {
                if (skillLevel == 0)
                {
                    // 未解锁
                    m_nodeStateCtrl.SetToUIStateExtra("Unactivate", false, true);
                }
                else
                {
                    // 已解锁
                    m_nodeStateCtrl.SetToUIStateExtra("Activate", false, true, (ret) =>
                    {
                        // Set only from the callback passed with the Activate state. A full level
                        // (5 of 5) picks Yellow, and any lower level (3 of 5) picks White.
                        string levelStateName;
                        if (skillLevel == skillInfo.LevelInfoIdList.Count)
                        {
                            levelStateName = "Yellow";
                        }
                        else
                        {
                            levelStateName = "White";
                        }

                        m_levelState.SetToUIStateExtra(levelStateName, false, true);
                    });
                }
            }

            // Runs in every branch, so locked nodes also show or hide the red point.
            m_redPoint.gameObject.SetActive(showRedPoint);
        }

        public override void Clear()
        {
            // Dropped before the base clear, so a click after Clear reports to no handler.
            EventOnSkillTreeNodeClick = null;
            base.Clear();
        }

        private void OnSkillTreeNodeClick(UIControllerBase ctrl)
        {
            if (EventOnSkillTreeNodeClick!=null)
            {
                EventOnSkillTreeNodeClick(m_skillConfigData);
            }
        }
    }
}
