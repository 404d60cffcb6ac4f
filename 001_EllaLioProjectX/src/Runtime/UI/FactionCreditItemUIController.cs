/*
 * Drives one faction credit entry in a list. UpdateViewByID maps the given faction id to the
 * player's grand faction and asks FactionCreditDetailUITask.GetEnouthCreditLevelRewardInfo for a
 * count that drives a corner badge. It then writes the progress bar, its two numbers, the honor
 * amount and a level name looked up in the string table. FactionID and OnEventItemClick keep a
 * faction id and int-taking click handlers on the item. Every member first checks its static
 * DelegateBridge field and, when that field is set, hands the whole call to it instead of running
 * its own body.
 */
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using IL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FactionCreditItemUIController : UIControllerBase
    {
        /// <summary>
        /// PanelUIButton and PanelUIStateCtr are bound from the same path ".", so both refer to one
        /// object.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PanelUIButton;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIStateCtr;

        /// <summary>
        /// BarGroup is the parent path of the bar image and of all four texts bound below it.
        /// </summary>
        [AutoBind("./BarGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BarGroup;

        [AutoBind("./NationGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NationGroupUIStateCtr;

        [AutoBind("./NationGroup/RSNationIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image NationIconImage;

        [AutoBind("./BarGroup/BarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image BarProgressImage;

        [AutoBind("./BarGroup/BarNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BarNumberText;

        [AutoBind("./BarGroup/BarNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BarNameText;

        [AutoBind("./BarGroup/HonorNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text HonorNumberText;

        [AutoBind("./BarGroup/HonorText", AutoBindAttribute.InitState.NotInit, false)]
        public Text HonorText;

        /// <summary>
        /// UpdateViewByID shows or hides CornerImage by the count it gets, and QuestCountText under
        /// it holds that count.
        /// </summary>
        [AutoBind("./CornerImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CornerImage;

        [AutoBind("./CornerImage/QuestCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestCountText;

        #region Hotfix
        /// <summary>
        /// Each static bridge field, when non-null, replaces the body of the member it is named
        /// after. While a field is null, that member runs its own code.
        /// </summary>
        private static DelegateBridge __Hotfix_OnBindFiledsCompleted;
        private static DelegateBridge __Hotfix_UpdateViewByID;
        private static DelegateBridge __Hotfix_get_FactionID;
        private static DelegateBridge __Hotfix_set_FactionID;
        private static DelegateBridge __Hotfix_add_OnEventItemClick;
        private static DelegateBridge __Hotfix_remove_OnEventItemClick;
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
                base.OnBindFiledsCompleted();
            }
        }

        /// <summary>
        /// factionId picks the grand faction for the badge, val and maxVal set the bar, money fills
        /// the honor number, and lvNameStrKey is a string table key, not display text.
        /// </summary>
        public void UpdateViewByID(int factionId, ConfigDataFactionInfo configInfo, float val, int maxVal, long money, string lvNameStrKey, Dictionary<string, UnityEngine.Object> resList)
        {
            DelegateBridge hotfix = __Hotfix_UpdateViewByID;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp4155(this, factionId, configInfo, val, maxVal, money, lvNameStrKey, resList);
            }
            else
            {
                // Reads the player's character faction data to turn the per-faction id into its
                // grand faction, which the count lookup below works on.
                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                ConfigData.GrandFaction faction = playerContext.GetLBCharacterFaction().GetGrandFactionByFactionId(factionId);
                int weekCount = FactionCreditDetailUITask.GetEnouthCreditLevelRewardInfo(faction);
                // The badge appears only for a positive count. For 0 or a negative value it is
                // hidden, though its text is still updated.
                this.CornerImage.SetActive(weekCount > 0);
                this.QuestCountText.text = weekCount.ToString();
                // val is a float, so the division is floating point and is not truncated. For
                // example, val 45 with maxVal 60 gives 0.75, while val 90 gives 1.5, which Clamp01
                // cuts to a full bar of 1.
                this.BarProgressImage.fillAmount = Mathf.Clamp01(val / maxVal);
                // The bar texts show the raw values, not the ratio: val 45 prints "45", and maxVal
                // 60 goes into BarNameText as "60".
                this.BarNumberText.text = val.ToString();
                this.BarNameText.text = maxVal.ToString();
                this.HonorNumberText.text = money.ToString();
                // The shown text is whatever the default string table holds for the key.
                this.HonorText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(lvNameStrKey);
            }
        }

        /// <summary>
        /// Faction id kept on the item for callers; UpdateViewByID neither reads nor writes it.
        /// </summary>
        public int FactionID
        {
            get
            {
                DelegateBridge hotfix = __Hotfix_get_FactionID;
                return hotfix == null ? this.m_factionId : hotfix.__Gen_Delegate_Imp69(this);
            }
            set
            {
                DelegateBridge hotfix = __Hotfix_set_FactionID;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp31(this, value);
                }
                else
                {
                    this.m_factionId = value;
                }
            }
        }

        public event Action<int> OnEventItemClick
        {
            add
            {
                DelegateBridge hotfix = __Hotfix_add_OnEventItemClick;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    // Lock-free update: read the current delegate, build the combined one, and
                    // swap it in only if the field still holds what was read. If another thread
                    // changed the field meanwhile, CompareExchange returns that newer value and
                    // the loop retries with it, so no concurrent subscription is lost.
                    Action<int> action2;
                    Action<int> onEventItemClick = this.m_onEventItemClick;
                    do
                    {
                        action2 = onEventItemClick;
                        Action<int> action3 = (Action<int>) Delegate.Combine(action2, value);
                        onEventItemClick = Interlocked.CompareExchange<Action<int>>(ref this.m_onEventItemClick, action3, action2);
                    }
                    while (!ReferenceEquals(onEventItemClick, action2));
                }
            }
            remove
            {
                DelegateBridge hotfix = __Hotfix_remove_OnEventItemClick;
                if (hotfix != null)
                {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    // Same retry loop as add, but using Delegate.Remove. Removing a handler that
                    // was never added leaves the list unchanged, and removing the last one leaves
                    // the field null.
                    Action<int> action2;
                    Action<int> onEventItemClick = this.m_onEventItemClick;
                    do
                    {
                        action2 = onEventItemClick;
                        Action<int> action3 = (Action<int>) Delegate.Remove(action2, value);
                        onEventItemClick = Interlocked.CompareExchange<Action<int>>(ref this.m_onEventItemClick, action3, action2);
                    }
                    while (!ReferenceEquals(onEventItemClick, action2));
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_factionId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<int> m_onEventItemClick;
    }
}
