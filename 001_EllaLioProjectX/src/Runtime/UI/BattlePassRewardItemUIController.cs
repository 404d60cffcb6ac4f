/*
 * Shows one battle-pass level as a scroll-list row: one standard reward icon under the honor panel
 * and up to two upgraded reward icons under the trump panel. Init must run first, because it binds
 * the row to its scroll item and creates the three icon controllers that every other method uses.
 * UpdateView then fills the icons from a level config and picks each panel's look through
 * GetItemUIState, using the server level and the player's claim and upgrade status. A click on any
 * icon clears the selection on all three, raises OnEventRewardIconItemClick with that icon's slot
 * and reward entry, and then marks the clicked icon as selected.
 */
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

namespace EllaLio.ProjectX.Runtime.UI {
  /// <summary>
  /// 某一关的奖励
  /// </summary>
  public class BattlePassRewardItemUIController : UIControllerBase, IClickableScrollItem {
    /// <summary>
    /// Holds the isSpecia flag from the last UpdateView call.
    /// </summary>
    public bool m_isPreviewLv;
    /// <summary>
    /// Arguments are the row, the clicked icon, its slot (0 standard, 1 and 2 the first and second
    /// upgraded rewards), whether the slot is on the upgraded track, and the matching entry from
    /// the level config.
    /// </summary>
    public event EllaLio.ProjectX.Common.Action<BattlePassRewardItemUIController, CommonItemIconUIController, int, bool,
        QuestRewardInfo> OnEventRewardIconItemClick;
    /// <summary>
    /// Set by UpdateView; the click handlers index its reward lists, so UpdateView must run before
    /// any click.
    /// </summary>
    public ConfigDataBattlePassLevelInfo m_BattlePassLevelInfoConf;

    /// <summary>
    /// 荣誉通行证普通状态Icon
    /// </summary>
    CommonItemIconUIController m_HonorItemUICtrl;
    /// <summary>
    /// 娱乐通行证普通状态Icon
    /// </summary>
    CommonItemIconUIController m_TrumpItemUICtrlA;
    /// <summary>
    /// 娱乐通行证特殊状态A
    /// </summary>
    CommonItemIconUIController m_TrumpItemUICtrlB;
    /// <summary>
    /// Asset name looked up in this controller's asset container by CreateCommonItem.
    /// </summary>
    protected const string CommonItemName = "CommonItemUIPrefab";
    /// <summary>
    /// Bound to this row's own object; the register, unregister and index methods below all forward
    /// to it.
    /// </summary>
    [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
    public ScrollItemBaseUIController ScrollItemCtrl;

    [AutoBind("./HonorIconImage", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController HonorUIStateCtrl;

    [AutoBind("./HonorIconImage/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
    public Transform HonorItemDummy;

    [AutoBind("./TrumpBgImage", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController TrumpUIStateCtrl;

    [AutoBind("./TrumpBgImage/ItemDummy01", AutoBindAttribute.InitState.NotInit, false)]
    public Transform TrumpItemDummy01;
    [AutoBind("./TrumpBgImage/ItemDummy02", AutoBindAttribute.InitState.NotInit, false)]
    public Transform TrumpItemDummy02;
    [AutoBind("./HonorIconImage/ClassBgImage/ClassText", AutoBindAttribute.InitState.NotInit, false)]
    public Text ClassText;
    [AutoBind("./HonorIconImage/ChooseItemImage", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController ChooseItemImageState;
    protected override void OnBindFiledsCompleted() {
      base.OnBindFiledsCompleted();
    }

    /// <summary>
    /// Removing a handler later needs the same delegate instance that was added here.
    /// </summary>
    public void RegisterItemClickEvent(Action<UIControllerBase> action) {
      ScrollItemCtrl.EventOnUIItemClick += action;
    }

    public void UnregisterItemClickEvent(Action<UIControllerBase> action) {
      ScrollItemCtrl.EventOnUIItemClick -= action;
    }

    public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action) {
      ScrollItemCtrl.EventOnUIItemDoubleClick += action;
    }

    public void RegisterItemNeedFillEvent(Action<UIControllerBase> action) {
      ScrollItemCtrl.EventOnUIItemNeedFill += action;
    }

    public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action) {
      ScrollItemCtrl.EventOnUIItemNeedFill -= action;
    }

    public int GetItemIndex() {
      return ScrollItemCtrl.ItemIndex;
    }

    /// <summary>
    /// The item index lives on the scroll item, so GetItemIndex returns whatever was last set here.
    /// </summary>
    public void SetItemIndex(int itemIndex) {
      ScrollItemCtrl.ItemIndex = itemIndex;
    }

    /// <summary>
    /// Each call instantiates three new icon prefabs, so it belongs once per row, before UpdateView
    /// or ClearIconSelected.
    /// </summary>
    public void Init(bool isCareItemClick) {
      ScrollItemCtrl.Init(this, isCareItemClick);
      InitControl();
    }

    /// <summary>
    /// Each icon gets its own click handler, so the handler knows the slot and reward list without
    /// having to inspect the icon.
    /// </summary>
    public void InitControl() {
      //CommonItemIconUIController 实例化
      this.m_HonorItemUICtrl = CreateCommonItem(HonorItemDummy);
      this.m_HonorItemUICtrl.RegisterItemClickEvent(this.OnItemClick);
      this.m_TrumpItemUICtrlA = CreateCommonItem(TrumpItemDummy01);
      this.m_TrumpItemUICtrlA.RegisterItemClickEvent(this.OnItemTrumpClickA);
      this.m_TrumpItemUICtrlB = CreateCommonItem(TrumpItemDummy02);
      this.m_TrumpItemUICtrlB.RegisterItemClickEvent(this.OnItemTrumpClickB);

    }

    /// <summary>
    /// Does nothing unless someone listens and the sender is an icon controller; clearing first
    /// leaves only the clicked icon selected. RewardList[0] can be read because UpdateView hides
    /// this icon when that list is empty.
    /// </summary>
    protected void OnItemClick(UIControllerBase uCtrl) {
      CommonItemIconUIController commonItemIconUIController = uCtrl as CommonItemIconUIController;
      if (null != OnEventRewardIconItemClick && commonItemIconUIController != null) {
        this.ClearIconSelected();
        OnEventRewardIconItemClick(this, commonItemIconUIController, 0, false, m_BattlePassLevelInfoConf.RewardList[0]);
        commonItemIconUIController.SetIconIsSelected(true);
      }
    }
    /// <summary>
    /// Slot 1 on the upgraded track; it reads UpgradedRewardList[0], and UpdateView shows this icon
    /// only when that list has at least one entry.
    /// </summary>
    protected void OnItemTrumpClickA(UIControllerBase uCtrl) {
      CommonItemIconUIController commonItemIconUIController = uCtrl as CommonItemIconUIController;
      if (null != OnEventRewardIconItemClick && commonItemIconUIController != null) {
        this.ClearIconSelected();
        OnEventRewardIconItemClick(this, commonItemIconUIController, 1, true, m_BattlePassLevelInfoConf.UpgradedRewardList[0]);
        commonItemIconUIController.SetIconIsSelected(true);
      }
    }
    /// <summary>
    /// Slot 2 reads UpgradedRewardList[1]; UpdateView hides this icon unless the upgraded list has
    /// at least two entries.
    /// </summary>
    protected void OnItemTrumpClickB(UIControllerBase uCtrl) {
      CommonItemIconUIController commonItemIconUIController = uCtrl as CommonItemIconUIController;
      if (null != OnEventRewardIconItemClick && commonItemIconUIController != null) {
        this.ClearIconSelected();
        OnEventRewardIconItemClick(this, commonItemIconUIController, 2, true, m_BattlePassLevelInfoConf.UpgradedRewardList[1]);
        commonItemIconUIController.SetIconIsSelected(true);
      }
    }
    public void ClearIconSelected() {
      this.m_HonorItemUICtrl.SetIconIsSelected(false);
      this.m_TrumpItemUICtrlA.SetIconIsSelected(false);
      this.m_TrumpItemUICtrlB.SetIconIsSelected(false);
    }
    /// <summary>
    /// Applied after the server confirms a claim: isUpgrade picks which panel switches straight to
    /// "Get", without re-running GetItemUIState.
    /// </summary>
    public void SetGetFlagByAck(bool isUpgrade) {
      Debug.Log("SetGetFlagByAck  Get" + isUpgrade);
      if (isUpgrade) {
        this.TrumpUIStateCtrl.SetToUIStateExtra("Get");
      } else {
        this.HonorUIStateCtrl.SetToUIStateExtra("Get");
      }
    }
    /// <summary>
    /// Passing false to SetParent keeps the prefab's local layout relative to the dummy rather than
    /// its world position; controllers are created on the instance before the icon component is
    /// fetched and initialised.
    /// </summary>
    private CommonItemIconUIController CreateCommonItem(Transform parent) {
      var commonItemAsset = this.GetAssetInContainer<GameObject>(CommonItemName);
      var commonItem = GameObject.Instantiate(commonItemAsset);
      commonItem.transform.SetParent(parent, false);
      PrefabControllerCreater.CreateAllControllers(commonItem);
      var commonItemUIController = commonItem.GetComponent<CommonItemIconUIController>();
      commonItemUIController.Init(true);
      return commonItemUIController;
    }
    /// <summary>
    /// Builds both the store item used by the icon helper and the ItemInfo passed to SetData.
    /// Currency uses P3 as config id and P2 as count; bound and plain items use P1 as type, P2 as
    /// id and P3 as count. For example, a bound item with P2 = 1001 and P3 = 5 gives config id
    /// 1001, count 5, bound. Unknown types return null with an empty ItemInfo.
    /// </summary>
    private  FakeLBStoreItem GetFakeLBStoreItem(QuestRewardInfo rewardInfo, out ItemInfo itemInfo) {
      FakeLBStoreItem rewardItem = null;
      itemInfo = new ItemInfo();
      switch (rewardInfo.RewardType) {
        case QuestRewardType.QuestRewardType_Currency:
          // With a zero currency id no store item is built, but itemInfo is still filled.
          if (rewardInfo.P3 != 0) {
            // 货币奖励
            rewardItem = new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, rewardInfo.P3,
                false, false, rewardInfo.P2);
          }

          itemInfo.m_type = StoreItemType.StoreItemType_Normal;
          itemInfo.m_configId = rewardInfo.P3;
          itemInfo.m_count = rewardInfo.P2;
          itemInfo.m_isBind = false;
          break;
        case QuestRewardType.QuestRewardType_BindItem:
          // 绑定物品
          rewardItem = new FakeLBStoreItem((StoreItemType)rewardInfo.P1, rewardInfo.P2,
              true, false, rewardInfo.P3);

          itemInfo.m_type = (StoreItemType)rewardInfo.P1;
          itemInfo.m_configId = rewardInfo.P2;
          itemInfo.m_count = rewardInfo.P3;
          itemInfo.m_isBind = true;
          break;
        case QuestRewardType.QuestRewardType_Item:
          // 物品
          rewardItem = new FakeLBStoreItem((StoreItemType)rewardInfo.P1, rewardInfo.P2,
              false, false, rewardInfo.P3);

          itemInfo.m_type = (StoreItemType)rewardInfo.P1;
          itemInfo.m_configId = rewardInfo.P2;
          itemInfo.m_count = rewardInfo.P3;
          itemInfo.m_isBind = false;
          break;
        default:
          break;
      }
      return rewardItem;
    }
    /// <summary>
    /// Re-fills every part of the row for the given level, as is needed when scroll rows are
    /// reused. The label is Level + 1, so level 0 shows "1". childSelectedIndex 0, 1 or 2 selects
    /// the matching icon; any other value, such as -1, leaves all of them unselected.
    /// </summary>
    public void UpdateView(ConfigDataBattlePassLevelInfo lvInfo, int childSelectedIndex, bool isSpecia, Dictionary<string, UnityEngine.Object> resData) {
      this.m_isPreviewLv = isSpecia;
      m_BattlePassLevelInfoConf = lvInfo;
      this.ClassText.text = (lvInfo.Level+1).ToString();
      ItemInfo itemInfo = null;
      FakeLBStoreItem rewardInfoItem = null;
      // The panel state below is set even when this icon is hidden, so an empty standard track
      // still gets a look from GetItemUIState.
      this.m_HonorItemUICtrl.gameObject.SetActive(lvInfo.RewardList.Count > 0);
      this.HonorUIStateCtrl.SetToUIStateExtra(this.GetItemUIState(lvInfo, false, isSpecia));
      if (lvInfo.RewardList.Count > 0) {
        this.m_HonorItemUICtrl.gameObject.SetActive(true);
        rewardInfoItem = GetFakeLBStoreItem(lvInfo.RewardList[0], out itemInfo);
        this.m_HonorItemUICtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(rewardInfoItem, this.m_HonorItemUICtrl, resData);
      }

      // Set outside the count check, so the selection flag changes even while the icon is hidden.
      this.m_HonorItemUICtrl.SetIconIsSelected(childSelectedIndex == 0);

      this.m_TrumpItemUICtrlA.gameObject.SetActive(lvInfo.UpgradedRewardList.Count > 0);
      this.TrumpUIStateCtrl.SetToUIStateExtra(this.GetItemUIState(lvInfo, true, isSpecia));
      if (lvInfo.UpgradedRewardList.Count > 0) {
        this.m_TrumpItemUICtrlA.gameObject.SetActive(true);
        rewardInfoItem = GetFakeLBStoreItem(lvInfo.UpgradedRewardList[0], out itemInfo);
        this.m_TrumpItemUICtrlA.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
        this.m_TrumpItemUICtrlA.SetIconIsSelected(childSelectedIndex == 1);
        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(rewardInfoItem, this.m_TrumpItemUICtrlA, resData);
      }
      // No separate panel state here, because this icon shares TrumpUIStateCtrl with the first
      // upgraded icon.
      this.m_TrumpItemUICtrlB.gameObject.SetActive(lvInfo.UpgradedRewardList.Count > 1);
      if (lvInfo.UpgradedRewardList.Count > 1) {
        this.m_TrumpItemUICtrlB.gameObject.SetActive(true);
        rewardInfoItem = GetFakeLBStoreItem(lvInfo.UpgradedRewardList[1], out itemInfo);
        this.m_TrumpItemUICtrlB.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
        this.m_TrumpItemUICtrlB.SetIconIsSelected(childSelectedIndex == 2);
        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(rewardInfoItem, this.m_TrumpItemUICtrlB, resData);
      }
      // Every refresh resets the choose marker to "Close".
      this.ChooseItemImageState.SetToUIStateExtra("Close");        
    }
    /// <summary>
    /// The first matching check wins, so the order matters. A special level within
    /// CUR_PERIOD_LEVEL_MAX shows "Normal"; a level above the server level shows "Gray"; a claimed
    /// reward shows "Get". Past those checks the level is at most the server level, so an empty
    /// track shows "Get". Otherwise an upgraded player sees "Hint" on both tracks, and anyone else
    /// sees "Hint" on the standard track and "Gray" on the upgraded one. For example, with server
    /// level 10, level 5 unclaimed and no upgrade, the standard panel shows "Hint" and the upgraded
    /// panel shows "Gray".
    /// </summary>
    private string GetItemUIState(ConfigDataBattlePassLevelInfo lvInfo, bool isUpgrade, bool isSpecia) {
      var uiState = "Normal";

      if (isSpecia && lvInfo.Level <= BattlePassMainTask.CUR_PERIOD_LEVEL_MAX) {
        uiState = "Normal";
      } else if (lvInfo.Level > BattlePassMainTask.GetServerBattlePassLevel()) {
        uiState = "Gray";
      } else if (PlayerCtx.GetLBBattlePass().IsLevelRewardBalanced(lvInfo.Level, isUpgrade)) {
        uiState = "Get";
      } else if ((!isUpgrade && lvInfo.RewardList.Count <= 0)
          || (isUpgrade && lvInfo.UpgradedRewardList.Count <= 0)) {
        if (lvInfo.Level <= BattlePassMainTask.GetServerBattlePassLevel()) {
          uiState = "Get";
        } else {
          uiState = "Gray";
        }
      } else if (PlayerCtx.GetLBBattlePass().IsUpgraded()) {
        uiState = "Hint";
      } else {
        uiState = isUpgrade ? "Gray" : "Hint";
      }
      Debug.Log("GetItemUIState curLv : " + lvInfo.Level + " serverLv:" + BattlePassMainTask.GetServerBattlePassLevel() + " state: " + uiState);
      return uiState;
    }
    /// <summary>
    /// Re-read from GameManager on every access; the "as" cast yields null if the context is of
    /// another type.
    /// </summary>
    private ProjectXPlayerContext PlayerCtx {
      get {
        return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      }
    }
  }
}
