/*
 * Fills one row of a guild battle report list from a GuildBattleSimpleReportInfo, and raises
 * EventOnItemClick with that row's data when the row is clicked. SetItemInfo stores the data in
 * m_curData, which both the click handler and SetKillInfo read, so it has to run first. Sprites
 * and logos are taken from the dynamicResCacheDict the caller passes in, keyed by asset path; this
 * controller never loads them itself. The result, side and right-panel layouts are switched
 * through named UI states.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildWarItemUIController : UIControllerBase
    {
        /// <summary>
        /// Fetched from the same GameObject in OnBindFiledsCompleted rather than auto-bound.
        /// </summary>
        public ScrollItemBaseUIController m_scrollItemCtrl;
        public Action<GuildBattleSimpleReportInfo> EventOnItemClick;
        /// <summary>
        /// Holds the last data passed to SetItemInfo. It is null until then, so a click before the
        /// first fill sends null to EventOnItemClick.
        /// </summary>
        private GuildBattleSimpleReportInfo m_curData;

        #region AutoBindFileds

        /// <summary>
        /// Paths are relative to this row's root, and "./" binds the root itself, so the whole row
        /// acts as the click target.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_button;

        [AutoBind("./StarNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_startNameText;

        [AutoBind("./StarNameText/FacilityText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_startFacilityText;

        [AutoBind("./SelfInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_selfInfo;

        [AutoBind("./SelfInfo/SignGroupOwn", AutoBindAttribute.InitState.NotInit, false)]
        public GuildLogoController m_logoOwn;

        [AutoBind("./SelfInfo/GuildNumberTextOwn", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_guildNameOwn;

        [AutoBind("./GuildNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_guildNameText;

        [AutoBind("./BuildingImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_buildingImage;

        [AutoBind("./ResultGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_resultStateCtrl;

        [AutoBind("./AttackAndDefenseGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_attackDefenseStateCtrl;

        [AutoBind("./SignGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GuildLogoController m_guildLogoCtrl;

        [AutoBind("./RightGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_rightPartStateCtrl;

        [AutoBind("./RightGroup/StageGroup", AutoBindAttribute.InitState.NotInit, false)]
        public WarReportBattleStatusUIController m_warReportBattleStatusUIController;

        [AutoBind("./RightGroup/RecordGroup/GraphGroup/KillBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_killBarImage;

        [AutoBind("./RightGroup/RecordGroup/GraphGroup/LosssBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_losssBarImage;

        [AutoBind("./RightGroup/RecordGroup/GraphGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_numberText;

        [AutoBind("./RightGroup/RecordGroup/KillNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_killNumberText;

        [AutoBind("./RightGroup/RecordGroup/LossNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_lossNumberText;

        #endregion //AutoBindFileds

        public void SetItemInfo(GuildBattleSimpleReportInfo data, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, bool showSelfInfo)
        {
            m_curData = data;
            m_startNameText.text = CommonLogicUtil.GetSolarSystemName(data.m_solarSystemId);
            m_startFacilityText.text = GuildUIHelper.GetWarDestStr(data.m_type, data.m_buildingType);

            // The opponent counts as an NPC guild when CheckNpcGuildId accepts m_npcGuildConfigId.
            // Its name and logo then come from config data; otherwise they come from
            // m_enemyGuildInfo carried in the report.
            if (CommonLogicUtil.CheckNpcGuildId((uint)data.m_npcGuildConfigId))
            {
                var npcGuildConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo(data.m_npcGuildConfigId);
                if (null != npcGuildConfig)
                {
                    m_guildNameText.text = npcGuildConfig.Name;
                    m_guildLogoCtrl.SetLogo(npcGuildConfig.LogoIconAssetPath, dynamicResCacheDict);
                }
                else
                {
                    // A missing config entry is only logged, and the name text and logo keep their
                    // previous values.
                    Debug.LogError("npcGuildConfig==null id=" + data.m_npcGuildConfigId);
                }
            }
            else
            {
                m_guildNameText.text = CharacterUIHelper.GetPlayerFullName(data.m_enemyGuildInfo.m_name, data.m_enemyGuildInfo.m_codeName);
                m_guildLogoCtrl.SetLogo(data.m_enemyGuildInfo.m_logoInfo, dynamicResCacheDict, false);
            }

            // A null sprite, from a missing or non-Sprite cache entry, leaves the previous
            // building image in place.
            var resPath = GetResPathByBuildingType(data.m_buildingType, dynamicResCacheDict);
            if (resPath != null)
            {
                m_buildingImage.sprite = resPath;
            }
            // Any group type other than Attacker shows the Defense state.
            m_attackDefenseStateCtrl.SetToUIStateExtra(data.m_groupType == GuildBattleGroupType.Attacker ? "Attack" : "Defense");
            // A finished battle shows Win or Failing. The right panel is then Empty for NPC
            // opponents and Record, with kill and loss values, for player guilds. An unfinished
            // battle instead shows the Stage panel, fed with the current status window and its
            // start and end times.
            if (data.m_status == GuildBattleStatus.BattleEnd)
            {
                m_resultStateCtrl.SetToUIStateExtra(data.m_isWin ? "Win" : "Failing");
                SetKillInfo();
                m_rightPartStateCtrl.SetToUIStateExtra(CommonLogicUtil.CheckNpcGuildId((uint)data.m_npcGuildConfigId) ? "Empty" : "Record");
            }
            else
            {
                m_resultStateCtrl.SetToUIStateExtra("Empty");
                m_warReportBattleStatusUIController.UpdateGuildBattleInfo(data.m_type, data.m_status, data.m_currStatusStartTime, data.m_currStatusEndTime, data.m_buildingType);
                m_rightPartStateCtrl.SetToUIStateExtra("Stage");
            }

            // The own-guild block needs both the caller's flag and non-null self guild info; if
            // either is missing, the block is hidden and left unfilled.
            m_selfInfo.SetActive(showSelfInfo && data.m_selfGuildInfo != null);
            if (showSelfInfo && data.m_selfGuildInfo != null)
            {
                //自己联盟旗帜
                m_logoOwn.gameObject.GetComponent<GuildLogoController>().SetLogo(data.m_selfGuildInfo.m_logoInfo, dynamicResCacheDict, false);
                m_guildNameOwn.text = CharacterUIHelper.GetPlayerFullName(data.m_selfGuildInfo.m_name, data.m_selfGuildInfo.m_codeName);
            }
        }

        public void SetItemNullState(int index)
        {
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so it is already true while the base completion logic
            // runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            m_scrollItemCtrl = GetComponent<ScrollItemBaseUIController>();
            // The listener reads m_curData at click time rather than capturing it, so a click
            // sends whatever data SetItemInfo stored most recently.
            SetButtonClickListener("m_button", (ctrl) =>
            {
                if (null != EventOnItemClick)
                {
                    EventOnItemClick(m_curData);
                }
            });
        }

        /// <summary>
        /// 根据建筑类型获取资源
        /// </summary>
        private Sprite GetResPathByBuildingType(GuildBuildingType buildingType, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // The cache key is derived from the building type. A missing key, or an entry that is
            // not a Sprite, is logged and yields null, which SetItemInfo then skips.
            var resPath = GuildUIHelper.GetGuildBuildingTypeResPath(buildingType);
            if (dynamicResCacheDict.ContainsKey(resPath))
            {
                var sprite = dynamicResCacheDict[resPath] as Sprite;
                if (sprite == null)
                {
                    Debug.LogError(string.Format("GuildWarItemUIController GetResPathByBuildingType sprite==null buildingType={0} resPath={1}", buildingType, resPath));
                }
                return sprite;
            }
            else
            {
                Debug.LogError(string.Format("GuildWarItemUIController GetResPathByBuildingType dynamicResCacheDict not ContainsKey buildingType={0} resPath={1}", buildingType, resPath));
                return null;
            }
        }


        /// <summary>
        /// 设置击杀信息
        /// </summary>
        private void SetKillInfo()
        {
            // Both amounts are cast to ulong and formatted in abbreviated unit form.
            m_killNumberText.text = StringFormatUtil.ConvertCountToUnitString((ulong)m_curData.m_killingLostBindMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_lossNumberText.text = StringFormatUtil.ConvertCountToUnitString((ulong)m_curData.m_selfLostBindMoney, DigitFormatUtil.DigitFormatType.Abbreviation);

            // The kill bar is set full and the loss bar to one minus the kill share of the total.
            // A total of 0 sets the loss bar to 0 instead of dividing by zero.
            var totalSum = m_curData.m_killingLostBindMoney + m_curData.m_selfLostBindMoney;
            m_killBarImage.fillAmount = 1;
            m_losssBarImage.fillAmount = totalSum == 0 ? 0 : 1 - (float)(m_curData.m_killingLostBindMoney / totalSum);
            m_numberText.text = GuildUIHelper.GetKill2DestoryRate(m_curData.m_killingLostBindMoney, m_curData.m_selfLostBindMoney);
        }
    }
}
