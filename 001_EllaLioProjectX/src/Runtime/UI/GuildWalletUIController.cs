/*
 * Drives a guild wallet panel: it shows the donation log in a pooled virtual scroll list, a
 * donation ranking capped at eight rows, an editable announcement and three currency balances.
 * OnBindFiledsCompleted must run first, because it builds the log item and ranking templates that
 * the later updates rely on. UpdateWalletUIInfo is the main refresh entry point. It stores the log
 * list and resource dictionary that the item fill callbacks and ranking rows read later.
 * Permission controls whether the currencies and buttons look normal or grayed out, and whether
 * the announcement input is visible. The announcement is kept within 200 characters while typing
 * and again on post-processing.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using MarchingBytes;

namespace EllaLio.ProjectX.Runtime.UI
{
  public sealed class GuildWalletUIController : UIControllerBase
  {
    [AutoBind("./BalanceGroup/TacticalPoint/TacticalPointDetailButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx TacticalPointDetailButton;
    [AutoBind("./BalanceGroup/BuyButton", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController BuyButtonCommonUIStateController;
    [AutoBind("./BalanceGroup/LogButton", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController LogButtonCommonUIStateController;
    [AutoBind("./BalanceGroup/TradeMoney", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController TradeMoneyCommonUIStateController;
    [AutoBind("./AnnouncementGroup/ChangeImage", AutoBindAttribute.InitState.NotInit, false)]
    public InputField ChangeImageInputField;
    [AutoBind("./TempleteItemRoot", AutoBindAttribute.InitState.NotInit, false)]
    public RectTransform TempleteItemRoot;
    [AutoBind("./DonateGroup/DonateSimpleLog", AutoBindAttribute.InitState.NotInit, false)]
    public EasyObjectPool DonateSimpleLogEasyObjectPool;
    [AutoBind("./DonateGroup/DonateSimpleLog", AutoBindAttribute.InitState.NotInit, false)]
    public LoopVerticalScrollRect DonateSimpleLogLoopVerticalScrollRect;
    [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController WalletGroupCommonUIStateController;
    [AutoBind("./7DayGroup/ScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
    public RectTransform DonateRankingItemRoot;
    [AutoBind("./BalanceGroup/DonateButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx DonateButton;
    [AutoBind("./BalanceGroup/BuyButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx BuyButton;
    [AutoBind("./BalanceGroup/LogButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx LogButton;
    [AutoBind("./BalanceGroup/InformationPoint/InformationPointDetailButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx InformationPointDetailButton;
    [AutoBind("./BalanceGroup/InformationPoint/InformationPointValueText", AutoBindAttribute.InitState.NotInit, false)]
    public Text InformationPointValueText;
    [AutoBind("./BalanceGroup/InformationPoint", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController InformationPointCommonUIStateController;
    [AutoBind("./BalanceGroup/TacticalPoint/TacticalPointDetailButton", AutoBindAttribute.InitState.NotInit, false)]
    public Image TacticalPointDetailButtonImage;
    [AutoBind("./BalanceGroup/TacticalPoint/TacticalPointValueText", AutoBindAttribute.InitState.NotInit, false)]
    public Text TacticalPointValueText;
    [AutoBind("./BalanceGroup/TacticalPoint", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController TacticalPointCommonUIStateController;
    [AutoBind("./BalanceGroup/TradeMoney/TradeMoneyDetailButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx TradeMoneyDetailButton;
    [AutoBind("./BalanceGroup/TradeMoney/TradeMoneyValueText", AutoBindAttribute.InitState.NotInit, false)]
    public Text TradeMoneyValueText;
    [AutoBind("./DonateGroup/EmptyGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController DonateSimpleLogStateCtrl;
    [AutoBind("./7DayGroup/EmptyGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController DonateRankongListStateCtrl;
    /// <summary>
    /// Local offset applied to each detail button's transform when computing where a detail popup
    /// goes.
    /// </summary>
    private Vector3 m_detailOffset = new Vector3(36f, 11f, 0.0f);
    private const string DonateSimpleLogItemAssetName = "DonateSimpleLog";
    private const string RankingListItemAssetName = "RankingItemUIPrefab";
    /// <summary>
    /// Backing data for the virtual log list. OnLogUIItemFill indexes it by row index, so it must
    /// match the totalCount given to the scroll rect.
    /// </summary>
    private List<GuildCurrencyLogInfo> m_LogItemList = new List<GuildCurrencyLogInfo>();
    /// <summary>
    /// Hidden ranking row instance, cloned for each new ranking row. It is null until
    /// OnBindFiledsCompleted runs.
    /// </summary>
    private GameObject m_rankingTemplete;
    public Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;
    /// <summary>
    /// Ranking row controllers, created lazily and reused across refreshes; rows beyond the current
    /// count are hidden, never destroyed.
    /// </summary>
    private List<DonateTradeMoneyRankingListItemUIController> m_donateRankingItemUICtrlList = new List<DonateTradeMoneyRankingListItemUIController>();
    private const int MaxRankingCount = 8;
    private const string StateNormal = "Normal";
    private const string StateGray = "Gray";
    private const string StateShow = "Show";
    private const string StateClose = "Close";

    /// <summary>
    /// guildDonateLogList and guildDonateRankingList are read directly, so both must be non-null.
    /// The resource dictionary is stored before UpdateDonateRankingList runs, because the ranking
    /// rows receive it.
    /// </summary>
    public void UpdateWalletUIInfo(string announcement, List<ProGuildDonateRankingItemInfo> guildDonateRankingList, List<GuildCurrencyLogInfo> guildDonateLogList, bool hasPermission, int occupySolarSystemCount, ulong informationPointAdd, Dictionary<string, UnityEngine.Object> resDic)
    {
      this.m_dynamicResCacheDict = resDic;
      // The log list is copied before RefillCells, since refilling triggers fill callbacks that
      // read m_LogItemList by index.
      this.m_LogItemList.Clear();
      this.m_LogItemList.AddRange(guildDonateLogList);
      DonateSimpleLogLoopVerticalScrollRect.totalCount = guildDonateLogList.Count;
      DonateSimpleLogLoopVerticalScrollRect.RefillCells(0);
      // The empty-group state is "Show" only when there are no log entries; for example, a count
      // of 0 shows it and a count of 3 closes it.
      this.DonateSimpleLogStateCtrl.SetToUIStateExtra(guildDonateLogList.Count == 0 ? "Show" : "Close", false, true, (string) null);
      this.UpdateDonateRankingList(guildDonateRankingList);
      this.DonateRankongListStateCtrl.SetToUIStateExtra(guildDonateRankingList.Count == 0 ? "Show" : "Close", false, true, (string) null);
      this.UpdateDonateAnnouncement(announcement);
      // Without permission the announcement input is hidden, so the announcement cannot be edited
      // from this panel.
      UnityUtil.SetGameObjectActive(ChangeImageInputField.gameObject, hasPermission);
      this.UpdateCurrencyInfo(hasPermission, occupySolarSystemCount, informationPointAdd);
    }

    /// <summary>
    /// Wraps the root state change into a single-effect parallel UIProcess, so callers can sequence
    /// or await the show and close transitions.
    /// </summary>
    public UIProcess GetGuildWalletUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
    {
      return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.WalletGroupCommonUIStateController, isShow ? "Show" : "Close", isImmediateComplete, allowToRefreshSameState) });
    }

    public void UpdateDonateAnnouncement(string announcement)
    {
      this.ChangeImageInputField.text = announcement;
    }

    /// <summary>
    /// Applies the same 200-character limit as CheckWalletNoticeInput, through the helper's
    /// post-processing.
    /// </summary>
    public void PostProcessAnnouncementInputText()
    {
      this.ChangeImageInputField.text = InputStringValidCheckHelper.PostProcessInputText(this.ChangeImageInputField.text, 200, true);
    }

    public string GetDonateAnnouncement()
    {
      return this.ChangeImageInputField.text;
    }

    /// <summary>
    /// TransformPoint converts the shared local offset into world space relative to this button.
    /// The three detail getters therefore differ only by the button they use.
    /// </summary>
    public Vector3 GetTradeMoneyDetailPos()
    {
      return this.TradeMoneyDetailButton.transform.TransformPoint(this.m_detailOffset);
    }

    public Vector3 GetInformationPointDetailPos()
    {
      return this.InformationPointDetailButton.transform.TransformPoint(this.m_detailOffset);
    }

    public Vector3 GetTacticalPointDetailPos()
    {
      return this.TacticalPointDetailButton.transform.TransformPoint(this.m_detailOffset);
    }

    /// <summary>
    /// The log template is instantiated, given its controllers and assigned as the pool prefab
    /// before CreatePools. The creation handler is also subscribed before CreatePools, so pool
    /// objects made from then on get their controller initialized.
    /// </summary>
    protected override void OnBindFiledsCompleted()
    {
      base.OnBindFiledsCompleted();
      GameObject logItemAsset = this.GetAssetInContainer<GameObject>("DonateSimpleLog");
      GameObject logItemTemplate = UnityEngine.Object.Instantiate<GameObject>(logItemAsset);
      logItemTemplate.transform.SetParent(TempleteItemRoot.transform, false);
      PrefabControllerCreater.CreateAllControllers(logItemTemplate);
      PoolInfo poolInfoByName = this.DonateSimpleLogEasyObjectPool.GetPoolInfoByName("DonateSimpleLog");
      poolInfoByName.prefab = logItemTemplate;
      this.DonateSimpleLogEasyObjectPool.EventOnPoolObjectCreated += new Action<string, GameObject>(this.OnPoolItemCreated);
      this.DonateSimpleLogEasyObjectPool.CreatePools();
      GameObject rankingItemAsset = this.GetAssetInContainer<GameObject>("RankingItemUIPrefab");
      this.m_rankingTemplete = UnityEngine.Object.Instantiate<GameObject>(rankingItemAsset);
      this.m_rankingTemplete.transform.SetParent(TempleteItemRoot.transform, false);
      PrefabControllerCreater.CreateAllControllers(this.m_rankingTemplete);
      // Deactivating the template root keeps both template instances invisible while they stay
      // available for cloning.
      UnityUtil.SetGameObjectActive(TempleteItemRoot.gameObject, false);
      ChangeImageInputField.onValueChanged.AddListener(new UnityAction<string>(this.CheckWalletNoticeInput));
    }

    public override void Clear()
    {
      base.Clear();
      // Undoes the onValueChanged subscription added in OnBindFiledsCompleted.
      ChangeImageInputField.onValueChanged.RemoveListener(new UnityAction<string>(this.CheckWalletNoticeInput));
    }

    /// <summary>
    /// Each pooled log item is initialized once when the pool creates it. Its fill event is routed
    /// to OnLogUIItemFill, which supplies the data whenever the scroll list assigns it a row.
    /// </summary>
    private void OnPoolItemCreated(string poolName, GameObject item)
    {
      DonateTradeMoneySimpleLogItemUIController logItemCtrl = item.gameObject.GetComponent<DonateTradeMoneySimpleLogItemUIController>();
      logItemCtrl.Init(false);
      logItemCtrl.RegisterItemNeedFillEvent(new Action<UIControllerBase>(this.OnLogUIItemFill));
    }

    private void OnLogUIItemFill(UIControllerBase logItemCtrl)
    {
      DonateTradeMoneySimpleLogItemUIController itemUiController = (DonateTradeMoneySimpleLogItemUIController) logItemCtrl;
      int itemIndex = itemUiController.GetItemIndex();
      // Passes true for even indices (0, 2, 4...) and false for odd ones, along with the log entry
      // at that index.
      itemUiController.UpdateSimpleLogItem(itemIndex % 2 == 0, this.m_LogItemList[itemIndex]);
      if (this.EventOnSimpleLogItemFill == null)
        return;
      // Lets outside code customize each filled log row after the data has been applied.
      this.EventOnSimpleLogItemFill(itemUiController);
    }

    private void UpdateDonateRankingList(List<ProGuildDonateRankingItemInfo> guildDonateRankingList)
    {
      // The list is capped at eight rows; for example, 11 entries show only the first 8.
      int shownCount = Math.Min(guildDonateRankingList.Count, 8);
      for (int index = 0; index < shownCount; ++index)
      {
        // A row is created only when the index passes the existing controller count, so the pool
        // of rows grows to the largest count seen and no further.
        if (index >= this.m_donateRankingItemUICtrlList.Count)
        {
          GameObject rankingItemObj = UnityEngine.Object.Instantiate<GameObject>(this.m_rankingTemplete);
          rankingItemObj.transform.SetParent(DonateRankingItemRoot.transform, false);
          this.m_donateRankingItemUICtrlList.Add(rankingItemObj.GetComponent<DonateTradeMoneyRankingListItemUIController>());
        }
        ProGuildDonateRankingItemInfo donateRankingItemInfo = guildDonateRankingList[index];
        // The row index is passed as the rank position, so the input list's order decides the
        // displayed order.
        this.m_donateRankingItemUICtrlList[index].UpdateRankingListItemUI(index, donateRankingItemInfo.DonateCountCurrWeek, donateRankingItemInfo.Player, this.m_dynamicResCacheDict);
        UnityUtil.SetGameObjectActive(this.m_donateRankingItemUICtrlList[index].gameObject, true);
      }
      // Rows left over from an earlier, longer list are hidden. For example, going from 8 entries
      // to 3 hides rows 3 through 7.
      for (int hiddenIndex = shownCount; hiddenIndex < this.m_donateRankingItemUICtrlList.Count; ++hiddenIndex)
        UnityUtil.SetGameObjectActive(this.m_donateRankingItemUICtrlList[hiddenIndex].gameObject, false);
    }

    /// <summary>
    /// Permission switches all five state controllers together and enables or disables the log and
    /// buy buttons. Balance texts are refreshed only in the permitted branch.
    /// </summary>
    private void UpdateCurrencyInfo(bool hasPermission, int occupySolarSystemCount, ulong informationPointAdd)
    {
      if (hasPermission)
      {
        this.TradeMoneyCommonUIStateController.SetToUIStateExtra("Normal", false, false, (string) null);
        this.InformationPointCommonUIStateController.SetToUIStateExtra("Normal", false, false, (string) null);
        this.TacticalPointCommonUIStateController.SetToUIStateExtra("Normal", false, false, (string) null);
        this.LogButtonCommonUIStateController.SetToUIStateExtra("Normal", false, false, (string) null);
        this.BuyButtonCommonUIStateController.SetToUIStateExtra("Normal", false, false, (string) null);
        LogButton.interactable = true;
        BuyButton.interactable = true;
        GuildCurrencyInfo guildCurrency = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild().GetGuildCurrency();
        // If the guild has no currency info, the balance texts keep their previous values.
        if (guildCurrency == null)
          return;
        this.TradeMoneyValueText.text = guildCurrency.m_tradeMoney.ToString();
        this.InformationPointValueText.text = guildCurrency.m_informationPoint.ToString();
        this.TacticalPointValueText.text = guildCurrency.m_tacticalPoint.ToString();
      }
      else
      {
        this.TradeMoneyCommonUIStateController.SetToUIStateExtra("Gray", false, false, (string) null);
        this.InformationPointCommonUIStateController.SetToUIStateExtra("Gray", false, false, (string) null);
        this.TacticalPointCommonUIStateController.SetToUIStateExtra("Gray", false, false, (string) null);
        this.LogButtonCommonUIStateController.SetToUIStateExtra("Gray", false, false, (string) null);
        this.BuyButtonCommonUIStateController.SetToUIStateExtra("Gray", false, false, (string) null);
        LogButton.interactable = false;
        BuyButton.interactable = false;
      }
    }

    /// <summary>
    /// Runs on every input change. Only a LengthError result rewrites the field with the string the
    /// helper returns; any other result leaves the typed text as it is.
    /// </summary>
    public void CheckWalletNoticeInput(string str)
    {
      string tooiongStr;
      if (InputStringValidCheckHelper.CheckInputStringLength(str, 200, false, out tooiongStr) != InputStringCheckResult.LengthError)
        return;
      this.ChangeImageInputField.text = tooiongStr;
    }

    /// <summary>
    /// Raised after OnLogUIItemFill has updated a log row, with that row's controller as the
    /// argument.
    /// </summary>
    public event Action<UIControllerBase> EventOnSimpleLogItemFill;
  }
}
