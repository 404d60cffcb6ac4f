/*
 * Drives a production-line info panel with three views (start, producing, collect) for either a
 * personal production line or a guild line. A caller pushes state through one of the two
 * UpdateCompleteStateInfoFor methods. That call stores the current line and the idle-mode cost
 * lists, then chooses a view-specific renderer from the ProduceLineState. Update then refreshes
 * the countdown and progress bar from server time while a line is producing. Button clicks are
 * only forwarded as events, so the caller decides what each click does. SetCaptainEffectState
 * reads the cost lists stored by the last update call, so it has to run after one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Stores which line is shown and which costs are pending, so Update and the click events can
    /// work without the caller passing them again.
    /// </summary>
    public class ProduceStateInfoUIController : UIControllerBase
    {
        /// <summary>
        /// State names of the root and panel state controllers. The methods pass the same strings
        /// as literals, so renaming a prefab state means changing both.
        /// </summary>
        private const string StartProduceMode = "StartProduce";

        private const string ProducingMode = "Producing";

        private const string GetProduceMode = "GetProduce";

        private const string SelfProduceMode = "Normal";

        private const string GuildProduceMode = "Guild";

        /// <summary>
        /// Icon states of MoneyIconStateCtrl: guild trade money versus personal bind money.
        /// </summary>
        private const string GuildMoneyIcon = "Guild";

        private const string SelfMoneyIcon = "personage";

        /// <summary>
        /// Each field is bound from the child path in its AutoBind attribute.
        /// </summary>
        [AutoBind("./StartProducePanel/BGImages/MoneyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MoneyIconStateCtrl;

        /// <summary>
        /// Markers shown only when a reduced time or a reduced currency cost applies;
        /// SetCaptainEffectState decides both.
        /// </summary>
        [AutoBind("./StartProducePanel/TimeReduceImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TimeReduceEffectImage;

        [AutoBind("./StartProducePanel/CurrencyReduceImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CurrencyReduceEffectImage;

        /// <summary>
        /// Its fillAmount is set from CommonUIUtil.GetProduceProcess using the line's start and end
        /// times.
        /// </summary>
        [AutoBind("./ProducingPanel/TimePanel/MakingProgressBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image MakingProgressBGImage;

        /// <summary>
        /// Root state controller switching between the StartProduce, Producing and GetProduce
        /// views.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController uiStateCtrl;

        [AutoBind("./StartProducePanel/ReduceButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ReduceButton;

        [AutoBind("./StartProducePanel/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AddButton;

        [AutoBind("./StartProducePanel/MakingButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx StartMakingButton;

        [AutoBind("./ProducingPanel/StopMakingButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx StopMakingButton;

        [AutoBind("./CompletePanel/GetButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GetProduceButton;

        [AutoBind("./StartProducePanel/MakingNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MakingNumberText;

        [AutoBind("./StartProducePanel/ConsumeTimeNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeNumberTextForStartProduce;

        [AutoBind("./ProducingPanel/TimePanel/ConsumeTimeNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeNumberTextForProducing;

        [AutoBind("./StartProducePanel/ConsumeCountNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProduceItemCountText;

        [AutoBind("./StartProducePanel/ConsumeMaterialsNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ConsumeMaterialsNumberText;

        [AutoBind("./ProducingPanel/GuildButtonGroup/StopButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx StopGuildProduceButton;

        [AutoBind("./ProducingPanel/GuildButtonGroup/SpeedUpButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GuildProduceSpeedUpButton;

        /// <summary>
        /// Sub-states of the start and producing panels: "Normal" for a personal line, "Guild" for
        /// a guild line.
        /// </summary>
        [AutoBind("./StartProducePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController StartPanelStateCtrl;

        [AutoBind("./ProducingPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ProducingPanelStateCtrl;

        /// <summary>
        /// Picks which line Update reads. Each UpdateCompleteStateInfoFor method sets it and clears
        /// the other line field, so at most one of the two line fields is non-null.
        /// </summary>
        protected bool m_isSelfProduceMode;

        protected LBProductionLine m_currSelfProduceLine;

        protected GuildProductionLineInfo m_currGuildProduceLine;

        protected DateTime m_nextTickTime = DateTime.MinValue;

        /// <summary>
        /// Holds a blueprint id in personal mode and a guild template id in guild mode.
        /// </summary>
        protected int m_currBlueprintIdInIdleMode;

        /// <summary>
        /// The unreduced cost list and the cost list actually charged. SetCaptainEffectState
        /// compares them entry by entry at matching indexes.
        /// </summary>
        protected List<CostInfo> m_orignalCostList;

        protected List<CostInfo> m_currCostListInIdleMode;

        /// <summary>
        /// The strings passed here match the button field names, so renaming a button field means
        /// changing its string too. Both stop buttons share one handler, so a listener cannot tell
        /// which was pressed.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            this.SetButtonClickListener("AddButton", new Action<UIControllerBase>(this.OnAddProduceCountButtonClick));
            this.SetButtonClickListener("ReduceButton", new Action<UIControllerBase>(this.OnReduceProduceCountButtonClick));
            this.SetButtonClickListener("StartMakingButton", new Action<UIControllerBase>(this.OnStartProduceButtonClick));
            this.SetButtonClickListener("StopMakingButton", new Action<UIControllerBase>(this.OnStopProduceButtonClick));
            this.SetButtonClickListener("GetProduceButton", new Action<UIControllerBase>(this.OnGetProduceButtonClick));
            this.SetButtonClickListener("StopGuildProduceButton", new Action<UIControllerBase>(this.OnStopProduceButtonClick));
            this.SetButtonClickListener("GuildProduceSpeedUpButton", new Action<UIControllerBase>(this.OnSpeedUpButtonClick));
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// The add and reduce events carry the current idle-mode cost list, which is null if the
        /// last update call passed none.
        /// </summary>
        public event Action<List<CostInfo>> EventOnAddProduceCountButtonClick;

        public event Action<List<CostInfo>> EventOnReduceProduceCountButtonClick;

        public event Action EventOnStopProduceButtonClick;

        public event Action EventOnStartProduceButtonClick;

        public event Action EventOnGetProduceButtonClick;

        public event Action EventOnSpeedUpButtonClick;

        /// <summary>
        /// Shows a personal line. The fields are stored before the null check, so passing a null
        /// line still replaces the previous line, and Update stops refreshing it. States other than
        /// the four cases leave the panel as it was.
        /// </summary>
        public void UpdateCompleteStateInfoForSelfProduce(ProduceLineState state, LBProductionLine produceLine, int selectBlueprintIdInIdle = 0, bool isBind = false, bool isFreezig = false, int batch = 0, List<CostInfo> orignalCostInfoList = null, List<CostInfo> costInfoListInIdle = null, int orignalCostTime = 0, int costTime = 0)
        {
            this.m_isSelfProduceMode = true;
            this.m_currGuildProduceLine = null;
            this.m_currSelfProduceLine = produceLine;
            this.m_currBlueprintIdInIdleMode = selectBlueprintIdInIdle;
            this.m_currCostListInIdleMode = costInfoListInIdle;
            this.m_orignalCostList = orignalCostInfoList;
            if (this.m_currSelfProduceLine == null)
            {
                // Nothing is redrawn here; the panel keeps its last view.
                return;
            }
            switch (state)
            {
                case ProduceLineState.Normal:
                    // In the Normal state only the reduction markers are hidden; texts and view
                    // state are not touched.
                    this.TimeReduceEffectImage.SetActive(false);
                    this.CurrencyReduceEffectImage.SetActive(false);
                    break;
                case ProduceLineState.PutIn:
                    this.UpdateUIInfo4StartProduceMode_Self(this.m_currBlueprintIdInIdleMode, batch, orignalCostTime, costTime, isBind, isFreezig);
                    break;
                case ProduceLineState.Producing:
                    this.UpdateUIInfo4ProducingMode_Self(this.m_currSelfProduceLine);
                    break;
                case ProduceLineState.ProduceComplete:
                    this.UpdateUIInfo4ProduceCompleteMode();
                    break;
            }
        }

        /// <summary>
        /// Guild counterpart of the personal update. costMoney is a single trade-money amount and
        /// is used only for the PutIn state. Lost is treated like Normal.
        /// </summary>
        public void UpdateCompleteStateInfoForGuildProduce(ProduceLineState state, GuildProductionLineInfo produceLine, int selectTempleteIdInIdle = 0, int batch = 0, List<CostInfo> orignalCostInfoList = null, List<CostInfo> costInfoListInIdle = null, int orignalCostTime = 0, int costTime = 0, ulong costMoney = 0UL)
        {
            this.m_isSelfProduceMode = false;
            this.m_currSelfProduceLine = null;
            this.m_currGuildProduceLine = produceLine;
            this.m_currBlueprintIdInIdleMode = selectTempleteIdInIdle;
            this.m_currCostListInIdleMode = costInfoListInIdle;
            this.m_orignalCostList = orignalCostInfoList;
            if (this.m_currGuildProduceLine == null)
            {
                return;
            }
            switch (state)
            {
                case ProduceLineState.Normal:
                case ProduceLineState.Lost:
                    this.TimeReduceEffectImage.SetActive(false);
                    this.CurrencyReduceEffectImage.SetActive(false);
                    break;
                case ProduceLineState.PutIn:
                    this.UpdateUIInfo4StartProduceMode_Guild(this.m_currBlueprintIdInIdleMode, batch, orignalCostTime, costTime, costMoney);
                    break;
                case ProduceLineState.Producing:
                    this.UpdateUIInfo4ProducingMode_Guild(this.m_currGuildProduceLine);
                    break;
                case ProduceLineState.ProduceComplete:
                    this.UpdateUIInfo4ProduceCompleteMode();
                    break;
            }
        }

        /// <summary>
        /// Shows the time and currency reduction markers, only for the PutIn state. Both cost lists
        /// must be non-null here. It sums P2 of the currency entries in the current list, and takes
        /// the original entry at the same index as its counterpart. Example: current [Currency 800,
        /// Item 3] and original [Currency 1000, Item 3] give 800 &lt; 1000, so the currency marker
        /// shows. costTime 3600 against orignalCostTime 5400 shows the time marker.
        /// </summary>
        public void SetCaptainEffectState(ProduceLineState state, int batch, int orignalCostTime, int costTime)
        {
            if (state != ProduceLineState.PutIn)
            {
                return;
            }
            bool isTimeReduced = false;
            bool isCurrencyReduced = false;
            long currCurrencyCost = 0L;
            long originalCurrencyCost = 0L;
            for (int i = 0; i < this.m_currCostListInIdleMode.Count; i++)
            {
                CostType costType = this.m_currCostListInIdleMode[i].CostType;
                if (costType == CostType.CostType_Currency)
                {
                    currCurrencyCost += this.m_currCostListInIdleMode[i].P2;
                    // The index i is below the current count, and the current count is at most the
                    // original count, so the indexing stays in range. If the current list is
                    // longer, the original sum stays 0 and the currency marker stays hidden.
                    if (this.m_currCostListInIdleMode.Count <= this.m_orignalCostList.Count)
                    {
                        originalCurrencyCost += this.m_orignalCostList[i].P2;
                    }
                }
            }
            isCurrencyReduced = (currCurrencyCost < originalCurrencyCost);
            isTimeReduced = (costTime < orignalCostTime);
            this.TimeReduceEffectImage.SetActive(isTimeReduced);
            this.CurrencyReduceEffectImage.SetActive(isCurrencyReduced);
        }

        /// <summary>
        /// Resets the start view for a personal line when nothing is selected: zero counts, no
        /// start button, and the add and reduce buttons disabled. SetToNormalState turns the
        /// buttons back on.
        /// </summary>
        public void SetToNotSelectedStateForSelf()
        {
            this.uiStateCtrl.SetToUIStateExtra("StartProduce", false, true, null);
            this.StartPanelStateCtrl.SetToUIStateExtra("Normal", false, true, null);
            this.MakingNumberText.text = string.Format("{0}/{1}", 0, 0);
            this.ConsumeMaterialsNumberText.text = string.Format("{0}/{1}", 0, 0);
            this.TimeNumberTextForStartProduce.text = "00:00:00";
            this.ProduceItemCountText.text = "0";
            this.StartMakingButton.gameObject.SetActive(false);
            this.ReduceButton.interactable = false;
            this.AddButton.interactable = false;
            this.TimeReduceEffectImage.SetActive(false);
            this.CurrencyReduceEffectImage.SetActive(false);
            this.MoneyIconStateCtrl.SetToUIStateExtra("personage", false, true, null);
        }

        /// <summary>
        /// Same reset as the personal version, but with the Guild panel state and the guild money
        /// icon.
        /// </summary>
        public void SetToNotSelectedStateForGuild()
        {
            this.uiStateCtrl.SetToUIStateExtra("StartProduce", false, true, null);
            this.StartPanelStateCtrl.SetToUIStateExtra("Guild", false, true, null);
            this.MakingNumberText.text = string.Format("{0}/{1}", 0, 0);
            this.ConsumeMaterialsNumberText.text = string.Format("{0}/{1}", 0, 0);
            this.TimeNumberTextForStartProduce.text = "00:00:00";
            this.ProduceItemCountText.text = "0";
            this.StartMakingButton.gameObject.SetActive(false);
            this.ReduceButton.interactable = false;
            this.AddButton.interactable = false;
            this.TimeReduceEffectImage.SetActive(false);
            this.CurrencyReduceEffectImage.SetActive(false);
            this.MoneyIconStateCtrl.SetToUIStateExtra("Guild", false, true, null);
        }

        /// <summary>
        /// Only re-enables the start, add and reduce buttons; texts keep whatever the last update
        /// wrote.
        /// </summary>
        public void SetToNormalState()
        {
            this.StartMakingButton.gameObject.SetActive(true);
            this.ReduceButton.interactable = true;
            this.AddButton.interactable = true;
        }

        /// <summary>
        /// Recomputes the remaining time and progress from server time on every call. The cast to
        /// int drops fractional seconds, so 599.7 s left shows as 599. A personal line refreshes
        /// only while IsProducting holds, so after it ends the last text stays.
        /// </summary>
        public void Update()
        {
            if (this.m_isSelfProduceMode)
            {
                if (this.m_currSelfProduceLine != null)
                {
                    if (this.m_currSelfProduceLine.IsProducting(this.PlayerCtx.GetCurrServerTime()))
                    {
                        this.TimeNumberTextForProducing.text = this.GetTimeCostString((int)(this.m_currSelfProduceLine.GetEndTime() - this.PlayerCtx.GetCurrServerTime()).TotalSeconds);
                        this.MakingProgressBGImage.fillAmount = CommonUIUtil.GetProduceProcess(this.m_currSelfProduceLine.GetStartTime(), this.m_currSelfProduceLine.GetEndTime(), 0);
                    }
                }
            }
            else if (this.m_currGuildProduceLine != null && this.m_currGuildProduceLine.m_reportId == 0UL)
            {
                // A guild line refreshes only while m_reportId is 0. The remaining time subtracts
                // m_speedUpReduceTime: with the end 600 s away and 120 s of speed-up, 480 s is
                // shown.
                this.TimeNumberTextForProducing.text = this.GetTimeCostString((int)(this.m_currGuildProduceLine.m_endTime - this.PlayerCtx.GetCurrServerTime()).TotalSeconds - this.m_currGuildProduceLine.m_speedUpReduceTime);
                this.MakingProgressBGImage.fillAmount = CommonUIUtil.GetProduceProcess(this.m_currGuildProduceLine.m_startTime, this.m_currGuildProduceLine.m_endTime, this.m_currGuildProduceLine.m_speedUpReduceTime);
            }
        }

        /// <summary>
        /// Fills the start view for a personal line. The order is: blueprint count, cost, time,
        /// product count, reduction markers, then the view switch. The product count is
        /// ProductCount times batch, so 5 per batch with batch 3 shows "15"; a missing blueprint
        /// config shows "0".
        /// </summary>
        protected void UpdateUIInfo4StartProduceMode_Self(int blueprintId, int batch, int orignalCostTime, int realCostTime, bool isBind, bool isFreezig)
        {
            this.SetProduceCountView(batch, blueprintId, isBind, isFreezig);
            this.SetCurrencyTotalCostNum(this.m_currCostListInIdleMode);
            this.TimeNumberTextForStartProduce.text = this.GetTimeCostString(realCostTime);
            ConfigDataProduceBlueprintInfo configDataProduceBlueprintInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(blueprintId);
            if (configDataProduceBlueprintInfo != null)
            {
                this.ProduceItemCountText.text = (configDataProduceBlueprintInfo.ProductCount * batch).ToString();
            }
            else
            {
                this.ProduceItemCountText.text = "0";
            }
            this.SetCaptainEffectState(ProduceLineState.PutIn, batch, orignalCostTime, realCostTime);
            this.uiStateCtrl.SetToUIStateExtra("StartProduce", false, true, null);
            this.StartPanelStateCtrl.SetToUIStateExtra("Normal", false, true, null);
        }

        /// <summary>
        /// Cost comes from the line's own cost list, not the idle-mode list. The time text shows
        /// the full duration, and Update then replaces it with the remaining time.
        /// </summary>
        protected void UpdateUIInfo4ProducingMode_Self(LBProductionLine produceLine)
        {
            this.SetCurrencyTotalCostNum(produceLine.GetCostInfoList());
            this.MoneyIconStateCtrl.SetToUIStateExtra("personage", false, true, null);
            this.TimeNumberTextForProducing.text = this.GetTimeCostString((int)(produceLine.GetEndTime() - produceLine.GetStartTime()).TotalSeconds);
            this.MakingProgressBGImage.fillAmount = CommonUIUtil.GetProduceProcess(produceLine.GetStartTime(), produceLine.GetEndTime(), 0);
            this.uiStateCtrl.SetToUIStateExtra("Producing", false, true, null);
            this.ProducingPanelStateCtrl.SetToUIStateExtra("Normal", false, true, null);
        }

        /// <summary>
        /// Fills the start view for a guild line. The cost is one money amount checked against the
        /// guild's trade money, not against a cost list. A missing template config shows "0" items.
        /// </summary>
        protected void UpdateUIInfo4StartProduceMode_Guild(int templeteId, int batch, int orignalCostTime, int realCostTime, ulong costMoney)
        {
            this.SetCurrencyTotalCostNum(costMoney);
            this.MoneyIconStateCtrl.SetToUIStateExtra("Guild", false, true, null);
            this.TimeNumberTextForStartProduce.text = this.GetTimeCostString(realCostTime);
            ConfigDataGuildProduceTempleteInfo configDataGuildProduceTempleteInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(templeteId);
            if (configDataGuildProduceTempleteInfo != null)
            {
                this.ProduceItemCountText.text = (configDataGuildProduceTempleteInfo.ProductCount * batch).ToString();
            }
            else
            {
                this.ProduceItemCountText.text = "0";
            }
            this.SetCaptainEffectState(ProduceLineState.PutIn, batch, orignalCostTime, realCostTime);
            this.uiStateCtrl.SetToUIStateExtra("StartProduce", false, true, null);
            this.StartPanelStateCtrl.SetToUIStateExtra("Guild", false, true, null);
        }

        /// <summary>
        /// Only redraws while m_reportId is 0; otherwise the view is left as it was. The time text
        /// here is the full duration without the speed-up subtraction, which Update applies.
        /// </summary>
        protected void UpdateUIInfo4ProducingMode_Guild(GuildProductionLineInfo produceLine)
        {
            if (produceLine.m_reportId == 0UL)
            {
                this.SetCurrencyTotalCostNum(produceLine.m_tradeMoneyCost);
                this.TimeNumberTextForProducing.text = this.GetTimeCostString((int)(produceLine.m_endTime - produceLine.m_startTime).TotalSeconds);
                this.MakingProgressBGImage.fillAmount = CommonUIUtil.GetProduceProcess(produceLine.m_startTime, produceLine.m_endTime, produceLine.m_speedUpReduceTime);
                this.uiStateCtrl.SetToUIStateExtra("Producing", false, true, null);
                this.ProducingPanelStateCtrl.SetToUIStateExtra("Guild", false, true, null);
            }
        }

        /// <summary>
        /// Switches only the root state; the collect view has no numbers to fill in.
        /// </summary>
        protected void UpdateUIInfo4ProduceCompleteMode()
        {
            this.uiStateCtrl.SetToUIStateExtra("GetProduce", false, true, null);
        }

        /// <summary>
        /// Writes "batch/owned", so batch 2 with 5 blueprints in store shows "2/5". The store is
        /// looked up with the same bind and freeze flags as the selection, and a missing store item
        /// counts as 0.
        /// </summary>
        protected void SetProduceCountView(int count, int blueprintId, bool isBind, bool isFreezig)
        {
            LBStoreItem mSStoreItemById = this.PlayerCtx.GetLBItemStore().GetMSStoreItemById(StoreItemType.StoreItemType_ProduceBlueprint, blueprintId, isBind, isFreezig);
            int blueprintCount = (mSStoreItemById == null) ? 0 : mSStoreItemById.GetItemCount();
            this.MakingNumberText.text = string.Format("{0}/{1}", count, blueprintCount);
        }

        /// <summary>
        /// Compares the player's bind money with the currency total of the list. Both are
        /// abbreviated, and the owned part is wrapped in red markup when it is smaller, so 500
        /// owned against 800 cost shows the 500 in red.
        /// </summary>
        protected void SetCurrencyTotalCostNum(List<CostInfo> costInfoList)
        {
            ulong currencyByType = this.PlayerCtx.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_BindMoney);
            int currencyTotalCost = this.GetCurrencyTotalCost(costInfoList);
            string ownedMoneyText = StringFormatUtil.ConvertCountToUnitString(currencyByType, DigitFormatUtil.DigitFormatType.Abbreviation);
            string costMoneyText = StringFormatUtil.ConvertCountToUnitString(currencyTotalCost, DigitFormatUtil.DigitFormatType.Abbreviation);
            if (currencyByType < (ulong)((long)currencyTotalCost))
            {
                this.ConsumeMaterialsNumberText.text = string.Format("<color=red>{0}</color>/{1}", ownedMoneyText, costMoneyText);
            }
            else
            {
                this.ConsumeMaterialsNumberText.text = string.Format("{0}/{1}", ownedMoneyText, costMoneyText);
            }
        }

        /// <summary>
        /// Guild version: the guild's trade money is compared with costMoney, and the owned part is
        /// shown in red when it is short.
        /// </summary>
        protected void SetCurrencyTotalCostNum(ulong costMoney)
        {
            ulong tradeMoney = this.PlayerCtx.GetLBGuild().GetGuildCurrency().m_tradeMoney;
            string ownedMoneyText = StringFormatUtil.ConvertCountToUnitString(tradeMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
            string costMoneyText = StringFormatUtil.ConvertCountToUnitString(costMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
            if (tradeMoney < costMoney)
            {
                this.ConsumeMaterialsNumberText.text = string.Format("<color=red>{0}</color>/{1}", ownedMoneyText, costMoneyText);
            }
            else
            {
                this.ConsumeMaterialsNumberText.text = string.Format("{0}/{1}", ownedMoneyText, costMoneyText);
            }
        }

        /// <summary>
        /// Converts seconds to a TimeSpan before formatting; negative values pass through as a
        /// negative span.
        /// </summary>
        protected string GetTimeCostString(int costTime)
        {
            return StringFormatUtil.ConvertTimpSpanToString(TimeSpan.FromSeconds((double)costTime));
        }

        /// <summary>
        /// Adds P2 of each currency entry and ignores other cost types. An empty list gives 0, and
        /// the sum is kept as an int.
        /// </summary>
        protected int GetCurrencyTotalCost(List<CostInfo> costInfoList)
        {
            int totalCost = 0;
            foreach (CostInfo costInfo in costInfoList)
            {
                if (costInfo.CostType == CostType.CostType_Currency)
                {
                    totalCost += costInfo.P2;
                }
            }
            return totalCost;
        }

        /// <summary>
        /// Each click handler only raises its event when a listener is attached; no state changes
        /// here.
        /// </summary>
        protected void OnAddProduceCountButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnAddProduceCountButtonClick != null)
            {
                this.EventOnAddProduceCountButtonClick(this.m_currCostListInIdleMode);
            }
        }

        protected void OnReduceProduceCountButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnReduceProduceCountButtonClick != null)
            {
                this.EventOnReduceProduceCountButtonClick(this.m_currCostListInIdleMode);
            }
        }

        protected void OnStartProduceButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnStartProduceButtonClick != null)
            {
                this.EventOnStartProduceButtonClick();
            }
        }

        protected void OnGetProduceButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnGetProduceButtonClick != null)
            {
                this.EventOnGetProduceButtonClick();
            }
        }

        protected void OnStopProduceButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnStopProduceButtonClick != null)
            {
                this.EventOnStopProduceButtonClick();
            }
        }

        protected void OnSpeedUpButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnSpeedUpButtonClick != null)
            {
                this.EventOnSpeedUpButtonClick();
            }
        }

        /// <summary>
        /// The as cast yields null when the game's player context is not a ProjectXPlayerContext.
        /// </summary>
        protected ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
