using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The overview of the ranking lists: the first place of each list of the chosen group (the
    /// four personal lists, the guild list or the alliance list), each with a button that opens
    /// the whole list.
    /// </summary>
    public class RankingListTotalRankingUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowStateCtrl;
        [AutoBind("./PersonalGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PersonalGroup;
        [AutoBind("./GuildGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject GuildGroup;
        [AutoBind("./AllianceGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AllianceGroup;
        [AutoBind("./PersonalGroup/KillRecordCount/FirstItem", AutoBindAttribute.InitState.NotInit, false)]
        public RankingListItemUIController KillRecordCountFirstItem;
        [AutoBind("./PersonalGroup/KillRecordBindMoneyValue/FirstItem", AutoBindAttribute.InitState.NotInit, false)]
        public RankingListItemUIController KillRecordBindMoneyFirstItem;
        [AutoBind("./PersonalGroup/ContinueKillCount/FirstItem", AutoBindAttribute.InitState.NotInit, false)]
        public RankingListItemUIController ContinueKillCountFirstItem;
        [AutoBind("./PersonalGroup/CharacterEvaluateScore/FirstItem", AutoBindAttribute.InitState.NotInit, false)]
        public RankingListItemUIController CharacterEvaluateScoreFirstItem;
        [AutoBind("./GuildGroup/GuildEvaluateScore/FirstItem", AutoBindAttribute.InitState.NotInit, false)]
        public RankingListItemUIController GuildEvaluateScoreFirstItem;
        [AutoBind("./AllianceGroup/AllianceEvaluateScore/FirstItem", AutoBindAttribute.InitState.NotInit, false)]
        public RankingListItemUIController AllianceEvaluateScoreFirstItem;
        [AutoBind("./PersonalGroup/KillRecordCount/EnterButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx KillRecordCountEnterButton;
        [AutoBind("./PersonalGroup/KillRecordBindMoneyValue/EnterButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx KillRecordBindMoneyEnterButton;
        [AutoBind("./PersonalGroup/ContinueKillCount/EnterButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ContinueKillCountEnterButton;
        [AutoBind("./PersonalGroup/CharacterEvaluateScore/EnterButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CharacterEvaluateScoreEnterButton;
        [AutoBind("./GuildGroup/GuildEvaluateScore/EnterButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GuildEvaluateScoreEnterButton;
        [AutoBind("./AllianceGroup/AllianceEvaluateScore/EnterButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AllianceEvaluateScoreEnterButton;

        public event Action<RankingListType> EventOnEnterSingleRankingListButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            AddEnterListener(KillRecordCountEnterButton, RankingListType.KillRecordCount);
            AddEnterListener(KillRecordBindMoneyEnterButton, RankingListType.KillRecordBindMoneyValue);
            AddEnterListener(ContinueKillCountEnterButton, RankingListType.ContinueKillCount);
            AddEnterListener(CharacterEvaluateScoreEnterButton, RankingListType.CharacterEvaluateScore);
            AddEnterListener(GuildEvaluateScoreEnterButton, RankingListType.GuildEvaluateScore);
            AddEnterListener(AllianceEvaluateScoreEnterButton, RankingListType.AllianceEvaluateScore);
        }

        /// <summary>
        /// The first players of the four personal lists; a list nobody is on yet shows no card.
        /// </summary>
        public void UpdatePersonalTotalRankingListInfo(RankingTargetInfo firstForKillRecordCount, RankingTargetInfo firstForKillRecordBindMoney,
            RankingTargetInfo firstForContinueKillCount, RankingTargetInfo firstForCharacterEvaluateScore, Dictionary<string, UnityEngine.Object> resDict)
        {
            ShowGroup(PersonalGroup);
            UpdateFirstItem(KillRecordCountFirstItem, RankingListType.KillRecordCount, firstForKillRecordCount, resDict);
            UpdateFirstItem(KillRecordBindMoneyFirstItem, RankingListType.KillRecordBindMoneyValue, firstForKillRecordBindMoney, resDict);
            UpdateFirstItem(ContinueKillCountFirstItem, RankingListType.ContinueKillCount, firstForContinueKillCount, resDict);
            UpdateFirstItem(CharacterEvaluateScoreFirstItem, RankingListType.CharacterEvaluateScore, firstForCharacterEvaluateScore, resDict);
        }

        public void UpdateGuildTotalRankingListInfo(RankingTargetInfo firstForGuildEvaluateScore, Dictionary<string, UnityEngine.Object> resDict)
        {
            ShowGroup(GuildGroup);
            UpdateFirstItem(GuildEvaluateScoreFirstItem, RankingListType.GuildEvaluateScore, firstForGuildEvaluateScore, resDict);
        }

        public void UpdateAllianceTotalRankingListInfo(RankingTargetInfo firstForAllianceEvaluateScore, Dictionary<string, UnityEngine.Object> resDict)
        {
            ShowGroup(AllianceGroup);
            UpdateFirstItem(AllianceEvaluateScoreFirstItem, RankingListType.AllianceEvaluateScore, firstForAllianceEvaluateScore, resDict);
        }

        private void ShowGroup(GameObject group)
        {
            PersonalGroup.SetActive(group == PersonalGroup);
            GuildGroup.SetActive(group == GuildGroup);
            AllianceGroup.SetActive(group == AllianceGroup);
        }

        private static void UpdateFirstItem(RankingListItemUIController item, RankingListType type, RankingTargetInfo firstInfo,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            item.gameObject.SetActive(firstInfo != null);
            if (firstInfo != null)
            {
                item.UpdateRankingListItemInfo(type, firstInfo, 1, resDict);
            }
        }

        private void AddEnterListener(ButtonEx button, RankingListType type)
        {
            button.onClick.AddListener(() =>
            {
                if (EventOnEnterSingleRankingListButtonClick != null)
                {
                    EventOnEnterSingleRankingListButtonClick(type);
                }
            });
        }
    }
}
