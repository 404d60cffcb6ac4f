/*
 * Runs the guild benefits panel, which shows three kinds of guild rewards: information-point
 * tiers, common benefits and a sovereignty benefit. Before each start or resume,
 * PrepareForStartOrResume starts three server requests one after another without waiting. Each
 * reply sets a Receive bit, and a Success bit if it succeeded, in the pipeline mask; prepare ends
 * only after all three have replied. UpdateDataCache then builds the tier, state and benefit lists
 * from config and guild data, CollectAllDynamicResForLoad gathers their icons, and UpdateView
 * hands each dirty area to the single GuildBenefitsUIController. Clicks either send a claim
 * request that re-runs the pipeline for the claimed area, or open an item detail task through
 * events the host task must handle.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using Protocol = EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 战区兑现面板窗口
    /// </summary>
    public sealed class GuildBenefitsUITask : UITaskBase
    {
        /// <summary>
        /// 参数：刷新所有区域
        /// </summary>
        public const string ParamKeyRefreshAllAreas = "ParamKeyRefreshAllAreas";

        /// <summary>
        /// 参数：打开面板时播放动画
        /// </summary>
        public const string ParamKeyPlayAnimationOnPanelOpen = "ParamKeyPlayAnimationOnPanelOpen";

        /// <summary>
        /// Equals the type name, which is the name the constructor gives the base.
        /// </summary>
        public const string TaskName = "GuildBenefitsUITask";

        /// <summary>
        /// 战区兑现面板状态：显示
        /// </summary>
        public const string GuildBenefitsPanelStateShow = "Show";

        /// <summary>
        /// 战区兑现面板状态：关闭
        /// </summary>
        public const string GuildBenefitsPanelStateClose = "Close";

        /// <summary>
        /// 提示面板状态：打开
        /// </summary>
        public const string StatePanelOpen = "PanelOpen";

        /// <summary>
        /// 提示面板状态：关闭
        /// </summary>
        public const string StatePanelClose = "PanelClose";

        /// <summary>
        /// 指挥点兑现项状态:可领取
        /// </summary>
        public const string InformationPointItemStateCanReceive = "CanReceive";

        /// <summary>
        /// 指挥点兑现项状态:已领取
        /// </summary>
        public const string InformationPointItemStateReceived = "Received";

        /// <summary>
        /// 指挥点兑现项状态:不可领取
        /// </summary>
        public const string InformationPointItemStateCanNotReceive = "CanNotReceive";

        /// <summary>
        /// 普通兑现项区域状态：有数据
        /// </summary>
        public const string CommonItemAreaStateNormal = "Normal";

        /// <summary>
        /// 普通兑现项区域状态：无数据
        /// </summary>
        public const string CommonItemAreaStateEmpty = "Empty";

        /// <summary>
        /// 主权兑现项状态： 正常运行
        /// </summary>
        public const string SovereigntyItemStateNormal = "Normal"; // NOTE:  统一为大小写敏感

        /// <summary>
        /// 主权兑现项状态： 指挥区域为空置状态
        /// </summary>
        public const string SovereigntyitemStateEmpty = "Empty"; // NOTE:  统一为大小写敏感

        /// <summary>
        /// 主权兑现按钮项状态: 正常可点击
        /// </summary>
        public const string SovereigntyItemButtonStateNormal = "Normal"; // NOTE:  统一为大小写敏感

        /// <summary>
        /// 主权兑现按钮项状态: 灰
        /// </summary>
        public const string SovereigntyItemButtonStateGray = "Gray"; // NOTE:  统一为大小写敏感

        /// <summary>
        /// 主权兑现按钮项状态: 已兑现
        /// </summary>
        public const string SovereigntyItemButtonStateGet = "Get";  // NOTE:  统一为大小写敏感


        /// <summary>
        /// The name argument is ignored; the base always receives typeof(GuildBenefitsUITask).Name,
        /// so every instance carries the same task name as TaskName.
        /// </summary>
        public GuildBenefitsUITask(string name)
            : base(typeof(GuildBenefitsUITask).Name)
        {            
        }

        /// <summary>
        /// Raised by OnRequestGuildManagerUIPause with a callback to run after the pause and an
        /// ignore-animation flag; with no subscriber the request and its callback are dropped.
        /// </summary>
        public event Action<Action, bool> EventOnRequestGuildManagerUIPause;

        /// <summary>
        /// The host answers by calling the given callback with the intent to return to;
        /// OpenSimpleInfoPanel and the shop button both depend on this, and nothing opens without a
        /// subscriber.
        /// </summary>
        public event Action<Action<UIIntent>> EventOnRequestSwitchTask;

        /// <summary>
        /// Used only on the shop path, nested inside a switch-task request, to hand the shop task a
        /// background manager.
        /// </summary>
        public event Action<Action<IUIBackgroundManager>> EventOnRequestBackgroundManager;

        /// <summary>
        /// Raised by OnBenefitsChangeNotify after a claim succeeds, before this task marks its own
        /// areas dirty and re-runs its pipeline.
        /// </summary>
        public event Action EventHandlerOnBenefitsChange;

        /// <summary>
        /// 打开战区兑现面板
        /// </summary>
        public void ShowGuildBenefitsPanel(bool immediateComplete, Action<bool> onPrepareEnd, Action<bool> onPipelineEnd)
        {
            // Reuses the intent from the earlier start, so the task must already have been started
            // once with a UIIntentCustom; another intent type makes the cast throw.
            UIIntentCustom uiIntentCustom = (UIIntentCustom)this.m_currIntent;
            // InitParams reads this flag on the next start or resume and marks the data cache and
            // every area dirty.
            uiIntentCustom.SetParam(ParamKeyRefreshAllAreas, true);
            // Stored inverted: ShowGuildBenefitsPanel(immediateComplete: true) stores false, and
            // UpdateView then builds the Show process with immediate completion, so no animation
            // plays.
            uiIntentCustom.SetParam(ParamKeyPlayAnimationOnPanelOpen, !immediateComplete);
            // onPrepareEnd is forwarded unchanged; in this class it is only ever called from
            // InvokePrepareOnEndFunction, once all three prepare requests have replied.
            UIManager.Instance.StartUITaskWithPrepare(uiIntentCustom, onPrepareEnd, false, onPipelineEnd);
        }

        /// <summary>
        /// 关闭战区兑现面板
        /// </summary>        
        public void HideGuildBenefitsPanel(bool immediateComplete, Action<bool> onEnd)
        {
            // NOTE: 一定要先检测状态再进行操作.
            if (this.State != Task.TaskState.Running)
            {
                // When the task is not running the panel is already hidden or paused, so
                // completion is reported at once and no close process is played.
                if (onEnd != null)
                {
                    // Reports true even though nothing was done, so callers can chain the next
                    // step without special-casing an already hidden panel.
                    onEnd(true);
                }

                return;
            }

            // The close process runs while the task is still running; the pause is deferred to the
            // completion callback so the close animation is not cut off.
            this.PlayUIProcess(
                this.m_guildBenefitsUIController.CreateGuildBenefitsPanelProcess(GuildBenefitsPanelStateClose, immediateComplete, true), true,
                (UIProcess process, bool isComplete) =>
                {
                    // Pausing here takes the task out of the Running state, so a second
                    // HideGuildBenefitsPanel call returns through the early branch above.
                    this.Pause();

                    if (onEnd != null)
                    {
                        // Always passes true, whatever isComplete the process reported.
                        onEnd(true);
                    }
                });
        }

        /// <summary>
        /// 在栈状态被切换之前被调用
        /// </summary>
        /// <param name="intent"></param>
        /// <param name="onPrepareEnd"></param>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            // 获取指挥部兑现列表
            var benefitsListTask = new SendGuildBenefitsListReqNetWorkTask();
            // Each of the three request tasks gets a handler of the same shape: show an error tip,
            // set the Receive bit, set the Success bit only on result 0, then try to end prepare.
            benefitsListTask.EventOnStop += (Task task) =>
            {
                var netTask = task as SendGuildBenefitsListReqNetWorkTask;
                // A failed cast skips both the error tip and the Success bit, so prepare still
                // ends but reports failure.
                if (null != netTask && 0 != netTask.Result)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result);
                }

                // Set whatever the result is, so a failed request cannot leave the prepare step
                // waiting forever.
                this.EnablePipelineStateMask(PipeLineStateMaskType.ReceiveGuildBenefitsListAck);
                if (null != netTask && 0 == netTask.Result)
                {
                    this.EnablePipelineStateMask(PipeLineStateMaskType.SuccessOnGuildBenefitsListAck);
                }

                // Whichever of the three replies comes last finds all three Receive bits set and
                // calls onPrepareEnd; earlier calls return without doing anything.
                this.InvokePrepareOnEndFunction(onPrepareEnd);
            };
            // Started right after its handler is attached; the three requests are in flight
            // together and may reply in any order.
            benefitsListTask.Start();

            // 获取(指挥部/个人)动态信息
            var dynamicInfoTask = new SendGuildAndSelfDynamicInfoReqNetWorkTask();
            dynamicInfoTask.EventOnStop += (Task task) =>
            {
                var netTask = task as SendGuildAndSelfDynamicInfoReqNetWorkTask;
                if (null != netTask && 0 != netTask.Result)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result);
                }

                this.EnablePipelineStateMask(PipeLineStateMaskType.ReceiveGuildAndSelfDynamicInfoAck);
                if (null != netTask && 0 == netTask.Result)
                {
                    this.EnablePipelineStateMask(PipeLineStateMaskType.SuccessOnGuildAndSelfDynamicInfoAck);
                }

                this.InvokePrepareOnEndFunction(onPrepareEnd);
            };
            // Second request, started without waiting for the first reply.
            dynamicInfoTask.Start();

            // 获取已占领星系信息
            var occupiedSolarSystemTask = new GuildOccupiedSolarSystemInfoReqNetTask();
            occupiedSolarSystemTask.EventOnStop += (Task task) =>
            {
                var netTask = task as GuildOccupiedSolarSystemInfoReqNetTask;
                // This task exposes its result code as the m_result field rather than a Result
                // property, but it is tested the same way: 0 means success.
                if (null != netTask && 0 != netTask.m_result)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.m_result);
                }

                this.EnablePipelineStateMask(PipeLineStateMaskType.ReceiveGuildOccupiedSolarSystemInfoReqNetTask);
                if (null != netTask && 0 == netTask.m_result)
                {
                    this.EnablePipelineStateMask(PipeLineStateMaskType.SuccessOnGuildOccupiedSolarSystemInfoReqNetTask);
                }

                this.InvokePrepareOnEndFunction(onPrepareEnd);
            };
            // Third request; only its reply, or a later one, can complete prepare.
            occupiedSolarSystemTask.Start();
        }

        /// <summary>
        /// 当这个UITask为第一次被启动执行
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Runs before the base call so the mask bits it sets are already in place when the
            // base pipeline consults them.
            this.InitParams((UIIntentCustom)intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// 当 TaskPipe 的 Stack 再次成为栈顶时需要被调用
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Resume re-reads the intent too, so a ShowGuildBenefitsPanel call that set
            // ParamKeyRefreshAllAreas refreshes every area again.
            this.InitParams((UIIntentCustom)intent);

            // The main layer is pushed again only when it is not already in the scene stack, so
            // the resumed panel has a visible layer and is never pushed twice.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// 判断数据是否需要更新
        /// </summary>
        /// <returns></returns>
        protected override bool IsNeedUpdateDataCache()
        {
            // The init pipeline always updates the cache, even without the bit, because the config
            // tier list is built only on that pass.
            return this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateDataCache) || this.m_currPipeLineCtx.m_isInitPipeLine;
        }

        /// <summary>
        /// 更新界面缓存数据，手动填充或从PlayerContext里获取
        /// </summary>
        protected override void UpdateDataCache()
        {
            // The config tier list is built once, on the init pipeline; later refreshes reuse it
            // and only rebuild the server-side data.
            if (this.m_currPipeLineCtx.m_isInitPipeLine)
            {
                this.m_guildInformationPointDefaultList.Clear();
                // Only entries of the InformationPoint type are kept; common and sovereignty
                // benefits come from server data instead.
                var allGuildBenefitsConfigInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildBenefitsConfigInfo();
                foreach (var guildBenefitsConfigInfo in allGuildBenefitsConfigInfo.Values)
                {
                    if (GuildBenefitsType.GuildBenefitsType_InformationPoint == guildBenefitsConfigInfo.Type)
                    {
                        this.m_guildInformationPointDefaultList.Add(guildBenefitsConfigInfo);
                    }
                }

                // Sorts by the first condition parameter, the tier threshold, ascending. For
                // example, thresholds 300, 100, 200 end up as 100, 200, 300, so index i is the
                // i-th tier.
                this.m_guildInformationPointDefaultList.Sort((x, y) => { return x.CondParameterList[0].CompareTo(y.CondParameterList[0]); });
                // Tiers are shown in pages of five. A count that is not a multiple of five is only
                // logged, but then a page can run past the end of the list: with 12 entries, a
                // startIndex of 10 would ask GetRange for five entries where only two remain.
                if (0 != this.m_guildInformationPointDefaultList.Count % 5)
                {
                    Debug.LogError("GuildBenefitsUITask.UpdateDataCache Error Configuration in ConfigTable");
                }
            }

            // Server-derived data is rebuilt only when the bit is set. InitParams sets it on a
            // full refresh, and a successful claim sets it too.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateDataCache))
            {
                LogicBlockGuildClient lbGuild = this.PlayerCtx.GetLBGuild();
                GuildClient guildClient = lbGuild.GetSelfGuild();
                // Player's own weekly points are kept for display only; the tier states and the
                // progress bar use the guild's weekly points instead.
                this.m_informationPointSelfCurrentWeek = lbGuild.GetSelfMemberDynamicInfo().m_informationPointCurrWeek;
                // The guild's weekly total is narrowed to int before being stored in a long field.
                this.m_informationPointGuildCurrentWeek = (int)lbGuild.GetGuildDynamicInfo().m_informationPointCurrWeek;
                // Only the number of occupied solar systems is kept; UpdateSovereigntyArea passes
                // it to the controller.
                this.m_guildOccupiedSolarSystemCount = guildClient.GetOccupiedSolarSystemList().Count;

                // 取战区兑现信息
                List<GuildCommonBenefitsInfo> guildCommonBenefitsList;
                int lastBenefitsAmount;
                // Splits the guild's benefits into common, sovereignty and information-point
                // lists, filtered by the member's join time. The two reference fields are replaced
                // by the out parameters on every call.
                guildClient.GetBenefitsList(out guildCommonBenefitsList, out this.m_guildSovereigntyBenefits, out this.m_guildInformationPointBenefitsList, this.PlayerCtx.GetPlayerGuildDC().GetSelfMemberBasicInfo().m_joinTime, out lastBenefitsAmount);
                // Sorted by threshold like the config list, so index i of the server list, the
                // state list and the config list all describe the same tier.
                this.m_guildInformationPointBenefitsList.Sort((x, y) => { return x.m_informationPointThresholdValue.CompareTo(y.m_informationPointThresholdValue); });

                // 构造各个指挥点兑现项状态
                this.m_guildInformationPointItemStateList.Clear();
                // Maps each server tier to a state. Example: guild weekly points of 250,
                // thresholds 100 and 200, and the player already claimed 100 gives [Received,
                // CanReceive].
                foreach (var item in this.m_guildInformationPointBenefitsList)
                {
                    if (item.m_receivedGameUserIdList.Contains(this.PlayerCtx.m_gameUserId))
                    {
                        this.m_guildInformationPointItemStateList.Add(GuildBenefitsUITask.InformationPointItemStateReceived);
                    }
                    else if (item.m_informationPointThresholdValue <= this.m_informationPointGuildCurrentWeek)
                    {
                        this.m_guildInformationPointItemStateList.Add(GuildBenefitsUITask.InformationPointItemStateCanReceive);
                    }
                    else
                    {
                        // Server entries are expected only for tiers the guild has reached, so an
                        // unreached entry is treated as bad data and the walk stops there.
                        Debug.LogError("GuildBenefitsUITask.UpdateDataCache Obtain Error InformationPoint Data From Server.");
                        break;
                    }
                }

                // Pads the state list to the config tier count with CanNotReceive. Example: 10
                // config tiers and 2 server states add 8 entries; if the list is already that
                // long, nothing is added.
                for (int i = this.m_guildInformationPointItemStateList.Count; i < this.m_guildInformationPointDefaultList.Count; i++)
                {
                    this.m_guildInformationPointItemStateList.Add(GuildBenefitsUITask.InformationPointItemStateCanNotReceive);
                }

                // 可领奖列表 (暂不提供已领取列表)
                this.m_guildCommonBenefitsList.Clear();
                // Only benefits the player has not yet claimed are kept, so a claimed common
                // benefit drops out of the list on the next refresh.
                string selfGameUserId = this.PlayerCtx.m_gameUserId;
                foreach (var item in guildCommonBenefitsList)
                {
                    if (!item.m_receivedGameUserIdList.Contains(selfGameUserId))
                    {
                        this.m_guildCommonBenefitsList.Add(item);
                    }
                }

                //简单的按时间降序排序
                this.m_guildCommonBenefitsList.Sort((x, y) => { return -x.m_createTime.CompareTo(y.m_createTime); });
            }
        }

        /// <summary>
        ///  判断是否需要动态加载资源
        /// </summary>
        /// <returns></returns>
        protected override bool IsNeedLoadDynamicRes()
        {
            // Icons are reloaded whenever the data cache was rebuilt, because the rebuilt lists
            // can hold different items.
            return this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateDataCache);
        }

        /// <summary>
        ///  收集所有需要动态加载的资源
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            // Paths are appended without removing duplicates; empty paths from the helpers are
            // skipped.
            List<string> resPathList = new List<string>();

            // Icons for reached tiers come from the server entries' item lists, resolved through
            // each item's config data.
            foreach (var item in this.m_guildInformationPointBenefitsList)
            {
                foreach (var simpleItemInfo in item.m_itemList)
                {
                    object configInfoObj = ClientStoreItemBaseHelper.GetItemConfigData(simpleItemInfo.m_itemType, simpleItemInfo.m_id);
                    string iconResFulllPath = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(simpleItemInfo.m_itemType, configInfoObj);
                    if (!string.IsNullOrEmpty(iconResFulllPath))
                    {
                        resPathList.Add(iconResFulllPath);
                    }
                }
            }

            // Icons for every config tier are collected too, including tiers not reached yet;
            // these are described as quest reward records, so a different helper resolves them.
            foreach (var defaultData in this.m_guildInformationPointDefaultList)
            {
                foreach (var _item in defaultData.Benefits)
                {
                    string iconResFulllPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(_item);
                    if (!string.IsNullOrEmpty(iconResFulllPath))
                    {
                        resPathList.Add(iconResFulllPath);
                    }
                }
            }

            foreach (var item in this.m_guildCommonBenefitsList)
            {
                // Each common benefit has its own icon, taken from the config entry its m_configId
                // names and combined with the fixed item image folder.
                ConfigDataGuildBenefitsConfigInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildBenefitsConfigInfo(item.m_configId);
                string configIconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", configInfo.IconResPath);
                if (!string.IsNullOrEmpty(configIconResPath))
                {
                    resPathList.Add(configIconResPath);
                }

                foreach (var simpleItemInfo in item.m_itemList)
                {
                    string iconResFulllPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(simpleItemInfo.m_itemType, simpleItemInfo.m_id);
                    if (!string.IsNullOrEmpty(iconResFulllPath))
                    {
                        resPathList.Add(iconResFulllPath);
                    }
                }
            }

            // There may be no sovereignty benefit at all; in that case this step is skipped.
            if (null != this.m_guildSovereigntyBenefits)
            {
                foreach (var item in this.m_guildSovereigntyBenefits.m_itemList)
                {
                    string iconResFulllPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(item.m_itemType, item.m_id);
                    if (!string.IsNullOrEmpty(iconResFulllPath))
                    {
                        resPathList.Add(iconResFulllPath);
                    }
                }
            }

            // NOTE: 货币类型/普通物品背景框架的资源预载
            StoreItemUIHelper.CollectCurrecyIconResPath(resPathList);
            // Currency icons and the common item frame resources are always added, whatever the
            // benefits hold.
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            
            return resPathList;
        }

        /// <summary>
        /// 初始化所有的UIController
        /// </summary>
        protected override void InitAllUIControllers()
        {
            // The base sets up the controller array first; the field binding and every listener
            // below depend on it.
            base.InitAllUIControllers();
        
            // Must run before the listeners are attached, since each one is registered on
            // m_guildBenefitsUIController.
            this.AutomationInitUIControllers();
            
            // Buttons are bound by the controller field name as a string, so renaming one of those
            // fields needs a matching change here.
            this.m_guildBenefitsUIController.SetButtonClickListener("m_informationPointTipOpenButton", this.OnInformationPointTipOpenButtonClick);
            this.m_guildBenefitsUIController.SetButtonClickListener("m_informationPointTipCloseButton", this.OnInformationPointTipCloseButtonClick);

            this.m_guildBenefitsUIController.SetButtonClickListener("m_sovereigntyTipPanelOpenButton", this.OnSovereigntyTipOpenButtonClick);
            this.m_guildBenefitsUIController.SetButtonClickListener("m_sovereigntyTipPanelCloseButton", this.OnSovereigntyTipCloseButtonClick);
            
            // Raised by the tier items with the item controller as the argument, so the handler
            // can read that item's state and data.
            this.m_guildBenefitsUIController.EventOnInforamtionPointItemClick += this.OnInformationPointItemClick;

            // NOTE: 普通兑现背景按钮兑现部分
            this.m_guildBenefitsUIController.EventOnCommonItemClick += this.OnCommonItemObtainClick;

            // NOTE: 查看普通兑现物品详情
            this.m_guildBenefitsUIController.EventOnCommonItemRewardsPreviewClick += this.OnCommonItemRewardsPreviewClick;

            // This button's handler receives the main controller and reads the sovereignty state
            // from it.
            this.m_guildBenefitsUIController.SetButtonClickListener("m_sovereigntyItemButton", this.OnSovereigntyItemObtainClick);
            this.m_guildBenefitsUIController.SetButtonClickListener("m_sovereigntyShopButton", this.OnSovereigntyShopButtonClick);

        }

        private void AutomationInitUIControllers()
        {
            // Only the first controller is used, matching the single entry in m_uiCtrlDescArray.
            // If the array is empty the field stays null.
            if (this.m_uiCtrlArray.Length >= 1)
            {
                this.m_guildBenefitsUIController = this.m_uiCtrlArray[0] as GuildBenefitsUIController;
            }
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        protected override void UpdateView()
        {
            //第一次创建任务时需要，上一帧任务里的界面隐藏
            if (this.m_currPipeLineCtx.m_isInitPipeLine)
            {
                // On the init pass the panel is forced to the Close state immediately and the task
                // is paused. It becomes visible only when a later ShowGuildBenefitsPanel starts it
                // again.
                this.m_guildBenefitsUIController.m_guildBenefitsStateCtrl.SetToUIStateExtra(GuildBenefitsUITask.GuildBenefitsPanelStateClose, true);
                this.Pause();
                // Returns before any area is drawn; data for the areas comes with the refresh
                // params on the next run.
                return;
            }

            // Each area is redrawn only when its own bit is set, so a claim redraws just the area
            // of the claimed benefit type.
            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateInformationPointBenefitsArea))
            {
                this.UpdateInformationPointArea();
            }

            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateCommonBenefitsArea))
            {
                this.UpdateCommonArea();
            }

            if (this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.UpdateSovereigntyBenefitsArea))
            {
                this.UpdateSovereigntyArea();
            }

            // Reads the flag that ShowGuildBenefitsPanel stored as the inverse of its
            // immediateComplete argument.
            bool playAnimation = ((UIIntentCustom)this.m_currIntent).GetStructParam<bool>(GuildBenefitsUITask.ParamKeyPlayAnimationOnPanelOpen);
            // The Show process is played on every non-init update, including claim refreshes.
            this.PlayUIProcess(this.m_guildBenefitsUIController.CreateGuildBenefitsPanelProcess(GuildBenefitsUITask.GuildBenefitsPanelStateShow, !playAnimation, true), true);
        }

        /// <summary>
        /// 更新界面之后，清除之前调用
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            // The guide trigger fires only on resume, because the first start only hides and
            // pauses the panel.
            if (this.m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterGuildBenefitsUI);
            }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        void InitParams(UIIntentCustom intentCustom)
        {
            // Gets a fresh pipeline context before any bits are set, so bits from an earlier run
            // do not carry over into this one.
            this.GetPipeLineCtx(); // 重置状态

            // A full refresh marks the data cache and all three areas, plus
            // InitCommonBenefitsAreaContent so the common list also resets its scroll position.
            if (intentCustom.GetStructParam<bool>(GuildBenefitsUITask.ParamKeyRefreshAllAreas))
            {
                this.EnablePipelineStateMask(PipeLineStateMaskType.UpdateDataCache);
                this.EnablePipelineStateMask(PipeLineStateMaskType.UpdateInformationPointBenefitsArea);
                this.EnablePipelineStateMask(PipeLineStateMaskType.UpdateCommonBenefitsArea);
                this.EnablePipelineStateMask(PipeLineStateMaskType.InitCommonBenefitsAreaContent);
                this.EnablePipelineStateMask(PipeLineStateMaskType.UpdateSovereigntyBenefitsArea);
            }
        }

        /// <summary>
        /// Passes the enum's declared position, 0 for ReceiveGuildBenefitsListAck through 10 for
        /// UpdateInformationPointBenefitsArea, so reordering the enum changes which mask entries
        /// are used.
        /// </summary>
        private void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            this.m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Reads the same context that EnablePipelineStateMask writes, so a bit set earlier in the
        /// current pipeline reads back true here.
        /// </summary>
        private bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// <summary>
        /// 当服务器发来协议时表示界面数据有变更，调用该函数替换界面数据
        /// </summary>
        private void OnBenefitsChangeNotify()
        {
            // Raised only when a subscriber exists.
            if (this.EventHandlerOnBenefitsChange != null)
            {
                this.EventHandlerOnBenefitsChange();
            }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                // The single UI layer that holds the panel prefab.
                return this.m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                // The single controller entry, bound by AutomationInitUIControllers.
                return this.m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// 准备工作结束后处理函数
        /// </summary>
        void InvokePrepareOnEndFunction(Action<bool> onPrepareEnd)
        {
            // True only once all three prepare requests have replied, whether or not they
            // succeeded.
            bool isAllStateMaskNeedUpdateAck = this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ReceiveGuildBenefitsListAck)
             && this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ReceiveGuildAndSelfDynamicInfoAck)
             && this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ReceiveGuildOccupiedSolarSystemInfoReqNetTask);

            if (isAllStateMaskNeedUpdateAck)
            {
                // Success needs all three Success bits. Example: the benefits list returns an
                // error code and the other two return 0, so onPrepareEnd receives false after the
                // error tip.
                bool isSuccess = this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SuccessOnGuildBenefitsListAck)
                                && this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SuccessOnGuildAndSelfDynamicInfoAck)
                                && this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.SuccessOnGuildOccupiedSolarSystemInfoReqNetTask);
                //这里回调，告诉这个任务所在的任务堆栈管理器，准备工作已经完毕
                onPrepareEnd(isSuccess);
            }
        }

        /// <summary>
        /// 更新指挥点兑现项内容 MaskType.UpdateInformationPointBenefitsArea 更新视图准备
        /// </summary>
        private void UpdateInformationPointArea()
        {
            // Tiers are shown in pages of five. The page shown is the one holding the first tier
            // not yet claimed.
            int amountPer = 5;
            // Fallback when every state is Received: the last page. Example: 15 tiers give
            // startIndex 10.
            int startIndex = this.m_guildInformationPointDefaultList.Count - amountPer;
            for (int i = 0; i < this.m_guildInformationPointItemStateList.Count; i++)
            {
                if (GuildBenefitsUITask.InformationPointItemStateReceived != this.m_guildInformationPointItemStateList[i])
                {
                    // Rounds down to the page start. Example: the first non-Received state at
                    // index 6 gives (6 / 5) * 5 = 5, so tiers 5 to 9 are shown.
                    startIndex = (i / amountPer) * amountPer;
                    break;
                }
            }

            // The state and config pages always take five entries; this relies on both lists being
            // at least startIndex + 5 long.
            List<string> curAreaItemStateList = this.m_guildInformationPointItemStateList.GetRange(startIndex, amountPer);
            // The server list holds only reached tiers, so its page can be shorter. Example: 7
            // server entries with startIndex 5 give 2 entries.
            List<GuildInformationPointBenefitsInfo> curAreaItemInfoList = this.m_guildInformationPointBenefitsList.GetRange(startIndex, Math.Min(amountPer, this.m_guildInformationPointBenefitsList.Count - startIndex));
            List<ConfigDataGuildBenefitsConfigInfo> curAreaConfigInfoList = this.m_guildInformationPointDefaultList.GetRange(startIndex, amountPer);

            // Baseline for the progress bar: the last threshold of the previous page, or 0 on the
            // first page.
            int lastInformationPointCountPer = startIndex > 0 ? this.m_guildInformationPointDefaultList[startIndex - 1].CondParameterList[0] : 0;
            // Progress within the current page. Example: baseline 500, last threshold on the page
            // 1000, guild weekly points 750 give (750 - 500) / (1000 - 500) = 0.5.
            float informationPointCountPer = (m_informationPointGuildCurrentWeek - lastInformationPointCountPer) / (float)(curAreaConfigInfoList[curAreaConfigInfoList.Count - 1].CondParameterList[0] - lastInformationPointCountPer);
            // Capped at 1, so points past the page's last threshold show a full bar; there is no
            // floor at 0.
            informationPointCountPer = Math.Min(informationPointCountPer, 1.0f);

            // Time left until the guild's next weekly refresh, measured against server time; it is
            // negative if that time has already passed.
            TimeSpan deltaTime = this.PlayerCtx.GetLBGuild().GetSelfGuild().GetBasicInfo().m_nextWeeklyRefreshTime - this.PlayerCtx.GetCurrServerTime();
            // The player's own weekly points go in as the displayed number, while the bar uses the
            // guild-based fraction worked out above.
            this.m_guildBenefitsUIController.UpdateInformationPointArea(this.m_informationPointSelfCurrentWeek, informationPointCountPer, curAreaItemStateList, curAreaItemInfoList, curAreaConfigInfoList, this.m_dynamicResCacheDict, deltaTime);
        }

        /// <summary>
        /// 更新普通兑现项 MaskType.UpdateCommonBenefitsArea 更新视图准备
        /// </summary>
        private void UpdateCommonArea()
        {
            // An empty list switches the area to its Empty state instead of showing no items.
            string stateName = this.m_guildCommonBenefitsList.Count > 0 ? GuildBenefitsUITask.CommonItemAreaStateNormal : GuildBenefitsUITask.CommonItemAreaStateEmpty;
            // Only a full refresh sets this bit; a claim refresh sets just
            // UpdateCommonBenefitsArea, so the scroll position stays where it was after a claim.
            bool isNeedResetScrollPos = this.IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.InitCommonBenefitsAreaContent);
            this.m_guildBenefitsUIController.UpdateCommonArea(stateName, this.m_guildCommonBenefitsList, isNeedResetScrollPos, this.m_dynamicResCacheDict);
        }

        /// <summary>
        /// 更新主权兑现项 MaskType.UpdateSovereigntyBenefitsArea 更新视图准备
        /// </summary>
        private void UpdateSovereigntyArea()
        {
            // NOTE: 设置主权兑现项状态
            string sovereigntyItemState = null == this.m_guildSovereigntyBenefits ? GuildBenefitsUITask.SovereigntyitemStateEmpty : GuildBenefitsUITask.SovereigntyItemStateNormal;

            // NOTE: 设置主权兑现项按钮状态
            string sovereignItemButtonState = null;
            // The button state stays null when there is no sovereignty benefit; otherwise it is
            // Get if the player's id is in the received list, and Normal if not.
            if (null != this.m_guildSovereigntyBenefits)
            {
                bool isSelfGot = this.m_guildSovereigntyBenefits.m_receivedGameUserIdList.Contains(this.PlayerCtx.m_gameUserId);
                sovereignItemButtonState = isSelfGot ? GuildBenefitsUITask.SovereigntyItemButtonStateGet : GuildBenefitsUITask.SovereigntyItemButtonStateNormal;
            }

            // The occupied solar system count is passed even when the benefit is null and the area
            // is in the Empty state.
            this.m_guildBenefitsUIController.UpdateSovereigntyArea(sovereigntyItemState, this.m_guildOccupiedSolarSystemCount, sovereignItemButtonState, this.m_guildSovereigntyBenefits, this.m_dynamicResCacheDict);
        }

        /// <summary>
        /// 发布兑现领取申请指令，并根据结果刷新界面
        /// </summary>
        private void SendMessageOnItemReceivingImp(ulong instanceId)
        {
            // The instance id identifies the chosen benefit of any of the three types; the ack
            // reports back which type it was.
            var receiveTask = new SendGuildBenefitsReceiveReqNetWorkTask(instanceId);
            receiveTask.EventOnStop += delegate (Task task)
            {
                var netTask = task as SendGuildBenefitsReceiveReqNetWorkTask;
                // A failed cast ends the handler silently, with no tip and no refresh.
                if (null == netTask)
                {
                    return;
                }

                // On an error code only the tip is shown; the cached data and the view are left as
                // they were.
                if (0 != netTask.Result)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.Result);
                }
                else
                {
                    // Outside listeners are told first, before this task rebuilds its own view.
                    this.OnBenefitsChangeNotify();

                    // 通用提示
                    string tipCommonFormat = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess);
                    // One tip per updated store item. The item, the bind item and the freezing
                    // item are checked in that order; if the first two are null, the freezing item
                    // is used.
                    foreach (var item in netTask.StoreItemUpdateInfos)
                    {
                        ItemInfo itemInfo;
                        int changeValue;
                        if (null != item.m_item)
                        {
                            itemInfo = item.m_item.m_itemInfo;
                            changeValue = item.m_changeValue;
                        }
                        else if(null != item.m_bindItem)
                        {
                            itemInfo = item.m_bindItem.m_itemInfo;
                            changeValue = item.m_bindItemChangeValue;
                        }
                        else
                        {
                            itemInfo = item.m_freezingItem.m_itemInfo;
                            changeValue = item.m_freezingItemChangeValue;
                        }

                        // The string table entry is the format, and the item description with its
                        // change value fills it in.
                        string tip = string.Format(tipCommonFormat, SolarSystemUIHelper.GetDropBoxItemDescStr(itemInfo.m_type, itemInfo.m_configId, changeValue));
                        TipWindowUITask.ShowTipWindow(tip);
                    }

                    foreach (var item in netTask.CurrencyUpdateInfos)
                    {
                        // Currency tips are the currency name, two spaces, then the signed change
                        // value.
                        string tip = $"{StringFormatUtil.GetCurrencyTypeName(item.m_type)}  {item.m_changeValue}";
                        TipWindowUITask.ShowTipWindow(tip);
                    }

                    // The data cache is always rebuilt, but only the area of the claimed type is
                    // redrawn; an unknown type redraws no area.
                    this.EnablePipelineStateMask(PipeLineStateMaskType.UpdateDataCache);
                    switch (netTask.BenefitsType)
                    {
                        case GuildBenefitsType.GuildBenefitsType_InformationPoint: this.EnablePipelineStateMask(PipeLineStateMaskType.UpdateInformationPointBenefitsArea); break;
                        case GuildBenefitsType.GuildBenefitsType_Common: this.EnablePipelineStateMask(PipeLineStateMaskType.UpdateCommonBenefitsArea); break;
                        case GuildBenefitsType.GuildBenefitsType_Sovereignty: this.EnablePipelineStateMask(PipeLineStateMaskType.UpdateSovereigntyBenefitsArea); break;
                        default: break;
                    }

                    // Runs the update pipeline again on the bits just set, so data is rebuilt from
                    // PlayerCtx and the marked area is redrawn without a new prepare step.
                    this.StartUpdatePipeLine(null, false, false, true);
                }
            };

            // The claim is asynchronous, so clicks handled before the ack arrives still see the
            // old states.
            receiveTask.Start();
        }

        /// <summary>
        /// 开启对应星舰信息查看面板
        /// </summary>
        private void OpenSimpleInfoPanel(FakeLBStoreItem item, Transform dummyTrans)
        {
            // Items with detail info open in OnlyDetail mode; items without it use NoButton, which
            // shows only basic information.
            string mode = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(item))
            {
                mode = "NoButton"; // 该模式下只显示基本信息，连按钮也不提供
            }

            // Copied as a Vector3 value before the switch request, so later movement of the anchor
            // transform does not move the popup.
            Vector3 position = dummyTrans.position;
            // The detail task starts only if the host answers the switch request with a return
            // intent.
            this.OnRequestSwitchTask((UIIntent returnIntent) =>
            {
                // UseInput places the popup at the position copied above.
                this.m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, returnIntent, true, position, mode, ItemSimpleInfoUITask.PositionType.UseInput);
                if (null != this.m_itemSimpleInfoUITask)
                {
                    // Clears any handlers left on the detail task, so only the one added below
                    // reacts when it leaves.
                    this.m_itemSimpleInfoUITask.UnregisterAllEvent();
                    // When the detail panel moves on to another task, the host is asked to pause
                    // the guild UI, and the reference is dropped only after that pause completes.
                    this.m_itemSimpleInfoUITask.EventOnEnterAnotherTask += (taskName) => {
                        this.OnRequestGuildManagerUIPause(() =>
                        {
                            this.m_itemSimpleInfoUITask = null;
                        }, false);
                    };
                }
            });
        }

        /// <summary>
        /// Forwards to the host; without a subscriber evntAfterPause never runs.
        /// </summary>
        private void OnRequestGuildManagerUIPause(Action evntAfterPause, bool isIgnoreAnim)
        {
            if (null != this.EventOnRequestGuildManagerUIPause)
            {
                this.EventOnRequestGuildManagerUIPause(evntAfterPause, isIgnoreAnim);
            }
        }

        /// <summary>
        /// Forwards to the host; without a subscriber onRequestEndAction never runs and nothing
        /// opens.
        /// </summary>
        private void OnRequestSwitchTask(Action<UIIntent> onRequestEndAction)
        {
            if (null != this.EventOnRequestSwitchTask)
            {
                this.EventOnRequestSwitchTask(onRequestEndAction);
            }
        }

        /// <summary>
        /// Forwards to the host; used only on the shop path.
        /// </summary>
        private void OnRequestBackgroundManager(Action<IUIBackgroundManager> onRequestEndAction)
        {
            if (null != this.EventOnRequestBackgroundManager)
            {
                this.EventOnRequestBackgroundManager(onRequestEndAction);
            }
        }

        /// <summary>
        /// 打开指挥点兑现提示面板
        /// </summary>
        private void OnInformationPointTipOpenButtonClick(UIControllerBase ctrl)
        {
            // Each click handler returns at once while UI input is disabled, so clicks during
            // transitions or pipeline updates are ignored.
            if (!this.IsUIInputEnable)
            {
                return;
            }

            Debug.Log("GuildBenefitsUITask.OnInformationPointTipOpenButtonClick");
            this.m_guildBenefitsUIController.UpdateInformationPointTipPanelState(GuildBenefitsUITask.StatePanelOpen, false, true);
        }

        /// <summary>
        /// 关闭指挥点兑现提示面板
        /// </summary>
        private void OnInformationPointTipCloseButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            Debug.Log("GuildBenefitsUITask.OnInformationPointTipCloseButtonClick");
            this.m_guildBenefitsUIController.UpdateInformationPointTipPanelState(GuildBenefitsUITask.StatePanelClose, false, false);
        }

        /// <summary>
        /// 打开主权兑现提示面板
        /// </summary>
        private void OnSovereigntyTipOpenButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            Debug.Log("GuildBenefitsUITask.OnSovereigntyTipOpenButtonClick");
            this.m_guildBenefitsUIController.UpdateSovereigntyTipPanelState(GuildBenefitsUITask.StatePanelOpen, false, true);
        }

        /// <summary>
        /// 关闭主权兑现提示面板
        /// </summary>
        private void OnSovereigntyTipCloseButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            Debug.Log("GuildBenefitsUITask.OnSovereigntyTipCloseButtonClick");
            this.m_guildBenefitsUIController.UpdateSovereigntyTipPanelState(GuildBenefitsUITask.StatePanelClose, false, false);
        }

        /// <summary>
        /// 点击指挥点兑现项
        /// </summary>
        private void OnInformationPointItemClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            Debug.Log("GuildBenefitsUITask.OnInformationPointItemClick");
            GuildBenefitsInformationPointItemUIController itemUICtrl = ctrl as GuildBenefitsInformationPointItemUIController;
            // The state string is one of the three constants assigned per tier in UpdateDataCache.
            switch (itemUICtrl.StateName)
            {
                // A claimable tier's ItemInfo is the server entry; clicking it sends a claim
                // request for its instance id.
                case InformationPointItemStateCanReceive:
                    {
                        GuildInformationPointBenefitsInfo itemData = itemUICtrl.ItemInfo as GuildInformationPointBenefitsInfo;
                        this.SendMessageOnItemReceivingImp(itemData.m_instanceId);
                        break;
                    }
                // A claimed tier only opens a detail view of the first item in its server entry.
                case InformationPointItemStateReceived:
                    {
                        GuildInformationPointBenefitsInfo itemData = itemUICtrl.ItemInfo as GuildInformationPointBenefitsInfo;
                        SimpleItemInfoWithCount simpleItemInfo = itemData.m_itemList[0]; // 指挥部兑现中可领取的都不是道具
                        FakeLBStoreItem item = new FakeLBStoreItem(simpleItemInfo.m_itemType, simpleItemInfo.m_id, simpleItemInfo.m_isBind, simpleItemInfo.m_isFreezing, simpleItemInfo.m_count);
                        this.OpenSimpleInfoPanel(item, this.m_guildBenefitsUIController.m_informationPointSimpleInfoTrans);
                        break;
                    }
                // An unreached tier has no server entry, so ItemInfo holds the config entry and
                // its reward record is shown instead.
                case InformationPointItemStateCanNotReceive:
                    {
                        ConfigDataGuildBenefitsConfigInfo itemData = itemUICtrl.ItemInfo as ConfigDataGuildBenefitsConfigInfo;
                        // NOTE: 该物品只会有一个
                        var item = itemData.Benefits[0];
                        // Only item and bind-item rewards open a panel; clicks on other reward
                        // types do nothing.
                        if (QuestRewardType.QuestRewardType_BindItem == item.RewardType || QuestRewardType.QuestRewardType_Item == item.RewardType)
                        {
                            // As used here, P1 is the store item type, P2 the item id and P3 the
                            // count.
                            StoreItemType storeItemType = (StoreItemType)item.P1;
                            int storeItemId = item.P2;
                            int itemCount = item.P3;
                            // The bind flag comes from the reward type alone.
                            bool isBind = (QuestRewardType.QuestRewardType_BindItem == item.RewardType);
                            // NOTE: 指挥部兑现指的Item类型不是冻结类型
                            FakeLBStoreItem fakeStoreItem = new FakeLBStoreItem(storeItemType, storeItemId, isBind, false, itemCount);
                            this.OpenSimpleInfoPanel(fakeStoreItem, this.m_guildBenefitsUIController.m_informationPointSimpleInfoTrans);
                        }
                        break;
                    }
                default:break;
            }
        }

        /// <summary>
        /// 点击普通兑现项内容
        /// </summary>
        private void OnCommonItemObtainClick(UIControllerBase ctrl)
        {            
            if (!this.IsUIInputEnable)
            {
                return;
            }

            Debug.Log("GuildBenefitsUITask.OnCommonItemObtainClick");

            // The claim is sent by instance id; once it succeeds, the entry leaves the list
            // because only unclaimed benefits are kept.
            GuildBenefitsCommonItemUIController itemUICtrl = ctrl as GuildBenefitsCommonItemUIController;
            GuildCommonBenefitsInfo itemInfo = itemUICtrl.ItemInfo;
            this.SendMessageOnItemReceivingImp(itemInfo.m_instanceId);
        }

        /// <summary>
        /// 查看普通兑现物品详情
        /// </summary>
        private void OnCommonItemRewardsPreviewClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            Debug.Log("GuildBenefitsUITask.OnCommonItemRewardsPreviewClick");
            CommonItemIconUIController itemIconUICtrl = ctrl as CommonItemIconUIController;
            // The icon's ItemData is the benefit's item with its count, shown at the common area's
            // anchor.
            SimpleItemInfoWithCount itemInfo = itemIconUICtrl.ItemData as SimpleItemInfoWithCount;
            FakeLBStoreItem item = new FakeLBStoreItem(itemInfo.m_itemType, itemInfo.m_id, itemInfo.m_isBind, itemInfo.m_isFreezing, itemInfo.m_count);
            this.OpenSimpleInfoPanel(item, this.m_guildBenefitsUIController.m_commonSimpleInfoTrans);
        }

        /// <summary>
        /// 主权兑现项点击
        /// </summary>
        private void OnSovereigntyItemObtainClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            Debug.Log("GuildBenefitsUITask.OnSovereigntyItemObtainClick");
            // The sender is the main controller, which holds the sovereignty button state and
            // benefit set by UpdateSovereigntyArea.
            GuildBenefitsUIController guildBenefitsUIController = ctrl as GuildBenefitsUIController;
            // Normal sends a claim and Get shows the once-per-day tip; any other state, including
            // null, does nothing.
            switch (guildBenefitsUIController.SovereignItemButtonStateName)
            {
                case GuildBenefitsUITask.SovereigntyItemButtonStateNormal:
                    {
                        this.SendMessageOnItemReceivingImp(guildBenefitsUIController.SovereigntyBenefits.m_instanceId);
                        break;
                    }
                case GuildBenefitsUITask.SovereigntyItemButtonStateGet:
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildBenefits_RewardsOnlyObtainingOncePerDay);
                        break;
                    }
                default:break;
            }
        }

        /// <summary>
        /// 主权兑现项商店按钮点击
        /// </summary>
        private void OnSovereigntyShopButtonClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            Debug.Log("GuildBenefitsUITask.OnSovereigntyShopButtonClick");
            // The shop opens only in a station; in space only a tip is shown.
            if (this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_OnlyInStationCanOperate);
            }
            else
            {
                // Two host requests are nested: first the return intent, then a background
                // manager, and only then is the guild shop started with both.
                this.OnRequestSwitchTask((UIIntent intent) => 
                {
                    this.OnRequestBackgroundManager((IUIBackgroundManager backgroundManager) =>
                    {
                        NpcShopMainUITask.StartNpcShopMainUITaskWithOutDialog_Defult(NpcShopFlag.NpcShopFlag_GuildGalaNpcShop, intent, null, backgroundManager);
                    });
                });
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // Read from GameManager on every access; it is null if the context is not a
                // ProjectXPlayerContext.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        # region data caches

        /// <summary>
        /// The player's own weekly points, used only for display.
        /// </summary>
        private long m_informationPointSelfCurrentWeek;

        /// <summary>
        /// The guild's weekly points; these drive the tier states and the progress fraction.
        /// </summary>
        private long m_informationPointGuildCurrentWeek;

        /// <summary>
        /// Number of occupied solar systems, shown in the sovereignty area.
        /// </summary>
        private int m_guildOccupiedSolarSystemCount;

        /// <summary>
        /// InformationPoint config tiers sorted by threshold; built once on the init pipeline.
        /// </summary>
        private readonly List<ConfigDataGuildBenefitsConfigInfo> m_guildInformationPointDefaultList = new List<ConfigDataGuildBenefitsConfigInfo>();

        /// <summary>
        /// Server tiers sorted by threshold and replaced by GetBenefitsList on each refresh; null
        /// until the first refresh.
        /// </summary>
        private List<GuildInformationPointBenefitsInfo> m_guildInformationPointBenefitsList;

        /// <summary>
        /// One state per tier, aligned by index with the config list.
        /// </summary>
        private readonly List<string> m_guildInformationPointItemStateList = new List<string>();

        /// <summary>
        /// Common benefits the player has not claimed, newest first.
        /// </summary>
        private readonly List<GuildCommonBenefitsInfo> m_guildCommonBenefitsList = new List<GuildCommonBenefitsInfo>();

        /// <summary>
        /// Null when the guild has no sovereignty benefit; this selects the Empty area state.
        /// </summary>
        private GuildSovereigntyBenefitsInfo m_guildSovereigntyBenefits;

        # endregion data caches end...................../

        # region fields

        /// <summary>
        /// Detail popup currently opened from this panel; cleared after the host finishes the pause
        /// request.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        /// <summary>
        /// Bound from the first entry of the controller array in AutomationInitUIControllers.
        /// </summary>
        GuildBenefitsUIController m_guildBenefitsUIController = null;

        # endregion fields end......./

        /// <summary>
        /// The single UI layer; its name must match the layer named in m_uiCtrlDescArray.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc { m_layerName = "GuildBenefitsUILayer", m_layerAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Benefits/GuildBenefitsUIPrefab.prefab", m_isUILayer = true },
        };

        /// <summary>
        /// The controller is attached at the root of that layer's prefab and loaded synchronously.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc("GuildBenefitsUILayer", "GuildBenefitsUIController") { m_attachPath = "./", m_isAsynLoadView = false },
        };

        /// <summary>
        /// UI状态块，对应局部更新机制（持续更新机制）
        /// </summary>
        enum PipeLineStateMaskType : int
        {
            /// <summary>
            /// 数据源状态块：获取指挥部兑现列表应答完成
            /// </summary>
            ReceiveGuildBenefitsListAck,

            /// <summary>
            /// 成功的从指挥部服务器中获取到了 指挥部兑现列表
            /// </summary>
            SuccessOnGuildBenefitsListAck,
            
            /// <summary>
            /// 数据源状态块：获取(指挥部/个人)动态信息应答完成
            /// </summary>
            ReceiveGuildAndSelfDynamicInfoAck,
            
            /// <summary>
            /// 成功的从指挥部服务器中获取到了 (指挥部/个人)动态信息
            /// </summary>
            SuccessOnGuildAndSelfDynamicInfoAck,

            /// <summary>
            /// 数据源状态块：获取已占领星系信息请求结束
            /// </summary>
            ReceiveGuildOccupiedSolarSystemInfoReqNetTask,

            /// <summary>
            /// 成功的从指挥部服务器中获取到了 已占领星系信息
            /// </summary>
            SuccessOnGuildOccupiedSolarSystemInfoReqNetTask,

            /// <summary>
            /// 更新数据缓存准备
            /// </summary>
            UpdateDataCache,
            
            /// <summary>
            /// 更新普通兑现项 更新视图准备
            /// </summary>
            UpdateCommonBenefitsArea,

            /// <summary>
            /// 重置普通兑现项内容位置 更新视图准备
            /// </summary>
            InitCommonBenefitsAreaContent,

            /// <summary>
            /// 更新主权兑现项 更新视图准备
            /// </summary>
            UpdateSovereigntyBenefitsArea,

            /// <summary>
            /// 更新指挥点兑现项内容 更新视图准备
            /// </summary>
            UpdateInformationPointBenefitsArea
        }


        /// <summary>
        /// 向服务器发送指挥部战区兑现列表查询的协议请求
        /// </summary>
        public class SendGuildBenefitsListReqNetWorkTask : NetWorkTransactionTask
        {
            public SendGuildBenefitsListReqNetWorkTask()
                : base(10f, true)
            {
            }

            protected override bool StartNetWorking()
            {
                // The base step runs first; a missing player context ends startup with false and
                // nothing is sent.
                base.StartNetWorking();

                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (null == playerContext)
                {
                    return false;
                }

                // The request goes out through the player context; its reply arrives through
                // EventOnGuildBenefitsListAck.
                return playerContext.SendBenefitsListReq();
            }

            protected override void RegisterNetworkEvent()
            {
                base.RegisterNetworkEvent();

                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (null != playerContext)
                {
                    // Subscribed while the task runs, so only acks that arrive during the request
                    // reach this task.
                    playerContext.EventOnGuildBenefitsListAck += this.OnGuildBenefitsListAck;
                }
            }

            protected override void UnregisterNetworkEvent()
            {
                base.UnregisterNetworkEvent();

                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (null != playerContext)
                {
                    // Unsubscribed so a finished task does not keep receiving acks.
                    playerContext.EventOnGuildBenefitsListAck -= this.OnGuildBenefitsListAck;
                }
            }

            void OnGuildBenefitsListAck(Protocol.GuildBenefitsListAck guildBenefitsListAck)
            {
                // Result must be set before Stop, because the EventOnStop handler in
                // PrepareForStartOrResume reads it.
                this.Result = guildBenefitsListAck.Result;
                this.Stop();
            }

            public int Result { get; private set; }
        }

        /// <summary>
        /// 向服务器发送指挥部战区的动态信息查询协议请求
        /// </summary>
        public class SendGuildAndSelfDynamicInfoReqNetWorkTask : NetWorkTransactionTask
        {
            public SendGuildAndSelfDynamicInfoReqNetWorkTask()
                : base(10f, true)
            {
            }

            protected override bool StartNetWorking()
            {
                base.StartNetWorking();

                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (null == playerContext)
                {
                    return false;
                }

                // The reply to this request carries only a result code.
                return playerContext.SendGuildAndSelfDynamicInfoReq();
            }

            protected override void RegisterNetworkEvent()
            {
                base.RegisterNetworkEvent();
                ProjectXPlayerContext playerContext = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
                playerContext.EventOnGuildAndSelfDynamicInfoAck += this.OnGuildAndSelfDynamicInfoAck;
            }

            protected override void UnregisterNetworkEvent()
            {
                base.UnregisterNetworkEvent();
                ProjectXPlayerContext playerContext = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
                playerContext.EventOnGuildAndSelfDynamicInfoAck -= this.OnGuildAndSelfDynamicInfoAck;
            }

            /// <summary>
            /// Stores the code before Stop so the stop handler sees it.
            /// </summary>
            void OnGuildAndSelfDynamicInfoAck(int result)
            {
                this.Result = result;
                this.Stop();
            }

            public int Result { get; private set; }
        }

        /// <summary>
        /// 向服务器发送领取指挥部兑现项的协议请求
        /// </summary>
        public class SendGuildBenefitsReceiveReqNetWorkTask : NetWorkTransactionTask
        {
            public SendGuildBenefitsReceiveReqNetWorkTask(ulong benefitsInstanceId) : base(10f, true)
            {
                // Kept so StartNetWorking can send it.
                this.BenefitsInstanceId = benefitsInstanceId;
            }

            protected override bool StartNetWorking()
            {
                base.StartNetWorking();

                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (null == playerContext)
                {
                    return false;
                }

                return playerContext.SendGuildBenefitsReceiveReq(this.BenefitsInstanceId);
            }

            protected override void RegisterNetworkEvent()
            {
                base.RegisterNetworkEvent();

                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (null != playerContext)
                {
                    playerContext.EventOnGuildBenefitsReceiveAck += this.OnGuildBenefitsReceiveAck;
                }
            }

            protected override void UnregisterNetworkEvent()
            {
                base.UnregisterNetworkEvent();

                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (null != playerContext)
                {
                    playerContext.EventOnGuildBenefitsReceiveAck -= this.OnGuildBenefitsReceiveAck;
                }
            }

            void OnGuildBenefitsReceiveAck(Protocol.GuildBenefitsReceiveAck guildBenefitsReceiveAck)
            {
                this.Result = guildBenefitsReceiveAck.Result;
                // Overwritten with the id echoed by the ack.
                this.BenefitsInstanceId = guildBenefitsReceiveAck.BenefitsInstanceId;
                // Converted from the protocol value; SendMessageOnItemReceivingImp uses it to pick
                // which area to redraw.
                this.BenefitsType = (GuildBenefitsType)guildBenefitsReceiveAck.BenefitsType;
                // Rebuilt for each ack from the protocol lists, so the stop handler reads only
                // this ack's updates.
                this.StoreItemUpdateInfos = new List<StoreItemUpdateInfo>();
                foreach (Protocol.ProStoreItemUpdateInfo pro in guildBenefitsReceiveAck.StoreItemUpdateList)
                {
                    this.StoreItemUpdateInfos.Add(CommonLogicUtil.Convert2StoreItemUpdateInfo(pro));
                }

                this.CurrencyUpdateInfos = new List<CurrencyUpdateInfo>();
                foreach (Protocol.ProCurrencyUpdateInfo pro in guildBenefitsReceiveAck.CurrencyUpdateList)
                {
                    this.CurrencyUpdateInfos.Add(CommonLogicUtil.Convert2CurrencyUpdateInfo(pro));
                }

                // Stopped only after every property is filled, because the EventOnStop handler
                // reads all of them.
                this.Stop();
            }

            public int Result { get; private set; }
            public ulong BenefitsInstanceId { get; private set; }
            public GuildBenefitsType BenefitsType { get; private set; }
            public List<StoreItemUpdateInfo> StoreItemUpdateInfos { get; private set; }
            public List<CurrencyUpdateInfo> CurrencyUpdateInfos { get; private set; }
        }
    }
}
