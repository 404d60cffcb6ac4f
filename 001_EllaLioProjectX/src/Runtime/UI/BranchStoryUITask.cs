/*
 * Drives the branch-story panel. It turns branch-story list configs and the player's quest
 * progress into per-category lists of BranchStoryItemInfo, and shows them through five controllers
 * on one layer. UpdateDataCache rebuilds that data on init and resume pipelines and feeds
 * UpdateView, which fills the list and the detail panel for the selected story's state. UpdateView
 * then builds a serial UI process that plays open animations only for steps the player has not
 * seen yet. Seen-animation flags and the last selected story live in client custom data, saved on
 * pause, on stop and when a show process ends. Quest acks and list clicks set pipeline mask bits
 * and restart the update pipeline so only the affected parts refresh.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI {
  /// <summary>
  /// 分线剧情UI子任务
  /// </summary>
  public class BranchStoryUITask : UITaskBase {
    /// <summary>
    /// Supplied from outside through SetBackGroundManager; while it is null, LeaveCurrBackground
    /// does nothing.
    /// </summary>
    private IUIBackgroundManager m_backgroundManager;
    private bool m_isRepeatableUserGuide;
    /// <summary>
    /// Item tip task opened from a reward click; a second click on the same item clears this
    /// reference instead of opening the tip again.
    /// </summary>
    private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
    /// <summary>
    /// Read from the intent on init and resume pipelines and passed to the show process; set back
    /// to true once a show process finishes.
    /// </summary>
    private bool m_isPlayAnim;                      //是否播放开场动画
    /// <summary>
    /// Set by UpdateView on the init pipeline so that PostUpdateView pauses the task once instead
    /// of running the base post-update step.
    /// </summary>
    private bool m_isTaskInit;//是否是Task第二次Start时第一次处理
    /// <summary>
    /// Selected story whose detail is shown. After the cache is rebuilt it is looked up again by
    /// config id, because the rebuild creates new item objects.
    /// </summary>
    private BranchStoryItemInfo m_currSelectBranchStory;
    /// <summary>
    /// Sub-quest config id to its info, filled by GetBranchStoryUIInfoByConfId and cleared on each
    /// rebuild; quest acks use it to find the changed sub-quest.
    /// </summary>
    private Dictionary<int, BranchStorySubQuestInfo> m_subQuestDict = new Dictionary<int, BranchStorySubQuestInfo>();
    /// <summary>
    /// Branch story config id to its item; used to restore the selection from the intent or from
    /// saved data.
    /// </summary>
    private Dictionary<int, BranchStoryItemInfo> m_branchId2BranchQuestDict = new Dictionary<int, BranchStoryItemInfo>();
    /// <summary>
    /// Sub-quest config id to the item that owns it, so a quest ack can update the right story.
    /// </summary>
    private Dictionary<int, BranchStoryItemInfo> m_subQuestId2BranchQuestDict = new Dictionary<int, BranchStoryItemInfo>();

    /// <summary>
    /// One list per BranchStoryCategory value except BranchStoryCategory_Max. It stays null until
    /// the first init or resume pipeline runs UpdateDataCache_InitBranchStoryDict.
    /// </summary>
    private Dictionary<int, List<BranchStoryItemInfo>> m_branchStoryDict; //branchStoryUIInfo Category作为key - UIInfo value

    /// <summary>
    /// Raised when the strike button of a real sub-quest is clicked; the subscriber decides where
    /// to go.
    /// </summary>
    public event Action<BranchStorySubQuestInfo> EventOnGoImmediateButtonClick;
    public event Action<BranchStoryItemInfo> EventOnOpenButtonClick;
    /// <summary>
    /// Arguments are the action to run after pause, the ignore-animation flag and
    /// m_isRepeatableUserGuide, in that order (see CloseActionPlanUIPanel).
    /// </summary>
    public event Action<Action, bool, bool> EventOnRequestBranchStoryUIClose;
    /// <summary>
    /// The subscriber receives a callback and must call it with the intent to return to; without a
    /// subscriber the callback never runs.
    /// </summary>
    public event Action<Action<UIIntent>> EventOnRequestSwitchTask;

    #region UIControllers
    /// <summary>
    /// Assigned by index from m_uiCtrlArray in InitAllUIControllers, following the order of
    /// m_uiCtrlDescArray.
    /// </summary>
    private BranchStoryUIController m_mainCtrl;
    private BranchStoryListUIController m_branchStoryListCtrl;
    private BranchStoryUnOpenDetailUIController m_unOpenDetailCtrl;
    private BranchStoryPuzzleDetailUIController m_puzzleBranchStoryCtrl;
    private BranchStoryRealDetailUIController m_realBranchStoryCtrl;
    #endregion

    #region PipeLine相关
    /// <summary>
    /// Bits set on the current pipeline context. QuestComplete and QuestAccept come from network
    /// acks, ToggleChange comes from a list click, and OnlyUpdateList is added when an ack concerns
    /// a story other than the selected one.
    /// </summary>
    public enum PipeLineMaskType {
      QuestComplete,
      QuestAccept,
      ToggleChange,
      OnlyUpdateList
    }
    #endregion

    #region layer&controller Config
    private LayerDesc[] m_layerDescArray = new LayerDesc[] {
      new LayerDesc() {
        m_layerName = "BranchStoryUILayer",
        m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Activity/BranchUIPrefab.prefab",
        m_isUILayer = true
      },
    };
    protected override LayerDesc[] LayerDescArray {
      get { return m_layerDescArray; }
    }

    /// <summary>
    /// Order matters: InitAllUIControllers casts m_uiCtrlArray[0] to [4] in exactly this order, so
    /// reordering or inserting entries means changing those indices too.
    /// </summary>
    private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[] {
      new UIControllerDesc() {
        m_attachLayerName = "BranchStoryUILayer",
        m_attachPath = "./",
        m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BranchStoryUIController"), 
        m_ctrlName = "BranchStoryUIController"
      },
       new UIControllerDesc() {
        m_attachLayerName = "BranchStoryUILayer",
        m_attachPath = "./BranchListScrollView",
        m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BranchStoryListUIController"), 
        m_ctrlName = "BranchStoryListUIController"
      },
       new UIControllerDesc() {
        m_attachLayerName = "BranchStoryUILayer",
        m_attachPath = "./OpenGroup",
        m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BranchStoryUnOpenDetailUIController"), 
        m_ctrlName = "BranchStoryUnOpenDetailUIController"
      },
       new UIControllerDesc() {
        m_attachLayerName = "BranchStoryUILayer",
        m_attachPath = "./ThreadScrollView",
        m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BranchStoryPuzzleDetailUIController"), 
        m_ctrlName = "BranchStoryPuzzleDetailUIController"
      },
       new UIControllerDesc() {
        m_attachLayerName = "BranchStoryUILayer",
        m_attachPath = "./PlotScrollView",
        m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BranchStoryRealDetailUIController"), 
        m_ctrlName = "BranchStoryRealDetailUIController"
      }
    };
    protected override UIControllerDesc[] UICtrlDescArray {
      get { return m_uiCtrlDescArray; }
    }
    #endregion

    #region IntentParamKey中用到的key值
    /// <summary>
    /// Both keys are read in UpdateDataCache_InitParam. The conf id key also names the saved
    /// action-plan value that remembers the last selected story.
    /// </summary>
    public const string ParamKey_BranchStoryConfId = "SelectBranchStoryConfId";
    public const string ParamKey_PlayAnim = "PlayerPanelAnimation";
    #endregion

    #region TaskName
    public const string TaskName = "BranchStoryUITask";
    #endregion

    #region UI数据

    // 子任务状态
    public enum BranchStoryState {
      /// <summary>
      /// The numeric order is relied on. State greater than CanOpen means a story has started, and
      /// state greater than PuzzleQuestProcessing means its real quests are running or done.
      /// </summary>
      UnOpen = 0, // 未解锁
      CanOpen,    // 可解锁
      PuzzleQuestProcessing,    // 解谜任务中
      RealQuestProcessing,      // 真任务中
      Complete    // 已完成
    }

    /// <summary>
    /// UI view of one branch story list config with its sub-quests, built by
    /// GetBranchStoryUIInfoByConfId and changed in place by quest acks.
    /// </summary>
    public class BranchStoryItemInfo {
      //基本信息
      public BranchStoryState m_state;          // 当前状态
      public string m_name;               // 名称
      public int m_category;              // 对应分类
      /// <summary>
      /// Stays 0 when the story has not started; a value of 0 from the logic block also marks the
      /// story as Complete.
      /// </summary>
      public int m_currProcessQuestId;    // 当前进行中questConfId

      /// <summary>
      /// Counts only non-puzzle sub-quests; when m_completedRealQuestCount reaches this value the
      /// story becomes Complete.
      /// </summary>
      public int m_allRealQuestCount;     // 副本中真任务数量
      public int m_completedRealQuestCount; // 副本中已经完成真任务数量

      public string m_bigBgPath;          // 大副本背景图片(切换时才读)

      // 子任务列表
      public List<BranchStorySubQuestInfo> m_subQuestList;
      public string m_desc;               // 全体任务的描述
      public int m_branchStoryConfId;     // 副本configId
      public bool m_redPointTip;          // 是否需要展示红点

      /// <summary>
      /// Lazy cache: computed on first read and never reset, so later changes to m_subQuestList are
      /// not reflected.
      /// </summary>
      private Nullable<bool> m_havePuzzleSubQuest;
      /// <summary>
      /// True if any sub-quest has m_isPuzzle set; false for a null or empty list.
      /// </summary>
      public bool HavePuzzleSubQuest {
        get {
          if (!m_havePuzzleSubQuest.HasValue) {
            if (m_subQuestList == null) {
              m_havePuzzleSubQuest = false;
            }
            else {
              foreach (var subQuest in m_subQuestList) {
                if (subQuest.m_isPuzzle) {
                  m_havePuzzleSubQuest = true;
                  break;
                }
              }
              if (!m_havePuzzleSubQuest.HasValue) {
                m_havePuzzleSubQuest = false;
              }
            }
          }
          return m_havePuzzleSubQuest.Value;
        }
      }
    }

    public class BranchStorySubQuestInfo {
      /// <summary>
      /// Number of real sub-quests before this one in the list; puzzle sub-quests share the index
      /// of the real quest that follows them.
      /// </summary>
      public int m_index;           // 索引
      public int m_confId;          // configId
      public bool m_isPuzzle;       // 是否是解谜任务
      public string m_name;         // 名称
      public string m_questDesc;       // 描述
      public bool m_isComplete;     // 是否完成
      public string m_completeDesc;     // 完成背景图片描述
      public string m_bgResPath;    // 完成任务的Bg资源Path
      /// <summary>
      /// Loaded from client custom data under a per-user, per-story, per-sub-quest key and set to
      /// true by SaveClienData.
      /// </summary>
      public bool m_isAnimPlayed;    // 打开动画是否已经播放
    }
    #endregion

    public BranchStoryUITask(string name)
      : base(name) {
    }

    #region 预加载入口，供GM使用
    /// <summary>
    /// Starts the task with a fresh intent; it logs an error and returns null when the UI manager
    /// does not return a BranchStoryUITask.
    /// </summary>
    public static BranchStoryUITask StartBranchQuestUITask(bool isPlayAnim = true, Action onResLoadEnd = null) {
      UIIntentCustom intent = new UIIntentCustom(BranchStoryUITask.TaskName);
      intent.SetParam(BranchStoryUITask.ParamKey_PlayAnim, isPlayAnim);

      BranchStoryUITask task = UIManager.Instance.StartUITask(intent, onResLoadEnd: onResLoadEnd) as BranchStoryUITask;
      if (task == null) {
        Debug.LogError("StartBranchQuestUITask fail!");
      }
      return task;
    }
    #endregion

    /// <summary>
    /// Reuses the current intent, so parameters from an earlier call stay unless overwritten. A
    /// conf id of 0 keeps the previous selection parameter, and isImmediate is stored inverted as
    /// the play-animation flag.
    /// </summary>
    public void ShowBranchStoryPanel(bool isImmediate = false, int branchStoryConfId = 0, Action<bool> onEnd = null) {
      UIIntentCustom intent = this.CurrentIntent as UIIntentCustom;
      intent.SetParam(ParamKey_PlayAnim, !isImmediate);
      if(branchStoryConfId != 0) {
        intent.SetParam(ParamKey_BranchStoryConfId, branchStoryConfId);
      }

      UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
    }

    /// <summary>
    /// If the task is not running, onEnd(true) is called at once. Otherwise the hide process plays,
    /// the task pauses, and onEnd receives the process result.
    /// </summary>
    public void HideBranchStoryPanel(bool isImmediate, Action<bool> onEnd = null) {
      if (this.State != Task.TaskState.Running) {
        if(onEnd != null) {
          onEnd(true);
        }
      } else {
        var process = m_mainCtrl.GetQuestPanelShowOrHideUIProcess(false, isImmediate);
        this.PlayUIProcess(process, true, (p, r) => {
          this.Pause();
          if (onEnd != null) {
            onEnd(r);
          }
        });
      }
    }

    public void SetPanelPostion(Vector3 position) {
      if(m_mainCtrl != null) {
        m_mainCtrl.SetPanelPosition(position);
      }
    }

    /// <summary>
    /// Only a layer already in the scene stack can be raised; otherwise this call does nothing.
    /// </summary>
    public void BringLayerToTop() {
      if (MainLayer != null && MainLayer.State == SceneLayerBase.LayerState.InStack) {
        SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
      }
    }

    /// <summary>
    /// 获取需要提示的主线剧情副本数量
    /// </summary>
    /// <returns></returns>
    public int GetNeedTipBranchStoryCount() {
      //主线剧情任务的红点提示（这些任务可开启/任务完成时有可能）
      int result = 0;
      // Returns 0 until the category dictionary has been built. Example: one CanOpen story and two
      // processing stories, one of them flagged by the red point block, give 2.
      if (m_branchStoryDict != null) {
        foreach (var pair in m_branchStoryDict) {
          foreach (var questItem in pair.Value) {
            switch (questItem.m_state) {
              case BranchStoryState.UnOpen:
              case BranchStoryState.Complete:
                break;
              case BranchStoryState.CanOpen: {
                  result += 1;
                }
                break;
              case BranchStoryState.PuzzleQuestProcessing:
              case BranchStoryState.RealQuestProcessing: {
                  // Within this case the state is a processing one, so whether it counts rests on
                  // IsBranchStoryNeedRedPoint with the key built by GetCustomDataKey.
                  if (questItem.m_state == BranchStoryState.CanOpen ||
                    LBRedPoint.IsBranchStoryNeedRedPoint(GetCustomDataKey(questItem.m_branchStoryConfId), questItem.m_branchStoryConfId)) {
                    result += 1;
                  }
                }
                break;
              default:
                break;
            }
          }
        }
      }
      return result;
    }

    public void SetBackGroundManager(IUIBackgroundManager backgroundManager) {
      m_backgroundManager = backgroundManager;
    }

    #region UI生命周期函数
    protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd) {
      return base.OnStart(intent, onPipelineEnd);
    }

    /// <summary>
    /// Pushes the layer back into the stack if needed and listens to quest acks again, since
    /// OnPause removed those handlers.
    /// </summary>
    protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd) {
      InitLayerState();
      RegisterNetWorkEvent();
      return base.OnResume(intent, onPipelineEnd);
    }

    /// <summary>
    /// Removes both UI and network handlers, then saves client custom data so that seen-animation
    /// flags and the selection persist.
    /// </summary>
    protected override void OnStop() {
      UnRegisterUIEvent();
      UnRegisterNetWorkEvent();

      //储存数据
      PlayerCtx.SaveClientCustomDataSection();

      base.OnStop();
    }

    /// <summary>
    /// Only network handlers are removed here; the controllers keep their UI handlers while paused.
    /// </summary>
    protected override void OnPause() {
      UnRegisterNetWorkEvent();

      //储存数据
      PlayerCtx.SaveClientCustomDataSection();
      base.OnPause();
    }

    protected override bool IsNeedUpdateDataCache() {
      return true;
    }

    /// <summary>
    /// Rebuilds the whole cache only on init or resume pipelines; other pipelines, such as those
    /// started by quest acks or list clicks, keep the items in place and change them directly.
    /// </summary>
    protected override void UpdateDataCache() {
      if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume) {
        UpdateDataCache_InitBranchStoryDict();
        UpdateDataCache_InitParam();
      }

      //对BranchStoryDict中不可用的，和之前可使用的（需要局部刷新）进行刷新操作
      foreach (var pair in m_branchStoryDict) {
        foreach (var uiInfo in pair.Value) {
          // An UnOpen story whose start condition is now met is promoted to CanOpen without
          // rebuilding it.
          if (uiInfo.m_state == BranchStoryState.UnOpen) {
            ConfigDataBranchStoryQuestListInfo confInfo;
            int index;
            if (LBBranchStory.CheckBranchStoryQuestListStartable(uiInfo.m_branchStoryConfId, out confInfo, out index)) {
              uiInfo.m_state = BranchStoryState.CanOpen;
            }
          }
        }
      }

      //当前选中BranchStory的清空红点
      if (m_currSelectBranchStory.m_redPointTip) {
        // Viewing the selected story clears its red point: the current process quest id is
        // recorded so the red point block treats that progress as seen.
        LBRedPoint.SetBranchStoryProcessQuestId(GetCustomDataKey(m_currSelectBranchStory.m_branchStoryConfId), m_currSelectBranchStory.m_currProcessQuestId);
        m_currSelectBranchStory.m_redPointTip = false;
      }
    }

    /// <summary>
    /// Clears all three lookup dictionaries before refilling, because GetBranchStoryUIInfoByConfId
    /// adds to them with Dictionary.Add, which throws on a duplicate key.
    /// </summary>
    protected void UpdateDataCache_InitBranchStoryDict() {
      if (m_branchStoryDict == null) {
        m_branchStoryDict = new Dictionary<int, List<BranchStoryItemInfo>>();
      } else {
        m_branchStoryDict.Clear();
      }
      m_subQuestDict.Clear();
      m_branchId2BranchQuestDict.Clear();
      m_subQuestId2BranchQuestDict.Clear();

      // One empty list per category value, so every category is present even if no config uses it.
      foreach (BranchStoryCategory category in Enum.GetValues(typeof(BranchStoryCategory))) {
        if(category == BranchStoryCategory.BranchStoryCategory_Max) {
          continue;
        }
        m_branchStoryDict.Add((int)category, new List<BranchStoryItemInfo>());
      }

      Dictionary<int, ConfigDataBranchStoryQuestListInfo> configs = ConfigDataLoader.GetAllConfigDataBranchStoryQuestListInfo();
      foreach (var pair in configs) {
        // The config's Category must be one of the keys added above, or the indexer throws
        // KeyNotFoundException.
        List<BranchStoryItemInfo> branchQuestItemInfoList = m_branchStoryDict[pair.Value.Category];
        branchQuestItemInfoList.Add(GetBranchStoryUIInfoByConfId(pair.Value));
      }

      if(m_currSelectBranchStory != null) {
        // Replaces the old object with the rebuilt one that has the same id; the id must still
        // exist in config.
        m_currSelectBranchStory = m_branchId2BranchQuestDict[m_currSelectBranchStory.m_branchStoryConfId];
      }

      if(m_currSelectBranchStory == null) {
        foreach (var pair in m_branchStoryDict) {
          // Without a previous selection, element 0 of the first category list in enumeration
          // order is selected.
          m_currSelectBranchStory = pair.Value[0];
          break;
        }
      }
    }

    /// <summary>
    /// Selection priority: a story id from the intent, then the id saved by the last list click,
    /// and otherwise the selection left by UpdateDataCache_InitBranchStoryDict.
    /// </summary>
    protected void UpdateDataCache_InitParam() {
      UIIntentCustom intent = this.m_currIntent as UIIntentCustom;

      // GetStructParam is used for both values; when the conf id parameter was never set, the
      // lookup with the returned id finds nothing and the saved id is tried.
      m_isPlayAnim = intent.GetStructParam<bool>(ParamKey_PlayAnim);
      int branchStoryConfId = intent.GetStructParam<int>(ParamKey_BranchStoryConfId);
      BranchStoryItemInfo branchStoryInfo;

      m_branchId2BranchQuestDict.TryGetValue(branchStoryConfId, out branchStoryInfo);
      if(branchStoryInfo == null) {
        // The saved value is a long and is cast to int before the lookup.
        if(PlayerCtx.GetLBClientCustomData().TryGetActionPlanData(ParamKey_BranchStoryConfId, out long storoyConfId)) {
          m_branchId2BranchQuestDict.TryGetValue((int)storoyConfId, out branchStoryInfo);
        }
      }
      if (branchStoryInfo != null) {
        m_currSelectBranchStory = branchStoryInfo;
      }
    }

    protected override bool IsNeedLoadDynamicRes() {
      return true;
    }

    /// <summary>
    /// Collects icon paths for the common item icons, the sub-quest backgrounds and reward icons of
    /// the selected story, plus the selected story's big background, for the loader.
    /// </summary>
    protected override List<string> CollectAllDynamicResForLoad() {
      List<string> resPathList = new List<string>();
      StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);

      if (m_currSelectBranchStory != null) {
        // Sub-quest backgrounds and reward icons are only loaded when the real-quest list will be
        // shown, that is, in RealQuestProcessing or Complete.
        if (m_currSelectBranchStory.m_state == BranchStoryState.RealQuestProcessing ||
            m_currSelectBranchStory.m_state == BranchStoryState.Complete) {
          foreach (var subQuest in m_currSelectBranchStory.m_subQuestList) {
            resPathList.Add(subQuest.m_bgResPath);
          }

          //有任务奖励资源，需要读取
          BranchStorySubQuestInfo confInfo = null;
          if (m_currSelectBranchStory.m_subQuestList != null && m_currSelectBranchStory.m_subQuestList.Count != 0) {
            // Rewards come from the last sub-quest in the list, which is the one whose rewards the
            // reward panel uses.
            confInfo = m_currSelectBranchStory.m_subQuestList[m_currSelectBranchStory.m_subQuestList.Count - 1];
          }
          List<QuestRewardInfo> rewardList = null;
          //越狱路线，狱警训练情报会有可能为空。。。不知道为什么。。
          if (confInfo != null) {
            // A completed last quest takes rewards from its config at the config level.
            if (confInfo.m_isComplete) {
              var questConfInfo = ConfigDataLoader.GetConfigDataQuestInfo(confInfo.m_confId);
              List<QuestRewardInfo> guaranteedRewardList;
              QuestUIHelper.GetQuestRewardInfoByQuestConf(questConfInfo, out rewardList, out guaranteedRewardList, questConfInfo.Level);
            }
            else if (m_currSelectBranchStory.m_currProcessQuestId == confInfo.m_confId) {
              //正在进行中的Quest应该是重复任务，取当前进行中的
              var acceptQuest = LBQuest.GetFirstProcessingQuestByConfigId(m_currSelectBranchStory.m_currProcessQuestId);
              // The last quest is in progress, so the reward comes from the accepted quest
              // instance found by config id; if none is found, no reward icons are added.
              if(acceptQuest != null) {
                rewardList = QuestUIHelper.GetAcceptQuestRealReward(acceptQuest);
              }
            }
            else {
              // Not yet reached: rewards are read from config, as for a completed quest.
              var questConfInfo = ConfigDataLoader.GetConfigDataQuestInfo(confInfo.m_confId);
              List<QuestRewardInfo> guaranteedRewardList;
              QuestUIHelper.GetQuestRewardInfoByQuestConf(questConfInfo, out rewardList, out guaranteedRewardList, questConfInfo.Level);
            }
          }
          if (rewardList != null) {
            foreach (var reward in rewardList) {
              // Only item and bound-item rewards have icons to load; duplicates and empty paths
              // are skipped.
              if (reward.RewardType == QuestRewardType.QuestRewardType_Item || reward.RewardType == QuestRewardType.QuestRewardType_BindItem) {
                string iconResPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(reward);
                if (!string.IsNullOrEmpty(iconResPath) && !resPathList.Contains(iconResPath)) {
                  resPathList.Add(iconResPath);
                }
              }
            }
          }
        }
      }

      // The big background of the selected story is always added, whatever its state.
      resPathList.Add(m_currSelectBranchStory.m_bigBgPath);
      return resPathList;
    }

    protected override void InitAllUIControllers() {
      base.InitAllUIControllers();
      // Controllers and event handlers are wired only if the base created controllers; network
      // handlers are registered here as well as in OnResume.
      if (m_uiCtrlArray.Length != 0) {
        m_mainCtrl = m_uiCtrlArray[0] as BranchStoryUIController;
        m_branchStoryListCtrl = m_uiCtrlArray[1] as BranchStoryListUIController;
        m_unOpenDetailCtrl = m_uiCtrlArray[2] as BranchStoryUnOpenDetailUIController;
        m_puzzleBranchStoryCtrl = m_uiCtrlArray[3] as BranchStoryPuzzleDetailUIController;
        m_realBranchStoryCtrl = m_uiCtrlArray[4] as BranchStoryRealDetailUIController;

        RegisterUIEvent();
        RegisterNetWorkEvent();
      }
    }

    /// <summary>
    /// Runs after UpdateDataCache. The list is created once per init pipeline, refreshed unless
    /// only the selection changed, and the detail panel is refreshed unless the change concerns
    /// another story.
    /// </summary>
    protected override void UpdateView() {
      if (m_currPipeLineCtx.m_isInitPipeLine) {
        m_branchStoryListCtrl.CreateBranchStoryListUI(m_branchStoryDict);
      }

      int currSelectStoryId = m_currSelectBranchStory == null ? 0 : m_currSelectBranchStory.m_branchStoryConfId;
      // A ToggleChange pipeline only moves the selection, so the list contents are left as they
      // are, while red points are still refreshed below.
      if (!CheckUpdateMask(PipeLineMaskType.ToggleChange)) {
        m_branchStoryListCtrl.UpdateQuestList(currSelectStoryId, m_branchStoryDict, m_currPipeLineCtx.m_isInitPipeLine);
      }

      // Expansion state is reset only on init, so the category of the restored selection opens
      // without overriding later manual expansion.
      if (m_currPipeLineCtx.m_isInitPipeLine) {
        m_branchStoryListCtrl.ResetListExpandState(m_currSelectBranchStory);
      }

      m_branchStoryListCtrl.UpdateRedPoints(currSelectStoryId, m_branchStoryDict);

      if (!CheckUpdateMask(PipeLineMaskType.OnlyUpdateList)) {
        UpdateView4DetailPanel();
      }

      // On init no show process is started here; PostUpdateView pauses the task instead, and the
      // panel is shown later through ShowBranchStoryPanel.
      if (m_currPipeLineCtx.m_isInitPipeLine) {
        //第一次进入动画播放
        m_isTaskInit = true;
        //第一次进入界面父类就Pause了，后面触发UpdatePipeLine也不触发OnResume);
      }
      else {
        //StateProcess负责执行列表的隐藏和展示
        var process = m_mainCtrl.GetQuestPanelShowOrHideUIProcess(true, m_isPlayAnim);
        // The detail open process runs as a child after the list panel show process.
        process.AddChild(GetDetailPanelOpenProcess());
        this.PlayUIProcess(process, true, (p, r) => {
          // Once the show process ends the flags are stored, so the same animations are not played
          // again the next time.
          m_isPlayAnim = true;  //设置为true
          SaveClienData();
        });
      }
    }

    /// <summary>
    /// Fills the detail controllers for the selected story's state, then prefills the panels whose
    /// open animation is still pending so that GetDetailPanelOpenProcess has content to animate.
    /// </summary>
    private void UpdateView4DetailPanel() {
      //在SolarSystemQuest切换的情况下，任务推进列表不需要刷新动画，直接刷新进度，直接设状态就行;其他情况，任务推进需要刷新，如果刷新的时候发现状态没变，直接部分刷新进度就可以
      if (m_currSelectBranchStory != null) {
        // Animation is skipped unless a quest ack or list-only update triggered the pipeline, and
        // always skipped on a selection change. Example: a QuestComplete mask on the selected
        // story without ToggleChange gives noAnim false.
        bool noAnim = (!CheckUpdateMask(PipeLineMaskType.OnlyUpdateList) && !CheckUpdateMask(PipeLineMaskType.QuestAccept) && !CheckUpdateMask(PipeLineMaskType.QuestComplete)) || CheckUpdateMask(PipeLineMaskType.ToggleChange);

        // UnOpen and CanOpen share the unopen panel; RealQuestProcessing and Complete share the
        // real-quest panel, with the Complete flag passed to the controller.
        switch (m_currSelectBranchStory.m_state) {
          case BranchStoryState.UnOpen:
          case BranchStoryState.CanOpen:
            m_unOpenDetailCtrl.UpdateUnOpenPanel(m_currSelectBranchStory, m_dynamicResCacheDict);
            break;
          case BranchStoryState.PuzzleQuestProcessing:
            m_puzzleBranchStoryCtrl.UpdatePuzzleQuestListDetailInfo(m_currSelectBranchStory, noAnim);
            break;
          case BranchStoryState.RealQuestProcessing:
          case BranchStoryState.Complete:
            m_realBranchStoryCtrl.UpdateRealQuestListDetailInfo(GetCategoryName(m_currSelectBranchStory.m_category), m_currSelectBranchStory.m_subQuestList, m_dynamicResCacheDict, m_currSelectBranchStory.m_state == BranchStoryState.Complete, noAnim);
            break;
          default:
            break;
        }

        //是否播放动画判断
        int branchStoryConfId = m_currSelectBranchStory.m_branchStoryConfId;
        var customData = PlayerCtx.GetLBClientCustomData();
        bool havePuzzleSubQuest = m_currSelectBranchStory.HavePuzzleSubQuest;
        bool unOpenPanelAnimShow = customData.GetBranchStoryData(GetBranchOpenAnimShowStateKey(branchStoryConfId));
        bool puzzleShowedState = customData.GetBranchStoryData(GetRealQuestOpenAnimShowStateKey(branchStoryConfId));
        // canNeedShow covers PuzzleQuestProcessing, RealQuestProcessing and Complete;
        // realPlayProcessing covers the last two.
        bool canNeedShow = (int)m_currSelectBranchStory.m_state > (int)BranchStoryState.CanOpen;
        bool realPlayProcessing = (int)m_currSelectBranchStory.m_state > (int)BranchStoryState.PuzzleQuestProcessing;
       
        // A started story whose open animation has not been seen also gets its unopen panel
        // filled, since that panel is animated out first.
        if (canNeedShow && !unOpenPanelAnimShow) {
          m_unOpenDetailCtrl.UpdateUnOpenPanel(m_currSelectBranchStory, m_dynamicResCacheDict);
        }

        var needPlayPuzzleIntroduceAnim = (canNeedShow && !unOpenPanelAnimShow && havePuzzleSubQuest);

        var needPlayPuzzleSubQuestItemAnim = false;
        foreach(var subQuest in m_currSelectBranchStory.m_subQuestList) {
          if (subQuest.m_isPuzzle && !subQuest.m_isAnimPlayed) {
            needPlayPuzzleSubQuestItemAnim = true;
            break;
          }
        }
        // The per-item puzzle animation only plays after the introduction was seen and once real
        // quests are running. Example: Real state, open animation seen, one unplayed puzzle
        // sub-quest gives true.
        needPlayPuzzleSubQuestItemAnim = needPlayPuzzleSubQuestItemAnim && canNeedShow && unOpenPanelAnimShow && havePuzzleSubQuest && realPlayProcessing;
        if(needPlayPuzzleIntroduceAnim || needPlayPuzzleSubQuestItemAnim) {
          m_puzzleBranchStoryCtrl.UpdatePuzzleQuestListDetailInfo(m_currSelectBranchStory, noAnim);
        }
      }
    }

    /// <summary>
    /// 将不需要播放动画的状态加载出来，播放动画的状态置为初始状态
    /// </summary>
    /// <returns></returns>
    private CommonUIStateEffectProcess GetDetailPanelOpenProcess() {
      // Builds a serial process: the open and puzzle panels are first set to hidden, then children
      // are added for the steps the player has not seen, in story order.
      var result = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);

      //两个特效，前后顺序复杂
      //BackGroup 【所有的状态下，非动画状态屏幕始终存在；动画状态需要按照情况展示】
      result.AddChild(m_mainCtrl.GetBranchOpenPanelShowOrHideUIProcess(false, true));
      // Starts from a known state, with the open and puzzle panels hidden, the real-quest panel
      // inactive and its reward panel off, before the steps below decide what to show.
      result.AddChild(m_mainCtrl.GetPuzzleQuestPanelShowOrHideUIProcess(false, true));

      UnityUtil.SetGameObjectActive(m_realBranchStoryCtrl.gameObject, false);
      m_realBranchStoryCtrl.EnableRewardPanel(false);

      //Content
      //OpenContent
      int branchStoryConfId = m_currSelectBranchStory == null ? 0 : m_currSelectBranchStory.m_branchStoryConfId;
      // The same flags as in UpdateView4DetailPanel are computed again here; both must agree, or
      // the panels shown will not match the prefilled content.
      var customData = PlayerCtx.GetLBClientCustomData();
      bool havePuzzleSubQuest = m_currSelectBranchStory.HavePuzzleSubQuest;
      bool unOpenPanelAnimShow = customData.GetBranchStoryData(GetBranchOpenAnimShowStateKey(branchStoryConfId));
      bool puzzleShowedState = customData.GetBranchStoryData(GetRealQuestOpenAnimShowStateKey(branchStoryConfId));
      // Example: state PuzzleQuestProcessing on first view, with puzzle sub-quests, gives
      // canNeedShow true, realPlayProcessing false and the open animation not yet seen.
      bool canNeedShow = (int)m_currSelectBranchStory.m_state > (int)BranchStoryState.CanOpen;
      bool realPlayProcessing = (int)m_currSelectBranchStory.m_state > (int)BranchStoryState.PuzzleQuestProcessing;

      //Open
      if (!canNeedShow) {
        // Not started: only the open panel is shown.
        result.AddChild(m_mainCtrl.GetBranchOpenPanelShowOrHideUIProcess(true, false));
      }

      //puzzle
      var needPlayPuzzleIntroduceAnim = (canNeedShow && !unOpenPanelAnimShow && havePuzzleSubQuest);

      var needPlayPuzzleSubQuestItemAnim = false;
      foreach (var subQuest in m_currSelectBranchStory.m_subQuestList) {
        if (subQuest.m_isPuzzle && !subQuest.m_isAnimPlayed) {
          needPlayPuzzleSubQuestItemAnim = true;
          break;
        }
      }
      needPlayPuzzleSubQuestItemAnim = needPlayPuzzleSubQuestItemAnim && canNeedShow && unOpenPanelAnimShow && havePuzzleSubQuest && realPlayProcessing;
      if(needPlayPuzzleIntroduceAnim || needPlayPuzzleSubQuestItemAnim) {

        // When only the introduction plays, the open panel is hidden first; for per-item animation
        // the open panel was already passed.
        if (!needPlayPuzzleSubQuestItemAnim) {
          result.AddChild(m_mainCtrl.GetBranchOpenPanelShowOrHideUIProcess(false, false));
        }
        result.AddChild(m_mainCtrl.GetPuzzleQuestPanelShowOrHideUIProcess(true, false));
        result.AddChild(m_puzzleBranchStoryCtrl.GetPuzzleQuestListShowUIProcess(m_currSelectBranchStory.m_subQuestList, m_currSelectBranchStory.m_currProcessQuestId));
      }
      
      // Real quests reached but that panel not seen yet: hide whichever panel came before (puzzle
      // if the story has one, otherwise open), then show the real panel, its list and rewards.
      if (realPlayProcessing && !puzzleShowedState) {
        if (havePuzzleSubQuest) {
          result.AddChild(m_mainCtrl.GetPuzzleQuestPanelShowOrHideUIProcess(false, false));
        }
        else {
          result.AddChild(m_mainCtrl.GetBranchOpenPanelShowOrHideUIProcess(false, false));
        }

        result.AddChild(m_mainCtrl.GetRealQuestPanelShowUIProcess(false));
        result.AddChild(m_realBranchStoryCtrl.GetRealQuestListShowUIProcess(m_currSelectBranchStory.m_subQuestList, m_currSelectBranchStory.m_currProcessQuestId));
        result.AddChild(m_mainCtrl.GetRewardListanelShowUIProcess(false));
      }

      // Real panel already seen: show it directly, without hiding earlier panels.
      if (realPlayProcessing && puzzleShowedState) {
        result.AddChild(m_mainCtrl.GetRealQuestPanelShowUIProcess(false));
        result.AddChild(m_realBranchStoryCtrl.GetRealQuestListShowUIProcess(m_currSelectBranchStory.m_subQuestList, m_currSelectBranchStory.m_currProcessQuestId));
        result.AddChild(m_mainCtrl.GetRewardListanelShowUIProcess(false));
      }
      else if (canNeedShow && !realPlayProcessing && unOpenPanelAnimShow) {
        // Puzzle stage whose open animation was seen before, such as a second view of the story:
        // show the puzzle panel and list directly.
        result.AddChild(m_mainCtrl.GetPuzzleQuestPanelShowOrHideUIProcess(true, false));
        result.AddChild(m_puzzleBranchStoryCtrl.GetPuzzleQuestListShowUIProcess(m_currSelectBranchStory.m_subQuestList, m_currSelectBranchStory.m_currProcessQuestId));
      }
      
      return result;
    }

    protected override void PostUpdateView() {
      //第一次Task start进来，Pause播放动画，否则继续下面的动画
      if (m_isTaskInit) {
        // Only the first pass after the init pipeline pauses here; later passes run the base step.
        this.Pause();
        m_isTaskInit = false;
      } else {
        base.PostUpdateView();
      }
    }
    #endregion

    #region NetworkMessage
    /// <summary>
    /// A non-zero result is a failed ack and is ignored; quests that are not sub-quests of any
    /// branch story are ignored too.
    /// </summary>
    public void OnQuestComplete(int result, int questConfigId, List<QuestRewardInfo> rewardList, bool disableReturnNotice) {
      if (result != 0) {
        return;
      }

      if (m_subQuestDict.ContainsKey(questConfigId)) {
        //普通任务，累加普通的任务完成数量
        var subQuestInfo = m_subQuestDict[questConfigId];
        var branchStoryInfo = m_subQuestId2BranchQuestDict[questConfigId];
        subQuestInfo.m_isComplete = true;
        // Example: a story with 3 real quests and 2 done; completing the third brings the count to
        // 3, equal to m_allRealQuestCount, so the story becomes Complete.
        if (!m_subQuestDict[questConfigId].m_isPuzzle) {
          //解谜任务不需要累加
          branchStoryInfo.m_completedRealQuestCount += 1;
          //0.任务需要进入下一个的情况
          if (branchStoryInfo.m_completedRealQuestCount == branchStoryInfo.m_allRealQuestCount) {
            branchStoryInfo.m_state = BranchStoryState.Complete;
          }
        }
        else {
          //需要更新一下解谜小图标的状态
          bool puzzleAllComplete = true;
          // Completion is checked through the quest logic block for every puzzle sub-quest; only
          // when all of them are done does the story move to RealQuestProcessing.
          foreach (var sbQuest in branchStoryInfo.m_subQuestList) {
            if (sbQuest.m_isPuzzle && !LBQuest.IsQuestCompleted(sbQuest.m_confId)) {
              puzzleAllComplete = false;
              break;
            }
          }
          if (puzzleAllComplete) {
            branchStoryInfo.m_state = BranchStoryState.RealQuestProcessing;
          }
        }

        this.AddUpdateMask(PipeLineMaskType.QuestComplete);
        // An ack for a story that is not selected refreshes the list only and leaves the detail
        // panel untouched.
        if (m_currSelectBranchStory != null && m_currSelectBranchStory.m_branchStoryConfId != branchStoryInfo.m_branchStoryConfId) {
          this.AddUpdateMask(PipeLineMaskType.OnlyUpdateList);
        }
        this.StartUpdatePipeLine();
      }
    }

    /// <summary>
    /// Resolves the accepted quest instance to its config id; quests that belong to no branch story
    /// are ignored.
    /// </summary>
    public void OnQuestAccept(int result, int instanceId) {
      if (result != 0) {
        return;
      }

      var questInfo = LBQuest.GetProcessingQuestByInstanceId(instanceId);
      if (questInfo != null && m_subQuestId2BranchQuestDict.ContainsKey(questInfo.GetConfInfo().ID)) {
        var branchStoryInfo = m_subQuestId2BranchQuestDict[questInfo.GetConfInfo().ID];
        // The accepted sub-quest's puzzle flag sets the story state; it is assumed to be in
        // m_subQuestDict whenever the owner lookup succeeded.
        if (m_subQuestDict[questInfo.GetConfInfo().ID].m_isPuzzle) {
          //更新状态为进行中
          branchStoryInfo.m_state = BranchStoryState.PuzzleQuestProcessing;
        }
        else {
          branchStoryInfo.m_state = BranchStoryState.RealQuestProcessing;
        }
        //设置红点
        if (m_currSelectBranchStory != null && m_currSelectBranchStory.m_branchStoryConfId != branchStoryInfo.m_branchStoryConfId) {
          // Only stories other than the selected one get a red point, since the selected one is
          // already on screen.
          branchStoryInfo.m_redPointTip = true;
        }
        this.AddUpdateMask(PipeLineMaskType.QuestAccept);
        if (m_currSelectBranchStory != null && m_currSelectBranchStory.m_branchStoryConfId != branchStoryInfo.m_branchStoryConfId) {
          this.AddUpdateMask(PipeLineMaskType.OnlyUpdateList);
        }
        this.StartUpdatePipeLine();
      }
    }
    #endregion

    // 选中branchStory变化时触发 List刷新不需要，Detail刷新
    private void OnBranchStoryItemClick(BranchStoryItemInfo itemInfo) {
      // Clicking the already selected story does nothing; otherwise the red point is cleared, the
      // id is saved for the next opening, and a ToggleChange pipeline runs.
      Debug.Log("BranchStoryUITask::OnBranchStoryItemClick");
      if (m_currSelectBranchStory != null && itemInfo.m_branchStoryConfId == m_currSelectBranchStory.m_branchStoryConfId) {
        return;
      }

      m_currSelectBranchStory = itemInfo;

      //当前选中BranchStory的清空红点
      if (m_currSelectBranchStory.m_redPointTip) {
        LBRedPoint.SetBranchStoryProcessQuestId(GetCustomDataKey(m_currSelectBranchStory.m_branchStoryConfId), m_currSelectBranchStory.m_currProcessQuestId);
        m_currSelectBranchStory.m_redPointTip = false;
      }

      if(m_currSelectBranchStory != null) {
        // Stored under ParamKey_BranchStoryConfId and read back by UpdateDataCache_InitParam when
        // the intent has no story id.
        PlayerCtx.GetLBClientCustomData().SetActionPlanData(ParamKey_BranchStoryConfId, m_currSelectBranchStory.m_branchStoryConfId);
      }

      this.AddUpdateMask(PipeLineMaskType.ToggleChange);
      this.StartUpdatePipeLine();
    }

    private void OnOpenButtonClick(BranchStoryItemInfo itemInfo) {
      Debug.Log("BranchStoryUITask::OnOpenButtonClick");
      if (EventOnOpenButtonClick != null) {
        EventOnOpenButtonClick(itemInfo);
      }
    }

    /// <summary>
    /// The controller supplies the tip position for the clicked reward index; P1 is used as the
    /// item type and P2 as the item config id.
    /// </summary>
    private void OnRewardItemClick(int index, QuestRewardInfo rewardInfo) {
      Debug.Log("BranchStoryUITask::OnRewardItemClick");
      Vector3 position;
      ItemSimpleInfoUITask.PositionType type;
      m_realBranchStoryCtrl.GetSimpleInfoPosition(index, out position, out type);

      // 如果item simple info开着，那就关掉
      if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem((StoreItemType)rewardInfo.P1, rewardInfo.P2)) {
        // The same item is already shown, so the click only drops the reference and does not open
        // the tip again.
        CloseItemSimpleInfoPanel();
        return;
      }

      ItemInfo itemInfo = new ItemInfo();
      itemInfo.m_configId = rewardInfo.P2;
      itemInfo.m_type = (StoreItemType)rewardInfo.P1;
      ShowItemSimpleInfoPanel(itemInfo, position, type);
    }

    //'我已完成' Item 【仅仅是前往Store就行】
    private void OnStrikeButtonClick(BranchStorySubQuestInfo questInfo) {
      Debug.Log("BranchStoryUITask::OnStrikeButton");
      if (this.EventOnGoImmediateButtonClick != null) {
        EventOnGoImmediateButtonClick(questInfo);
      }
    }

    //跳转到星图
    private void OnQuestGalaxyButtonClick(BranchStorySubQuestInfo questInfo) {
      // Leaves the background and closes the panel before the quest config is checked, so the
      // panel closes even when the config is missing.
      Debug.Log("BranchStoryUITask::OnQuestGalaxyButtonClick");
      //1.离开当前背景资源;
      LeaveCurrBackground();

      //2.停止打字机，关掉当前界面动画
      CloseActionPlanUIPanel(isIgnoreAnim: true);

      //3.启动星图
      ConfigDataQuestInfo confInfo = ConfigDataLoader.GetConfigDataQuestInfo(questInfo.m_confId);
      if (confInfo == null) {
        //按钮应该不激活
        return;
      }
      // The solar system where the quest is accepted; it decides which star map view opens.
      int solarSystemId = QuestUIHelper.GetQuestAcceptSolarSystemId(confInfo);
      RequestSwitchTask((returnIntent) => {
        // Already in that solar system: open its system map; otherwise open the starfield map with
        // that system as target, colored by security level.
        if (PlayerCtx.CurrSolarSystemId == solarSystemId) {
          StarMapManagerUITask.StartStarMapForSolarSystemUITask(
                "StarMapForSolarSystemMode_NormalMode",
                solarSystemId,
                returnIntent
          );
        } else {
          StarMapManagerUITask.StartStarMapForStarfieldUITask(
                  returnIntent, solarSystemId, PlayerCtx.CurrSolarSystemId, solarSystemId, GEBrushType.GEBrushType_SecurityLevel
          );
        }
      });
    }

    /// <summary>
    /// Moves the tip panel to the clicked position before showing it.
    /// </summary>
    private void OnPuzzleQuestItemShowTipButtonClick(Vector3 pos) {
      m_mainCtrl.SetTipPanelPostion(pos);
      var process = m_mainCtrl.GetTipPanelShowOrHideUIProcess(true);
      PlayUIProcess(process, true);
    }

    private void OnPuzzleQuestTipBgButtonClick() {
      var process = m_mainCtrl.GetTipPanelShowOrHideUIProcess(false);
      PlayUIProcess(process, true);
    }

    /// <summary>
    /// Stores seen-animation flags for the selected story and then saves them. Sub-quests are
    /// marked in list order up to and including the current process quest; example: list [A, B, C]
    /// with current B marks A and B only.
    /// </summary>
    private void SaveClienData() {
      if(m_currSelectBranchStory != null) {
        var customData = PlayerCtx.GetLBClientCustomData();
        int branchStoryConfId = m_currSelectBranchStory.m_branchStoryConfId;
        // Real or Complete: both panel flags are set. In Complete the current process quest id is
        // 0, which matches no sub-quest, so every sub-quest is marked.
        if ((int)m_currSelectBranchStory.m_state > (int)BranchStoryState.PuzzleQuestProcessing) {
          //设置第一个Panel完成动画播放
          //设置第二个Panel完成动画播放
          //设置所有任务完成动画播放
          customData.SetBranchStroyData(GetBranchOpenAnimShowStateKey(branchStoryConfId), true);
          customData.SetBranchStroyData(GetRealQuestOpenAnimShowStateKey(branchStoryConfId), true);
          foreach(var subQuest in m_currSelectBranchStory.m_subQuestList) {
            if (m_currSelectBranchStory.m_currProcessQuestId == subQuest.m_confId) {
              subQuest.m_isAnimPlayed = true;
              customData.SetBranchStroyData(GetSubQuestOpenAnimShowStateKey(branchStoryConfId, subQuest.m_confId), true);
              break;
            }
            //已经完成的任务直接设置为已经设置过动画
            subQuest.m_isAnimPlayed = true;
            customData.SetBranchStroyData(GetSubQuestOpenAnimShowStateKey(branchStoryConfId, subQuest.m_confId), true);
          }
          PlayerCtx.SaveClientCustomDataSection();
        }
        else if ((int)m_currSelectBranchStory.m_state > (int)BranchStoryState.CanOpen) {
          //设置第一个Panel完成动画播放
          //设置当前任务和已经完成任务的设置为播放动画
          customData.SetBranchStroyData(GetBranchOpenAnimShowStateKey(branchStoryConfId), true);
          // Puzzle stage: only the open panel flag is set; sub-quests are marked the same way as
          // above.
          foreach (var subQuest in m_currSelectBranchStory.m_subQuestList) {
            if (m_currSelectBranchStory.m_currProcessQuestId == subQuest.m_confId) {
              subQuest.m_isAnimPlayed = true;
              customData.SetBranchStroyData(GetSubQuestOpenAnimShowStateKey(branchStoryConfId, subQuest.m_confId), true);
              break;
            }
            //已经完成的任务直接设置为已经设置过动画
            subQuest.m_isAnimPlayed = true;
            customData.SetBranchStroyData(GetSubQuestOpenAnimShowStateKey(branchStoryConfId, subQuest.m_confId), true);
          }
          PlayerCtx.SaveClientCustomDataSection();
        }


      }
    }

    #region 事件注册
    /// <summary>
    /// Must run after InitAllUIControllers has assigned the controllers; UnRegisterUIEvent removes
    /// the same handlers.
    /// </summary>
    private void RegisterUIEvent() {
      m_branchStoryListCtrl.EventOnQuestItemClick += OnBranchStoryItemClick;
      m_unOpenDetailCtrl.EventOnOpenButtonClick += OnOpenButtonClick;
      m_realBranchStoryCtrl.EventOnRewardItemClick += OnRewardItemClick;
      m_realBranchStoryCtrl.EventOnStrkeButtonClick += OnStrikeButtonClick;
      m_realBranchStoryCtrl.EventOnQuestGalaxyButtonClick += OnQuestGalaxyButtonClick;
      m_puzzleBranchStoryCtrl.EventOnItemShowTipButtonClick += OnPuzzleQuestItemShowTipButtonClick;
      m_mainCtrl.EventOnTipBgButtonClick += OnPuzzleQuestTipBgButtonClick;
    }

    private void UnRegisterUIEvent() {
      m_branchStoryListCtrl.EventOnQuestItemClick -= OnBranchStoryItemClick;
      m_unOpenDetailCtrl.EventOnOpenButtonClick -= OnOpenButtonClick;
      m_realBranchStoryCtrl.EventOnRewardItemClick -= OnRewardItemClick;
      m_realBranchStoryCtrl.EventOnStrkeButtonClick -= OnStrikeButtonClick;
      m_realBranchStoryCtrl.EventOnQuestGalaxyButtonClick -= OnQuestGalaxyButtonClick;
      m_puzzleBranchStoryCtrl.EventOnItemShowTipButtonClick -= OnPuzzleQuestItemShowTipButtonClick;
      m_mainCtrl.EventOnTipBgButtonClick -= OnPuzzleQuestTipBgButtonClick;
    }

    /// <summary>
    /// Quest complete and quest accept acks drive OnQuestComplete and OnQuestAccept; nothing is
    /// registered while there is no player context.
    /// </summary>
    private void RegisterNetWorkEvent() {
      if (PlayerCtx != null) {
        PlayerCtx.EventOnQuestCompleteConfirmAck += OnQuestComplete;
        PlayerCtx.EventOnQuestAcceptAck += OnQuestAccept;
      }
    }

    private void UnRegisterNetWorkEvent() {
      if (PlayerCtx != null) {
        PlayerCtx.EventOnQuestCompleteConfirmAck -= OnQuestComplete;
        PlayerCtx.EventOnQuestAcceptAck -= OnQuestAccept;
      }
    }
    #endregion

    /// <summary>
    /// The task's only layer is pushed again if it left the scene stack, for example after a pause.
    /// </summary>
    private void InitLayerState() {
      if (this.m_layerArray[0].State != SceneLayerBase.LayerState.InStack) {
        SceneManager.Instance.PushLayer(this.m_layerArray[0]);
      }
    }

    #region PipeLine相关
    /// <summary>
    /// Without a pipeline context the bit is dropped, and CheckUpdateMask then reports false.
    /// </summary>
    private void AddUpdateMask(PipeLineMaskType type) {
      if (m_currPipeLineCtx != null) {
        m_currPipeLineCtx.AddUpdateMask((int)type);
      }
    }

    private bool CheckUpdateMask(PipeLineMaskType type) {
      if (m_currPipeLineCtx != null) {
        return m_currPipeLineCtx.IsNeedUpdate((int)type);
      }

      return false;
    }
    #endregion

    #region UIHelper方法
    /// <summary>
    /// Builds one story item and registers it and its sub-quests in the three lookup dictionaries.
    /// It must run on cleared dictionaries, since Add throws on a repeated id.
    /// </summary>
    private BranchStoryItemInfo GetBranchStoryUIInfoByConfId(ConfigDataBranchStoryQuestListInfo confInfo) {
      var branchStoryInfo = new BranchStoryItemInfo();

      branchStoryInfo.m_name = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(confInfo.NameStrKey);
      branchStoryInfo.m_category = confInfo.Category;
      branchStoryInfo.m_branchStoryConfId = confInfo.ID;
      // The background path is built from a fixed folder plus the config's file name.
      branchStoryInfo.m_bigBgPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", confInfo.BgResPath);

      branchStoryInfo.m_subQuestList = new List<BranchStorySubQuestInfo>();
      //索引 && 数量
      int index = 0;
      int realQuestCompletedCount = 0;
      foreach (var subQuestId in confInfo.QuestList) {
        var questconfInfo = ConfigDataLoader.GetConfigDataQuestInfo(subQuestId);
        var subQuestExConfInfo = ConfigDataLoader.GetConfigDataBranchStoryQuestExInfo(subQuestId);
        // A sub-quest missing from either config table is skipped, so it gets no entry and no
        // index.
        if(questconfInfo != null && subQuestExConfInfo != null) {
          var subQuestInfo = new BranchStorySubQuestInfo();
          subQuestInfo.m_index = index;
          subQuestInfo.m_name = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(questconfInfo.NameStrKey);
          subQuestInfo.m_confId = subQuestId;
          subQuestInfo.m_isComplete = LBQuest.IsQuestCompleted(subQuestId);
          subQuestInfo.m_isPuzzle = subQuestExConfInfo.IsPuzzle;
          subQuestInfo.m_completeDesc = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(subQuestExConfInfo.DescStrKey);
          subQuestInfo.m_questDesc = QuestUIHelper.QuestDescParamReplaceByTypeInfo(questconfInfo);
          subQuestInfo.m_bgResPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", subQuestExConfInfo.BgResPath);
          // The seen-animation flag is read per user, story and sub-quest.
          subQuestInfo.m_isAnimPlayed = PlayerCtx.GetLBClientCustomData().GetBranchStoryData(GetSubQuestOpenAnimShowStateKey(branchStoryInfo.m_branchStoryConfId, subQuestId));
          
          m_subQuestDict.Add(subQuestId, subQuestInfo);

          // Only real quests advance the index. Example: [puzzle, real, puzzle, real] gives
          // indices 0, 0, 1, 1 and m_allRealQuestCount 2.
          if (!subQuestInfo.m_isPuzzle) {
            index += 1;

            if (subQuestInfo.m_isComplete) {
              realQuestCompletedCount += 1;
            }
          }
          branchStoryInfo.m_subQuestList.Add(subQuestInfo);
          m_subQuestId2BranchQuestDict.Add(subQuestId, branchStoryInfo);
        }
      }


      //选中判断
      BranchStorySubQuestInfo currSubQuest;
      int currProcessIndex = 0;
      // Null means the story has not started, 0 means it is finished, and any other value is the
      // sub-quest in progress.
      int? processQuestId = LBBranchStory.GetBranchStoryCurrentQuestId(confInfo.ID, out currProcessIndex);
      if (!processQuestId.HasValue) {
        //1-未开启，可开启 2-解谜任务中 3-真任务中 4-已完成
        ConfigDataBranchStoryQuestListInfo tmpInfo;
        int tmpIndex;
        // Not started: startable stories are CanOpen, all others UnOpen.
        bool isStartable = LBBranchStory.CheckBranchStoryQuestListStartable(confInfo.ID, out tmpInfo, out tmpIndex);
        branchStoryInfo.m_state = isStartable ? BranchStoryState.CanOpen : BranchStoryState.UnOpen;
      }
      else {
        if (processQuestId.Value == 0) {
          branchStoryInfo.m_state = BranchStoryState.Complete;
        } else {
          // The id in progress must be one of the sub-quests added above, or this lookup throws.
          currSubQuest = m_subQuestDict[processQuestId.Value];
          if (currSubQuest.m_isPuzzle) {
            branchStoryInfo.m_state = BranchStoryState.PuzzleQuestProcessing;
          } else {
            branchStoryInfo.m_state = BranchStoryState.RealQuestProcessing;
          }
        }
      }
      if (processQuestId != null) {
        branchStoryInfo.m_currProcessQuestId = processQuestId.Value;
      }

      branchStoryInfo.m_completedRealQuestCount = realQuestCompletedCount;
      // index now equals the number of real sub-quests that were added.
      branchStoryInfo.m_allRealQuestCount = index;
      branchStoryInfo.m_desc = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(confInfo.DescStrKey);

      //红点
      switch (branchStoryInfo.m_state) {
        case BranchStoryState.UnOpen:
        case BranchStoryState.Complete:
          //初始化策略
          branchStoryInfo.m_redPointTip = false;
          break;
        case BranchStoryState.CanOpen:
          //初始化策略
          branchStoryInfo.m_redPointTip = true;
          break;
        // Processing stories take their red point from the red point block.
        case BranchStoryState.PuzzleQuestProcessing:
        case BranchStoryState.RealQuestProcessing:
          //初始化策略和后端记录的任意情况下，满足条件的进行红点配置
          branchStoryInfo.m_redPointTip = branchStoryInfo.m_state == BranchStoryState.CanOpen ||
            LBRedPoint.IsBranchStoryNeedRedPoint(GetCustomDataKey(branchStoryInfo.m_branchStoryConfId), branchStoryInfo.m_branchStoryConfId);
          break;
      }

      // Registered last, after the state and red point are set.
      m_branchId2BranchQuestDict.Add(confInfo.ID, branchStoryInfo);

      return branchStoryInfo;
    }


    private void UpdateBranchStoryUIInfo(BranchStoryItemInfo uiInfo) {

    }
    #endregion

    #region StoreItem相关
    /// <summary>
    /// Opens the item tip through the outer task switch; items without detail info are shown
    /// without buttons.
    /// </summary>
    protected void ShowItemSimpleInfoPanel(ItemInfo itemInfo, Vector3 pos, ItemSimpleInfoUITask.PositionType type) {
      if (itemInfo == null) {
        return;
      }
      FakeLBStoreItem item = new FakeLBStoreItem(itemInfo);
      string mode = "OnlyDetail";
      if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(item)) {
        mode = "NoButton";
      }

      RequestSwitchTask((returnIntent) => {
        m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, returnIntent, true, pos, mode, type);
        if (m_itemSimpleInfoUITask != null) {
          // Handlers left by an earlier owner are removed first, then the tip leaving for another
          // task closes this panel.
          m_itemSimpleInfoUITask.UnregisterAllEvent();
          m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
        }
      }
      );
    }

    /// <summary>
    /// Only forgets the tip task reference; the tip task itself is not stopped here.
    /// </summary>
    protected void CloseItemSimpleInfoPanel() {
      m_itemSimpleInfoUITask = null;
    }

    private void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName) {
      CloseActionPlanUIPanel();
    }

    /// <summary>
    /// Returns an empty string when the category has no config.
    /// </summary>
    private string GetCategoryName(int category) {
      var configDataBranchStoryCategory = ConfigDataLoader.GetConfigDataBranchStoryCategoryInfo(category);
      if (configDataBranchStoryCategory != null) {
        return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataBranchStoryCategory.NameStrKey);
      }
      return string.Empty;
    }
    #endregion

    #region 关闭ActionPlanUITask方法
    /// <summary>
    /// The switch is done by the subscriber of EventOnRequestSwitchTask, which passes the return
    /// intent to the callback.
    /// </summary>
    private void RequestSwitchTask(Action<UIIntent> onRequestEndAction) {
      if (EventOnRequestSwitchTask != null) {
        EventOnRequestSwitchTask(onRequestEndAction);
      }
    }

    /// <summary>
    /// Asks the owner to close the panel; nothing happens without a subscriber.
    /// </summary>
    private void CloseActionPlanUIPanel(Action eventAfterPause = null, bool isIgnoreAnim = true) {
      if(EventOnRequestBranchStoryUIClose != null) {
        this.EventOnRequestBranchStoryUIClose(eventAfterPause, isIgnoreAnim, m_isRepeatableUserGuide);
      }
    }
    #endregion

    /// <summary>
    /// Key for red point progress, such as "BranchStoryUITask#12" for story 12; the same format is
    /// used when clearing and when checking red points.
    /// </summary>
    private string GetCustomDataKey(int branchStoryId) {
      return $"{TaskName}#{branchStoryId}";
    }

    private void LeaveCurrBackground() {
      if (m_backgroundManager != null) {
        m_backgroundManager.OnLeaveBackground(BranchStoryUITask.TaskName);
      }
    }

    /// <summary>
    /// Animation keys include the game user id, so each account on a device keeps its own seen
    /// flags.
    /// </summary>
    private string GetBranchOpenAnimShowStateKey(int branchStoryId) {
      return $"{TaskName}_{PlayerCtx.m_gameUserId}_{"OpenAnimState"}_{branchStoryId}";
    }

    private string GetRealQuestOpenAnimShowStateKey(int branchStoryId) {
      return $"{TaskName}_{PlayerCtx.m_gameUserId}_{"RealQuestAnimState"}_{branchStoryId}";
    }

    private string GetSubQuestOpenAnimShowStateKey(int branchStoryId, int subQuestId) {
      return $"{TaskName}_{PlayerCtx.m_gameUserId}_{"SQuestAnimState"}_{branchStoryId}_{subQuestId}";
    }

    #region 逻辑Context
    /// <summary>
    /// Fetched from the game manager on every access, as are the three logic blocks below.
    /// </summary>
    private ProjectXPlayerContext PlayerCtx {
      get {
        return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      }
    }

    private LogicBlockBranchStoryClient LBBranchStory {
      get {
        return PlayerCtx.GetLBBranchStory() as LogicBlockBranchStoryClient;
      }
    }

    private LogicBlockQuestClient LBQuest {
      get {
        return PlayerCtx.GetLBQuest();
      }
    }

    private LogicBlockRedPointClient LBRedPoint {
      get {
        return PlayerCtx.GetLBRedPoint();
      }
    }
    #endregion

    #region UserGuide
    /// <summary>
    /// User-guide step: switches on the category toggle of the list's category group item, then
    /// reports success.
    /// </summary>
    public void OnBranchStoryFirstCategoryClick_UserGuide(Action<bool> onEnd = null) {
      var categoryGroup = m_branchStoryListCtrl.CategoryGroupItem.GetComponent<BranchStoryListCategoryGroupUIController>();
      categoryGroup.CategoryToggle.isOn = true;
      if(onEnd != null) {
        onEnd(true);
      }
    }

    /// <summary>
    /// Same action as the first-category step: turns on the category toggle and reports success.
    /// </summary>
    public void OnBranchStoryFirstCategoryFirstItemClick_UserGuide(Action<bool> onEnd = null) {
      var categoryGroup = m_branchStoryListCtrl.CategoryGroupItem.GetComponent<BranchStoryListCategoryGroupUIController>();
      categoryGroup.CategoryToggle.isOn = true;
      if (onEnd != null) {
        onEnd(true);
      }
    }
    #endregion

    /// <summary>
    /// User-guide trigger points fire only while the action plan manager shows its branch-story
    /// tab, one trigger for each of the CanOpen and the two processing states.
    /// </summary>
    protected override void PostUpdateViewBeforeClearContext() {
      base.PostUpdateViewBeforeClearContext();
      var actionPlanMgrTask = UIManager.Instance.FindUITaskWithName("ActionPlanManagerUITask", true) as ActionPlanManagerUITask;
      if (m_currSelectBranchStory != null && actionPlanMgrTask.m_currTabType == ActionPlanTabType.BranchStory) {
        if (m_currSelectBranchStory.m_state == BranchStoryState.CanOpen) {
          UserGuideUITask.ExecuteUserGuideTriggerPoint(this, EllaLio.ConfigData.UserGuideTriggerPoint.UserGuideTriggerPoint_BranchStoryPuzzleOpen);
        }
        if (m_currSelectBranchStory.m_state == BranchStoryState.PuzzleQuestProcessing) {
          UserGuideUITask.ExecuteUserGuideTriggerPoint(this, EllaLio.ConfigData.UserGuideTriggerPoint.UserGuideTriggerPoint_BranchStoryPuzzleProcessing);
        }
        if (m_currSelectBranchStory.m_state == BranchStoryState.RealQuestProcessing) {
          UserGuideUITask.ExecuteUserGuideTriggerPoint(this, EllaLio.ConfigData.UserGuideTriggerPoint.UserGuideTriggerPoint_BranchStoryPuzzleRealProcessing);
        }
      }
    }
  }
}
