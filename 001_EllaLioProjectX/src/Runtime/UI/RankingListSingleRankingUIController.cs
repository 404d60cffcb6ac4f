/*
 * Shows one ranking list: a header that describes the local player's own standing, and a scrolling
 * list of ranked entries drawn from pooled item objects. Setup happens once in
 * OnBindFiledsCompleted, which wires every pooled item and creates the captain icons and logo
 * icons the headers use. Each call to UpdateSingleRankingListInfo stores the resource dictionary,
 * picks the header for the given list type, and refills the scroll view. Cells then call back into
 * OnRankingListItemFill, which reads the stored list type, entry list and resource dictionary.
 * Detail clicks on items are passed on through EventOnRankingItemDetailButtonClick.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using MarchingBytes;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Binds one header group for each personal list type (kill count, kill value, continue kill,
    /// character score), plus a guild group and an alliance group. TitleStateCtrl chooses which of
    /// these groups is visible.
    /// </summary>
    public class RankingListSingleRankingUIController : UIControllerBase
    {
        #region CompoentDefine

        /// <summary>
        /// The empty path binds the controller on this object itself, not on a child.
        /// </summary>
        [AutoBind("")]
        public CommonUIStateController m_windowStateCtrl;

        [AutoBind("./ScrollView/Viewport/Content")]
        public GameObject RankingItemRoot;

        /// <summary>
        /// The scroll rect and the item pool are both taken from the ScrollView object, so the pool
        /// supplies the cells that this scroll rect lays out.
        /// </summary>
        [AutoBind("./ScrollView")]
        public LoopVerticalScrollRect m_scrollRect;
        [AutoBind("./ScrollView")]
        public EasyObjectPool m_itemObjPool;

        #region SingleRankingInfoDefine

        //KillCount
        [AutoBind("./TieleGroup/TieleGroup01/CommonCaptainDummy")]
        public Transform SelfCaptainDummyTransForKillRecordCount;
        /// <summary>
        /// Switches between the own-rank display and the level-limit message for this group.
        /// </summary>
        [AutoBind("./TieleGroup/TieleGroup01/SelfRankingInfoRoot")]
        public CommonUIStateController SelfRankingUIStateCtrlForKillRecordCount;
        /// <summary>
        /// Switches between the Ranking and NoRanking states inside the own-rank display.
        /// </summary>
        [AutoBind("./TieleGroup/TieleGroup01/SelfRankingInfoRoot/SelfRankingInfo")]
        public CommonUIStateController SelfRankingRecordStateCtrlForKillRecordCount;
        [AutoBind("./TieleGroup/TieleGroup01/SelfRankingInfoRoot/SelfRankingInfo/RankingNumberText")]
        public Text SelfRankingNumTextForKillRecordCount;
        [AutoBind("./TieleGroup/TieleGroup01/SelfRankingInfoRoot/SelfRankingLevelLimitInfo/LevelLimitText")]
        public Text LevelLimitTextForKillRecordCount;
        [AutoBind("./TieleGroup/TieleGroup01/KillNumberText")]
        public Text KillRecordScoreText;

        //KillValue
        [AutoBind("./TieleGroup/TieleGroup02/CommonCaptainDummy")]
        public Transform SelfCaptainDummyTransForKillRecordBindMoney;
        [AutoBind("./TieleGroup/TieleGroup02/SelfRankingInfoRoot")]
        public CommonUIStateController SelfRankingUIStateCtrlForKillRecordBindMoney;
        [AutoBind("./TieleGroup/TieleGroup02/SelfRankingInfoRoot/SelfRankingInfo")]
        public CommonUIStateController SelfRankingRecordStateCtrlForKillRecordBindMoney;
        [AutoBind("./TieleGroup/TieleGroup02/SelfRankingInfoRoot/SelfRankingInfo/RankingNumberText")]
        public Text SelfRankingNumTextForKillRecordBindMoney;
        [AutoBind("./TieleGroup/TieleGroup02/SelfRankingInfoRoot/SelfRankingLevelLimitInfo/LevelLimitText")]
        public Text LevelLimitTextForKillRecordBindMoney;
        [AutoBind("./TieleGroup/TieleGroup02/KillNumberText")]
        public Text KillRecordBindMoneyScoreText;

        //ContinueKillCount
        [AutoBind("./TieleGroup/TieleGroup03/CommonCaptainDummy")]
        public Transform SelfCaptainDummyTransForContinueKill;
        [AutoBind("./TieleGroup/TieleGroup03/SelfRankingInfoRoot")]
        public CommonUIStateController SelfRankingUIStateCtrlForContinueKill;
        [AutoBind("./TieleGroup/TieleGroup03/SelfRankingInfoRoot/SelfRankingInfo")]
        public CommonUIStateController SelfRankingRecordStateCtrlForContinueKill;
        [AutoBind("./TieleGroup/TieleGroup03/SelfRankingInfoRoot/SelfRankingInfo/RankingNumberText")]
        public Text SelfRankingNumTextForContinueKill;
        [AutoBind("./TieleGroup/TieleGroup03/SelfRankingInfoRoot/SelfRankingLevelLimitInfo/LevelLimitText")]
        public Text LevelLimitTextForContinueKill;
        [AutoBind("./TieleGroup/TieleGroup03/KillNumberText")]
        public Text ContinueKillScoreText;

        //CharacterEvaluateScore
        [AutoBind("./TieleGroup/TieleGroup04/CommonCaptainDummy")]
        public Transform SelfCaptainDummyTransForCharacterGrade;
        [AutoBind("./TieleGroup/TieleGroup04/SelfRankingInfoRoot")]
        public CommonUIStateController SelfRankingUIStateCtrlForCharacterGrade;
        [AutoBind("./TieleGroup/TieleGroup04/SelfRankingInfoRoot/SelfRankingInfo")]
        public CommonUIStateController SelfRankingRecordStateCtrlForCharacterGrade;
        [AutoBind("./TieleGroup/TieleGroup04/SelfRankingInfoRoot/SelfRankingInfo/RankingNumberText")]
        public Text SelfRankingNumTextForCharacterGrade;
        [AutoBind("./TieleGroup/TieleGroup04/SelfRankingInfoRoot/SelfRankingLevelLimitInfo/LevelLimitText")]
        public Text LevelLimitTextForCharacterGrade;
        [AutoBind("./TieleGroup/TieleGroup04/KillNumberText")]
        public Text CharacterGradeScoreText;

        //GuildEvaluateScore
        [AutoBind("./TieleGroup/GuildTitleGroup/GuildDummy")]
        public GameObject GuildDummy;
        [AutoBind("./TieleGroup/GuildTitleGroup/SelfRankingInfo")]
        public CommonUIStateController SelfRankingUIStateCtrlForGuild;
        [AutoBind("./TieleGroup/GuildTitleGroup/SelfRankingInfo/RankingNumberText")]
        public Text SelfRankingNumTextForGuild;
        [AutoBind("./TieleGroup/GuildTitleGroup/ScoreNumberText")]
        public Text GuildEvaluateScoreText;

        //AllianceEvaluateScore
        [AutoBind("./TieleGroup/AllianceTitleGroup/AllianceDummy")]
        public GameObject AllianceDummy;
        [AutoBind("./TieleGroup/AllianceTitleGroup/SelfRankingInfo")]
        public CommonUIStateController SelfRankingUIStateCtrlForAlliance;
        [AutoBind("./TieleGroup/AllianceTitleGroup/SelfRankingInfo/RankingNumberText")]
        public Text SelfRankingNumTextForAlliance;
        [AutoBind("./TieleGroup/AllianceTitleGroup/ScoreNumberText")]
        public Text AllianceEvaluateScoreText;

        /// <summary>
        /// Takes a state name per list type (for example "KillCount" or "Guild"), which selects the
        /// header group that is shown.
        /// </summary>
        [AutoBind("./TieleGroup")]
        public CommonUIStateController TitleStateCtrl;

        #endregion SingleRankingInfoDefine

        #endregion

        private const string LogoAssetName = "LogoUIPrefab";
        /// <summary>
        /// State names used by every personal, guild and alliance header to switch between showing
        /// a rank number and showing no rank.
        /// </summary>
        private const string StateRanking = "Ranking";
        private const string StateNoRanking = "NoRanking";
        /// <summary>
        /// List type from the latest update. Cells read it when they are filled, so every row is
        /// drawn for the same type as the header.
        /// </summary>
        private RankingListType m_type;
        /// <summary>
        /// Starts as an empty list, so a fill callback that runs before the first update finds a
        /// count of 0 and does not hit the null branch.
        /// </summary>
        private List<RankingTargetInfo> m_rankingInfoList = new List<RankingTargetInfo>();

        /// <summary>
        /// Resource dictionary from the latest update. Captain icons, logos and list items all read
        /// it.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_dynamicResDict;

        /// <summary>
        /// Four captain icon controllers, one for each personal header group. They are created in
        /// OnBindFiledsCompleted and filled with the local player's data on each update.
        /// </summary>
        private CommonCaptainIconUIController m_selfCaptainIconUICtrlForKillRecordCount;
        private CommonCaptainIconUIController m_selfCaptainIconUICtrlForKillRecordBindMoney;
        private CommonCaptainIconUIController m_selfCaptainIconUICtrlForContinueKill;
        private CommonCaptainIconUIController m_selfCaptainIconUICtrlForCharacterGrade;
        /// <summary>
        /// Logo controllers for the guild header and the alliance header.
        /// </summary>
        private GuildLogoController m_guildLogoController;
        private GuildLogoController m_allianceLogoController;

        /// <summary>
        /// Runs once after the bound fields are set. Every update path relies on the pool, the item
        /// wiring and the icon controllers built here.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so that the base setup sees the flag turned on.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // The pool is created before the handler is attached. Objects that are already in the
            // pool are wired by the loop below, and objects the pool creates later are wired by
            // OnNewItemCreateInPool. Both paths do the same wiring.
            m_itemObjPool.CreatePools();
            m_itemObjPool.EventOnPoolObjectCreated += OnNewItemCreateInPool;

            // Only the pool named RankingListItemUIPrefab is wired here. Its items must carry a
            // RankingListItemUIController, because the next lines use that controller without a
            // null check.
            var itemPoolList = m_itemObjPool.GetObjectPoolByName("RankingListItemUIPrefab");
            //初始化Item
            foreach (var poolObject in itemPoolList)
            {
                PrefabControllerCreater.CreateAllControllers(poolObject.gameObject);
                var rankingListItemUIController = poolObject.gameObject.GetComponent<RankingListItemUIController>();
                //scrollItem Init
                rankingListItemUIController.m_scrollItemCtrl.Init(rankingListItemUIController.m_scrollItemCtrl, true);
                // Each cell asks this controller for its data when the scroll view needs it
                // filled.
                rankingListItemUIController.m_scrollItemCtrl.EventOnUIItemNeedFill += OnRankingListItemFill;
                // A detail click on an item is sent on through OnRankingItemDetailButtonClick to
                // outside subscribers.
                rankingListItemUIController.EventOnItemDetailButtonClick += OnRankingItemDetailButtonClick;
            }

            //初始化控制器
            {
                //卡昂图标Prefab
                var commonCaptainIconPrefab = this.GetAssetInContainer<GameObject>("CommonCaptainUIPrefab");

                // Only this first captain icon is made from the prefab and passed to
                // CreateAllControllers. The next three are copies of this instance and are not
                // passed to CreateAllControllers again.
                var killRecordCountCommonCaptainIcon = GameObject.Instantiate(commonCaptainIconPrefab);
                PrefabControllerCreater.CreateAllControllers(killRecordCountCommonCaptainIcon);
                // The false argument keeps the icon's local layout relative to the dummy, instead
                // of keeping its world position.
                killRecordCountCommonCaptainIcon.transform.SetParent(SelfCaptainDummyTransForKillRecordCount.transform, false);
                m_selfCaptainIconUICtrlForKillRecordCount = killRecordCountCommonCaptainIcon.GetComponent<CommonCaptainIconUIController>();

                var bindMoneyValueCommonCaptainIcon = GameObject.Instantiate(killRecordCountCommonCaptainIcon);
                bindMoneyValueCommonCaptainIcon.transform.SetParent(SelfCaptainDummyTransForKillRecordBindMoney.transform, false);
                m_selfCaptainIconUICtrlForKillRecordBindMoney = bindMoneyValueCommonCaptainIcon.GetComponent<CommonCaptainIconUIController>();

                var continueKillCountCommonCaptainIcon = GameObject.Instantiate(killRecordCountCommonCaptainIcon);
                continueKillCountCommonCaptainIcon.transform.SetParent(SelfCaptainDummyTransForContinueKill.transform, false);
                m_selfCaptainIconUICtrlForContinueKill = continueKillCountCommonCaptainIcon.GetComponent<CommonCaptainIconUIController>();

                var characterGradeCommonCaptainIcon = GameObject.Instantiate(killRecordCountCommonCaptainIcon);
                characterGradeCommonCaptainIcon.transform.SetParent(SelfCaptainDummyTransForCharacterGrade.transform, false);
                m_selfCaptainIconUICtrlForCharacterGrade = characterGradeCommonCaptainIcon.GetComponent<CommonCaptainIconUIController>();


                // The guild icon comes from the prefab, and the alliance icon is a copy of the
                // guild icon instance, in the same way as the captain icons.
                var logoCommonGuildIconPrefab = this.GetAssetInContainer<GameObject>(LogoAssetName);

                var guildCommonIcon = GameObject.Instantiate(logoCommonGuildIconPrefab);
                PrefabControllerCreater.CreateAllControllers(guildCommonIcon);
                guildCommonIcon.transform.SetParent(GuildDummy.transform, false);
                m_guildLogoController = guildCommonIcon.GetComponent<GuildLogoController>();

                var allianceCommonIcon = GameObject.Instantiate(guildCommonIcon);
                allianceCommonIcon.transform.SetParent(AllianceDummy.transform, false);
                m_allianceLogoController = allianceCommonIcon.GetComponent<GuildLogoController>();
            }
        }

        /// <summary>
        /// Removes outside subscribers to the detail click event before the base clear runs. Events
        /// raised after this reach no old listener.
        /// </summary>
        public override void Clear()
        {
            {
                this.EventOnRankingItemDetailButtonClick = null;
            }
            base.Clear();
        }

        /// <summary>
        /// Main entry point. The dictionary is stored before the header is set, because the header
        /// methods read m_dynamicResDict and not the parameter. UpdateRankingItemInfo then stores
        /// it again together with the list.
        /// </summary>
        public void UpdateSingleRankingListInfo(RankingListType type, RankingListInfo rankingListInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_dynamicResDict = resDict;
            SetSingleRankingListTitleState(type, rankingListInfo);
            UpdateRankingItemInfo(type, rankingListInfo, resDict);
        }

        /// <summary>
        /// Each list type selects a title state and the matching set of widgets. For example,
        /// CharacterEvaluateScore sets the state "CharacterScore" and fills the TieleGroup04
        /// widgets. Any type not listed leaves the title and header as they were.
        /// </summary>
        private void SetSingleRankingListTitleState(RankingListType type, RankingListInfo rankingListInfo)
        {
            switch (type)
            {
                case RankingListType.KillRecordCount:
                    {
                        TitleStateCtrl.SetToUIStateExtra("KillCount", false, true, null);
                        SetPersonalSingleRankingListTitlInfo(rankingListInfo, m_selfCaptainIconUICtrlForKillRecordCount, SelfRankingUIStateCtrlForKillRecordCount, SelfRankingRecordStateCtrlForKillRecordCount, LevelLimitTextForKillRecordCount, SelfRankingNumTextForKillRecordCount, KillRecordScoreText);
                    }
                    break;
                case RankingListType.KillRecordBindMoneyValue:
                    {
                        TitleStateCtrl.SetToUIStateExtra("KillValue", false, true, null);
                        SetPersonalSingleRankingListTitlInfo(rankingListInfo, m_selfCaptainIconUICtrlForKillRecordBindMoney, SelfRankingUIStateCtrlForKillRecordBindMoney, SelfRankingRecordStateCtrlForKillRecordBindMoney, LevelLimitTextForKillRecordBindMoney, SelfRankingNumTextForKillRecordBindMoney, KillRecordBindMoneyScoreText);
                    }
                    break;
                case RankingListType.ContinueKillCount:
                    {
                        TitleStateCtrl.SetToUIStateExtra("ContinueKillCount", false, true, null);
                        SetPersonalSingleRankingListTitlInfo(rankingListInfo, m_selfCaptainIconUICtrlForContinueKill, SelfRankingUIStateCtrlForContinueKill, SelfRankingRecordStateCtrlForContinueKill, LevelLimitTextForContinueKill, SelfRankingNumTextForContinueKill, ContinueKillScoreText);
                    }
                    break;
                case RankingListType.CharacterEvaluateScore:
                    {
                        TitleStateCtrl.SetToUIStateExtra("CharacterScore", false, true, null);
                        SetPersonalSingleRankingListTitlInfo(rankingListInfo, m_selfCaptainIconUICtrlForCharacterGrade, SelfRankingUIStateCtrlForCharacterGrade, SelfRankingRecordStateCtrlForCharacterGrade, LevelLimitTextForCharacterGrade, SelfRankingNumTextForCharacterGrade, CharacterGradeScoreText);
                    }
                    break;
                case RankingListType.GuildEvaluateScore:
                    {
                        TitleStateCtrl.SetToUIStateExtra("Guild", false, true, null);
                        SetGuildRankingListTitle(rankingListInfo);
                    }
                    break;
                case RankingListType.AllianceEvaluateScore:
                    {
                        TitleStateCtrl.SetToUIStateExtra("Alliance", false, true, null);
                        SetAllianceRankingListTitle(rankingListInfo);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills one personal header from the local player's character and the list info. The
        /// captain icon is always refreshed, whatever the player's level.
        /// </summary>
        private void SetPersonalSingleRankingListTitlInfo(RankingListInfo rankingListInfo,
            CommonCaptainIconUIController captainIconCtrl,
            CommonUIStateController selfRankingUIStateCtrl,
            CommonUIStateController selfRankingRecordStateCtrl,
            Text levelLimitText,
            Text rankingNumText,
            Text scoreText)
        {
            // Each value is read through a separate PlayerCtx lookup, so each read casts
            // GameManager's player context again.
            var avatarId = PlayerCtx.GetLBCharacter().GetAvatarId();
            var prof = PlayerCtx.GetLBCharacter().GetProfession();
            var lv = PlayerCtx.GetLBCharacter().GetLevel();

            captainIconCtrl.SetCommanderInfo(avatarId, prof, lv, m_dynamicResDict, DiplomacyState.Neutral, false);

            //小于十级未上榜
            if (lv < 10)
            {
                selfRankingUIStateCtrl.SetToUIStateExtra("LevelLimitInfo", false, false, null);
                var levelLimitTextTemplate = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RankingCharacterLevelLimit);
                levelLimitText.text = string.Format(levelLimitTextTemplate, 10);
            }
            else
            {
                selfRankingUIStateCtrl.SetToUIStateExtra("RankingInfo", false, false, null);
                // An m_currRank of int.MaxValue means the player has no rank. For example, rank 3
                // shows "3", while int.MaxValue switches to NoRanking and leaves the rank text
                // unchanged.
                if (rankingListInfo.m_currRank == int.MaxValue)
                {
                    selfRankingRecordStateCtrl.SetToUIStateExtra(StateNoRanking, false, false, null);
                }
                else
                {
                    selfRankingRecordStateCtrl.SetToUIStateExtra(StateRanking, false, false, null);
                    rankingNumText.text = rankingListInfo.m_currRank.ToString();
                }
            }
            // The score is written in every branch, including below the level limit.
            scoreText.text = rankingListInfo.m_score.ToString();
        }

        /// <summary>
        /// Fills the guild header. A guild id above 0 counts as being in a guild.
        /// </summary>
        private void SetGuildRankingListTitle(RankingListInfo rankingListInfo)
        {
            var guildCtx = PlayerCtx.GetLBGuild();

            if (guildCtx.GetGuildId() > 0)
            {
                // Uses the same int.MaxValue check for no rank as the personal headers.
                if (rankingListInfo.m_currRank == int.MaxValue)
                {
                    SelfRankingUIStateCtrlForGuild.SetToUIStateExtra(StateNoRanking, false, false, null);
                }
                else
                {
                    SelfRankingUIStateCtrlForGuild.SetToUIStateExtra(StateRanking, false, false, null);
                    SelfRankingNumTextForGuild.text = rankingListInfo.m_currRank.ToString();
                }

                // The logo dummy is shown again here, because the no-guild branch may have hidden
                // it on an earlier update.
                UnityUtil.SetGameObjectActive(GuildDummy, true);
                this.m_guildLogoController.SetLogo(guildCtx.GetGuildLogo(), m_dynamicResDict, true);
                GuildEvaluateScoreText.text = rankingListInfo.m_score.ToString();
            }
            else
            {
                // With no guild, the rank state is set to NoRanking, the logo is hidden, and the
                // score shows "-" whatever value the list info holds.
                SelfRankingUIStateCtrlForGuild.SetToUIStateExtra(StateNoRanking, false, false, null);
                UnityUtil.SetGameObjectActive(GuildDummy, false);

                GuildEvaluateScoreText.text = "-";
            }
        }

        /// <summary>
        /// Fills the alliance header. A non-null alliance basic info counts as being in an
        /// alliance. It is read again when the logo is set.
        /// </summary>
        private void SetAllianceRankingListTitle(RankingListInfo rankingListInfo)
        {
            var guildCtx = PlayerCtx.GetLBGuild();

            if (guildCtx.GetAllianceBasicInfo() != null)
            {
                if (rankingListInfo.m_currRank == int.MaxValue)
                {
                    SelfRankingUIStateCtrlForAlliance.SetToUIStateExtra(StateNoRanking, false, false, null);
                }
                else
                {
                    SelfRankingUIStateCtrlForAlliance.SetToUIStateExtra(StateRanking, false, false, null);
                    SelfRankingNumTextForAlliance.text = rankingListInfo.m_currRank.ToString();
                }

                UnityUtil.SetGameObjectActive(AllianceDummy, true);
                // The logo comes from the alliance info's m_logoInfo, not from the guild logo.
                this.m_allianceLogoController.SetLogo(guildCtx.GetAllianceBasicInfo().m_logoInfo, m_dynamicResDict, true);
                AllianceEvaluateScoreText.text = rankingListInfo.m_score.ToString();
            }
            else
            {
                // With no alliance, the header is cleared in the same way as the no-guild guild
                // header: NoRanking, hidden logo, and "-" as the score.
                SelfRankingUIStateCtrlForAlliance.SetToUIStateExtra(StateNoRanking, false, false, null);
                UnityUtil.SetGameObjectActive(AllianceDummy, false);

                AllianceEvaluateScoreText.text = "-";
            }
        }


        /// <summary>
        /// Keeps a reference to the target list, not a copy. Later changes to that list are seen by
        /// the fill callbacks. The cell count is set first and the cells are then refilled from
        /// index 0, so each visible cell is filled again through OnRankingListItemFill.
        /// </summary>
        private void UpdateRankingItemInfo(RankingListType type, RankingListInfo rankingInfoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_type = type;
            m_rankingInfoList = rankingInfoList.m_targetList;
            m_dynamicResDict = resDict;
            m_scrollRect.totalCount = rankingInfoList.m_targetList.Count;
            m_scrollRect.RefillCells(0);
        }

        /// <summary>
        /// Called by a cell when it needs data. ItemIndex counts from zero, and the displayed rank
        /// is one more, so index 0 is shown as rank 1. An index outside the list, or a null list,
        /// only logs an error and leaves the cell as it was.
        /// </summary>
        public void OnRankingListItemFill(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl.GetComponent<RankingListItemUIController>();
            var itemIndex = itemCtrl.m_scrollItemCtrl.ItemIndex;
            if (this.m_rankingInfoList != null)
            {
                if (itemIndex < this.m_rankingInfoList.Count)
                {
                    {
                        itemCtrl.UpdateRankingListItemInfo(this.m_type, this.m_rankingInfoList[itemIndex], itemIndex + 1, m_dynamicResDict);
                    }
                }
                else
                {
                    Debug.LogError("RankingListItemUIController m_rankingInfoList Item index out of range!!!");
                }
            }
            else
            {
                Debug.LogError("RankingListItemUIController list is null!!");
            }
        }

        #region Event

        /// <summary>
        /// Raised with the list type and target info of the item whose detail button was clicked.
        /// Clear sets it to null.
        /// </summary>
        public event Action<RankingListType, RankingTargetInfo> EventOnRankingItemDetailButtonClick;

        /// <summary>
        /// Passes item detail clicks on to outside subscribers, if there are any.
        /// </summary>
        private void OnRankingItemDetailButtonClick(RankingListType type, RankingTargetInfo info)
        {
            if (this.EventOnRankingItemDetailButtonClick != null)
            {
                this.EventOnRankingItemDetailButtonClick(type, info);
            }
        }

        #endregion

        /// <summary>
        /// Called for each object the pool creates after the handler is attached in
        /// OnBindFiledsCompleted. It repeats the wiring done there for existing objects, so new
        /// cells can be filled and report clicks.
        /// </summary>
        private void OnNewItemCreateInPool(string poolName, GameObject go)
        {
            PrefabControllerCreater.CreateAllControllers(go);
            var rankingListItemUIController = go.GetComponent<RankingListItemUIController>();
            //scrollItem Init
            rankingListItemUIController.m_scrollItemCtrl.Init(rankingListItemUIController.m_scrollItemCtrl, true);
            rankingListItemUIController.m_scrollItemCtrl.EventOnUIItemNeedFill += OnRankingListItemFill;
            rankingListItemUIController.EventOnItemDetailButtonClick += OnRankingItemDetailButtonClick;
        }

        /// <summary>
        /// Returns null if the game's player context is not a ProjectXPlayerContext. The header
        /// methods dereference it without a check.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
