/*
 * Shows the weekly faction credit reward for one grand faction at a time, with five nation toggles
 * and a Yes button whose look reflects the claim state. UpdateView is the entry point: it stores
 * the claimed and enough flags, sets the Yes button to Normal or Gray, keeps the resource list and
 * opens the ECD faction. UpdateViewByID does the per-faction work: it resets the toggles, maps the
 * grand faction to the player's faction id and finds that faction's credit level. It then picks
 * the matching weekly reward row, fills both money texts from it and marks the chosen toggle.
 * Toggles 01 to 04 call UpdateViewByID when clicked; toggle 05 only shows a not-open tip, and is
 * hidden when SDKHelper.IsIosReview is set.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SDK;
using IL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FactionCreditLevelRewardInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Resource list handed to the latest UpdateView call and kept here.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resList;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private GrandFaction m_currentGrandFaction;
        /// <summary>
        /// Faction id derived from the grand faction on each UpdateViewByID. Both are written in
        /// the same call, so they always describe the same faction after it.
        /// </summary>
        public int m_CurFactionID;

        /// <summary>
        /// Holds the weekly reward level row matched by the latest lookup; it is null when that
        /// lookup finds no match.
        /// </summary>
        public ConfigDataFactionCreditQuestWeeklyRewardLevelInfo m_curSelectInfo;

        /// <summary>
        /// Claimed and sufficiency flags from the latest UpdateView, exposed as IsGet and IsEnough.
        /// The Yes button state is derived from the same values in that call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isGet;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isEnough;

        /// <summary>
        /// Each toggle has a button and a state controller bound from the same path. By the
        /// listeners and the switch below, toggles 01 to 05 stand for ECD, NEF, RS, OE and USG in
        /// that order.
        /// </summary>
        [AutoBind("./ReturnDetail/NationToggle01", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NationToggle01;
        [AutoBind("./ReturnDetail/NationToggle01", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NationToggleState01;

        [AutoBind("./ReturnDetail/NationToggle02", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NationToggle02;
        [AutoBind("./ReturnDetail/NationToggle02", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NationToggleState02;

        [AutoBind("./ReturnDetail/NationToggle03", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NationToggle03;
        [AutoBind("./ReturnDetail/NationToggle03", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NationToggleState03;

        [AutoBind("./ReturnDetail/NationToggle04", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NationToggle04;
        [AutoBind("./ReturnDetail/NationToggle04", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NationToggleState04;

        [AutoBind("./ReturnDetail/NationToggle05", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NationToggle05;
        [AutoBind("./ReturnDetail/NationToggle05", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NationToggleState05;

        [AutoBind("./YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx YesButton;
        [AutoBind("./YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController YesButtonUIStateCtr;

        [AutoBind("/NoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NoButton;

        /// <summary>
        /// Group 01 shows the credit count of the matched reward row and group 02 its store item
        /// count. Both are blank when no row matches.
        /// </summary>
        [AutoBind("./MoneyGroup/MoneyGroup01/MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image MoneyIcon01;

        [AutoBind("./MoneyGroup/MoneyGroup01/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MoneyValueText01;

        [AutoBind("./MoneyGroup/MoneyGroup02/MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image MoneyIcon02;

        [AutoBind("./MoneyGroup/MoneyGroup02/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MoneyValueText02;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController VisualUIState;

        #region Hotfix
        private static DelegateBridge __Hotfix_OnBindFiledsCompleted;
        private static DelegateBridge __Hotfix_NationCloseTips;
        private static DelegateBridge __Hotfix_UpdateView;
        private static DelegateBridge __Hotfix_UpdateViewByID;
        private static DelegateBridge __Hotfix_SetAllNationButtonToHide;
        private static DelegateBridge __Hotfix_get_CurrentGrandFaction;
        private static DelegateBridge __Hotfix_set_CurrentGrandFaction;
        private static DelegateBridge __Hotfix_get_IsGet;
        private static DelegateBridge __Hotfix_set_IsGet;
        private static DelegateBridge __Hotfix_get_IsEnough;
        private static DelegateBridge __Hotfix_set_IsEnough;
        #endregion

        protected override void OnBindFiledsCompleted()
        {
            DelegateBridge hotfix = __Hotfix_OnBindFiledsCompleted;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // The base step runs first, and the toggles are reset to their unselected states
                // before any listener is added.
                base.OnBindFiledsCompleted();
                this.SetAllNationButtonToHide();
                // Listeners are found by the toggle's name string. Each lambda passes a fixed
                // grand faction, so the clicked toggle alone decides which faction opens.
                this.SetButtonClickListener("NationToggle01", ctr => this.UpdateViewByID(ConfigData.GrandFaction.GrandFaction_ECD));
                this.SetButtonClickListener("NationToggle02", ctr => this.UpdateViewByID(ConfigData.GrandFaction.GrandFaction_NEF));
                this.SetButtonClickListener("NationToggle03", ctr => this.UpdateViewByID(ConfigData.GrandFaction.GrandFaction_RS));
                this.SetButtonClickListener("NationToggle04", ctr => this.UpdateViewByID(ConfigData.GrandFaction.GrandFaction_OE));
                // Under iOS review, toggle 05 is hidden and gets no listener. Otherwise it stays
                // visible, but its click opens a tip instead of switching faction.
                if (SDKHelper.IsIosReview)
                {
                    this.NationToggle05.gameObject.SetActive(false);
                }
                if (!SDKHelper.IsIosReview)
                {
                    this.SetButtonClickListener("NationToggle05", ctr => this.NationCloseTips(ConfigData.GrandFaction.GrandFaction_USG));
                }
            }
        }

        private void NationCloseTips(ConfigData.GrandFaction gFaction)
        {
            DelegateBridge hotfix = __Hotfix_NationCloseTips;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp1013(this, gFaction);
            }
            else
            {
                // The faction's display name becomes the format argument of the not-open message,
                // so the tip names the faction that was clicked.
                string factionName = StringFormatUtil.GetGrandFactionName(gFaction);
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_ThisFeatureIsNotYetOpen, new object[] { factionName });
            }
        }

        public void UpdateView(bool isGet, bool isEnough, Dictionary<string, UnityEngine.Object> resList)
        {
            DelegateBridge hotfix = __Hotfix_UpdateView;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp4156(this, isGet, isEnough, resList);
            }
            else
            {
                this.IsEnough = isEnough;
                this.IsGet = isGet;
                // The Yes button is Normal only when the reward is not yet taken and enough is
                // reached. For example, isGet false with isEnough true gives Normal, while isGet
                // true or isEnough false gives Gray.
                if (!isGet && isEnough)
                {
                    this.YesButtonUIStateCtr.SetToUIStateExtra("Normal", false, true, null);
                }
                else
                {
                    this.YesButtonUIStateCtr.SetToUIStateExtra("Gray", false, true, null);
                }
                this.m_resList = resList;
                // After storing the resources, the view always opens on ECD, whatever faction was
                // shown before.
                this.UpdateViewByID(ConfigData.GrandFaction.GrandFaction_ECD);
            }
        }

        private void UpdateViewByID(ConfigData.GrandFaction gFaction)
        {
            DelegateBridge hotfix = __Hotfix_UpdateViewByID;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp1013(this, gFaction);
            }
            else
            {
                // Resetting first clears the previous Choose state, so after the switch below at
                // most one toggle is marked.
                this.SetAllNationButtonToHide();
                this.CurrentGrandFaction = gFaction;
                ProjectXPlayerContext projectPLayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                // The level lookup and both per-faction reward lists below are keyed on this
                // player faction id.
                int factionId = projectPLayerContext.GetLBCharacterFaction().GetFactionIdByGrandFaction(gFaction);
                this.m_CurFactionID = factionId;
                FactionCreditLevel factionCreditLevel = FactionCreditDetailUITask.GetFactionLevelByFactionIDProxy(factionId, false);
                Dictionary<int, ConfigDataFactionCreditQuestWeeklyRewardLevelInfo> configDataFactionCreditQuestWeeklyRewardLevelInfoDict = ConfigDataLoader.GetAllConfigDataFactionCreditQuestWeeklyRewardLevelInfo();
                // Cleared before the scan, so a level with no matching row leaves it null and the
                // money texts are blanked.
                this.m_curSelectInfo = null;
                // Linear scan over all weekly reward rows: the first row whose Level equals the
                // player's credit level wins. When several rows share a level, the dictionary's
                // enumeration order decides which one is used.
                foreach (KeyValuePair<int, ConfigDataFactionCreditQuestWeeklyRewardLevelInfo> valuePair in configDataFactionCreditQuestWeeklyRewardLevelInfoDict)
                {
                    if (valuePair.Value.Level == factionCreditLevel)
                    {
                        this.m_curSelectInfo = valuePair.Value;
                        break;
                    }
                }
                if (this.m_curSelectInfo != null)
                {
                    // Each row holds per-faction entries, and Find picks the one for this faction.
                    // For example, a row with entries for ids 3 and 7 yields the id-7 entry when
                    // factionId is 7.
                    CreditRewardInfo creditRewardInfo = this.m_curSelectInfo.CreditRewardList.Find(item => item.FactionId == factionId);
                    this.MoneyValueText01.text = creditRewardInfo.CreditCount.ToString();
                    CreditRewardItemInfo info = this.m_curSelectInfo.StoreItemList.Find(item => item.FactionId == factionId);
                    this.MoneyValueText02.text = info.Count.ToString();
                }
                else
                {
                    this.MoneyValueText01.text = string.Empty;
                    this.MoneyValueText02.text = string.Empty;
                }
                // Marks the opened faction's toggle as Choose. CIV has no toggle, so for CIV all
                // toggles stay as reset.
                switch (gFaction)
                {
                    case ConfigData.GrandFaction.GrandFaction_ECD:
                        this.NationToggleState01.SetToUIStateExtra("Choose", false, true, null);
                        break;

                    case ConfigData.GrandFaction.GrandFaction_NEF:
                        this.NationToggleState02.SetToUIStateExtra("Choose", false, true, null);
                        break;

                    case ConfigData.GrandFaction.GrandFaction_RS:
                        this.NationToggleState03.SetToUIStateExtra("Choose", false, true, null);
                        break;

                    case ConfigData.GrandFaction.GrandFaction_OE:
                        this.NationToggleState04.SetToUIStateExtra("Choose", false, true, null);
                        break;

                    case ConfigData.GrandFaction.GrandFaction_USG:
                        this.NationToggleState05.SetToUIStateExtra("Choose", false, true, null);
                        break;

                    case ConfigData.GrandFaction.GrandFaction_CIV:
                        break;
                }
            }
        }

        private void SetAllNationButtonToHide()
        {
            DelegateBridge hotfix = __Hotfix_SetAllNationButtonToHide;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // Toggles 01 to 04 go back to Normal, while toggle 05 gets its own Lack look, in
                // line with its not-open tip.
                this.NationToggleState01.SetToUIStateExtra("Normal", false, true, null);
                this.NationToggleState02.SetToUIStateExtra("Normal", false, true, null);
                this.NationToggleState03.SetToUIStateExtra("Normal", false, true, null);
                this.NationToggleState04.SetToUIStateExtra("Normal", false, true, null);
                // Under iOS review, toggle 05 is hidden, so its state is left as it is.
                if (!SDKHelper.IsIosReview)
                {
                    this.NationToggleState05.SetToUIStateExtra("Lack", false, true, null);
                }
            }
        }

        /// <summary>
        /// Wrapper over m_currentGrandFaction, set by UpdateViewByID before the faction id and
        /// reward lookup.
        /// </summary>
        public GrandFaction CurrentGrandFaction
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_CurrentGrandFaction;
                return (hotfix == null) ? this.m_currentGrandFaction : hotfix.__Gen_Delegate_Imp1012(this);
            }
            set
            {
                DelegateBridge hotfix = __Hotfix_set_CurrentGrandFaction;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp1013(this, value);
                }
                else
                {
                    this.m_currentGrandFaction = value;
                }
            }
        }

        public bool IsGet
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_IsGet;
                return (hotfix == null) ? this.m_isGet : hotfix.__Gen_Delegate_Imp9(this);
            }
            set
            {
                DelegateBridge hotfix = __Hotfix_set_IsGet;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp18(this, value);
                }
                else
                {
                    this.m_isGet = value;
                }
            }
        }

        public bool IsEnough
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_IsEnough;
                return (hotfix == null) ? this.m_isEnough : hotfix.__Gen_Delegate_Imp9(this);
            }
            set
            {
                DelegateBridge hotfix = __Hotfix_set_IsEnough;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp18(this, value);
                }
                else
                {
                    this.m_isEnough = value;
                }
            }
        }
    }
}
