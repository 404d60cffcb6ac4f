/*
 * Drives a weekly battle-pass challenge panel made of a pooled, virtualized vertical list of quest
 * items and an accumulated-reward progress ring. Once bound fields are ready, a hidden template
 * item is built from the asset container and handed to the object pool as its prefab, and each
 * pooled item is wired once for filling and clicks. RefillCells must run before the list fills,
 * because the fill callback reads the quest group and week index it stores. UpdateView stores the
 * resource data passed to every filled item and sets the week labels and button states.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI {
  public class BattlePassMainTabChallangeUIController : UIControllerBase {
    public event Action<int> OnEventGetChallengeQuestItem;

    /// <summary>
    /// Number of items the pool is configured to create for the challenge item prefab.
    /// </summary>
    private const int POOL_SIZE = 10;
    private int m_CurWeekIndex;
    private const float ACC_PROGRESS_BASE_VAL = 0.25f;
    protected ConfigDataBattlePassChallangeQuestGroupInfo m_CurBattlePassChallangeQuestGroupInfo;
    /// <summary>
    /// Set by UpdateView and passed to each item when it fills; it stays null until UpdateView has
    /// run.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> m_resData;

    protected const string TabChallangeItemName = "BattlePassChallangeItemUIPrefab";
    private GameObject m_TabChallangeItemTemplateGo;

    [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController PanelUIState;

    [AutoBind("./TemplateRoot", AutoBindAttribute.InitState.NotInit, false)]
    public RectTransform TemplateRoot;
    [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
    public LoopVerticalScrollRect LoopScrollView;
    [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
    public EasyObjectPool SelfEasyObjectPool;

    [AutoBind("./NextButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx NextButton;
    [AutoBind("./NextButton", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController NextButtonUIState;
    [AutoBind("./LastButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx LastButton;
    [AutoBind("./LastButton", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController LastButtonUIState;

    [AutoBind("./TimeText", AutoBindAttribute.InitState.NotInit, false)]
    public Text TimeText;
    [AutoBind("./WeekImage/WeekText", AutoBindAttribute.InitState.NotInit, false)]
    public Text WeekText;

    [AutoBind("./AwardGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController AwardGroupUIState;
    [AutoBind("./AwardGroup/ChallengeGroup/CircleGroup/Normal/UpgradeButton", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx UpgradeButton;
    [AutoBind("./AwardGroup/ChallengeGroup/CircleGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController CircleGroupUIState;
    [AutoBind("./AwardGroup/ChallengeGroup/CircleGroup", AutoBindAttribute.InitState.NotInit, false)]
    public ButtonEx GetButton;
    [AutoBind("./AwardGroup/ChallengeGroup/CircleGroup/MoleculeText", AutoBindAttribute.InitState.NotInit, false)]
    public Text MoleculeText;

    #region res

    /// <summary>
    /// The template must exist before InitEasyPool runs, because the pool's prefab is assigned from
    /// it.
    /// </summary>
    protected override void OnBindFiledsCompleted() {
      base.OnBindFiledsCompleted();
      CreateTemplateItem();
      InitEasyPool();
    }

    /// <summary>
    /// The copy stays inactive under TemplateRoot, and its controllers are created before the pool
    /// uses it as the prefab.
    /// </summary>
    private void CreateTemplateItem() {
      var go = GetAssetInContainer<GameObject>(TabChallangeItemName);
      m_TabChallangeItemTemplateGo = GameObject.Instantiate(go);
      m_TabChallangeItemTemplateGo.transform.SetParent(TemplateRoot, false);
      m_TabChallangeItemTemplateGo.SetActive(false);
      PrefabControllerCreater.CreateAllControllers(m_TabChallangeItemTemplateGo);
    }

    private void InitEasyPool() {
      // Subscribing before CreatePools lets items created during pool setup reach the handler.
      SelfEasyObjectPool.EventOnPoolObjectCreated += OnEasyPoolItemCreated;
      var poolInfo = SelfEasyObjectPool.GetPoolInfoByName(TabChallangeItemName);
      poolInfo.prefab = m_TabChallangeItemTemplateGo;
      poolInfo.poolSize = POOL_SIZE;
      SelfEasyObjectPool.CreatePools();
    }

    /// <summary>
    /// Items from any other pool name are ignored.
    /// </summary>
    private void OnEasyPoolItemCreated(string poolName, GameObject item) {
      if (poolName == TabChallangeItemName) {
        OnEasyPoolTablChallangeItemCreated(item);
      }
    }

    /// <summary>
    /// Wiring happens once per pooled object, not on every fill. Both buttons route to the same
    /// handler, so the action depends on the item's lock state at click time.
    /// </summary>
    private void OnEasyPoolTablChallangeItemCreated(GameObject item) {
      var commonItemCtrl = item.GetComponent<BattlePassChallangeItemUIController>();
      commonItemCtrl.Init(true);
      commonItemCtrl.RegisterItemNeedFillEvent(OnTablRewardItemFill);
      commonItemCtrl.GetButton.onClick.AddListener(() => {
        OnItemButtonClick(commonItemCtrl);
      });
      commonItemCtrl.AccomplishGetButton.onClick.AddListener(() => {
        OnItemButtonClick(commonItemCtrl);
      });
    }

    /// <summary>
    /// Only the "Get" state triggers a request; every other listed state does nothing.
    /// </summary>
    private void OnItemButtonClick(BattlePassChallangeItemUIController item) {
      switch (item.CurrLockState) {
        case "Go":
          break;
        case "Get":
          SendQuestCompleteComfirmReq(item, item.m_QuestInstanceId);
          break;
        case "Accomplish":
          break;
        case "Lock":
          break;
        case "Overdue":
          break;
      }
    }

    /// <summary>
    /// On a network error the item is left unchanged and the error is logged; otherwise the item
    /// updates its state from the acknowledgement.
    /// </summary>
    private void SendQuestCompleteComfirmReq(BattlePassChallangeItemUIController item, int instanceId) {
      Debug.Log("SendQuestCompleteComfirmReq  " + instanceId);
      var netWorkTask = new QuestCompleteComfirmReqTask(instanceId);
      netWorkTask.EventOnStop += (Task task) => {
        if (netWorkTask.IsNetworkError) {
          Debug.LogError("QuestCompleteComfirmReqTask  Error " + instanceId);
          return;
        }
        item.SetItemStateByAck();
      };
      netWorkTask.Start(null, null);
    }

    /// <summary>
    /// The scroll view's cell count comes from the quest list, so a group of 7 quests gives 7
    /// cells. RefillCells then fills each visible cell through OnTablRewardItemFill.
    /// </summary>
    public void RefillCells(ConfigDataBattlePassChallangeQuestGroupInfo groupInfo, int curWeekIndex) {
      m_CurBattlePassChallangeQuestGroupInfo = groupInfo;
      m_CurWeekIndex = curWeekIndex;
      LoopScrollView.totalCount = m_CurBattlePassChallangeQuestGroupInfo.QuestList.Count;
      LoopScrollView.RefillCells();
    }

    public void UpdateView(bool getAll, int index, int weekIndexMax, Dictionary<string, UnityEngine.Object> resData) {
      // The navigation buttons gray out at the ends of the range. For example, with index 3 and
      // weekIndexMax 3, Next is gray and Last is normal.
      LastButtonUIState.SetToUIStateExtra(index == 0 ? "Gray" : "Normal");
      NextButtonUIState.SetToUIStateExtra(index == weekIndexMax ? "Gray" : "Normal");

      bool isBalanced = PlayerCtx.GetLBBattlePass().IsChallangeQuestAccRewardBalanced(index);
      // The award group state depends on whether the pass is upgraded and whether every reward is
      // already taken.
      if (PlayerCtx.GetLBBattlePass().IsUpgraded()) {
        AwardGroupUIState.SetToUIStateExtra(getAll ? "DescribeEmpty" : "Describe");
      } else {
        AwardGroupUIState.SetToUIStateExtra(getAll ? "PublicityEmpty" : "Publicity");
      }
      // Shown one-based, so m_CurWeekIndex 0 displays as week 1.
      WeekText.text = string.Format(BattlePassMainTask.GetStringTableForBattlePass(9), (m_CurWeekIndex + 1).ToString());
      m_resData = resData;
      TimeText.text = BattlePassMainTask.GetRemainBattlePassChallengeDayOrHourByWeekIndex(m_CurWeekIndex);
    }

    public void UpdateChallangeAccRewardState(int comepleteCount, int totalCount, bool getAll) {
      if (PlayerCtx.GetLBBattlePass().IsUpgraded()) {
        AwardGroupUIState.SetToUIStateExtra(getAll ? "DescribeEmpty" : "Describe");
      } else {
        AwardGroupUIState.SetToUIStateExtra(getAll ? "PublicityEmpty" : "Publicity");
      }
      // When everything is claimed, the ring shows its empty state and the count text is not
      // touched.
      if (getAll) {
        CircleGroupUIState.SetToUIStateExtra("Empty");
      } else {
        MoleculeText.text = string.Format("{0}/{1}", comepleteCount, totalCount);
        // The float cast avoids integer division, so 3 of 8 gives 0.375 rather than 0.
        var n = comepleteCount / (float)totalCount;
        CircleGroupUIState.SetToUIStateExtra(GetAccStateStr(n));
      }
    }

    /// <summary>
    /// Maps progress to ring segments. For example, 0 gives "0/4", 0.375 gives "1/4", 0.5 gives
    /// "2/4", 0.9 gives "3/4", and 1.0 or more gives "Get". Any value above 0 and below 0.5 shows
    /// one segment.
    /// </summary>
    private string GetAccStateStr(float progress) {
      var res = string.Empty;
      if (progress <= 0) {
        res = "0/4";
      } else if (progress < 0.5) {
        res = "1/4";
      } else if (progress < 0.75) {
        res = "2/4";
      } else if (progress < 1) {
        res = "3/4";
      } else {
        res = "Get";
      }
      return res;
    }

    /// <summary>
    /// Cells whose index falls beyond the current quest list are left without an update.
    /// </summary>
    private void OnTablRewardItemFill(UIControllerBase ctrl) {
      var item = ctrl as BattlePassChallangeItemUIController;
      var index = item.GetItemIndex();
      if (index >= m_CurBattlePassChallangeQuestGroupInfo.QuestList.Count) {
        return;
      }
      item.UpdateView(m_CurWeekIndex, m_CurBattlePassChallangeQuestGroupInfo.QuestList[index], m_resData);
    }

    #endregion

    /// <summary>
    /// Returns null when the game's player context is not a ProjectXPlayerContext.
    /// </summary>
    private ProjectXPlayerContext PlayerCtx {
      get {
        return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      }
    }

  }
}
