/*
 * Runs the screen for the player's own production lines. It sorts the lines from the produce logic
 * block into a display order and reads the selection from the intent: blueprint, bind and freezing
 * state, assist captain and batch. From these it derives the selected line's state, loads the
 * icons it needs, and drives the left queue, the middle and right panels, and a separate 3D
 * background task. Every refresh goes through the base pipeline: a caller adds a PipeLineMaskType
 * bit plus UpdatePipeLineing and calls StartUpdatePipeLine, then UpdateDataCache and UpdateView
 * check those bits to decide what to recompute and redraw. Button events, a network notification
 * and the tick check all feed this path. Start and claim requests run as net tasks whose stop
 * callbacks refresh with NetworkAck.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI {
  /// <summary>
  /// The selection fields below hold one visit's choices. ClearSelectContext resets them together
  /// with the matching intent params, so the next pipeline cannot read an old choice back from the
  /// intent.
  /// </summary>
  public class ProduceUITask : UITaskBase {
    /// <summary>
    /// Zero means no blueprint is chosen. UpdateDataCache_UpdateSelectLineState uses this to pick
    /// Normal or PutIn for an idle line, and the cost helpers return null or 0 for it.
    /// </summary>
    protected int m_selectBlueprintId = 0; //记录当前选择蓝图的ID
    protected bool m_isBind = false; // 记录选择蓝图的是否绑定状态
    protected bool m_isFreezing = false; // 记录选择蓝图的是否不可用状态
    protected ulong m_selectCaptainId = 0; //记录当前选择搭配的大副Id
    /// <summary>
    /// Stays at 1 or more. The add handler caps it at the number of matching blueprint items owned,
    /// the reduce handler stops at 1, and ClearSelectContext puts it back to 1.
    /// </summary>
    protected int m_produceBatch = 1; // 记录生产批次
    /// <summary>
    /// Always starts false in a new instance. The day-based check in CanShowBindItemProduceTip
    /// reads the saved PlayerPrefs time, not this field.
    /// </summary>
    protected bool m_bindItemProduceNoTipCheckState = false; // 记录绑定道具生产时不再提示
    protected ItemSimpleInfoUITask m_itemSimpleInfoUiTask = null; //记录当前浮动窗口信息
    /// <summary>
    /// Recomputed on every pipeline from the selected line and m_selectBlueprintId. UpdateView
    /// switches on it to choose the background, sound and right-panel content.
    /// </summary>
    protected ProduceLineState m_currProduceLineState; // 记录进入界面看到的生产状态

    /// <summary>
    /// UpdateDataCache_GetParamInfo reads these keys from the current intent. ClearSelectContext
    /// and OnBackButtonClick write them back, so other screens can pass in a selection.
    /// </summary>
    public const string SelectBlueprintKey = "BlueprintId"; //当进入选择蓝图的状态需要传进去的参数
    public const string SelectBluePrintBindState = "SelectBluePrintBindState"; // 进入选择蓝图并携带蓝图绑定状态
    public const string SelectBluePrintFreezingState = "SelectBluePrintFreezingState"; // 进入选择蓝图并携带蓝图是否可用状态
    public const string ResetSelectProduceLineKey = "ResetSelectProduceLine"; // 是否需要重置选项
    public const string ParamKey_AssistCaptainInsId = "AssistCaptainInsId"; //副船长InsID的值
    /// <summary>
    /// Read once and then overwritten with false in UpdateDataCache_UpdateSelectLine, so the jump
    /// to an empty line happens only once per intent that sets it.
    /// </summary>
    public const string ParamKey_IsAutoSetBlueprintMode = "IsAutoSetBlueprintMode"; // 是否需要跳转到首个空的生产栏
    /// <summary>
    /// Used as a suffix after the game user id in GetPerfsKey, giving each account its own saved
    /// time in PlayerPrefs.
    /// </summary>
    public const string ParamKey_BindItemProduceTipShowTime = "BindItemProduceTipShowTime"; //绑定道具生产时提醒的时间
    // The same intent keys under the names that the blueprint store screen uses.
    public const string ParamKey_BlueprintId = SelectBlueprintKey;
    /// <summary>
    /// These aliases hold the same strings as the keys above, so a value set under either name
    /// reaches the same intent param.
    /// </summary>
    public const string ParamKey_SelectBluePrintBindState = SelectBluePrintBindState;
    public const string ParamKey_SelectBluePrintFreezingState = SelectBluePrintFreezingState;
    public const string ParamKey_ResetSelectProduceLine = ResetSelectProduceLineKey;

    /// <summary>
    /// Set when the init pipeline had to start a new background task. PostOnLoadAllResCompleted
    /// then calls the background task's redirect return.
    /// </summary>
    private bool m_isNeedRedirect = false; // 需要重定向
    /// <summary>
    /// IsLoadAllResCompleted also waits on this flag. It is set at once when a running background
    /// task is reused, or later by OnProduceBGUITaskAllResourceLoadComplete.
    /// </summary>
    protected bool m_isProduceBgTaskResLoadCompleted = false; // 生产背景资源是否加载完成
    /// <summary>
    /// Handlers that pause this task to open a child screen set this to false, so OnPause keeps the
    /// current selection. OnPause sets it back to true afterwards, so each opt-out lasts one pause.
    /// </summary>
    protected bool m_isNeedClearCacheOnPause = true; //暂停是需不需要丢掉缓存
    /// <summary>
    /// When false, UpdateDataCache_UpdateSelectLine skips snapping a null or idle selection to the
    /// first cached line once, then sets the flag back to true.
    /// </summary>
    protected bool m_isNeedAutoResetSelectProduceLine = true; // 是否自动重置选择的生产栏
    protected bool m_isAutoSetBlueprintMode = false; // 是否自动选择空的生产栏
    /// <summary>
    /// MinValue makes the first OnTick run the check at once. After that the check runs every
    /// m_checkSpanTime seconds.
    /// </summary>
    protected DateTime m_nextCheckProduceStateTime = DateTime.MinValue; // 下次检查的事件
    protected int m_checkSpanTime = 1;  // 每次检查的间隔
    protected LBProductionLine m_selectedProduceLine = null; // 记录当前选择的生产栏
    protected ProduceUIController m_mainCtrl = null; // 主UI控制器
    /// <summary>
    /// Built by UpdateDataCache_SortProduceLine in the order complete, in progress, idle. Index 0
    /// is the default selection, and CheckProduceState compares this order with the queue
    /// controllers.
    /// </summary>
    protected List<LBProductionLine> m_produceLineCache = new List<LBProductionLine>(); // 生产栏缓存
    protected ProduceThreeDBGUITask m_produceBgUITask = null; // 记录生产背景的背景UI
    /// <summary>
    /// Taken once in the constructor from the player context. All checks, cost math and the line
    /// list go through it.
    /// </summary>
    protected LogicBlockProduceClient m_lbProduce = null; // 本地代理生产

    /**@brief Layer描述对象数组, 派生类需要具体指定*/
    ZendaNex.Runtime.UI.UITaskBase.LayerDesc[] m_layerDescArray = new ZendaNex.Runtime.UI.UITaskBase.LayerDesc[] {
      new ZendaNex.Runtime.UI.UITaskBase.LayerDesc{
        // The controller descriptions below attach to this layer by the same name.
        m_layerName = "ProduceLayer",
        m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Manufacture/ProduceUIPrefab.prefab",
        m_isUILayer = true,
      },
    };

    /**@brief UIController描述对象数组, 派生类需要具体指定*/
    ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc[]{
      new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc{
        // The order of these descriptions matters: InitAllUIControllers maps controller slots 0 to
        // 5 to the main, queue, material, state, captain and background controllers by position.
        m_attachLayerName = "ProduceLayer",
        m_attachPath = "ProduceUIPrefab",
        m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName(
        "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceUIController"),
        m_ctrlName = "ProduceUIController",
      },
      new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc{
        m_attachLayerName = "ProduceLayer",
        m_attachPath = "ProduceUIPrefab/Margin/ProduceItemListPanel",
        m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName(
        "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceQueueUIController"),
        m_ctrlName = "ProduceQueueUICtrl",
      },
      new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc{
        m_attachLayerName = "ProduceLayer",
        m_attachPath = "ProduceUIPrefab/DrawingAndMaterialsPanel",
        m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName(
        "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceMaterialCostInfoUIController"),
        m_ctrlName = "ProduceMaterialCostInfoUICtrl",
      },
      new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc{
        m_attachLayerName = "ProduceLayer",
        m_attachPath = "ProduceUIPrefab/Margin/CaptainProduceStatePanel/ProduceStatePanel",
        m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName(
        "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceStateInfoUIController"),
        m_ctrlName = "ProduceStateInfoUICtrl",
      },
      new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc{
        m_attachLayerName = "ProduceLayer",
        m_attachPath = "ProduceUIPrefab/Margin/CaptainProduceStatePanel/AssignCaptainPanel",
        m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName(
        "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceSupCaptionUIController"),
        m_ctrlName = "ProduceSupCaptionUICtrl",
      },
      new ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc{
        m_attachLayerName = "ProduceLayer",
        m_attachPath = "ProduceUIPrefab/BGImages",
        m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName(
        "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProduceBGUIController"),
        m_ctrlName = "ProduceBGUICtrl",
      },
    };

    /// <summary>
    /// StartProduceUITaskForNotForceGuide uses this name as the target of the intent it builds.
    /// </summary>
    public const string TaskName = "ProduceUITask"; // 生产UI的任务名称
    /// <summary>
    /// True only while a non-forced guide run is active. It is set from the intent on init or
    /// resume and cleared by ResetGuideState.
    /// </summary>
    private bool m_isDuringNotForceUserGuide = false; // 判断当前是否是非强制功能引导状态
    private StoreItemType m_guideItemType; // 记录引导道具的类型
    private int m_guideItemConfigData; // 记录引导道具的ID
    private GuideState m_currGuideState = GuideState.None; // 记录当前引导状态
    /// <summary>
    /// Only StartProduceUITaskForNotForceGuide writes these keys. UpdateDataCache_NotForceUserGuide
    /// reads them once and overwrites them.
    /// </summary>
    private const string ParamKey_IsRepeatUserGuide = "IsInRepeatUserGuide"; // 判断当前引导是否是重复引导
    private const string ParamKey_GuideItemType = "ItemType"; // 记录引导道具的类型key
    private const string ParamKey_GuideItemConfig = "ItemConfig"; // 记录引导道具的类型ID

    /// <summary>
    /// Steps run from Start to ChooseEmptyProduceLine (only when the selected line is not in the
    /// Normal state) to ChooseBlueprint, then back to None. GetNextGuideState holds the rules.
    /// </summary>
    enum GuideState {
      None = 0,
      Start = 1,
      ChooseEmptyProduceLine = 2,
      ChooseBlueprint = 3,
    }

    /// <summary>
    /// Bits recorded in the pipeline context. UpdatePipeLineing works as a busy mark: every trigger
    /// in this class except StartProduce's missing-item path skips starting a pipeline while it is
    /// set.
    /// </summary>
    public enum PipeLineMaskType {
      UpdatePipeLineing = 1, // 更新管道中
      Init = 2, // 初始化
      Resume = 3, // 恢复中
      BlueprintChanged = 4, // 蓝图改变
      ProduceProgressChange = 5, // 生产进度改变
      ProduceLineCountAdd = 6, // 生产线数量改变
      ItemSelected = 7, // 选择道具
      NetworkAck = 8, // 网络协议
      ProduceCountAdd = 9, // 添加生产批次
      ItemComplete = 10, // 生产完成
      CaptainChanged = 11, // 船长改变
    }

    /*****************方法*************************/
    public ProduceUITask(string name) : base(name) {
      // The cast with as gives null if the player context returns another produce type.
      m_lbProduce = (PlayerCtx.GetLBProduce() as EllaLio.ProjectX.Common.Client.LogicBlockProduceClient);
    }

    protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd) {
      // The context is stored before masks are added, because UpdateDataCache and UpdateView read
      // m_currPipeLineCtx for the Init bit during this pipeline.
      m_currPipeLineCtx = GetPipeLineCtx();

      m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.Init);
      m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
      return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
    }

    protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd) {

      // Restores what OnPause undid: the layer goes back on the stack, the line-add notification
      // is subscribed again, and the paused background task is resumed out of panel mode.
      InitLayerStateOnResume();
      RegisterNetEvent();

      if (m_produceBgUITask != null) {
        if (m_produceBgUITask.CurrIntent != null) {
          m_produceBgUITask.CurrIntent.SetParam("PanelUIMode", false);
        }
        m_produceBgUITask.Resume(null, null);
      }

      m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.Resume);
      m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
      return base.OnResume(intent, onPipelineEnd);
    }

    protected override void OnPause() {
      UnRegisterNetEvent();
      // The selection is cleared only for an idle line and only when no handler opted out. A line
      // that is producing or complete keeps its context.
      if (m_isNeedClearCacheOnPause && m_selectedProduceLine.IsIdle()) {
        ClearSelectContext();
      }
      m_isNeedClearCacheOnPause = true;
      StopSound4ProduceUI();
      base.OnPause();
    }

    protected override void OnStop() {
      // PlayerCtx can be null at shutdown, so unsubscribing is skipped then. The background task
      // is stopped together with this screen.
      if (PlayerCtx != null) {
        UnRegisterNetEvent();
      }
      if (m_produceBgUITask != null) {
        m_produceBgUITask.Stop();
      }
      StopSound4ProduceUI();
      base.OnStop();
    }

    /// <summary>
    /// 把当前UI所有的UI控制器（UIController）全部挂载整个UI上并进行创建出来，然后把它们放在List里面
    /// </summary>
    protected override void InitAllUIControllers() {
      base.InitAllUIControllers();

      // Setup runs only when the base created exactly one controller per description, since the
      // slots below are taken by position.
      if (m_uiCtrlArray != null && m_uiCtrlArray.Length == m_uiCtrlDescArray.Length) {
        m_mainCtrl = m_uiCtrlArray[0] as ProduceUIController;
        m_mainCtrl.ProduceQueueCtrl = m_uiCtrlArray[1] as ProduceQueueUIController;
        m_mainCtrl.ProduceMaterialCostCtrl = m_uiCtrlArray[2] as ProduceMaterialCostInfoUIController;
        m_mainCtrl.ProduceStateCtrl = m_uiCtrlArray[3] as ProduceStateInfoUIController;
        m_mainCtrl.ProduceSupCaptainCtrl = m_uiCtrlArray[4] as ProduceSupCaptionUIController;
        m_mainCtrl.ProduceBGUICtrl = m_uiCtrlArray[5] as ProduceBGUIController;

        // 初始化面板
        m_mainCtrl.InitPanelState(false);
        // 初始化队列UI
        m_mainCtrl.ProduceQueueCtrl.InitForSelfProduceMode();
        // 设置绑定道具时不再提示的状态
        m_mainCtrl.SetNoTipCheckState(m_bindItemProduceNoTipCheckState);
        // 点击事件
        RegisterUIEvent();
        // 网络事件
        RegisterNetEvent();
      }
    }

    /// <summary>
    /// Returning true makes every pipeline rebuild the cache, including the light tick and count
    /// refreshes.
    /// </summary>
    protected override bool IsNeedUpdateDataCache() {
      return true;
    }

    /// <summary>
    /// Order matters. Sorting comes first so the selection step can fall back to
    /// m_produceLineCache[0], intent params are read before the selection step uses them, and the
    /// selection is settled before the background task is chosen. The line state is derived last
    /// because it depends on all of these.
    /// </summary>
    protected override void UpdateDataCache() {
      UpdateDataCache_SortProduceLine();
      UpdateDataCache_GetParamInfo();
      UpdateDataCache_UpdateSelectLine();
      UpdateDataCache_InitStartBGTask();
      UpdateDataCache_UpdateSelectLineState();
      // 新手引导
      UpdateDataCache_NotForceUserGuide();
    }

    public void UpdateDataCache_SortProduceLine() {
      m_produceLineCache.Clear();
      // 获取生产栏信息
      List<LBProductionLine> orignalProduceLineCacheList = m_lbProduce.GetProductionLineList();
      List<LBProductionLine> completeProduceLineCacheList = new List<LBProductionLine>();
      List<LBProductionLine> unCompleteProduceLineCacheList = new List<LBProductionLine>();
      List<LBProductionLine> idleProduceLineCacheList = new List<LBProductionLine>();
      DateTime now = PlayerCtx.GetCurrServerTime();
      foreach (var productionLine in orignalProduceLineCacheList) {
        if (productionLine.IsIdle()) {
          idleProduceLineCacheList.Add(productionLine);
        }
        else if (productionLine.IsProductionComplete(now)) {
          completeProduceLineCacheList.Add(productionLine);
        }
        else if (productionLine.IsProducting(now)) {
          unCompleteProduceLineCacheList.Add(productionLine);
        }
      }
      // 空闲的生产栏按序号排序
      idleProduceLineCacheList.Sort(delegate (LBProductionLine a, LBProductionLine b) {
        if (a.GetIndex() == b.GetIndex()) {
          return 0;
        }
        return a.GetIndex() < b.GetIndex() ? -1 : 1;
      });
      // 把生产剩下时间最短的生产栏放前面
      unCompleteProduceLineCacheList.Sort(delegate (LBProductionLine a, LBProductionLine b) {
        float aProcess = CommonUIUtil.GetProduceProcess(a.GetStartTime(), a.GetEndTime(), 0);
        float bProcess = CommonUIUtil.GetProduceProcess(b.GetStartTime(), b.GetEndTime(), 0);
        if (aProcess == bProcess) {
          return 0;
        }
        return aProcess > bProcess ? -1 : 1;
      });
      // 把生产完成的生产栏排前面, 以生产时间为第二排序条件
      completeProduceLineCacheList.Sort(delegate (LBProductionLine a, LBProductionLine b) {
        if (a.GetStartTime() == b.GetStartTime()) {
          return 0;
        }
        return a.GetStartTime() < b.GetStartTime() ? -1 : 1;
      });
      // 缓存顺序为：生产完成的 > 生产剩下时间最短的 > 空闲中的
      m_produceLineCache.AddRange(completeProduceLineCacheList);
      m_produceLineCache.AddRange(unCompleteProduceLineCacheList);
      m_produceLineCache.AddRange(idleProduceLineCacheList);
    }

    /// <summary>
    /// Runs only when the middle and right panels will redraw. A zero blueprint id in the intent
    /// leaves the current choice alone. A different non-zero id adds BlueprintChanged within this
    /// same pipeline, which UpdateView later checks for the PutIn background. The casts expect
    /// boxed int, bool and ulong values; another boxed type throws InvalidCastException.
    /// </summary>
    public void UpdateDataCache_GetParamInfo() {
      if (IsNeedUpdateMidAndRightUI()) {
        UIIntentCustom intent = m_currIntent as UIIntentCustom;
        if (intent != null) {
          object paramObj;
          // 获取蓝图ID
          if (intent.TryGetParam(SelectBlueprintKey, out paramObj)) {
            int selectBlueprintId = (int)paramObj;
            if (selectBlueprintId != 0) {
              if (m_selectBlueprintId != (int)paramObj) {
                m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.BlueprintChanged);
              }
              m_selectBlueprintId = (int)paramObj;
            }
          }
          // 获取蓝图的绑定状态
          if (intent.TryGetParam(SelectBluePrintBindState, out paramObj)) {
            m_isBind = (bool)paramObj;
          }
          // 获取蓝图的不可用状态
          if (intent.TryGetParam(SelectBluePrintFreezingState, out paramObj)) {
            m_isFreezing = (bool)paramObj;
          }
          // 获取搭配的大副Id
          if (intent.TryGetParam(ParamKey_AssistCaptainInsId, out paramObj)) {
            m_selectCaptainId = (ulong)paramObj;
          }
          // 获取是否重置选项
          if (intent.TryGetParam(ResetSelectProduceLineKey, out paramObj)) {
            m_isNeedAutoResetSelectProduceLine = (bool)paramObj;
          }
        }
      }
    }

    /// <summary>
    /// Runs only on Init, Resume or NetworkAck. A missing or idle selection falls back to the first
    /// cached line unless a reset was turned off for this pass. In auto mode the scan takes the
    /// first idle line, which is the lowest-index free slot because idle lines come last.
    /// </summary>
    protected void UpdateDataCache_UpdateSelectLine() {
      if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume)
        || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init)
        || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.NetworkAck)) {
        // 获取是否打开蓝图筛选状态
        UIIntentCustom intent = m_currIntent as UIIntentCustom;
        object paramObj;
        if (intent.TryGetParam(ParamKey_IsAutoSetBlueprintMode, out paramObj)) {
          m_isAutoSetBlueprintMode = (bool)paramObj;
          intent.SetParam(ParamKey_IsAutoSetBlueprintMode, false);
        }

        // 选择的生产线的状态
        if (m_selectedProduceLine == null || m_selectedProduceLine.IsIdle()) {
          if (m_isNeedAutoResetSelectProduceLine && m_produceLineCache.Count > 0) {
            m_selectedProduceLine = m_produceLineCache[0]; // 重置默认位置
          }
          else {
            m_isNeedAutoResetSelectProduceLine = true; // 重置
          }
        }
        if (m_isAutoSetBlueprintMode) {
          m_isAutoSetBlueprintMode = false; // 重置自动选择生产状态
                                            // 选择一个空的生产线
          foreach (var productLine in m_produceLineCache) {
            if (productLine.IsIdle()) {
              m_selectedProduceLine = productLine;
              break;
            }
          }

          // 说明当前处于不可选中状态
          if (!m_selectedProduceLine.IsIdle()) {
            m_selectBlueprintId = 0;
            m_selectCaptainId = 0;
            m_isBind = false;
            m_isFreezing = false;
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_ProduceLineFull));
          }
        }
      }
    }

    /// <summary>
    /// Runs only on the init pipeline. A missing, stopped or uninitialized background task is
    /// replaced by a new one that reports back through OnProduceBGUITaskAllResourceLoadComplete. A
    /// running task is resumed and counted as loaded at once.
    /// </summary>
    protected void UpdateDataCache_InitStartBGTask() {
      if (m_currPipeLineCtx.m_isInitPipeLine) {
        m_produceBgUITask = ZendaNex.Runtime.UI.UIManager.Instance.FindUITaskWithName("ProduceThreeDBGUITask", true) as ProduceThreeDBGUITask;
        if (m_produceBgUITask == null || m_produceBgUITask.State == Task.TaskState.Stopped || !m_produceBgUITask.IsInitEnd4SelfProduce()) {
          m_isNeedRedirect = true;
          if (m_selectedProduceLine != null && !m_selectedProduceLine.IsIdle()) {
            ProduceLineState state = ProduceLineState.Producing;
            // The state comes from the selected line, while the blueprint passed in the next call
            // is that of the first cached line.
            if (m_selectedProduceLine.IsProductionComplete(PlayerCtx.GetCurrServerTime())) {      // 已经完成生产
              state = ProduceLineState.ProduceComplete;
            }
            m_produceBgUITask = ProduceThreeDBGUITask.StartProduce3DBackgroundUITask(state, m_produceLineCache[0].GetBlueprintId(), false, OnProduceBGUITaskAllResourceLoadComplete); // 开启生产背景UI
          }
          else {
            m_produceBgUITask = ProduceThreeDBGUITask.StartProduce3DBackgroundUITask(ProduceLineState.Normal, 0, false, OnProduceBGUITaskAllResourceLoadComplete); // 开启生产背景UI
          }
        }
        else {
          m_isNeedRedirect = false;
          m_isProduceBgTaskResLoadCompleted = true;
          if (m_produceBgUITask.CurrIntent != null) {
            m_produceBgUITask.CurrIntent.SetParam("PanelUIMode", false);
          }
          m_produceBgUITask.Resume(null, null);
        }
      }
    }

    /// <summary>
    /// Mapping: an idle line with no blueprint is Normal, an idle line with a chosen blueprint is
    /// PutIn, a finished line is ProduceComplete, and any other busy line is Producing. Example: an
    /// idle line with blueprint 1001 selected gives PutIn.
    /// </summary>
    protected void UpdateDataCache_UpdateSelectLineState() {
      if (m_selectedProduceLine != null) {
        if (m_selectedProduceLine.IsIdle()) {
          if (m_selectBlueprintId == 0) {
            m_currProduceLineState = ProduceLineState.Normal;
          }
          else {
            m_currProduceLineState = ProduceLineState.PutIn;
          }
        }
        else if (m_selectedProduceLine.IsProductionComplete(PlayerCtx.GetCurrServerTime())) {
          m_currProduceLineState = ProduceLineState.ProduceComplete;
        }
        else {
          m_currProduceLineState = ProduceLineState.Producing;
        }
      }
      else {
        m_currProduceLineState = ProduceLineState.Normal;
      }
    }

    protected override bool IsNeedLoadDynamicRes() {
      return true;
    }

    /// <summary>
    /// Loading counts as done only when this task's resources and the background task's resources
    /// are both ready.
    /// </summary>
    protected override bool IsLoadAllResCompleted() {
      return base.IsLoadAllResCompleted() && m_isProduceBgTaskResLoadCompleted;
    }

    /// <summary>
    /// For each cached line with a blueprint, collects the product, material and blueprint icons.
    /// For each line with a working captain, collects the head, profession and rank icons. The
    /// selected blueprint and captain are handled the same way, then the helper appends common
    /// floating-window icons. Only the profession and rank paths are checked for duplicates.
    /// </summary>
    protected override List<string> CollectAllDynamicResForLoad() {
      List<string> resPathList = new List<string>();

      //在生产队列缓存里面的蓝图材料图标和任务图标加进去
      if (m_produceLineCache != null && m_produceLineCache.Count > 0) {
        foreach (LBProductionLine temp in m_produceLineCache) {
          if (temp.GetBlueprintId() != 0) {
            var blueprintConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(temp.GetBlueprintId());
            var productItemConfigInfo = ClientStoreItemBaseHelper.GetItemConfigData(blueprintConfigInfo.ProductType, blueprintConfigInfo.ProductId);
            string productIconSpritePath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(blueprintConfigInfo.ProductType,
              productItemConfigInfo);
            if (!string.IsNullOrEmpty(productIconSpritePath)) {
              resPathList.Add(productIconSpritePath);
            }

            // 蓝图的各个材料对应的图标
            foreach (CostInfo temp2 in temp.GetCostInfoList()) {
              if (temp2.CostType == CostType.CostType_Item) {
                var tempItemConfigInfo = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)temp2.P1, temp2.P2);
                string tempMaterialIconSpritePath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo((StoreItemType)temp2.P1, tempItemConfigInfo);
                if (!string.IsNullOrEmpty(tempMaterialIconSpritePath)) {
                  resPathList.Add(tempMaterialIconSpritePath);
                }
              }
            }

            // 蓝图的图标
            string blueprintIconSpritePath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_ProduceBlueprint,
              blueprintConfigInfo);
            if (!string.IsNullOrEmpty(blueprintIconSpritePath)) {
              resPathList.Add(blueprintIconSpritePath);
            }
          }

          //船长头像图标
          if (temp.GetWorkingCaptainInstanceId() != 0) {
            LBStaticHiredCaptain tempCaptain = PlayerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(temp.GetWorkingCaptainInstanceId());
            int talkerResId = tempCaptain.GetResId();
            var talkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(talkerResId);
            string captainHeadIconSpritePath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkerResInfo.ResPath);
            if (!string.IsNullOrEmpty(captainHeadIconSpritePath)) {
              resPathList.Add(captainHeadIconSpritePath);
            }

            //职业图标
            string npcProfessionIconResPath = NpcUIHelper.GetNpcProfessionIconResPath(tempCaptain.GetProfession());
            // Captains often share a profession or rank, so these two paths are added only once
            // each.
            if (!string.IsNullOrEmpty(npcProfessionIconResPath) && !resPathList.Contains(npcProfessionIconResPath)) {
              resPathList.Add(npcProfessionIconResPath);
            }

            //军衔图标
            string subRankIconPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(tempCaptain.GetSubRank());
            if (!string.IsNullOrEmpty(subRankIconPath) && !resPathList.Contains(subRankIconPath)) {
              resPathList.Add(subRankIconPath);
            }
          }
        }

        //筛选的蓝图，蓝图的材料图标，和生产任务的头像图标加进去
        if (m_selectBlueprintId != 0) {
          var blueprintConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(m_selectBlueprintId);
          var productItemConfigInfo = ClientStoreItemBaseHelper.GetItemConfigData(blueprintConfigInfo.ProductType, blueprintConfigInfo.ProductId);
          string productIconSpritePath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(blueprintConfigInfo.ProductType,
            productItemConfigInfo);
          if (!string.IsNullOrEmpty(productIconSpritePath)) {
            resPathList.Add(productIconSpritePath);
          }

          // 蓝图的各个材料对应的图标
          foreach (CostInfo temp2 in blueprintConfigInfo.CostList) {
            if (temp2.CostType == CostType.CostType_Item) {
              var tempItemConfigInfo = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)temp2.P1, temp2.P2);
              string tempMaterialIconSpritePath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo((StoreItemType)temp2.P1, tempItemConfigInfo);
              if (!string.IsNullOrEmpty(tempMaterialIconSpritePath)) {
                resPathList.Add(tempMaterialIconSpritePath);
              }
            }
          }

          // 蓝图的图标
          string blueprintIconSpritePath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(StoreItemType.StoreItemType_ProduceBlueprint,
            blueprintConfigInfo);
          if (!string.IsNullOrEmpty(blueprintIconSpritePath)) {
            resPathList.Add(blueprintIconSpritePath);
          }
        }

        //生产任务的头像图标
        if (m_selectCaptainId != 0) {
          LBStaticHiredCaptain tempCaptain = PlayerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(m_selectCaptainId);
          int talkerResId = tempCaptain.GetResId();
          var talkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(talkerResId);
          string captainHeadIconSpritePath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkerResInfo.ResPath);
          if (!string.IsNullOrEmpty(captainHeadIconSpritePath)) {
            resPathList.Add(captainHeadIconSpritePath);
          }

          //职业图标
          string npcProfessionIconResPath = NpcUIHelper.GetNpcProfessionIconResPath(tempCaptain.GetProfession());
          if (!string.IsNullOrEmpty(npcProfessionIconResPath) && !resPathList.Contains(npcProfessionIconResPath)) {
            resPathList.Add(npcProfessionIconResPath);
          }

          //军衔图标
          string subRankIconPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(tempCaptain.GetSubRank());
          if (!string.IsNullOrEmpty(subRankIconPath) && !resPathList.Contains(subRankIconPath)) {
            resPathList.Add(subRankIconPath);
          }
        }
      }

      // 浮动窗口里面的图标
      StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
      return resPathList;
    }

    protected override void PostOnLoadAllResCompleted() {
      // Only a freshly started background task on the init pipeline needs the redirect return,
      // signalled by m_isNeedRedirect.
      if (m_currPipeLineCtx.m_isInitPipeLine && m_produceBgUITask != null && m_isNeedRedirect) {
        m_produceBgUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
      }
      // The main layer is raised first, then a running floating info window is raised above it so
      // it stays visible.
      SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
      if (m_itemSimpleInfoUiTask != null && m_itemSimpleInfoUiTask.State == Task.TaskState.Running) {
        m_itemSimpleInfoUiTask.BringToTop();
      }

      base.PostOnLoadAllResCompleted();
    }

    /// 主UI界面状态
    /// 1） 进入界面可能性
    ///                 选择蓝图界面状态
    ///                 生产界面状态
    ///                 加载进来是生产完成界面状态
    /// 2） 点击生产栏进行的一些操作
    protected override void UpdateView() {
      // 1 更新顶部章节栏
      SetSystemDescriptionButtonState();
      // 2 更新左边生产工厂状态
      if (IsNeedUpdateProduceQueueUI()) {
        m_mainCtrl.ProduceQueueCtrl.UpdateProduceQueueInfoForSelf(m_produceLineCache, m_dynamicResCacheDict);
        m_mainCtrl.ProduceQueueCtrl.AutoCalibrationButtonSelectedForSelf(m_selectedProduceLine);
      }

      #region 更新右边UI信息
      // The right side switches on the state derived in UpdateDataCache_UpdateSelectLineState. In
      // the Normal state the panels, captain slot, background and material view are all reset and
      // sounds are stopped.
      if (IsNeedUpdateMidAndRightUI()) {
        // 根据规划生产线状态
        switch (m_currProduceLineState) {
          #region 空闲状态，进入了啥也没选择
          case ProduceLineState.Normal: {
            // 2.1.1 当前状态是生产UI静止状态，清楚材料视图
            m_mainCtrl.ProduceStateCtrl.SetToNotSelectedStateForSelf();
            // 2.1.2 设置辅助船长状态
            m_mainCtrl.ProduceSupCaptainCtrl.SetToNormalState();
            // 2.1.3 设置背景为静态界面
            m_mainCtrl.ProduceBGUICtrl.SetBGState(ProduceLineState.Normal);
            // 2.1.5 设置3D背景也静止
            if (m_produceBgUITask != null) {
              m_produceBgUITask.UpdateThreeDBGModelView(ProduceLineState.Normal, 0);
            }

            // 2.1.4 清空材料视图
            m_mainCtrl.ProduceMaterialCostCtrl.UpdateMaterialCostInfo(ProduceLineState.Normal, m_dynamicResCacheDict, 0,
              null, null, 0, true);
            // 2.1.5 播放声音
            StopSound4ProduceUI();
            break;
          }
          #endregion 空闲状态，进入了啥也没选择
          #region 放入蓝图状态和生产完成状态
          case ProduceLineState.PutIn: {
            // 2.1.1 设置背景为蓝图放入状态
            if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume)
              && m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.BlueprintChanged)) {
              m_mainCtrl.ProduceBGUICtrl.SetBGState(ProduceLineState.PutIn);
              if (m_produceBgUITask != null) {
                m_produceBgUITask.UpdateThreeDBGModelView(ProduceLineState.PutIn, m_selectBlueprintId); // 设置到背景的船底部
              }
            }

            // 2.1.2 播放声音
            PlaySoundForProduceUI(LogicalSoundResTableID.LogicalSoundResTableID_Produce_PutInPrint);
            break;
          }
          case ProduceLineState.Producing: {
            m_mainCtrl.ProduceBGUICtrl.SetBGState(ProduceLineState.Producing);
            if (m_produceBgUITask != null) {
              m_produceBgUITask.UpdateThreeDBGModelView(ProduceLineState.Producing, m_selectedProduceLine.GetBlueprintId());
            }

            // 2.3.2 播放声音
            if ((m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init)
              || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume)
              || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemSelected))) {
              PlaySoundForProduceUI(LogicalSoundResTableID.LogicalSoundResTableID_Produce_ProducingOnEnterUI);
            }
            break;
          }
          case ProduceLineState.ProduceComplete: {
            m_mainCtrl.ProduceBGUICtrl.SetBGState(ProduceLineState.ProduceComplete);
            if (m_produceBgUITask != null) {
              m_produceBgUITask.UpdateThreeDBGModelView(ProduceLineState.ProduceComplete, m_selectedProduceLine.GetBlueprintId());
            }
            // 2.2.2 播放声音
            StopSound4ProduceUI();
            break;
          }
          #endregion 蓝图放入状态和生产完成状态

          default:
            break;
        }
        #region  设置蓝图放入界面和生产界面右边UI状态
        // 2.2.1 设置右边状态
        if (m_currProduceLineState != ProduceLineState.Normal) {
          // 材料栏属性, 就算是生产栏没有蓝图，也需要显示已经放入的蓝图
          m_mainCtrl.ProduceStateCtrl.SetToNormalState();
          // A line that is producing or complete shows its own blueprint, while PutIn shows the
          // blueprint chosen for the idle line.
          int productBlueprintId = m_currProduceLineState == ProduceLineState.PutIn ?
            m_selectBlueprintId : m_selectedProduceLine.GetBlueprintId();
          // 计算实际的材料消耗 : 货币币材料
          List<CostInfo> materialCostList = GetProduceRealMaterialAndCurrencyCost(productBlueprintId, 0, m_produceBatch);
          // 计算实际的材料消耗 : 时间
          int timeCost = GetProduceRealTimeCost(productBlueprintId, 0, m_produceBatch);
          // 设置底部右边状态
          List<CostInfo> stateCostList = null;
          int bluePrintNum = 0;
          if (m_currProduceLineState == ProduceLineState.PutIn) {
            stateCostList = GetProduceRealMaterialAndCurrencyCost(m_selectBlueprintId, m_selectCaptainId, m_produceBatch);
            bluePrintNum = m_produceBatch;
          }
          else {
            stateCostList = m_selectedProduceLine.GetCostInfoList();
            bluePrintNum = m_selectedProduceLine.GetBlueprintCount();
          }
          m_mainCtrl.ProduceMaterialCostCtrl.UpdateMaterialCostInfo(m_currProduceLineState, m_dynamicResCacheDict, productBlueprintId,
          materialCostList, stateCostList, bluePrintNum, true);

          // 显示状态
          int realTimeCost = GetProduceRealTimeCost(m_selectBlueprintId, m_selectCaptainId, m_produceBatch);
          m_mainCtrl.ProduceStateCtrl.UpdateCompleteStateInfoForSelfProduce(m_currProduceLineState, m_selectedProduceLine,
          m_selectBlueprintId, m_isBind, m_isFreezing, bluePrintNum, materialCostList, stateCostList, timeCost, realTimeCost);
          // 设置右边辅助船长状态
          bool isNoHill = TechUpgradeChooseCaptainUITask.HasCanUsedCaptain();
          m_mainCtrl.ProduceSupCaptainCtrl.UpdateSupCaptionInfo(m_selectedProduceLine,
          m_selectBlueprintId, m_selectCaptainId, isNoHill, bluePrintNum, m_dynamicResCacheDict);
        }
        #endregion
      }
      #endregion

      // The bind money display is refreshed on every pipeline, whatever mask started it.
      m_mainCtrl.UpdateCurrencyInfo(PlayerCtx.GetLBCharacter().GetBindMoney(), false);
      // 3 播放过渡动画
      if (m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume) || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init)) {
        UIPlayingEffectInfo mainPanelShowPlayingEffectInfo = CreateMainPanelPlayeingEffectInfo(true, false, true);
        //将所有的动效添加成为一个打开界面的处理流程
        CommonUIStateEffectProcess openStateProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
        mainPanelShowPlayingEffectInfo);
        PlayUIProcess(openStateProcess, true, (UIProcess process, bool isCompleted) => {
          // 只在这里调用触发引导点的接口，因为进入这个界面的方式可能会有多种
          UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterProduceUI);
          if(m_isDuringNotForceUserGuide) {
            TryStartNotForceGuide();
          }
        }, false);
      }
    }

    /// <summary>
    /// 帧检查生产状态
    ///     --》是否需要从新排序一下
    ///     --》是否有新的生产栏添加
    /// </summary>
    protected override void OnTick() {
      // Once per m_checkSpanTime seconds (1 by default) it checks whether the displayed order is
      // stale and, if no pipeline is running, refreshes with ProduceProgressChange. The next check
      // time is advanced in both cases.
      base.OnTick();

      if (m_nextCheckProduceStateTime < Timer.m_currTime) {
        if (CheckProduceState()) {
          if (!m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.UpdatePipeLineing)) {
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.ProduceProgressChange);
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
            StartUpdatePipeLine(null, false, false, true, null);
          }
        }

        m_nextCheckProduceStateTime = Timer.m_currTime.AddSeconds(m_checkSpanTime);
      }
    }

    protected void OnProductionLineAddNtf(int produceLineCount) {
      // A new line from the server only needs the list re-read, and
      // UpdateDataCache_SortProduceLine does that on this pipeline.
      if (!m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.UpdatePipeLineing)) {
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.ProduceLineCountAdd);
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
        StartUpdatePipeLine(null, false, false, true, null);
      }
    }

    protected void OnBackButtonClick() {
      // 隐藏主面板，播放动画
      Debug.Log("ProduceUITask::OnBackButtonClick");
      // The close animation runs first, then this task and the background task are paused. A
      // return to the blueprint store clears that screen's blueprint and bind params, and an error
      // is logged if the previous task cannot be returned to.
      UIPlayingEffectInfo mainPanelClosePlayingEffectInfo = CreateMainPanelPlayeingEffectInfo(false, false, true);
      CommonUIStateEffectProcess closeStateProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
        mainPanelClosePlayingEffectInfo);
      PlayUIProcess(closeStateProcess, true, (UIProcess process, bool isCompleted) => {
        Pause();

        if (m_produceBgUITask != null) {
          m_produceBgUITask.Pause();
        }
        UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
        if (intent != null) {
          UIIntentCustom prevIntent = intent.PrevTaskIntent as UIIntentCustom;
          if (prevIntent != null && prevIntent.TargetTaskName == "ProduceItemStoreUITask") {
            prevIntent.SetParam(SelectBlueprintKey, 0);
            prevIntent.SetParam(SelectBluePrintBindState, false);
          }
          UITaskBase uiTask = UIManager.Instance.ReturnUITask(intent.PrevTaskIntent, null);
          if (uiTask == null) {
            Debug.LogError("ProduceUITask::OnBackButtonClick::Return To " + intent.PrevTaskIntent.TargetTaskName + " Fail !");
          }
        }
      }, false);
    }

    /// <summary>
    ///  查看蓝图详情
    ///  蓝图是否存在
    /// </summary>
    public void OnWatchButtonClick() {
      Debug.Log("ProduceUITask::OnWatchButtonClick");
      // Needs a blueprint either chosen or already on the line. The detail screen shows the
      // blueprint's product item, not the blueprint itself, and the pause keeps the selection for
      // the return.
      if (m_selectBlueprintId == 0 && m_selectedProduceLine.GetBlueprintId() == 0) {
        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_PleaseChooseBlueprintFirst));
        return;
      }
      // 隐藏UI面板
      m_isNeedClearCacheOnPause = false;
      Pause();
      // 获取现在的蓝图ID
      int blueprintId = 0;
      if (m_selectedProduceLine.IsIdle()) {
        blueprintId = m_selectBlueprintId;
      }
      else {
        blueprintId = m_selectedProduceLine.GetBlueprintId();
      }
      // 获取到蓝图产品的FakeStorItem，打开物品详情面板
      var blueprintInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(blueprintId);
      ItemInfo tempInfo = new ItemInfo() {
        m_configId = blueprintInfo.ProductId,
        m_type = blueprintInfo.ProductType,
      };
      FakeLBStoreItem item = new FakeLBStoreItem(tempInfo);
      ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(item, CurrentIntent, CreateProduceBGUIBackgroupManager(), true);
    }

    /// <summary>
    /// 选中大副
    /// 船长改变
    /// </summary>
    protected void OnCaptainPanelClick(LBProductionLine produceLine) {
      Debug.Log("ProduceUITask::OnCaptainPanelClick");
      // On an idle line, a blueprint must be chosen and at least one captain must give a bonus;
      // only then is the chooser opened with the blueprint and batch. On a busy line without a
      // captain a tip is shown, and a busy line with a captain does nothing.
      if (m_selectedProduceLine.IsIdle()) {
        // 空闲状态还没有选择蓝图还没有开始生产时先选择蓝图
        if (m_selectBlueprintId == 0) {
          TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_PleaseChooseBlueprintFirst));
        }
        else {                          // 选择了蓝图，还没有生产，那么就是可以选择非0 大副
          // 获取当前增幅最多的生产大副
          ulong maxEffectCaptain = TechUpgradeChooseCaptainUITask.GetMaxEffectCaptainForProduce(m_selectBlueprintId);
          if (maxEffectCaptain == 0) {
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_HasNoCaptain));
            return;
          }
          // 隐藏主体UI
          m_isNeedClearCacheOnPause = false;
          Pause();
          TechUpgradeChooseCaptainUITask task =
            TechUpgradeChooseCaptainUITask.StartChooseCaptainUITaskInProduceUITask(m_selectBlueprintId, m_produceBatch, this.m_currIntent);
          if (task == null) {
            Debug.LogError("ProduceUITask::OnBackButtonClick::Start TechUpgradeChooseCaptainUITask Fail !");
          }
        }
      }
      else if (m_selectedProduceLine.GetWorkingCaptainInstanceId() == 0) {
        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_CannotChooseSupCaptain));
      }
    }

    /// <summary>
    ///  移除船长按钮
    /// </summary>
    protected void OnRemoveCaptainButtonClick() {
      // The intent param is cleared too, otherwise the next UpdateDataCache_GetParamInfo would
      // restore the old captain from it.
      m_selectCaptainId = 0;
      UIIntentCustom intent = m_currIntent as UIIntentCustom;
      if (intent != null) {
        intent.SetParam(ParamKey_AssistCaptainInsId, (ulong)0);
      }

      if (!m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.UpdatePipeLineing)) {
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.CaptainChanged);
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
        StartUpdatePipeLine(null, false, false, true, null);
      }
    }

    /// <summary>
    ///   点击蓝图按钮
    ///   空闲状态下：点击蓝图等于选择蓝图
    ///   非空闲状态下：点击蓝图是查看蓝图详情
    /// </summary>
    protected void OnBlueprintButtonClick() {
      // Idle lines open blueprint selection and keep the selection through the pause. Complete
      // lines claim the output. Producing lines show a floating panel for the loaded blueprint and
      // its count.
      Debug.Log("ProduceUITask::OnBlueprintButtonClick");
      if (m_selectedProduceLine.IsIdle()) {
        m_isNeedClearCacheOnPause = false;
        OnAddBlueprintButtonClick();
      }
      else if (m_selectedProduceLine.IsProductionComplete(PlayerCtx.GetCurrServerTime())) {
        OnGetProduceButtonClick();
      }
      else {
        ItemInfo info = new ItemInfo();
        info.m_configId = m_selectedProduceLine.GetBlueprintId();
        info.m_type = StoreItemType.StoreItemType_ProduceBlueprint;
        info.m_count = m_selectedProduceLine.GetBlueprintCount();
        ShowItemSimpleInfoUIPanel(info);
      }
    }

    /// <summary>
    /// Anchored at the material panel's dummy position. A request for the item already shown is
    /// ignored. The window's handlers are cleared before this task subscribes, so entering another
    /// screen from it pauses this screen.
    /// </summary>
    protected void ShowItemSimpleInfoUIPanel(ItemInfo info) {
      // 弹出浮动提示界面
      FakeLBStoreItem itemClient = new FakeLBStoreItem(info);

      // 如果没有详细属性，则提供不同的按钮选项
      string buttonMode = "OnlyDetail";
      if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemClient)) {
        buttonMode = "NoButton";
      }

      // 判断当前浮动窗口是否在显示中
      if (m_itemSimpleInfoUiTask != null && m_itemSimpleInfoUiTask.State == ZendaNex.Runtime.TaskNs.Task.TaskState.Running
        && m_itemSimpleInfoUiTask.IsTheSameItem(itemClient.GetItemType(), itemClient.GetConfgId())) {
        return;
      }
      m_itemSimpleInfoUiTask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(itemClient, m_currIntent, true, m_mainCtrl.ProduceMaterialCostCtrl.ItemSImpleDummy.transform.position,
         buttonMode, ItemSimpleInfoUITask.PositionType.UseInput, false, null, CreateProduceBGUIBackgroupManager(), true, true, true);
      if (m_itemSimpleInfoUiTask != null) {
        m_itemSimpleInfoUiTask.UnregisterAllEvent();
        m_itemSimpleInfoUiTask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
      }
    }

    /// <summary>
    /// 点击绑蓝图
    /// </summary>
    protected void OnAddBlueprintButtonClick() {
      // The callback looks up the store screen by name and gives it the current blueprint as the
      // original. When the line already holds a blueprint, the callback runs at once with false.
      Debug.Log("ProduceUITask::OnAddBlueprintButtonClick");
      OnAddBlueprintButtonClickImp(m_selectedProduceLine, result => {
        ProduceItemStoreUITask task = ZendaNex.Runtime.UI.UIManager.Instance.FindUITaskWithName("ProduceItemStoreUITask", true) as ProduceItemStoreUITask;
        if (task != null) {
          task.SetOrignalBlueprint(m_selectBlueprintId);
        }
      });
    }

    /// <summary>
    /// 点击添加蓝图图片按钮
    /// </summary>
    private void OnAddBlueprintButtonClickImp(LBProductionLine produceLine, Action<bool> onEnd = null) {
      // The store opens only for a line with no blueprint, after an immediate close transition and
      // a pause. Guide mode passes the guide item; otherwise the current blueprint, bind and
      // freezing state are carried over.
      if (produceLine.GetBlueprintId() == 0) {
        UIPlayingEffectInfo mainPanelClosePlayingEffectInfo = CreateMainPanelPlayeingEffectInfo(false, true, true);
        // 启动过渡动画
        CommonUIStateEffectProcess closeStateProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
          mainPanelClosePlayingEffectInfo);
        PlayUIProcess(closeStateProcess, true, (UIProcess process, bool isCompleted) => {
          Pause();
          if (m_isDuringNotForceUserGuide) {
            ProduceItemStoreUITask.StartProduceStoreUITaskForNotForceGuide(m_currIntent, m_guideItemType, m_guideItemConfigData);
          }
          else {
            ProduceItemStoreUITask.StartProduceItemStoreUITask("SelfProduce",
              m_currIntent, m_selectBlueprintId, m_isBind, m_isFreezing, onEnd);
          }
        }, false);
      }
      else if (onEnd != null) {
        onEnd(false);
      }
    }

    /// <summary>
    /// 点击材料图片
    /// </summary>
    protected void OnMaterialIconClick(int type, int confId, int index, Vector3 pos, int needCount) {
      OnMaterialIconClickImp(type, confId, index, pos, needCount, null);
    }

    /// <summary>
    /// Wraps the raw type and config id into an ItemInfo for the positioned panel.
    /// </summary>
    private void OnMaterialIconClickImp(int type, int confId, int index, Vector3 pos, int needCount, Action<bool> onEnd = null) {
      ItemInfo showInfo = new ItemInfo();
      showInfo.m_configId = confId;
      showInfo.m_type = (StoreItemType)type;
      ShowItemSimpleInfoUIPanel(showInfo, index, pos, needCount, onEnd);
    }

    /// <summary>
    /// Places the panel beside the clicked material icon, using half the width of ItemIconButton1
    /// as an offset. Example: pos.x 100 and width 40 give 120 on the right; index 3 gives 80;
    /// indexes 4 and 5 open on the left. A request for the item already shown only reports false to
    /// onEnd.
    /// </summary>
    protected void ShowItemSimpleInfoUIPanel(ItemInfo itemInfo, int index, Vector3 pos, int needCount, Action<bool> onEnd = null) {
      // 如果目标窗口正在显示中，则返回
      if (m_itemSimpleInfoUiTask != null
        && m_itemSimpleInfoUiTask.State == ZendaNex.Runtime.TaskNs.Task.TaskState.Running
        && m_itemSimpleInfoUiTask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId)) {
        if (onEnd != null) {
          onEnd(false);
        }
        return;
      }

      FakeLBStoreItem itemClient = new FakeLBStoreItem(itemInfo);
      itemClient.SetItemCount(needCount);

      // 如果没有详细属性，则提供不同的按钮选项
      string buttonMode = "OnlyDetail";
      if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemClient)) {
        buttonMode = "NoButton";
      }
      var tmp = m_mainCtrl.ProduceMaterialCostCtrl.ItemIconButton1;
      ItemSimpleInfoUITask.PositionType positionType = ItemSimpleInfoUITask.PositionType.OnRight;
      Vector2 tmp1 = CommonUIUtil.GetRectTransformWorldSize((RectTransform)tmp.transform);
      float posX = pos.x + tmp1.x * 0.5f;
      switch (index) {
        case 3:
          posX = pos.x - tmp1.x * 0.5f;
          break;
        case 4:
        case 5:
          positionType = ItemSimpleInfoUITask.PositionType.OnLeft;
          break;
        default:
          break;
      }

      m_itemSimpleInfoUiTask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(itemClient, m_currIntent, true, new Vector3(posX,
        m_mainCtrl.ProduceMaterialCostCtrl.ItemSimpleUIPrefabDummy.transform.position.y, pos.z), buttonMode, positionType, true, onEnd, null, true, true, true);
      if (m_itemSimpleInfoUiTask != null) {
        m_itemSimpleInfoUiTask.UnregisterAllEvent();
        m_itemSimpleInfoUiTask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
      }
    }

    /// <summary>
    ///  删除蓝图Icon
    ///  需要刷新缓存和reUI
    /// </summary>
    protected void OnDeleteBlueprintIconClick() {
      // Clearing the selection also rewrites the intent, and BlueprintChanged redraws the right
      // side back to its empty state.
      ClearSelectContext();
      if (!m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.UpdatePipeLineing)) {
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.BlueprintChanged);
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
        StartUpdatePipeLine(null, false, false, true, null);
      }
    }

    /// <summary>
    /// 点击添加按钮，增加生产批次
    /// </summary>
    protected void OnAddProduceCountButtonClick(List<CostInfo> costList) {
      // 每次增加都不能超过拥有的蓝图数量
      var blueprintStoreItem = PlayerCtx.GetLBItemStore().GetMSStoreItemById(StoreItemType.StoreItemType_ProduceBlueprint,
        m_selectBlueprintId, m_isBind, m_isFreezing);
      // A missing store item counts as 0. Example: owning 3 matching blueprints lets the batch
      // reach 3, and the next click shows the no-more tip.
      int itemCount = blueprintStoreItem != null ? blueprintStoreItem.GetItemCount() : 0;
      if (m_produceBatch >= itemCount) {
        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_NoMoreBlueprint));
        return;
      }
      m_produceBatch++;
      if (!m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.UpdatePipeLineing)) {
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.ProduceCountAdd);
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
        StartUpdatePipeLine(null, false, false, true, null);
      }
    }

    /// <summary>
    /// 减少生产批次
    /// </summary>
    protected void OnReduceProduceCountButtonClick(List<CostInfo> costList) {
      Debug.Log("ProduceUITask::OnReduceProduceCountButtonClick");
      // The batch never drops below 1. Reaching the floor does nothing and starts no refresh.
      if (m_produceBatch <= 1) {
        return;
      }
      m_produceBatch--;

      if (!m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.UpdatePipeLineing)) {
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.ProduceCountAdd);
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
        StartUpdatePipeLine(null, false, false, true, null);
      }
    }

    /// <summary>
    /// 点击立即生产按钮
    /// </summary>
    public void OnStartProduceButtonClick() {
      // Works only on idle lines and runs a chain: first the bind-item warning when it applies
      // today, then the no-captain confirmation when a captain is available but none is chosen,
      // and then StartProduce. The confirm handlers further down continue the same chain.
      Debug.Log("ProduceUITask::OnStartProduceButtonClick");
      if (m_selectedProduceLine.IsIdle()) {
        if (m_isBind && CanShowBindItemProduceTip()) {
          var closeAddBindMoneyPanelProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
            m_mainCtrl.GetBindItemProduceConfirmPanelShowOrHideProcess(true));
          PlayUIProcess(closeAddBindMoneyPanelProcess, true, null, false);
        }
        else {
          // 判断是否没有分配副船长
          bool isNoHill = TechUpgradeChooseCaptainUITask.HasCanUsedCaptain();
          if (isNoHill && m_selectCaptainId == 0) {
            m_mainCtrl.ShowOrHideNoCaptainProduceConfirmPanel(true);
          }
          else {
            // 开始生产
            StartProduce();
          }
        }
      }
    }

    /// <summary>
    /// 生产中点击取消
    /// </summary>
    public void OnStopProduceButtonClick() {
      Debug.Log("ProduceUITask::OnStopProduceButtonClick");
      // Only a line that is still producing can be cancelled. The line is not idle, so OnPause
      // keeps its context.
      if (m_selectedProduceLine.IsProducting(PlayerCtx.GetCurrServerTime())) {
        Pause();
        UITaskBase uiTask = ProduceCancelUITask.ShowProduceCancelWindow(m_selectedProduceLine, m_currIntent);
        if (uiTask == null) {
          Debug.LogError("ProduceUITask::OnStopProduceButtonClick::Start ProduceCancelUITask Fail !");
        }
      }
    }

    /// <summary>
    /// 生产完成领取产品
    /// </summary>
    public void OnGetProduceButtonClick() {
      // The local check runs first so a rejected claim shows its error code without a request. A
      // network error shows nothing. Result 0 shows the produced item and refreshes with
      // NetworkAck; any other result shows its error.
      Debug.Log("ProduceUITask::OnGetProduceButtonClick");
      if (m_selectedProduceLine.IsProductionComplete(PlayerCtx.GetCurrServerTime())) {
        int result = 0;
        if (!m_lbProduce.CheckProductionLineCompleteConfirm(m_selectedProduceLine.GetIndex(), out result)) {
          // 检查失败
          TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
          return;
        }

        //检查成功，发送生产完成确认协议
        ProductionLineCompleteConfirmReqNetTask netTask = new ProductionLineCompleteConfirmReqNetTask(m_selectedProduceLine.GetIndex());
        netTask.EventOnStop += task => {
          ProductionLineCompleteConfirmReqNetTask tmpTask = task as ProductionLineCompleteConfirmReqNetTask;
          if (tmpTask.IsNetworkError) {
            return;
          }
          int stopResult = tmpTask.Result;
          if (stopResult == 0) { //确认成功
            if (tmpTask.ProducedItem != null) {
              string tmpStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess);
              string producedMsg = string.Format(tmpStr, SolarSystemUIHelper.GetDropBoxItemDescStr(tmpTask.ProducedItem.m_type,
                tmpTask.ProducedItem.m_configId, tmpTask.ProducedItem.m_count));
              TipWindowUITask.ShowTipWindow(producedMsg);
            }

            // 强制刷新
            if (!m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.UpdatePipeLineing)) {
              m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.NetworkAck);
              m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
              StartUpdatePipeLine(null, false, false, true, null);
            }
          }
          else { //确认失败
            TipWindowUITask.ShowTipWindowWithErrorCode(stopResult, true);
          }
        };
        netTask.Start(null, null);
      }
    }

    /// <summary>
    /// 增加绑定资金
    /// </summary>
    protected void OnBindMoneyAddButtonClick(UIControllerBase ctrl) {
      // The pause happens only when the helper reports that it moved to the currency screen, and
      // the selection is kept for the return.
      CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_BindMoney, CurrentIntent, (bool ret) => {
        if (ret) {
          m_isNeedClearCacheOnPause = false;
          Pause();
        }
      });
    }

    protected void OnProduceQueueItemClick(LBProductionLine produceLine, int itemIndex) {
      Debug.Log("ProduceUITask::OnProduceQueueItemSelected");
      // A null line is a locked slot. The unlock config is looked up with itemIndex + 1, so slot 0
      // reads entry 1, and the tip shows its required level.
      if (produceLine == null) {
        string tmpStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_ProducationLineLocked);
        var unlockConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceUnlockInfo(itemIndex + 1);
        if (unlockConfigInfo != null) {
          TipWindowUITask.ShowTipWindow(string.Format(tmpStr, unlockConfigInfo.DependLevel));
        }
        return;
      }
      // A click on any unlocked line advances the guide, even a click on the line already
      // selected.
      if(m_isDuringNotForceUserGuide) {
        ShowNotForceUserGuide();
      }

      if (produceLine.GetIndex() == m_selectedProduceLine.GetIndex()) {
        return;
      }

      // 清除选择缓存
      ClearSelectContext();
      // The old choices are cleared before the selection moves, so a blueprint chosen for one idle
      // line does not carry over to another.
      m_selectedProduceLine = produceLine;
      if (!m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.UpdatePipeLineing)) {
        // 更新生产选项
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.ItemSelected);
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
        StartUpdatePipeLine(null, false, false, true, null);
      }
    }

    protected void OnItemProduceCompleted(LBProductionLine produceLine) {
      Debug.Log("ProduceUITask::OnItemProduceCompleted");
      //只对正在选择的生产线状态转变做反应
      if (produceLine.GetIndex() == m_selectedProduceLine.GetIndex() && !m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.UpdatePipeLineing)) {
        // 强制刷新
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.ItemComplete);
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
        StartUpdatePipeLine(null, false, false, true, null);
      }
    }

    //没有分配大副任务时，取消
    protected void OnCancelButtonClick_ProduceConfirmPanel() {
      m_mainCtrl.ShowOrHideNoCaptainProduceConfirmPanel(false);
    }

    //没有分配大副任务时，确定
    protected void OnConfirmButtonClick_ProduceConfirmPanel() {
      // Producing without an assist captain was confirmed, so the panel closes and the request
      // goes out.
      m_mainCtrl.ShowOrHideNoCaptainProduceConfirmPanel(false);
      StartProduce();
    }

    //绑定道具生产提示时，确定
    protected void OnConfirmButtonClick_BindItemProduceTipPanel() {
      var closeNoCaptainProduceConfirmPanelProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
        m_mainCtrl.GetBindItemProduceConfirmPanelShowOrHideProcess(false));
      // After the bind warning closes, the no-captain step still runs before producing.
      PlayUIProcess(closeNoCaptainProduceConfirmPanelProcess, true, (UIProcess lprocess, bool result) => {
        bool isNoHill = TechUpgradeChooseCaptainUITask.HasCanUsedCaptain();
        if (isNoHill && m_selectCaptainId == 0) {
          m_mainCtrl.ShowOrHideNoCaptainProduceConfirmPanel(true);
        }
        else {
          StartProduce();
        }
      }, false);
    }

    //绑定道具生产提示时，取消
    protected void OnCancelButtonClick_BindItemProduceTipPanel() {
      var closeNoCaptainProduceConfirmPanelProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
         m_mainCtrl.GetBindItemProduceConfirmPanelShowOrHideProcess(false));
      PlayUIProcess(closeNoCaptainProduceConfirmPanelProcess, true, null, false);
    }

    //绑定道具生产时不再提示
    protected void OnNoTipButtonClick_BindItemProduceTipPanel() {
      // Turning the option on saves the current local time as text; turning it off deletes the key
      // so the warning shows again.
      m_bindItemProduceNoTipCheckState = !m_bindItemProduceNoTipCheckState;
      m_mainCtrl.SetNoTipCheckState(m_bindItemProduceNoTipCheckState);
      string perfsKey = GetPerfsKey();
      if (m_bindItemProduceNoTipCheckState) {
        PlayerPrefs.SetString(perfsKey, DateTime.Now.ToString());
      }
      else {
        PlayerPrefs.DeleteKey(perfsKey);
      }
      PlayerPrefs.Save();
    }

    /// <summary>
    /// Shows the warning when nothing is saved, or when the saved time falls on an earlier calendar
    /// day, compared by year, then month, then day. Example: saved on the 5th; on the 5th it
    /// returns false, on the 6th true, and in any later month true.
    /// </summary>
    protected bool CanShowBindItemProduceTip() {
      string perfsKey = GetPerfsKey();
      if (PlayerPrefs.HasKey(perfsKey)) {
        //得到保存的时间
        DateTime time = DateTime.Parse(PlayerPrefs.GetString(perfsKey));
        //对比是否在同一天
        DateTime now = DateTime.Now;
        if (time.Year == now.Year) {
          if (time.Month == now.Month) {
            return time.Day < now.Day;
          }
          return time.Month < now.Month;
        }
        return time.Year < now.Year;
      }
      return true;
    }

    protected void InitLayerStateOnResume() {
      //恢复时视情况添加layer到堆栈
      if (MainLayer.State != SceneLayerBase.LayerState.InStack) {
        SceneManager.Instance.PushLayer(MainLayer);
      }
    }

    protected void OnProduceBGUITaskAllResourceLoadComplete() {
      m_isProduceBgTaskResLoadCompleted = true;
      // The background can finish after this task's own loading. Rechecking here lets the screen
      // finish then; if this task is still loading, nothing more happens.
      if (IsLoadAllResCompleted()) {
        OnLoadAllResCompleted();
      }
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    protected void PlaySoundForProduceUI(LogicalSoundResTableID soundResId) {
      // Stopping all three produce sounds first means at most one of them plays.
      StopSound4ProduceUI();
      PlayLogicalSoundUtil.PlaySoundIndependently(soundResId, null, 1f);
    }

    /// <summary>
    /// 停止音乐
    /// </summary>
    protected void StopSound4ProduceUI() {
      PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Produce_PutInPrint);
      PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Produce_Producing);
      PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Produce_ProducingOnEnterUI);
    }

    /// <summary>
    /// Finds the store item matching id, bind and freezing state. If it is missing, the choice is
    /// dropped and the screen refreshed. Otherwise a local check runs, and input stays disabled
    /// until the start request stops. Success clears the selection and refreshes with NetworkAck.
    /// </summary>
    protected void StartProduce() {
      // 获取蓝图道具的存储索引
      int blueprintStoreItemIndex = -1;
      var blueprintItem = (PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient).
      GetMSStoreItemById(StoreItemType.StoreItemType_ProduceBlueprint, m_selectBlueprintId, m_isBind, m_isFreezing);
      if (blueprintItem != null) {
        blueprintStoreItemIndex = blueprintItem.GetStoreItemIndex();
      }
      if (blueprintStoreItemIndex < 0) {
        Debug.LogError($"物品不存在, 类型: 蓝图, ID: {m_selectBlueprintId}, Bind: {m_isBind}, Freezing:{m_isFreezing}");
        ClearSelectContext();
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.BlueprintChanged);
        m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
        StartUpdatePipeLine(null, false, false, true, null);
        return;
      }

      int result = 0;
      ProductionLineInfo tempLineInfo;
      if (!m_lbProduce.CheckStartProductionLine(blueprintStoreItemIndex, m_produceBatch,
        m_selectedProduceLine.GetIndex(), m_selectCaptainId, out tempLineInfo, out result)) {
        TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
        return;
      }

      EnableUIInput(false);
      var netTask = new ProductionLineStartReqNetTask(blueprintStoreItemIndex, m_produceBatch, m_selectedProduceLine.GetIndex(), m_selectCaptainId);
      netTask.EventOnStop += (Task task) => {
        EnableUIInput(true);
        if ((task as ProductionLineStartReqNetTask).IsNetworkError) {
          return;
        }
        int stopResult = (task as ProductionLineStartReqNetTask).Result;
        if (stopResult == 0) { // 确认成功
          TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_ProduceStart));
          PlaySoundForProduceUI(LogicalSoundResTableID.LogicalSoundResTableID_Produce_Producing);
          ClearSelectContext();
          if (!m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.UpdatePipeLineing)) {
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.NetworkAck);
            m_currPipeLineCtx.AddUpdateMask((int)PipeLineMaskType.UpdatePipeLineing);
            StartUpdatePipeLine(null, false, false, true, null);
          }
        }
        else { // 确认失败
          TipWindowUITask.ShowTipWindowWithErrorCode(stopResult, true);
        }
      };
      netTask.Start(null, null);
    }

    /// <summary>
    /// 检查工厂状态
    /// </summary>
    protected bool CheckProduceState() {
      if (m_currPipeLineCtx != null && !m_currPipeLineCtx.m_isInitPipeLine && !m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init)) {
        List<ProduceQueueItemUIController> copiedQueueItemCtrlList = new List<ProduceQueueItemUIController>();
        List<ProduceQueueItemUIController> queueItemCtrlList = m_mainCtrl.ProduceQueueCtrl.m_queueItemCtrlListForSelf;
        for (int i = 0; i < m_produceLineCache.Count; ++i) {
          copiedQueueItemCtrlList.Add(queueItemCtrlList[i]);
        }

        copiedQueueItemCtrlList.Sort(delegate (ProduceQueueItemUIController a, ProduceQueueItemUIController b) {
          if (a.CompleteProgress != b.CompleteProgress) {
            return a.CompleteProgress > b.CompleteProgress ? -1 : 1;
          }
          return a.CurrProduceLine.GetIndex() - b.CurrProduceLine.GetIndex();
        });
        bool isProduceLineChange = false;
        // The loop does not stop at the first difference; one mismatch is enough to return true.
        for (int i = 0; i < copiedQueueItemCtrlList.Count; ++i) {
          if (copiedQueueItemCtrlList[i].CurrProduceLine.GetIndex() != queueItemCtrlList[i].CurrProduceLine.GetIndex()) {
            isProduceLineChange = true;
          }
        }
        if (isProduceLineChange) {
          return true;
        }
      }
      return false;
    }

    #region  UI事件和网络事件
    /// <summary>
    /// 对所有的点击事件进行注册
    /// </summary>
    protected void RegisterUIEvent() {
      // 1 绑定资金增加事件
      m_mainCtrl.SetButtonClickListener("BindMoneyAddButton", OnBindMoneyAddButtonClick);

      //2 生产线条目点击事件
      m_mainCtrl.ProduceQueueCtrl.EventOnSelfProduceQueueItemClick += OnProduceQueueItemClick;
      //3 生产线条目的生产完毕事件
      m_mainCtrl.ProduceQueueCtrl.EventOnSelfProduceQueueItemComplete += OnItemProduceCompleted;

      // 4 蓝图图纸点击事件
      m_mainCtrl.ProduceMaterialCostCtrl.EventOnBlueprintButtonClick += OnBlueprintButtonClick;
      // 5 添加蓝图按钮的点击事件
      m_mainCtrl.ProduceMaterialCostCtrl.EventOnAddBlueprintButtonClick += OnAddBlueprintButtonClick;
      // 6 点击蓝图对应材料的点击事件
      m_mainCtrl.ProduceMaterialCostCtrl.EventOnMaterialIconClick += OnMaterialIconClick;
      // 7删除蓝图的事件
      m_mainCtrl.ProduceMaterialCostCtrl.EventOnDeleteBlueprintButtonClick += OnDeleteBlueprintIconClick;

      // 8 增加生产批次数量
      m_mainCtrl.ProduceStateCtrl.EventOnAddProduceCountButtonClick += OnAddProduceCountButtonClick;
      // 9 减少生产批次数量
      m_mainCtrl.ProduceStateCtrl.EventOnReduceProduceCountButtonClick += OnReduceProduceCountButtonClick;
      // 10 获取生产的产品
      m_mainCtrl.ProduceStateCtrl.EventOnGetProduceButtonClick += OnGetProduceButtonClick;
      // 11 立即生产产品
      m_mainCtrl.ProduceStateCtrl.EventOnStartProduceButtonClick += OnStartProduceButtonClick;
      // 12 生产中点击取消生产
      m_mainCtrl.ProduceStateCtrl.EventOnStopProduceButtonClick += OnStopProduceButtonClick;

      // 13 生产UI返回按钮被点击的事件
      m_mainCtrl.EventOnBackButtonClick += OnBackButtonClick;
      // 14 查看详情
      m_mainCtrl.EventOnWatchButtonClick += OnWatchButtonClick;

      // 15 没有分配大副生产时 "取消" 和 "确定"
      m_mainCtrl.EventOnCancelButtonClick += OnCancelButtonClick_ProduceConfirmPanel;
      m_mainCtrl.EventOnConfirmButtonClick += OnConfirmButtonClick_ProduceConfirmPanel;

      //15.5 绑定道具生产时提示 "取消" 和 "确定"
      m_mainCtrl.EventOnBindItemProduceCancelButtonClick += OnCancelButtonClick_BindItemProduceTipPanel;
      // These three come from the bind-item warning panel that OnStartProduceButtonClick opens.
      m_mainCtrl.EventOnBindItemProduceConfirmButtonClick += OnConfirmButtonClick_BindItemProduceTipPanel;
      m_mainCtrl.EventOnBindItemProduceNoTipButtonClick += OnNoTipButtonClick_BindItemProduceTipPanel;

      // 16 船长点击事件
      m_mainCtrl.ProduceSupCaptainCtrl.EventOnCaptainPanelClick += OnCaptainPanelClick;
      // 17 移除船长点击
      m_mainCtrl.ProduceSupCaptainCtrl.EventOnRemoveCaptainButtonClick += OnRemoveCaptainButtonClick;
    }

    /// <summary>
    /// 注册网络事件
    /// </summary>
    protected void RegisterNetEvent() {
      // OnPause removes this subscription and OnResume adds it back, so a paused screen does not
      // refresh on line-add notices.
      PlayerCtx.EventOnProductionLineAddNtf += OnProductionLineAddNtf;
    }

    /// <summary>
    /// 注销网络事件
    /// </summary>
    protected void UnRegisterNetEvent() {
      // PlayerCtx can be null during shutdown, so the removal is skipped then.
      if (PlayerCtx != null) {
        PlayerCtx.EventOnProductionLineAddNtf -= OnProductionLineAddNtf;
      }
    }
    #endregion

    protected void OnItemSimpleInfoUITaskEnterAnotherUITask(String taskName) {
      // The floating window moved to another screen, so this screen pauses but keeps the selection
      // for the return.
      m_isNeedClearCacheOnPause = false;
      Pause();
    }

    /// <summary>
    /// 计算完成到当前为止的生产消耗，包括货币、磨具和资材
    /// </summary>
    protected List<CostInfo> GetProduceRealMaterialAndCurrencyCost(int blueprintId, ulong captainId, int count) {
      // Returns null with no blueprint. A captain id of 0 gives the cost without a captain;
      // otherwise the captain is looked up and its effect goes into CalcProductionRealCost for
      // count blueprints.
      if (blueprintId == 0) {
        return null;
      }

      // 获取蓝图的配置
      var blueprintCongfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(blueprintId);
      // 获取生产船长
      LBStaticHiredCaptain captain = null;
      if (captainId != 0) {
        captain = PlayerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(captainId);
      }
      // 计算对应的费用
      return m_lbProduce.CalcProductionRealCost(blueprintCongfigInfo, count, captain);
    }

    /// <summary>
    /// 计算完成到当前为止的生产费用, 时间费用
    /// </summary>
    /// <returns>生产时间消耗</returns>
    /// <param name="blueprintId">实际的蓝图ID</param>
    /// <param name="batch">实际的生产批次</param>
    protected int GetProduceRealTimeCost(int blueprintId, ulong captainId, int batch) {
      // Mirrors the cost helper: returns 0 with no blueprint, and passes the batch and optional
      // captain to CalcProductionTimeCost.
      if (blueprintId == 0) {
        return 0;
      }

      // 获取蓝图的配置
      var blueprintCongfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(blueprintId);
      // 获取生产船长
      LBStaticHiredCaptain captain = null;
      if (captainId != 0) {
        captain = PlayerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(captainId);
      }
      // 计算生产时间消耗
      return m_lbProduce.CalcProductionTimeCost(blueprintCongfigInfo, batch, captain);
    }

    /// <summary>
    /// 是否需要对左边的生产栏列表进行UI刷新
    /// </summary>
    protected bool IsNeedUpdateProduceQueueUI() {
      // Count, captain and blueprint changes are not in this list, so they leave the left list as
      // it is.
      return m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.NetworkAck)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ProduceProgressChange)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemComplete)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemSelected)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ProduceLineCountAdd);
    }

    /// <summary>
    /// 是否需要更新中间和右边UI
    /// </summary>
    protected bool IsNeedUpdateMidAndRightUI() {
      // The tick's ProduceProgressChange and a line-count change are not in this list, so they
      // alone do not redraw the right side.
      return m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Resume)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.Init)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.NetworkAck)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemSelected)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ProduceCountAdd)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemComplete)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.ItemSelected)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.CaptainChanged)
      || m_currPipeLineCtx.IsNeedUpdate((int)PipeLineMaskType.BlueprintChanged);
    }

    /// <summary>
    /// 清除选择的蓝图
    /// </summary>
    protected void ClearSelectContext() {
      // The intent params are reset too, so the next UpdateDataCache_GetParamInfo cannot restore
      // the choice. The bind and freezing fields keep their values; only the bind param in the
      // intent is reset.
      m_selectBlueprintId = 0;
      m_selectCaptainId = 0;
      m_produceBatch = 1;
      m_isNeedClearCacheOnPause = true;
      UIIntentCustom intent = m_currIntent as UIIntentCustom;
      if (intent != null) {
        intent.SetParam(SelectBlueprintKey, 0);
        intent.SetParam(ResetSelectProduceLineKey, true);
        intent.SetParam(SelectBluePrintBindState, false);
        intent.SetParam(ParamKey_AssistCaptainInsId, (ulong)0);
      }
    }

    /// <summary>
    /// 创建生产界面的背景管理器
    /// </summary>
    private ProduceBGUIBackgroupManager CreateProduceBGUIBackgroupManager() {
      ProduceBGUIBackgroupManager manager = new ProduceBGUIBackgroupManager();
      // Shares the background task's intent with child screens. It needs m_produceBgUITask to be
      // set.
      manager.SetManagerIntent(m_produceBgUITask.CurrIntent);
      return manager;
    }

    /// <summary>
    /// 获取绑定道具时的KEY
    /// </summary>
    private string GetPerfsKey() {
      // Prefixing with the game user id keeps one account's setting from affecting another account
      // on the same device.
      return PlayerCtx.m_gameUserId + ParamKey_BindItemProduceTipShowTime;
    }

    /// <summary>
    /// 设置当前章节按钮是否显示状态，初始化时隐藏
    /// </summary>
    private void SetSystemDescriptionButtonState() {
      // Hidden only on the init pipeline; later pipelines leave the button as it is.
      if (m_currPipeLineCtx.m_isInitPipeLine) {
        m_mainCtrl.m_systemDescriptionCtrl.ShowOrHideButton(false);
      }
    }

    /// <summary>
    /// 创建主播放界面的状态过度动画
    /// </summary>
    private UIPlayingEffectInfo CreateMainPanelPlayeingEffectInfo(bool isShow, bool immediateComplete, bool allowToRefreshSameState) {
      // Uses the "Show" or "Close" state of the main controller's common state controller.
      return new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl,
        isShow ? "Show" : "Close",
        immediateComplete,
        allowToRefreshSameState
      );
    }


    #region  属性
    protected ProjectXPlayerContext PlayerCtx {
      get {
        // Read fresh from the game manager on each access. The as cast gives null if the context
        // is another type, which the stop paths check.
        return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
      }
    }

    protected override ZendaNex.Runtime.UI.UITaskBase.LayerDesc[] LayerDescArray {
      get {
        return m_layerDescArray;
      }
    }

    protected override ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc[] UICtrlDescArray {
      get {
        return m_uiCtrlDescArray;
      }
    }

    #endregion



    /// <summary>
    /// 开始非强制引导的生产界面
    /// </summary>
    public static ProduceUITask StartProduceUITaskForNotForceGuide(UIIntent returnToIntent, StoreItemType type, int configID) {
      // The returnable intent takes the caller's intent as its return target and carries the guide
      // flag and guide item for UpdateDataCache_NotForceUserGuide.
      UIIntentReturnable intent = new UIIntentReturnable(returnToIntent, ProduceUITask.TaskName);
      intent.SetParam(ParamKey_IsRepeatUserGuide, true);
      intent.SetParam(ParamKey_GuideItemType, type);
      intent.SetParam(ParamKey_GuideItemConfig, configID);
      return UIManager.Instance.StartUITask(intent, true, false, null, null) as ProduceUITask;
    }

    /// <summary>
    /// 尝试进入非强制引导流程
    /// </summary>
    protected void TryStartNotForceGuide() {
      // 防止引导老失效
      if(UserGuideUITask.IsInUserGuide()) {
        // A regular guide takes priority, so the non-forced run is dropped when one is active.
        // Otherwise input stays off and the check repeats every 10 ticks until the material panel
        // reaches its target position.
        ResetGuideState();
        return;
      }

      //此时能够点击的UI大多都不需要开启新的UITask，如果出现了特殊情况，也允许出现重复引导点
      EnableUIInput(false);

      if(m_mainCtrl.ProduceMaterialCostCtrl.IsPanelArriveTargetPos()) {
        EnableUIInput(true);
        ShowNotForceUserGuide();
      }
      else {
        ExecAfterTicks(() => {
          TryStartNotForceGuide();
        }, 10);
      }
    }

    /// <summary>
    /// 获取下一个引导状态
    /// </summary>
    private GuideState GetNextGuideState() {
      // Example: from Start, a Normal line leads straight to ChooseBlueprint, while a busy line
      // leads to ChooseEmptyProduceLine first. After ChooseBlueprint the state is reset and None
      // is returned.
      switch (m_currGuideState) {
        case GuideState.Start: {
          if (m_currProduceLineState == ProduceLineState.Normal) {
            return GuideState.ChooseBlueprint;
          }
          else {
            return GuideState.ChooseEmptyProduceLine;
          }
        }
        case GuideState.ChooseEmptyProduceLine: {
          return GuideState.ChooseBlueprint;
        }
        case GuideState.ChooseBlueprint: {
          ResetGuideState();
          return GuideState.None;
        }
      }
      return GuideState.None;
    }

    /// <summary>
    /// 按照需求处理非强制引导
    /// </summary>
    private void UpdateDataCache_NotForceUserGuide() {
      // Runs on init or resume. The guide flag is read and then overwritten with false, so
      // returning from the store screen does not start the guide again. The item type and config
      // are read and then replaced with the values ResetGuideState uses.
      if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume) {
        ResetGuideState();
        UIIntentCustom intent = m_currIntent as UIIntentCustom;
        if (intent != null) {
          m_isDuringNotForceUserGuide = intent.GetStructParam<bool>(ParamKey_IsRepeatUserGuide);

          // 用完覆盖掉，防止从ProduceItemStoreUITask返回的时候继续触发
          intent.SetParam(ParamKey_IsRepeatUserGuide, false);

          if (m_isDuringNotForceUserGuide) {
            m_currGuideState = GuideState.Start;
          }
          m_guideItemType = intent.GetStructParam<StoreItemType>(ParamKey_GuideItemType);
          m_guideItemConfigData = intent.GetStructParam<int>(ParamKey_GuideItemConfig);
          intent.SetParam(ParamKey_GuideItemType, StoreItemType.StoreItemType_Max);
          intent.SetParam(ParamKey_GuideItemConfig, -1);
        }
      }
    }

    /// <summary>
    /// 触发一个非强制引导，逻辑和触发完成引导基本一致
    /// </summary>
    private void ShowNotForceUserGuide() {
      // Moves to the next step and highlights either the add-blueprint area or the first empty
      // line. A None result shows nothing.
      if(UserGuideUITask.IsInUserGuide()) {
        ResetGuideState();
        return;
      }
      m_currGuideState = GetNextGuideState();
      switch (m_currGuideState) {
        case GuideState.ChooseBlueprint: {
          RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera,
            m_mainCtrl.GetAddBlueprintRect(), OnClickReturn4NotForceUserGuide, true);
          break;
        }
        case GuideState.ChooseEmptyProduceLine: {
          RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(MainLayer.LayerCamera,
            m_mainCtrl.GetFirstEmptyProduceLineRect(), OnClickReturn4NotForceUserGuide, true);
          break;
        }
      }
    }

    /// <summary>
    /// 非强制引导统一处理返回的逻辑
    /// </summary>
    private void OnClickReturn4NotForceUserGuide(bool result) {
      // A false result from the guide step ends the whole non-forced run.
      if (!result) {
        ResetGuideState();
      }
    }

    /// <summary>
    /// 清除非强制引导的状态
    /// </summary>
    private void ResetGuideState() {
      // These values match the ones UpdateDataCache_NotForceUserGuide writes into the intent after
      // reading it.
      m_isDuringNotForceUserGuide = false;
      m_currGuideState = GuideState.None;
      m_guideItemType = StoreItemType.StoreItemType_Max;
      m_guideItemConfigData = -1;
    }

    /// <summary>
    /// 点击添加蓝图按钮
    /// </summary>
    public void ClickAddBlueprintButton(Action<bool> onEnd) {
      // Public entry to the same add-blueprint path; onEnd gets false when the selected line
      // already holds a blueprint.
      OnAddBlueprintButtonClickImp(m_selectedProduceLine, onEnd);
    }

    /// <summary>
    /// 点击第一个材料Icon
    /// </summary>
    public void ClickFristMaterialIcon(Action<bool> onEnd) {
      // Index 1 keeps the default placement on the right, and a need count of 0 is shown.
      var fristMeterial = m_mainCtrl.ProduceMaterialCostCtrl.GetFristMaterial();
      var fristMeterialPos = m_mainCtrl.ProduceMaterialCostCtrl.GetFristMaterialPos();
      OnMaterialIconClickImp(fristMeterial.P1, fristMeterial.P2, 1, fristMeterialPos, 0, onEnd);
    }

  }
}
