/*
 * Shows the item rewards of a branch-story sub-quest as a reusable list of item icons, and passes
 * strike-button and icon clicks on to listeners. OnBindFiledsCompleted builds the first icon from
 * the container prefab. UpdateRewardList then picks rewards either from the player's processing
 * quest or from quest config, keeps only item and bound-item rewards, clones that first icon until
 * there are enough, and hides any extras. The index stored on each icon links a click back to
 * m_questRewardInfoList, and GetSimpleInfoPosition uses the same icons to place a tip next to one
 * of them.
 */
namespace EllaLio.ProjectX.Runtime.UI {
  using System.Collections.Generic;
  using EllaLio.ZendaNex.Runtime;
  using EllaLio.ZendaNex.Runtime.Prefab;
  using EllaLio.ZendaNex.Runtime.Resource;
  using EllaLio.ZendaNex.Runtime.UI;
  using System;
  using EllaLio.ConfigData;
  using EllaLio.ProjectX.Common;
  using EllaLio.ProjectX.Common.Client;
  using EllaLio.ProjectX.PlayerContext;
  using UnityEngine;
  using UnityEngine.UI;
  using Object = UnityEngine.Object;

  public class BranchStoryRewardListUIController : UIControllerBase {
    /// <summary>
    /// Filtered rewards from the last UpdateRewardList call; entry i is shown by the icon at index
    /// i in m_rewardItemList.
    /// </summary>
    private List<QuestRewardInfo> m_questRewardInfoList = new List<QuestRewardInfo>();
    /// <summary>
    /// Icon list; it only grows, and icons beyond the current reward count are hidden rather than
    /// destroyed.
    /// </summary>
    private List<CommonItemIconUIController> m_rewardItemList = new List<CommonItemIconUIController>();
    private BranchStoryUITask.BranchStorySubQuestInfo m_currQuestInfo;
    private BranchStoryUITask.BranchStorySubQuestInfo m_lastQuestInfo;
    /// <summary>
    /// First icon, created at bind time; later icons are cloned from it and share its parent under
    /// RewardGroupRoot.
    /// </summary>
    private GameObject m_rewardItem;
    
    [AutoBind("./Scroll View/Viewport/Content")]
    public GameObject RewardGroupRoot;
    [AutoBind("./StrikeButton")]
    public ButtonEx StrikeButton;
    [AutoBind("./Scroll View")]
    public RectTransform ScrollRect;
    [AutoBind("./Scroll View")]
    public ScrollRect ScrollView;
    [AutoBind("./ItemSimpleDummy")]
    public RectTransform ItemSimpleDummy;
    [AutoBind("./FinishImage")]
    public CommonUIStateController RewardPanelStateCtrl;

    protected override void OnBindFiledsCompleted() {
      base.OnBindFiledsCompleted();
      var baseItem = GetAssetInContainer<GameObject>("CommonItemUIPrefab");
      m_rewardItem = Object.Instantiate(baseItem);
      PrefabControllerCreater.CreateAllControllers(m_rewardItem);
     
      m_rewardItem.transform.SetParent(RewardGroupRoot.transform, false);
      // The icon controller is looked up only after CreateAllControllers has run on the new
      // instance.
      var rewardCtrl = m_rewardItem.GetComponent<CommonItemIconUIController>();
      rewardCtrl.Init(true);
      rewardCtrl.RegisterItemClickEvent(this.OnRewardItemClick);
      
      m_rewardItemList.Add(rewardCtrl);
      this.SetButtonClickListener("StrikeButton", this.OnStrikeButton);
    }
    
    /// <summary>
    /// Rewards are chosen by m_lastQuestInfo's config id, while m_currQuestInfo is only kept so the
    /// strike event can report it; resDict is passed through to every icon update.
    /// </summary>
    public void UpdateRewardList(BranchStoryUITask.BranchStorySubQuestInfo currQuestInfo, BranchStoryUITask.BranchStorySubQuestInfo lastQuestInfo,
      bool isAllComplete, Dictionary<string, Object> resDict) {
      this.m_currQuestInfo = currQuestInfo;
      this.m_lastQuestInfo = lastQuestInfo;
      
      var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      // A processing quest gives the accepted quest's real rewards; with none, the rewards are
      // read from quest config instead.
      var questBase = projectXPlayerContext.GetLBQuest().GetFirstProcessingQuestByConfigId(this.m_lastQuestInfo.m_confId);
      // Cleared before both branches, so when neither source yields data every icon ends up
      // hidden.
      this.m_questRewardInfoList.Clear();
      if (questBase != null) {
        var questRewardInfoSetting = QuestUIHelper.GetAcceptQuestRealReward(questBase);
        var allQuestRewardList = questRewardInfoSetting;
        foreach (var questRewardInfo in allQuestRewardList) {
          if (questRewardInfo.RewardType == QuestRewardType.QuestRewardType_Item ||
            questRewardInfo.RewardType == QuestRewardType.QuestRewardType_BindItem) {
            m_questRewardInfoList.Add(questRewardInfo);
          }
        }
      } else {
        var configDataQuestInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(
          this.m_lastQuestInfo.m_confId);
        if (configDataQuestInfo != null) {
          List<QuestRewardInfo> rewardInfoList;
          List<QuestRewardInfo> followRewardInfoList;
          // Follow-up rewards are discarded, and the reward level comes from the config's own
          // Level.
          QuestUIHelper.GetQuestRewardInfoByQuestConf(configDataQuestInfo, out rewardInfoList, out followRewardInfoList,
            configDataQuestInfo.Level);
          foreach (var questRewardInfo in rewardInfoList) {
            if (questRewardInfo.RewardType == QuestRewardType.QuestRewardType_Item ||
              questRewardInfo.RewardType == QuestRewardType.QuestRewardType_BindItem) {
              m_questRewardInfoList.Add(questRewardInfo);
            }
          }
        }
      }
      // When all quests are complete, the strike button is hidden and the scroll area is set to
      // 675.58 wide instead of 495.06, with its height kept; the finish state is then set to
      // "Show" instead of "Close".
      if (isAllComplete) {
        UnityUtil.SetGameObjectActive(StrikeButton.gameObject, false);
        ScrollRect.sizeDelta = new Vector2(675.58f, ScrollRect.sizeDelta.y);
        RewardPanelStateCtrl.SetToUIStateExtra("Show", false, true, null);
      } else {
        UnityUtil.SetGameObjectActive(StrikeButton.gameObject, true);
        ScrollRect.sizeDelta = new Vector2(495.06f, ScrollRect.sizeDelta.y);
        RewardPanelStateCtrl.SetToUIStateExtra("Close", false, true, null);
      }

      // Example: with 1 icon and 4 rewards, addNum is 3, so three clones are made; with more icons
      // than rewards nothing is created.
      if (m_rewardItemList.Count < m_questRewardInfoList.Count) {
        var addNum = m_questRewardInfoList.Count -m_rewardItemList.Count;
        for (var i = 0; i < addNum; i++) {
          // Each clone is parented next to the template without keeping world position, and gets
          // its own Init and click registration.
          var go = Object.Instantiate(m_rewardItem);
          var rewardCtrl = go.GetComponent<CommonItemIconUIController>();
          rewardCtrl.transform.SetParent(m_rewardItem.transform.parent, false);
          rewardCtrl.Init(true);
          rewardCtrl.RegisterItemClickEvent(this.OnRewardItemClick);

          m_rewardItemList.Add(rewardCtrl);
        }
      }
      for (var i = 0; i < m_rewardItemList.Count; i++) {
        if (i < m_questRewardInfoList.Count) {
          // The stored index is what OnRewardItemClick uses to find this icon's reward.
          m_rewardItemList[i].SetItemIndex(i);
          UnityUtil.SetGameObjectActive(m_rewardItemList[i].gameObject, true);
          var questRewardInfo = m_questRewardInfoList[i];
          var itemInfo = new ItemInfo();
          // P1 is the store item type, P2 the config id and P3 the count; the bound flag follows
          // the reward type.
          itemInfo.m_type = (StoreItemType) questRewardInfo.P1;
          itemInfo.m_configId = questRewardInfo.P2;
          itemInfo.m_count = questRewardInfo.P3;
          itemInfo.m_isBind = questRewardInfo.RewardType == QuestRewardType.QuestRewardType_BindItem;
          m_rewardItemList[i].SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
          CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(new FakeLBStoreItem(itemInfo), m_rewardItemList[i], resDict, true, false);
        } else {
          UnityUtil.SetGameObjectActive(m_rewardItemList[i].gameObject, false);
        }
      }
    }
    
    /// <summary>
    /// Gives the tip anchor for an icon: its top-left corner with LeftTop if the icon lies left of
    /// ItemSimpleDummy, otherwise its top-right corner with RightTop. Example: an icon at x=2 with
    /// world width 1 on the left gives pos.x=1.5. An out-of-range index or missing quest info
    /// returns a zero position with LeftTop.
    /// </summary>
    public void GetSimpleInfoPosition(int itemIndex, out Vector3 pos, out ItemSimpleInfoUITask.PositionType type) {
      pos = new Vector3();
      type = ItemSimpleInfoUITask.PositionType.LeftTop;
      if (itemIndex >= m_rewardItemList.Count) {
        return;
      }

      if (this.m_lastQuestInfo == null || this.m_rewardItemList == null) {
        return;
      }

      var isOutLeft = m_rewardItemList[itemIndex].transform.position.x < ItemSimpleDummy.transform.position.x;
      
      if (isOutLeft) {
        var size = CommonUIUtil.GetRectTransformWorldSize(m_rewardItemList[itemIndex].transform as RectTransform);
        pos.x = m_rewardItemList[itemIndex].transform.position.x - size.x * 0.5f;
        pos.y = m_rewardItemList[itemIndex].transform.position.y + size.y * 0.5f;
        pos.z = m_rewardItemList[itemIndex].transform.position.z;
        type = ItemSimpleInfoUITask.PositionType.LeftTop;
      }
      else {
        var size = CommonUIUtil.GetRectTransformWorldSize(m_rewardItemList[itemIndex].transform as RectTransform);
        pos.x = m_rewardItemList[itemIndex].transform.position.x + size.x * 0.5f;
        pos.y = m_rewardItemList[itemIndex].transform.position.y + size.y * 0.5f;
        pos.z = m_rewardItemList[itemIndex].transform.position.z;
        type = ItemSimpleInfoUITask.PositionType.RightTop;
      }
    }
    
    private void OnStrikeButton(UIControllerBase ctrl) {
      if (this.EventOnStrikeButtonClick != null) {
       this.EventOnStrikeButtonClick(this.m_currQuestInfo);
      }
    }
    
    private void OnRewardItemClick(UIControllerBase ctrl) {
      var rewardCtrl = ctrl.GetComponent<CommonItemIconUIController>();
      if (this.EventOnRewardItemClick != null) {
        // The index read from the clicked icon selects the matching entry in
        // m_questRewardInfoList.
        EventOnRewardItemClick(rewardCtrl.GetItemIndex(), this.m_questRewardInfoList[rewardCtrl.GetItemIndex()]);
      }
    }

    /// <summary>
    /// Raised with the current sub-quest when the strike button is clicked.
    /// </summary>
    public event Action<BranchStoryUITask.BranchStorySubQuestInfo> EventOnStrikeButtonClick;
    /// <summary>
    /// Raised with the icon index and its reward when a reward icon is clicked.
    /// </summary>
    public event Action<int, QuestRewardInfo> EventOnRewardItemClick;
  }
}
