/*
 * Builds a list of faction credit entries from one item prefab and later refreshes each entry and
 * a weekly reward bar when asked. After field binding completes, one instance of the prefab is
 * created and then cloned for each remaining faction slot. Each entry's controller is stored in a
 * dictionary keyed by its faction ID. UpdateViewChildFaction looks entries up in that dictionary,
 * so it depends on the binding step having run first. Clicks on an entry are passed on through
 * OnEventFactionItemClick unless that entry is in the "Lock" state.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class FactionCreditUIController : UIControllerBase
    {
        /// <summary>
        /// Raised with the clicked entry's FactionID, and only for entries whose state is not
        /// "Lock".
        /// </summary>
        public event Action<int> OnEventFactionItemClick;

        /// <summary>
        /// Holds the faction ID passed to the most recent UpdateViewChildFaction call.
        /// </summary>
        public int FactionID { get; set; }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // The first instance becomes entry zero and also serves as the template that the other
            // entries are cloned from.
            var subItemGameObject = GetAssetInContainer<GameObject>(SubFactionCreditItemUIPrefab);
            var subFactionCreditItemUIObj = UnityEngine.Object.Instantiate(subItemGameObject);
            // Controllers are created on this instance before it is used as the template for the
            // remaining entries.
            PrefabControllerCreater.CreateAllControllers(subFactionCreditItemUIObj);
            subFactionCreditItemUIObj.SetActive(true);
            subFactionCreditItemUIObj.transform.SetParent(this.SubFactionCreditItemGroup, false);
            if (this.m_FactionCreditItemUICtrlDict == null)
            {
                this.m_FactionCreditItemUICtrlDict = new Dictionary<int, FactionCreditItemUIController>();
            }
            // Cleared so that a repeated binding does not collide with keys from earlier entries,
            // since Add throws on a duplicate key.
            this.m_FactionCreditItemUICtrlDict.Clear();

            const int factionCount = 5;
            for (int factionIndex = 0; factionIndex < factionCount; factionIndex++)
            {
                // In iOS review mode the fifth slot (index 4) is skipped, so only four entries
                // exist and that faction's ID has no key in the dictionary.
                if (SDKHelper.IsIosReview && factionIndex + 1 == 5)
                {
                    continue;
                }

                GameObject go;
                // Slot 0 reuses the original instance, and every later slot clones it under the
                // same group.
                if (factionIndex == 0)
                {
                    go = subFactionCreditItemUIObj;
                }
                else
                {
                    go = UnityEngine.Object.Instantiate(subFactionCreditItemUIObj);
                    go.transform.SetParent(this.SubFactionCreditItemGroup, false);
                }
                FactionCreditItemUIController ctrl = go.GetComponent<FactionCreditItemUIController>();
                // Clearing first leaves each button with exactly this one handler, and the lambda
                // captures this iteration's ctrl.
                ctrl.PanelUIButton.onClick.RemoveAllListeners();
                ctrl.PanelUIButton.onClick.AddListener(() => this.OnPanelUIButtonClick(ctrl));

                // Index maps to enum value plus one, so index 2 gives value 3. The state name is
                // the enum name with its "GrandFaction_" prefix removed.
                GrandFaction type = (GrandFaction)(factionIndex + 1);
                string state = type.ToString().Replace("GrandFaction_", string.Empty);
                ctrl.NationGroupUIStateCtr.SetToUIStateExtra(state, false, true, null);

                // If the context is not a ProjectXPlayerContext, the entry's FactionID keeps
                // whatever value it already had.
                var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (projectXPlayerContext != null)
                {
                    int factionIDByGrandFaction = projectXPlayerContext.GetLBCharacterFaction().GetFactionIdByGrandFaction(type);
                    ctrl.FactionID = factionIDByGrandFaction;
                }
                // Values below 5 are open. Value 5 gets "Lock" and the others get the state name
                // "Nornal", spelled as the prefab's state must match.
                bool isOpen = (int)type < 5;
                ctrl.PanelUIStateCtr.SetToUIStateExtra((!isOpen) ? "Lock" : "Nornal", false, true, null);

                this.m_FactionCreditItemUICtrlDict.Add(ctrl.FactionID, ctrl);
            }
            // The detail panel starts closed while the main panel is shown.
            this.PanelTipsStateCtr.SetToUIStateExtra("PanelClose", false, true, null);
            this.PanelUIStateCtr.SetToUIStateExtra("Show", false, true, null);
        }

        private void OnPanelUIButtonClick(FactionCreditItemUIController ctr)
        {
            // Entries in the "Lock" state ignore clicks.
            if (ctr.PanelUIStateCtr.GetCurrentUIState().StateName != "Lock")
            {
                bool hasClickListener = this.OnEventFactionItemClick != null;
                if (hasClickListener)
                {
                    this.OnEventFactionItemClick(ctr.FactionID);
                }
            }
        }

        public void UpdateViewWeekReward(bool isGet, float progress, string progressStr)
        {
            this.PanelUIStateCtr.SetToUIStateExtra("Show", false, true, null);
            // isGet takes priority over progress. Otherwise a progress of 1.0 gives "Get" and 0.6
            // gives "Normal".
            if (isGet)
            {
                this.RewardButtonUIStateCtr.SetToUIStateExtra("Accomplish", false, true, null);
            }
            else
            {
                this.RewardButtonUIStateCtr.SetToUIStateExtra((progress >= 1f) ? "Get" : "Normal", false, true, null);
            }
            this.WeekProgress.fillAmount = progress;
            this.RewardProgressText.text = progressStr;
        }

        public void UpdateViewChildFaction(int factionId, ConfigDataFactionInfo config, float val, int maxVal, long money, string lvName, Dictionary<string, UnityEngine.Object> reslist)
        {
            // In iOS review mode an unknown ID returns silently. Outside review mode the indexer
            // below throws KeyNotFoundException for an ID that has no entry.
            if (SDKHelper.IsIosReview && !this.m_FactionCreditItemUICtrlDict.ContainsKey(factionId))
            {
                return;
            }
            this.FactionID = factionId;
            this.m_FactionCreditItemUICtrlDict[factionId].UpdateViewByID(factionId, config, val, maxVal, money, lvName, reslist);
        }

        public CommonUIStateEffectProcess GetPanelShowOrHideProcess(bool isShow, bool isImmeditae)
        {
            // Builds a single-effect process that plays "Show" or "Close" on the panel's own state
            // controller, passing isImmeditae through.
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(this.PanelUIStateCtr, isShow ? "Show" : "Close", isImmeditae, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]
            {
                effectInfo
            });
        }

        private const string SubFactionCreditItemUIPrefab = "SubFactionCreditItem";

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIStateCtr;

        [AutoBind("./ScheduleGroud/GetButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RewardButton;

        /// <summary>
        /// Bound to the same node as RewardButton, giving that button's state controller.
        /// </summary>
        [AutoBind("./ScheduleGroud/GetButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RewardButtonUIStateCtr;

        [AutoBind("./ScheduleGroud/ScheduleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RewardProgressText;

        [AutoBind("./ScheduleGroud/ScheduleBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image WeekProgress;

        [AutoBind("./ScheduleGroud/ScheduleTipsButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PanelTipsOpenBtn;

        [AutoBind("./DetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelTipsStateCtr;

        [AutoBind("./DetailInfoPanel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PanelTipsCloseBtn;

        [AutoBind("./Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public Transform SubFactionCreditItemGroup;

        /// <summary>
        /// Filled in OnBindFiledsCompleted and read by UpdateViewChildFaction.
        /// </summary>
        public Dictionary<int, FactionCreditItemUIController> m_FactionCreditItemUICtrlDict;
    }
}
