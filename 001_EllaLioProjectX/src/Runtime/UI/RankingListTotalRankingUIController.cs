/*
 * Shows, for each ranking list, the first-placed target's name and score, and turns each list's
 * enter button into an event that carries the list's type. After field binding, each of the six
 * slot roots is searched for its NameText, ScoreText and EnterButton children, and the result is
 * stored by list type in m_slotDict. The three Update methods first switch m_pageStateCtrl to
 * their page and then write the first-placed info into that page's slots. A missing root, child or
 * component is skipped at every step, so the slots that are present still update.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The overview of the rankings: for each list the first-placed player, guild or alliance
    /// with its score, and a button that opens the whole list. The personal page shows the four
    /// player lists, the guild and alliance pages their one list each.
    /// </summary>
    public class RankingListTotalRankingUIController : UIControllerBase
    {
        /// <summary>
        /// Each Update method passes its own name here to m_pageStateCtrl before it fills any slot.
        /// </summary>
        private const string PersonalState = "Personal";
        private const string GuildState = "Guild";
        private const string AllianceState = "Alliance";

        /// <summary>
        /// One list's entry: its root, with NameText, ScoreText and EnterButton below it.
        /// </summary>
        private class RankingSlot
        {
            /// <summary>
            /// Any of these can stay null when the child or its component is missing, and SetSlot
            /// checks each one separately.
            /// </summary>
            public Text m_nameText;
            public Text m_scoreText;
            public Button m_enterButton;
        }

        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_windowStateCtrl;
        [AutoBind("./Content", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_pageStateCtrl;

        /// <summary>
        /// A null root leaves its list type out of m_slotDict, and SetSlot for that type then does
        /// nothing.
        /// </summary>
        [AutoBind("./Content/KillRecordCount", AutoBindAttribute.InitState.NotInit)]
        public GameObject KillRecordCountSlot;
        [AutoBind("./Content/KillRecordBindMoneyValue", AutoBindAttribute.InitState.NotInit)]
        public GameObject KillRecordBindMoneyValueSlot;
        [AutoBind("./Content/ContinueKillCount", AutoBindAttribute.InitState.NotInit)]
        public GameObject ContinueKillCountSlot;
        [AutoBind("./Content/CharacterEvaluateScore", AutoBindAttribute.InitState.NotInit)]
        public GameObject CharacterEvaluateScoreSlot;
        [AutoBind("./Content/GuildEvaluateScore", AutoBindAttribute.InitState.NotInit)]
        public GameObject GuildEvaluateScoreSlot;
        [AutoBind("./Content/AllianceEvaluateScore", AutoBindAttribute.InitState.NotInit)]
        public GameObject AllianceEvaluateScoreSlot;

        /// <summary>
        /// Holds at most one slot per list type, because AddSlot assigns through the indexer and a
        /// repeated type replaces the earlier slot.
        /// </summary>
        private readonly Dictionary<RankingListType, RankingSlot> m_slotDict = new Dictionary<RankingListType, RankingSlot>();

        /// <summary>
        /// The enter button of a list was clicked.
        /// </summary>
        public event Action<RankingListType> EventOnEnterSingleRankingListButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Clearing first means only the roots bound in this pass have entries.
            m_slotDict.Clear();
            AddSlot(RankingListType.KillRecordCount, KillRecordCountSlot);
            AddSlot(RankingListType.KillRecordBindMoneyValue, KillRecordBindMoneyValueSlot);
            AddSlot(RankingListType.ContinueKillCount, ContinueKillCountSlot);
            AddSlot(RankingListType.CharacterEvaluateScore, CharacterEvaluateScoreSlot);
            AddSlot(RankingListType.GuildEvaluateScore, GuildEvaluateScoreSlot);
            AddSlot(RankingListType.AllianceEvaluateScore, AllianceEvaluateScoreSlot);
        }

        /// <summary>
        /// The fourth argument fills the CharacterEvaluateScore slot, whatever its parameter name
        /// says.
        /// </summary>
        public void UpdatePersonalTotalRankingListInfo(RankingTargetInfo killRecordCountFirst,
            RankingTargetInfo killRecordBindMoneyValueFirst, RankingTargetInfo continueKillCountFirst,
            RankingTargetInfo characterGradeFirst, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The page switches before any text is written, and the same order holds in the guild
            // and alliance updates.
            m_pageStateCtrl.SetToUIStateExtra(PersonalState, false, true, null);
            SetSlot(RankingListType.KillRecordCount, killRecordCountFirst);
            SetSlot(RankingListType.KillRecordBindMoneyValue, killRecordBindMoneyValueFirst);
            SetSlot(RankingListType.ContinueKillCount, continueKillCountFirst);
            SetSlot(RankingListType.CharacterEvaluateScore, characterGradeFirst);
        }

        public void UpdateGuildTotalRankingListInfo(RankingTargetInfo guildFirst, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_pageStateCtrl.SetToUIStateExtra(GuildState, false, true, null);
            SetSlot(RankingListType.GuildEvaluateScore, guildFirst);
        }

        public void UpdateAllianceTotalRankingListInfo(RankingTargetInfo allianceFirst, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_pageStateCtrl.SetToUIStateExtra(AllianceState, false, true, null);
            SetSlot(RankingListType.AllianceEvaluateScore, allianceFirst);
        }

        private void AddSlot(RankingListType type, GameObject slotRoot)
        {
            if (slotRoot == null)
            {
                return;
            }
            var slot = new RankingSlot();
            // A plain name passed to Transform.Find matches only a direct child of the slot root,
            // not a deeper descendant.
            var nameTrans = slotRoot.transform.Find("NameText");
            var scoreTrans = slotRoot.transform.Find("ScoreText");
            var buttonTrans = slotRoot.transform.Find("EnterButton");
            slot.m_nameText = nameTrans != null ? nameTrans.GetComponent<Text>() : null;
            slot.m_scoreText = scoreTrans != null ? scoreTrans.GetComponent<Text>() : null;
            slot.m_enterButton = buttonTrans != null ? buttonTrans.GetComponent<Button>() : null;
            if (slot.m_enterButton != null)
            {
                // The lambda captures this call's type, so each button reports its own list, for
                // example KillRecordCount for the first slot.
                slot.m_enterButton.onClick.AddListener(() => OnEnterButtonClick(type));
            }
            m_slotDict[type] = slot;
        }

        /// <summary>
        /// The first-placed target's name and score; an empty list shows no name and "-".
        /// </summary>
        private void SetSlot(RankingListType type, RankingTargetInfo first)
        {
            RankingSlot slot;
            // This skips types whose root was null at bind time, so an update for an absent slot
            // is harmless.
            if (!m_slotDict.TryGetValue(type, out slot))
            {
                return;
            }
            if (slot.m_nameText != null)
            {
                // A null first, meaning an empty list, clears the name instead of keeping the
                // previous text.
                slot.m_nameText.text = first != null ? GetTargetName(first.m_target) : string.Empty;
            }
            if (slot.m_scoreText != null)
            {
                // The score is printed through its own ToString with no formatting, and "-" marks
                // an empty list.
                slot.m_scoreText.text = first != null ? first.m_score.ToString() : "-";
            }
        }

        /// <summary>
        /// Players and guilds show their guild tag in brackets before the name, as the list rows do.
        /// </summary>
        private static string GetTargetName(EllaLio.ToolUtil.IRankingTarget target)
        {
            // The types are tested in the order player, guild, alliance. A null target fails every
            // cast and gives an empty string. A player with tag "ABC" gives "[ABC]Name", and one
            // with no tag gives just "Name".
            var player = target as RankingPlayerBasicInfo;
            if (player != null)
            {
                return string.IsNullOrEmpty(player.m_guildCodeName)
                    ? player.m_playerName
                    : string.Format("[{0}]{1}", player.m_guildCodeName, player.m_playerName);
            }
            var guild = target as RankingGuildBasicInfo;
            if (guild != null)
            {
                // Unlike players, guilds always get brackets, so an empty code name still yields
                // "[]Name".
                return string.Format("[{0}]{1}", guild.m_codeName, guild.m_name);
            }
            var alliance = target as RankingAllianceBasicInfo;
            return alliance != null ? alliance.m_name : string.Empty;
        }

        private void OnEnterButtonClick(RankingListType type)
        {
            // With no subscriber the click is dropped.
            if (EventOnEnterSingleRankingListButtonClick != null)
            {
                EventOnEnterSingleRankingListButtonClick(type);
            }
        }
    }
}
