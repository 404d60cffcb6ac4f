/*
 * Displays a single tech node in the upgrade tree. SetTechInfo fills in the name, icon and
 * "current/max" level text, then picks one of five visual states from the player's tech data. The
 * choice depends on three things: whether an upgrade is running, whether the tech is at max level,
 * and whether the dependencies for the next level are met. While an upgrade is running, Update
 * refreshes the countdown text and two fill bars every frame. It uses the upgrade info cached by
 * the most recent SetTechInfo call, which must run before Update shows anything.
 */
using System;
using System.Collections.Generic;
using ConfigDataTechInfo = EllaLio.ConfigData.ConfigDataTechInfo;
using ConfigDataTechLevelInfo = EllaLio.ConfigData.ConfigDataTechLevelInfo;
using TechUpgradeInfo = EllaLio.ProjectX.Common.TechUpgradeInfo;
using LBTech = EllaLio.ProjectX.Common.LBTech;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeTreeNodeUIController : UIControllerBase
    {
        /// <summary>
        /// Maps one-to-one, in SetNodeState, onto named states of TechItemStateCtrl; the state
        /// names there differ from the enum names.
        /// </summary>
        public enum TechTreeNodeState
        {
            Normal,
            Grey,
            Upgrade,
            GreyAdd,
            NormalAdd
        }

        /// <summary>
        /// Cached by SetTechInfo; non-null only while this tech has an upgrade in progress, and
        /// Update shows nothing without it.
        /// </summary>
        private TechUpgradeInfo m_upgradeInfo;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TechItemButton;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TechItemStateCtrl;

        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image TechIconImage;

        [AutoBind("./ProcessBar/ProcessBarBg", AutoBindAttribute.InitState.NotInit, false)]
        public Image BlackCoverImage;

        [AutoBind("./ProcessBar/ProcessBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image LineCoverImage;

        [AutoBind("./SkillLevelNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TechLvNumberText;

        [AutoBind("./TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text UpgradeTimeText;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SkillNameText;

        public int TechId { get; set; }

        public void SetNodeState(TechTreeNodeState nodeState)
        {
            switch (nodeState)
            {
                case TechTreeNodeState.Normal:
                    TechItemStateCtrl.SetToUIStateExtra("FullLevel");
                    break;
                case TechTreeNodeState.Grey:
                    TechItemStateCtrl.SetToUIStateExtra("CannotUpgradeGray");
                    break;
                case TechTreeNodeState.Upgrade:
                    TechItemStateCtrl.SetToUIStateExtra("InUpgrade");
                    break;
                case TechTreeNodeState.GreyAdd:
                    TechItemStateCtrl.SetToUIStateExtra("CannotUpgrade");
                    break;
                case TechTreeNodeState.NormalAdd:
                    TechItemStateCtrl.SetToUIStateExtra("CanUpgrade");
                    break;
            }
        }

        public void SetTechInfo(ConfigDataTechInfo confTechInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            TechId = confTechInfo.ID;
            SkillNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(confTechInfo.NameStrKey);

            string spriteResFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", confTechInfo.IconArtResString);
            TechIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, spriteResFullPath, true);

            // The max level is the number of level entries in the config; a tech the player does
            // not own counts as level 0.
            int maxLv = confTechInfo.LevelInfoIdList.Count;
            int currLv = 0;

            LBTech techInfo = PlayerCtx.GetLBTech().GetTechById(TechId);
            currLv = techInfo != null? techInfo.GetLevel():0;

            // For example, level 2 of 5 shows "2/5" in the first color, while 5 of 5 uses the
            // second color.
            if (currLv < maxLv)
            {
                TechLvNumberText.text = string.Format("<color=#FFFFFFFF>{0}/{1}</color>", currLv, maxLv);
            }
            else
            {
                TechLvNumberText.text = string.Format("<color=#85B040FF>{0}/{1}</color>", currLv, maxLv);
            }

            m_upgradeInfo = PlayerCtx.GetLBTech().GetUpgradeInfo(TechId);
            // An upgrade in progress takes precedence over all other states; otherwise, reaching
            // max level wins before any dependency check.
            if (m_upgradeInfo != null)
            {
                SetNodeState(TechTreeNodeState.Upgrade);
            }
            else if (currLv == maxLv)
            {
                SetNodeState(TechTreeNodeState.Normal);
            }
            else
            {
                // Only reached when currLv < maxLv, so a next-level config exists to check. Level
                // 0 picks GreyAdd or Grey; a higher level picks NormalAdd, or Normal when
                // dependencies are unmet, which is the same display state as max level.
                bool canAdd = ChechDependTechList(TechId, currLv);
                if (currLv == 0)
                {
                    if (canAdd)
                    {
                        SetNodeState(TechTreeNodeState.GreyAdd);
                    }
                    else
                    {
                        SetNodeState(TechTreeNodeState.Grey);
                    }
                }
                else
                {
                    if (canAdd)
                    {
                        SetNodeState(TechTreeNodeState.NormalAdd);
                    }
                    else
                    {
                        SetNodeState(TechTreeNodeState.Normal);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the config for level + 1 and returns true only if every dependency is owned at
        /// or above its required level. An empty dependency list returns true.
        /// </summary>
        protected bool ChechDependTechList(int techId, int level)
        {
            ConfigDataTechLevelInfo nextLevelConf = PlayerCtx.GetLBTech().GetTechLevelConf(techId, level+1);
            foreach (var level2 in nextLevelConf.DependTechList)
            {
                LBTech tech = PlayerCtx.GetLBTech().GetTechById(level2.Id);
                if (tech == null || tech.GetLevel() < level2.Level)
                {
                    return false;
                }
            }

            return true;
        }
       
        public void Update()
        {
            // Skips the work when no upgrade is cached or the node is hidden.
            if (m_upgradeInfo == null || !gameObject.activeInHierarchy)
            {
                return;
            }

            // Remaining time is clamped to zero once the end time has passed, so the countdown
            // never shows negative values.
            var leftTime = TimeSpan.Zero;
            if (m_upgradeInfo.m_endTime > PlayerCtx.GetCurrServerTime())
            {
                leftTime = m_upgradeInfo.m_endTime.Subtract(PlayerCtx.GetCurrServerTime());
            }
            UpgradeTimeText.text = StringFormatUtil.ConvertTimpSpanToString(leftTime);

            // Progress is 1 minus remaining time over the originally planned duration. For
            // example, a start at 0 s, a planned end at 100 s, an end at 100 s and a current time
            // of 25 s gives 1 - 75/100 = 0.25. An end moved earlier makes progress jump forward.
            var percent = 1d - m_upgradeInfo.m_endTime.Subtract(PlayerCtx.GetCurrServerTime()).TotalSeconds / m_upgradeInfo.m_originalEndTime.Subtract(m_upgradeInfo.m_startTime).TotalSeconds;

            // After the end time, the remaining time is negative and the ratio exceeds 1, so it is
            // capped at 1, which empties both bars.
            percent = percent > 1 ? 1 : percent;

            // The bars show the part not yet done: 0.25 progress sets the fill to 0.75.
            BlackCoverImage.fillAmount = 1 - (float)percent;
            LineCoverImage.fillAmount = 1 - (float)percent;
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
