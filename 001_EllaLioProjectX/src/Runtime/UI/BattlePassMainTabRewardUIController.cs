/*
 * Drives the battle pass reward tab. It shows a header with level, experience and remaining days,
 * a looping horizontal list of per-level reward cells, a fixed preview cell for the next milestone
 * level, two ship icons and a right-hand detail panel for the selected reward.
 * OnBindFiledsCompleted builds template instances and configures the object pool.
 * UpdateRewardItemList stores the level configs and resource dictionary that the pool's fill
 * callbacks read, then refills the scroll view. The selection fields let recycled cells restore
 * their highlight, and a reward click raises OnEventSendGetBattlePassLevReq, whose reply refreshes
 * the claimed flag and the locally cached counts.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
  using EllaLio.ZendaNex.Runtime;
  using EllaLio.ZendaNex.Runtime.Prefab;
  using EllaLio.ZendaNex.Runtime.UI;
  using EllaLio.ConfigData;
  using EllaLio.ProjectX.Common;
  using EllaLio.ProjectX.Common.Client;
  using EllaLio.ProjectX.PlayerContext;
  using System;
  using System.Collections.Generic;
  using UnityEngine;
  using UnityEngine.UI;

  public class BattlePassMainTabRewardUIController : UIControllerBase
  {
    /// <summary>
    /// Level index of the selected reward cell, with -1 meaning nothing is selected;
    /// OnTablRewardItemFill compares each filled cell's index against it.
    /// </summary>
    public int m_SelectItemIndex = -1;
    /// <summary>
    /// Icon position inside the selected cell, with -1 meaning none; it is passed to UpdateView
    /// only for the cell whose index equals m_SelectItemIndex.
    /// </summary>
    public int m_SelecteItemChildIndex = -1;
    /// <summary>
    /// Local copies of the counts last given to UpdateShortCurtCount, decremented after successful
    /// claim replies so the buttons refresh without new data.
    /// </summary>
    private int m_tempRemainTrumpCount;
    private int m_tempShortCutCount;
    private const int CONST_PREVIEW_ITEM_BASE_LEVEL = 10;
    /// <summary>
    /// Level configs indexed by zero-based level; index i is shown to the player as level i + 1.
    /// </summary>
    private ConfigDataBattlePassLevelInfo[] m_PassLevelInfoList;

    private Dictionary<string, UnityEngine.Object> m_resData;
    protected const string TabRewardItemName = "BattlePassRewardItemUIPrefab";
    protected const string CommonItemName = "CommonItemUIPrefab";
    /// <summary>
    /// Inactive list-cell instance that InitEasyPool installs as the pool prefab.
    /// </summary>
    private GameObject m_TabRewardItemTemplateGo;
    private CommonItemIconUIController m_RightCommonItemIconCtrl;
    public CommonItemIconUIController m_ShipCommonItemCtrlA;
    public CommonItemIconUIController m_ShipCommonItemCtrlB;
    /// <summary>
    /// Standalone reward cell under FullLevelDummy that always shows the milestone level chosen by
    /// GetFullLevlIndex.
    /// </summary>
    private BattlePassRewardItemUIController m_FullLevelReardItemUICtrl;
    private const int POOL_SIZE = 9;

    [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController PanelUIState;
    [AutoBind("./TemplateRoot", AutoBindAttribute.InitState.NotInit, false)]
    public RectTransform TemplateRoot;
    [AutoBind("./MedalGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController LevelTitleUIState;
    [AutoBind("./MedalGroup/MedalNumberText", AutoBindAttribute.InitState.NotInit, false)]
    public Text CurLevelText;
    [AutoBind("./MedalGroup/EXText", AutoBindAttribute.InitState.NotInit, false)]
    public Text CurExpText;
    [AutoBind("./MedalGroup/BarImage", AutoBindAttribute.InitState.NotInit, false)]
    public Image ExpBarImage;
    [AutoBind("./MedalGroup/ResidueText", AutoBindAttribute.InitState.NotInit, false)]
    public Text RemainDays;
    [AutoBind("./MedalGroup/BuyButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx BuyButton;
    [AutoBind("./MedalGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController MedalGroupUIState;
    [AutoBind("./MedalGroup/NameTextGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController NameTextGroupUIState;
    [AutoBind("./ContentGroup/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
    public LoopHorizontalScrollRect LoopScrollView;
    /// <summary>
    /// The same scroll view node supplies both the loop scroll rect and the object pool that
    /// produces its cells.
    /// </summary>
    [AutoBind("./ContentGroup/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
    public MarchingBytes.EasyObjectPool SelfEasyObjectPool;
    [AutoBind("./ContentGroup/TrumpImage", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController TrumpUIState;
    [AutoBind("./UpgradeAndShortctGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController UpgradeAndShortctUIState;
    [AutoBind("./UpgradeAndShortctGroup/UpgradeButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx UpgradeButton;
    [AutoBind("./UpgradeAndShortctGroup/UpgradeButton/UpgradeText", AutoBindAttribute.InitState.NotInit, false)]
    public Text UpgradeText;
    [AutoBind("./UpgradeAndShortctGroup/ShortcutButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx ShortcutButton;
    [AutoBind("./UpgradeAndShortctGroup/ShortcutButton", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController ShortcutButtonUIState;
    [AutoBind("./AwardGroup/PublicityGroup/DescribeButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx DescribeButton;
    [AutoBind("./AwardGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController AwardGroupUIState;
    [AutoBind("./AwardGroup/PublicityGroup/AwardText/ItemDummy01", AutoBindAttribute.InitState.NotInit, false)]
    public Transform ItemDummy01;
    [AutoBind("./AwardGroup/PublicityGroup/AwardText/ItemDummy02", AutoBindAttribute.InitState.NotInit, false)]
    public Transform ItemDummy02;
    [AutoBind("./AwardGroup/PublicityGroup/DescribeButton", AutoBindAttribute.InitState.NotInit, false)]
    public GameObject PublicityDescribeButton;
    [AutoBind("./AwardGroup/DescribeGroup/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
    public Transform ItemDummy;
    [AutoBind("./AwardGroup/DescribeGroup/DescribeText", AutoBindAttribute.InitState.NotInit, false)]
    public Text ItemDescribeText;
    [AutoBind("./AwardGroup/DescribeGroup/TitleText", AutoBindAttribute.InitState.NotInit, false)]
    public Text TitleText;
    [AutoBind("./AwardGroup/DescribeGroup/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
    public Text ItemNameText;
    [AutoBind("./AwardGroup/DescribeGroup/DescribeButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx ItemDescribeButton;
    [AutoBind("./ContentGroup/FullLevelDummy", AutoBindAttribute.InitState.NotInit, false)]
    public Transform FullLevelDummy;

    /// <summary>
    /// Templates must exist before InitEasyPool, because the pool's prefab is
    /// m_TabRewardItemTemplateGo; in the reverse order the pool would receive a null prefab.
    /// </summary>
    protected override void OnBindFiledsCompleted()
    {
      base.OnBindFiledsCompleted();
      this.CreateTemplateItem();
      this.InitEasyPool();
    }

    /// <summary>
    /// The name group picks the Trump or Honor look by upgrade state, and the medal group picks
    /// Full or Normal by whether the level equals maxLv.
    /// </summary>
    private void SetLevelUIStateByGrade(bool isUpgrade, bool isFull)
    {
      this.NameTextGroupUIState.SetToUIStateExtra(isUpgrade ? "Trump" : "Honor", false, true, (Action) null);
      this.MedalGroupUIState.SetToUIStateExtra(isFull ? "Full" : "Normal", false, true, (Action) null);
    }

    /// <summary>
    /// The server level is zero-based, so it is displayed plus one. For example, level 4 with
    /// curExp 300, constExp 1000 and maxLv 49 shows "5", "300/1000" and a 0.3 fill. At maxLv the
    /// text becomes "constExp/constExp" and the bar is full, whatever curExp holds.
    /// </summary>
    public void UpdateTitle(int curExp, int constExp, int maxLv)
    {
      int serverBattlePassLevel = BattlePassMainTask.GetServerBattlePassLevel();
      this.CurLevelText.text = (serverBattlePassLevel + 1).ToString();
      this.CurExpText.text = string.Format("{0}/{1}", serverBattlePassLevel == maxLv ? constExp.ToString() : curExp.ToString(), constExp.ToString());
      // Clamp01 keeps the fill in 0..1 even when curExp exceeds constExp.
      this.ExpBarImage.fillAmount = serverBattlePassLevel == maxLv ? 1f : Mathf.Clamp01(curExp / (float) constExp);
      this.RemainDays.text = BattlePassMainTask.GetRemainBattelPassDays();
      // Until the pass is upgraded, the trump row is locked and the upgrade button is shown in
      // place of the shortcut group.
      this.TrumpUIState.SetToUIStateExtra(this.PlayerCtx.GetLBBattlePass().IsUpgraded() ? "Normal" : "Lock", false, true, (Action) null);
      this.UpgradeAndShortctUIState.SetToUIStateExtra(this.PlayerCtx.GetLBBattlePass().IsUpgraded() ? "ShortctGroup" : "Upgrade", false, true, (Action) null);
      this.SetLevelUIStateByGrade(this.PlayerCtx.GetLBBattlePass().IsUpgraded(), serverBattlePassLevel == maxLv);
      // LevelTitleUIState binds the same node as MedalGroupUIState; this runs after
      // SetLevelUIStateByGrade and uses >= rather than ==.
      this.LevelTitleUIState.SetToUIStateExtra(serverBattlePassLevel >= maxLv ? "Full" : "Normal", false, true, (Action) null);
    }

    /// <summary>
    /// The counts are cached so OnTablRewardItemClick's reply can decrement them and call back
    /// here. The shortcut button is Close before the upgrade, and after it Gray when the count is 0
    /// or less.
    /// </summary>
    public void UpdateShortCurtCount(int remainTrumpCount, int shortCutCount)
    {
      this.m_tempRemainTrumpCount = remainTrumpCount;
      this.m_tempShortCutCount = shortCutCount;
      if (this.PlayerCtx.GetLBBattlePass().IsUpgraded())
        this.ShortcutButtonUIState.SetToUIStateExtra(this.m_tempShortCutCount <= 0 ? "Gray" : "Normal", false, true, (Action) null);
      else
        this.ShortcutButtonUIState.SetToUIStateExtra("Close", false, true, (Action) null);
      // The upgrade hint appears only before the upgrade and while trump rewards remain; string
      // table entry 6 is formatted with that count.
      this.UpgradeText.gameObject.SetActive(!this.PlayerCtx.GetLBBattlePass().IsUpgraded() && remainTrumpCount > 0);
      this.UpgradeText.text = string.Format(BattlePassMainTask.GetStringTableForBattlePass(6), remainTrumpCount.ToString());
    }

    /// <summary>
    /// Fields are stored before RefillCells because the fill callbacks it triggers read
    /// m_PassLevelInfoList and m_resData. After an upgrade the milestone cell's icon 1 is
    /// preselected and the detail panel shows its first upgraded reward; otherwise the selection is
    /// cleared and the panel stays in Publicity.
    /// </summary>
    public void UpdateRewardItemList(ConfigDataBattlePassLevelInfo[] levelInfoList, int maxLv, Dictionary<string, UnityEngine.Object> resData)
    {
      this.m_PassLevelInfoList = levelInfoList;
      this.m_resData = resData;
      if (this.PlayerCtx.GetLBBattlePass().IsUpgraded())
      {
        this.m_SelectItemIndex = this.GetFullLevlIndex(maxLv);
        this.m_SelecteItemChildIndex = 1;
      }
      else
      {
        this.m_SelectItemIndex = -1;
        this.m_SelecteItemChildIndex = -1;
      }
      int serverBattlePassLevel = BattlePassMainTask.GetServerBattlePassLevel();
      this.AwardGroupUIState.SetToUIStateExtra(this.PlayerCtx.GetLBBattlePass().IsUpgraded() ? "Describe" : "Publicity", false, true, (Action) null);
      // Near the end the start cell moves back 4 levels so the last cells fill the view. For
      // example, with maxLv 49, level 47 gives 51 >= 49 and starts at 43, while level 20 starts at
      // 20.
      int itemIndex = serverBattlePassLevel + 4 >= maxLv ? serverBattlePassLevel - 4 : serverBattlePassLevel;
      this.LoopScrollView.totalCount = this.m_PassLevelInfoList.Length;
      this.LoopScrollView.RefillCells(itemIndex);
      // m_PassLevelInfoList is indexed by a value that can equal maxLv, so the list needs more
      // than maxLv entries.
      int fullLevlIndex = this.GetFullLevlIndex(maxLv);
      this.m_FullLevelReardItemUICtrl.SetItemIndex(fullLevlIndex);
      // The milestone cell receives the current child selection, which is 1 after an upgrade and
      // -1 otherwise, with true where list cells get false.
      this.m_FullLevelReardItemUICtrl.UpdateView(this.m_PassLevelInfoList[fullLevlIndex], this.m_SelecteItemChildIndex, true, resData);
      this.UpdateShip(this.m_ShipCommonItemCtrlA, BattlePassMainTask.GetTrumpItemShip(0));
      this.UpdateShip(this.m_ShipCommonItemCtrlB, BattlePassMainTask.GetTrumpItemShip(1));
      // The right panel is prefilled only when the pass is upgraded, the milestone level has an
      // upgraded reward, and that reward converts to a store item.
      if (!this.PlayerCtx.GetLBBattlePass().IsUpgraded())
        return;
      ConfigDataBattlePassLevelInfo passLevelInfo = this.m_PassLevelInfoList[fullLevlIndex];
      if (passLevelInfo.UpgradedRewardList.Count <= 0)
        return;
      Debug.Log("InitShowRightItemDetailByUpgrade  FullLevel: " + fullLevlIndex);
      FakeLBStoreItem rewardInfo = this.GetFakeLBStoreItem(passLevelInfo.UpgradedRewardList[0]);
      if (rewardInfo == null)
        return;
      this.InitShowRightItemDetailByUpgrade(rewardInfo, fullLevlIndex, this.m_resData);
    }

    /// <summary>
    /// Converts a quest reward into a store item for icon and detail display. Currency passes P3
    /// and P2 in the positions where UpdateShip passes the config id and the count 1, and yields
    /// null when P3 is 0. BindItem and Item cast P1 to the item type and pass P2 and P3, with the
    /// third argument true only for BindItem. Any other reward type returns null.
    /// </summary>
    public FakeLBStoreItem GetFakeLBStoreItem(QuestRewardInfo rewardInfo)
    {
      FakeLBStoreItem fakeLbStoreItem = null;
      switch (rewardInfo.RewardType)
      {
        case QuestRewardType.QuestRewardType_Currency:
          if (rewardInfo.P3 != 0)
          {
            fakeLbStoreItem = new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, rewardInfo.P3, false, false, rewardInfo.P2);
            break;
          }
          break;
        case QuestRewardType.QuestRewardType_BindItem:
          fakeLbStoreItem = new FakeLBStoreItem((StoreItemType) rewardInfo.P1, rewardInfo.P2, true, false, rewardInfo.P3);
          break;
        case QuestRewardType.QuestRewardType_Item:
          fakeLbStoreItem = new FakeLBStoreItem((StoreItemType) rewardInfo.P1, rewardInfo.P2, false, false, rewardInfo.P3);
          break;
      }
      return fakeLbStoreItem;
    }

    /// <summary>
    /// Finds the next level index ending in 9, capped at maxLv. For example, server level 4 gives
    /// ((5 / 10) + 1) * 10 - 1 = 9, shown as level 10. Level 9 gives 19, because reaching a
    /// multiple of ten moves the preview to the next one. Level 45 with maxLv 49 gives 49.
    /// </summary>
    private int GetFullLevlIndex(int maxLv)
    {
      int serverBattlePassLevel = BattlePassMainTask.GetServerBattlePassLevel();
      int previewLevel = ((serverBattlePassLevel + 1) / 10 + 1) * 10 - 1;
      return previewLevel >= maxLv ? maxLv : previewLevel;
    }

    /// <summary>
    /// ItemData is set to an ItemInfo because ShowRightItemDetail later reads iconCtrl.ItemData as
    /// ItemInfo when a ship icon is clicked.
    /// </summary>
    private void UpdateShip(CommonItemIconUIController shipCtrl, int shipConfId)
    {
      ItemInfo itemInfo = new ItemInfo();
      itemInfo.m_type = StoreItemType.StoreItemType_Ship;
      itemInfo.m_configId = shipConfId;
      itemInfo.m_count = 1;
      itemInfo.m_isBind = false;
      shipCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
      shipCtrl.Init(true);
      CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(StoreItemType.StoreItemType_Ship, shipConfId, false, false, 1), shipCtrl, this.m_resData, true, false);
    }

    /// <summary>
    /// The list template stays inactive since it serves only as the pool prefab, while the icon and
    /// milestone instances are shown in place. The milestone cell shares the click handler with
    /// pooled cells.
    /// </summary>
    private void CreateTemplateItem()
    {
      this.m_TabRewardItemTemplateGo = this.CreateTemplateItemEx("BattlePassRewardItemUIPrefab", TemplateRoot, false);
      this.m_RightCommonItemIconCtrl = this.CreateTemplateItemEx("CommonItemUIPrefab", ItemDummy, true).GetComponent<CommonItemIconUIController>();
      this.m_ShipCommonItemCtrlA = this.CreateTemplateItemEx("CommonItemUIPrefab", ItemDummy01, true).GetComponent<CommonItemIconUIController>();
      this.m_ShipCommonItemCtrlB = this.CreateTemplateItemEx("CommonItemUIPrefab", ItemDummy02, true).GetComponent<CommonItemIconUIController>();
      this.m_FullLevelReardItemUICtrl = this.CreateTemplateItemEx("BattlePassRewardItemUIPrefab", FullLevelDummy, true).GetComponent<BattlePassRewardItemUIController>();
      this.m_FullLevelReardItemUICtrl.InitControl();
      this.m_FullLevelReardItemUICtrl.OnEventRewardIconItemClick += new EllaLio.ProjectX.Common.Action<BattlePassRewardItemUIController, CommonItemIconUIController, int, bool, QuestRewardInfo>(this.OnTablRewardItemClick);
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the prefab's local layout under the dummy.
    /// Controllers are created on the instance before callers fetch components from it.
    /// </summary>
    private GameObject CreateTemplateItemEx(string name, Transform parent, bool active)
    {
      GameObject assetInContainer = this.GetAssetInContainer<GameObject>(name);
      GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(assetInContainer);
      gameObject.transform.SetParent(parent, false);
      gameObject.SetActive(active);
      PrefabControllerCreater.CreateAllControllers(gameObject);
      return gameObject;
    }

    /// <summary>
    /// The handler is subscribed before CreatePools so that instances created by CreatePools are
    /// wired. The pool named BattlePassRewardItemUIPrefab must already be configured on the pool
    /// component; only its prefab and size are overwritten.
    /// </summary>
    private void InitEasyPool()
    {
      this.SelfEasyObjectPool.EventOnPoolObjectCreated += new Action<string, GameObject>(this.OnEasyPoolItemCreated);
      MarchingBytes.PoolInfo poolInfoByName = this.SelfEasyObjectPool.GetPoolInfoByName("BattlePassRewardItemUIPrefab");
      poolInfoByName.prefab = this.m_TabRewardItemTemplateGo;
      poolInfoByName.poolSize = 9;
      this.SelfEasyObjectPool.CreatePools();
    }

    /// <summary>
    /// Each pooled cell is initialised and wired once, when it is created, not on every refill.
    /// </summary>
    private void OnEasyPoolItemCreated(string poolName, GameObject item)
    {
      if (!(poolName == "BattlePassRewardItemUIPrefab"))
        return;
      BattlePassRewardItemUIController rewardItemCtrl = item.GetComponent<BattlePassRewardItemUIController>();
      rewardItemCtrl.Init(true);
      rewardItemCtrl.RegisterItemNeedFillEvent(new Action<UIControllerBase>(this.OnTablRewardItemFill));
      rewardItemCtrl.OnEventRewardIconItemClick += new EllaLio.ProjectX.Common.Action<BattlePassRewardItemUIController, CommonItemIconUIController, int, bool, QuestRewardInfo>(this.OnTablRewardItemClick);
    }

    /// <summary>
    /// Only the currently visible cells and the milestone cell are cleared directly. Resetting both
    /// indices to -1 makes cells filled later show no highlight too.
    /// </summary>
    public void ClearChooseFlag()
    {
      foreach (GameObject gameObject in this.LoopScrollView.GetActiveGameObjectListInContext(null))
        gameObject.GetComponent<BattlePassRewardItemUIController>().ClearIconSelected();
      this.m_FullLevelReardItemUICtrl.ClearIconSelected();
      this.m_SelecteItemChildIndex = -1;
      this.m_SelectItemIndex = -1;
    }

    /// <summary>
    /// The claimed state is read before the selection is cleared, and the detail panel is updated
    /// on every click. A claim request is sent only if the reward is not a trump reward on an
    /// un-upgraded pass, IsRewardBalanced returned false, the server level has reached the cell,
    /// the cell is not a preview and a handler is subscribed. For example, at server level 5 a
    /// click on level 7 only shows details.
    /// </summary>
    private void OnTablRewardItemClick(BattlePassRewardItemUIController tabItemCtrl, CommonItemIconUIController iconCtrl, int itemChildIndex, bool isTrump, QuestRewardInfo reward)
    {
      int itemIndex = tabItemCtrl.GetItemIndex();
      bool flag = this.PlayerCtx.GetBattlePassDC().IsRewardBalanced(itemIndex, isTrump);
      this.ClearChooseFlag();
      this.ShowRightItemDetail(tabItemCtrl, iconCtrl, itemChildIndex, isTrump);
      if (!this.PlayerCtx.GetLBBattlePass().IsUpgraded() && isTrump || flag || BattlePassMainTask.GetServerBattlePassLevel() < itemIndex || tabItemCtrl.m_isPreviewLv || this.OnEventSendGetBattlePassLevReq == null)
        return;
      // The reply carries (end, upgrade). A false end ignores the reply; otherwise a tip shows the
      // reward text, if any, and the cell's claimed flag is set from upgrade.
      this.OnEventSendGetBattlePassLevReq(tabItemCtrl.GetItemIndex(), isTrump, (end, upgrade) =>
      {
        if (!end)
          return;
        string rewardString = QuestUIHelper.GetRewardStringWithInfo(reward);
        if (!string.IsNullOrEmpty(rewardString))
          TipWindowUITask.ShowTipWindow(rewardString);
        tabItemCtrl.SetGetFlagByAck(upgrade);
        if (isTrump && this.m_tempRemainTrumpCount > 0)
          --this.m_tempRemainTrumpCount;
        // The shortcut count drops by one per successful claim. For example, 3 becomes Clamp(3, 0,
        // 2) = 2, and UpdateShortCurtCount then grays the button once the count reaches 0 or less.
        int shortCutCount = this.m_tempShortCutCount;
        this.m_tempShortCutCount = this.m_tempShortCutCount - 1;
        this.UpdateShortCurtCount(this.m_tempRemainTrumpCount, Mathf.Clamp(shortCutCount, 0, this.m_tempShortCutCount));
      });
    }

    /// <summary>
    /// Fills the detail panel for the milestone reward after an upgrade, using the same label
    /// (entry 12) that ShowRightItemDetail uses for trump rewards. It does not switch
    /// AwardGroupUIState or set the child index; UpdateRewardItemList does both before calling it.
    /// </summary>
    public void InitShowRightItemDetailByUpgrade(FakeLBStoreItem item, int level, Dictionary<string, UnityEngine.Object> resData)
    {
      this.ItemDescribeButton.gameObject.SetActive(ClientStoreItemBaseHelper.IsItemHasDetailInfo(item) ? true : false);
      Text titleText = this.TitleText;
      string passLevelInfoList = BattlePassMainTask.GetStringTableForBattlePass(10);
      int displayLevel = level + 1;
      int srcArg0 = displayLevel;
      string srcArg1 = BattlePassMainTask.GetStringTableForBattlePass(12);
      string str = string.Format(passLevelInfoList, srcArg0.ToString(), srcArg1);
      titleText.text = str;
      CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item, this.m_RightCommonItemIconCtrl, this.m_resData, true, false);
      object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(item.GetItemType(), item.GetConfgId());
      string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(item.GetItemType(), itemConfigData);
      this.ItemNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
      string descriptionStringkey = ClientStoreItemBaseHelper.GetItemDescriptionStringkey(item.GetItemType(), itemConfigData);
      this.ItemDescribeText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(descriptionStringkey);
      this.m_SelectItemIndex = level;
    }

    /// <summary>
    /// Requires the clicked icon's ItemData to be an ItemInfo. The title is string table entry 10,
    /// formatted with the displayed level and entry 12 for trump rewards or entry 11 otherwise.
    /// Ships show SimpleDescStrKey instead of the generic description key. The selection is
    /// recorded so recycled cells restore the highlight.
    /// </summary>
    private void ShowRightItemDetail(BattlePassRewardItemUIController tabItemCtrl, CommonItemIconUIController iconCtrl, int itemChildIndex, bool isTrump)
    {
      this.AwardGroupUIState.SetToUIStateExtra("Describe", false, true, (Action) null);
      ItemInfo itemInfo = iconCtrl.ItemData as ItemInfo;
      Text titleText = this.TitleText;
      string passLevelInfoList = BattlePassMainTask.GetStringTableForBattlePass(10);
      int displayLevel = tabItemCtrl.GetItemIndex() + 1;
      int srcArg0 = displayLevel;
      string srcArg1 = isTrump ? BattlePassMainTask.GetStringTableForBattlePass(12) : BattlePassMainTask.GetStringTableForBattlePass(11);
      string str = string.Format(passLevelInfoList, srcArg0.ToString(), srcArg1);
      titleText.text = str;
      FakeLBStoreItem item = new FakeLBStoreItem(itemInfo);
      this.ItemDescribeButton.gameObject.SetActive(ClientStoreItemBaseHelper.IsItemHasDetailInfo(item) ? true : false);
      CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item, this.m_RightCommonItemIconCtrl, this.m_resData, true, false);
      object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_type, itemInfo.m_configId);
      string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(itemInfo.m_type, itemConfigData);
      this.ItemNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
      string s = ClientStoreItemBaseHelper.GetItemDescriptionStringkey(itemInfo.m_type, itemConfigData);
      if (itemInfo.m_type == StoreItemType.StoreItemType_Ship)
        s = (itemConfigData as ConfigDataSpaceShipInfo).SimpleDescStrKey;
      this.ItemDescribeText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(s);
      this.m_SelectItemIndex = tabItemCtrl.GetItemIndex();
      this.m_SelecteItemChildIndex = itemChildIndex;
    }

    /// <summary>
    /// Indices past the config list are ignored. Each cell is cleared first and gets the child
    /// index only when it is the selected level, so a recycled cell never keeps an earlier
    /// highlight.
    /// </summary>
    private void OnTablRewardItemFill(UIControllerBase ctrl)
    {
      BattlePassRewardItemUIController rewardItemUiController = ctrl as BattlePassRewardItemUIController;
      int itemIndex = rewardItemUiController.GetItemIndex();
      if (itemIndex >= this.m_PassLevelInfoList.Length)
        return;
      rewardItemUiController.ClearIconSelected();
      Debug.Log("===========m_SelectItemIndex " + m_SelectItemIndex + "===========m_SelectItemIndex " + m_SelecteItemChildIndex + "Cur " + itemIndex);
      int index = this.m_SelectItemIndex != itemIndex ? -1 : this.m_SelecteItemChildIndex;
      rewardItemUiController.UpdateView(this.m_PassLevelInfoList[itemIndex], index, false, this.m_resData);
    }

    /// <summary>
    /// Resolves the player context from GameManager on every access, cast to the project's context
    /// type.
    /// </summary>
    private ProjectXPlayerContext PlayerCtx
    {
      get
      {
        return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      }
    }

    /// <summary>
    /// Raised with the level index, the trump flag and a reply callback taking (end, upgrade);
    /// OnTablRewardItemClick's callback acts only when end is true.
    /// </summary>
    public event Action<int, bool, Action<bool, bool>> OnEventSendGetBattlePassLevReq;
  }
}
