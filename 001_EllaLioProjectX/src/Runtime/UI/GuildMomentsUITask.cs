/*
 * Shows the guild moments feed. Before the panel starts or resumes, it asks the server for moments
 * newer than the first cached entry. It then reads the cached list from the guild logic block and
 * gives it to the controller. Two pipeline update masks decide whether the cache is re-read (0)
 * and whether the view is rebuilt from its start (1); InitParams sets both from the intent's
 * refresh flag. Load-more asks for older entries after the last cached one and reruns the update
 * pipeline, and link clicks open the star map or a guild page. The 3D layer blur is turned on at
 * start and resume and off at stop and pause, but only while the character is not in space.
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

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildMomentsUITask : GuildUITaskBase
    {
        /// <summary>
        /// Set when the feed is judged to have no older entries left: on a short cached list or a
        /// short page. It is passed to the controller on each view update and cleared by InitParams
        /// on a refresh.
        /// </summary>
        private bool m_allInfosInList;
        /// <summary>
        /// Reference taken from the guild logic block in UpdateDataCache. Index 0 supplies the
        /// sequence id for the latest-list request and the last index supplies the one for the
        /// old-list request.
        /// </summary>
        private List<GuildMomentsInfo> m_guildMomentsInfoList;
        /// <summary>
        /// Intent key: when true, InitParams marks both update masks and resets m_allInfosInList,
        /// so the list is re-read and redrawn from its first entry.
        /// </summary>
        public const string ParamKeyRefreshList = "ParamKeyRefreshList";
        /// <summary>
        /// Intent key read in OnResume: when true and the character is not in space, the space
        /// station background task is resumed before the blur is turned on.
        /// </summary>
        public const string ParamKeyResumeStationBgWhenResume = "ParamKeyResumeStationBgWhenResume";
        private const int ThresholdNumberOnGetOldMessageEachTime = 10;
        private GuildMomentsUIController m_guildMomentsUICtrl;
        /// <summary>
        /// Its layer name must match m_attachLayerName in the controller descriptor below, so the
        /// controller attaches to this layer.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = { new LayerDesc { m_layerName = "GuildMomentsUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Moments/GuildMomentsUIPrefab.prefab", m_isUILayer = true } };
        /// <summary>
        /// The controller type is resolved from its assembly and type name string. The instance
        /// lands in m_uiCtrlArray and AutomationInitUIControllers picks it up.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = { new UIControllerDesc { m_attachLayerName = "GuildMomentsUILayer", m_attachPath = "GuildMomentsUIPrefab",
            m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildMomentsUIController"), m_ctrlName = "GuildMomentsUIController" } };

        public GuildMomentsUITask(string name) : base(typeof(GuildMomentsUITask).Name)
        {
        }

        /// <summary>
        /// Reports success only when the latest-list request finishes with no network error and a
        /// result of 0. A nonzero result also shows an error tip. onPrepareEnd is called from the
        /// task's EventOnStop, not from this method.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            LogicBlockGuildClient guild = PlayerCtx.GetLBGuild();
            List<GuildMomentsInfo> guildMomentsInfoList = guild.GetGuildMomentsInfoList();
            // For example, if the first cached entry has m_seqId 57 the request sends 57; a null
            // or empty list sends 0.
            uint latestSeqId = (guildMomentsInfoList == null) || (guildMomentsInfoList.Count == 0) ? 0 : guildMomentsInfoList[0].m_seqId;
            GuildMomentsLatestListReqNetWorkTask task1 = new GuildMomentsLatestListReqNetWorkTask(latestSeqId);
            task1.EventOnStop += t => {
                GuildMomentsLatestListReqNetWorkTask task = t as GuildMomentsLatestListReqNetWorkTask;
                if ((task == null) || task.IsNetworkError)
                {
                    onPrepareEnd(false);
                }
                else if (task.Result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(task.Result, true);
                    onPrepareEnd(false);
                }
                else
                {
                    onPrepareEnd(true);
                }
            };
            task1.Start(null, null);
        }

        /// <summary>
        /// InitParams runs before base.OnStart, so the refresh masks are already in the pipeline
        /// context when the base start proceeds.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitParams(intent as UIIntentCustom);
            // OnStop and OnPause undo this blur under the same in-space check, so on and off stay
            // paired only while that state is unchanged between them.
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            base.OnStop();
        }

        protected override void OnPause()
        {
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            base.OnPause();
        }

        /// <summary>
        /// A resume can follow a link click or a load-more, so the intent flags are read again here
        /// before the base resume runs.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            UIIntentCustom customIntent = intent as UIIntentCustom;
            this.InitParams(customIntent);
            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                // Set to true only when a solar system link paused the station background on its
                // way out.
                if (customIntent.GetStructParam<bool>("ParamKeyResumeStationBgWhenResume"))
                {
                    SpaceStationBGTask.ResumeStationBgTask();
                }
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            // Re-pushes the main layer if it is no longer in the scene layer stack when the task
            // resumes.
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Mask 0 (UpDateDataCache) decides whether UpdateDataCache runs in this pass.
        /// </summary>
        protected override bool IsNeedUpdateDataCache() => 
            base.m_currPipeLineCtx.IsNeedUpdate(0);

        protected override void UpdateDataCache()
        {
            LogicBlockGuildClient guild = PlayerCtx.GetLBGuild();
            this.m_guildMomentsInfoList = guild.GetGuildMomentsInfoList();
            // A cached list with fewer than 20 entries counts as the whole feed; for example, 12
            // entries sets the flag. With 20 or more entries, the flag keeps its earlier value.
            if (this.m_guildMomentsInfoList.Count < 20)
            {
                this.m_allInfosInList = true;
            }
        }

        /// <summary>
        /// Hooks up close, back, load-more and link-click after the base creates the controllers.
        /// Nothing is hooked if the controller cast gave null.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            this.AutomationInitUIControllers();
            if (null != this.m_guildMomentsUICtrl)
            {
                this.m_guildMomentsUICtrl.SetButtonClickListener("m_closeButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
                this.m_guildMomentsUICtrl.SetButtonClickListener("m_backButton", new Action<UIControllerBase>(this.OnBackButtonClick));
                this.m_guildMomentsUICtrl.EventOnLoadMore += new Action(this.OnLoadMoreButtonClick);
                this.m_guildMomentsUICtrl.EventOnLinkTextClick += new Action<int, string>(this.OnLinkTextClick);
            }
        }

        /// <summary>
        /// Takes the first created controller. It stays null if the array is empty or holds another
        /// type.
        /// </summary>
        private void AutomationInitUIControllers()
        {
            if (base.m_uiCtrlArray.Length >= 1)
            {
                this.m_guildMomentsUICtrl = base.m_uiCtrlArray[0] as GuildMomentsUIController;
            }
        }

        protected override void UpdateView()
        {
            // Mask 1 (UpdateFromBegin) tells the controller to rebuild from the first entry. Only
            // InitParams sets it, on a refresh; load-more sets only mask 0.
            this.m_guildMomentsUICtrl.UpdateGuildMoments(this.m_guildMomentsInfoList, base.m_currPipeLineCtx.IsNeedUpdate(1), this.m_allInfosInList);
            // The show animation plays only on the first pipeline run or on a resume, not on
            // load-more reruns.
            if (base.m_currPipeLineCtx.m_isInitPipeLine || base.m_currPipeLineCtx.m_isTaskResume)
            {
                this.PlayUIProcess(this.m_guildMomentsUICtrl.CreateGuildMomentsPanelProcess("Show", false, false), true, null, false);
            }
        }

        /// <summary>
        /// After the close animation, pauses this task and returns to the task that opened it, but
        /// only when the intent is returnable. Otherwise the task is just paused.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            if (this.IsUIInputEnable)
            {
                UIProcess process = this.m_guildMomentsUICtrl.CreateGuildMomentsPanelProcess("Close", false, false);
                this.PlayUIProcess(process, true, delegate (UIProcess procc, bool res) {
                    this.Pause();
                    UIIntentReturnable currIntent = base.m_currIntent as UIIntentReturnable;
                    if (currIntent != null)
                    {
                        UIManager.Instance.ReturnUITask(currIntent.PrevTaskIntent, null);
                    }
                }, false);
            }
        }

        /// <summary>
        /// Plays the same close animation, then goes back to the basic UI task rather than to the
        /// previous one.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase controllerBase)
        {
            if (this.IsUIInputEnable)
            {
                UIProcess process = this.m_guildMomentsUICtrl.CreateGuildMomentsPanelProcess("Close", false, false);
                this.PlayUIProcess(process, true, (_, __) => CommonUITaskHelper.ReturnToBasicUITask(null), false);
            }
        }

        /// <summary>
        /// Asks for up to 10 moments older than the last cached one. Network errors are dropped
        /// silently, and a nonzero result only shows a tip.
        /// </summary>
        private void OnLoadMoreButtonClick()
        {
            if (this.IsUIInputEnable)
            {
                Debug.Log("GuildMomentsUITask.OnLoadMoreButtonClick");
                uint latestSeqId = 0;
                if ((this.m_guildMomentsInfoList != null) && (this.m_guildMomentsInfoList.Count != 0))
                {
                    // Example: with 20 cached entries, the 20th entry's sequence id is sent; an
                    // empty list sends 0.
                    latestSeqId = this.m_guildMomentsInfoList[this.m_guildMomentsInfoList.Count - 1].m_seqId;
                }
                GuildMomentsOldListReqNetWorkTask task = new GuildMomentsOldListReqNetWorkTask(latestSeqId, 10);
                task.EventOnStop += delegate (Task ret) {
                    GuildMomentsOldListReqNetWorkTask oldListTask = ret as GuildMomentsOldListReqNetWorkTask;
                    if ((oldListTask == null) || oldListTask.IsNetworkError)
                    {
                        return;
                    }
                    if (oldListTask.Result != 0)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(oldListTask.Result, true);
                        return;
                    }
                    // Count now holds the number from the ack, not the requested 10. A nonzero
                    // count marks the cache to be re-read.
                    if (oldListTask.Count != 0)
                    {
                        this.m_currPipeLineCtx.AddUpdateMask(0);
                    }
                    // A short page means nothing older remains; for example, 4 returned sets the
                    // flag. Exactly 10 leaves it alone, so more loading stays possible.
                    if (oldListTask.Count < 10)
                    {
                        this.m_allInfosInList = true;
                    }
                    UIIntentCustom currIntent = base.m_currIntent as UIIntentCustom;
                    // Both flags are cleared so the rerun's InitParams neither sets mask 1 nor
                    // resets m_allInfosInList, and the view is not rebuilt from its start.
                    currIntent.SetParam("ParamKeyRefreshList", false);
                    currIntent.SetParam("ParamKeyResumeStationBgWhenResume", false);
                    // Reruns the update pipeline on the same intent; UpdateView then passes the
                    // re-read list with mask 1 off.
                    this.StartUpdatePipeLine(base.m_currIntent, false, false, true, null);
                };
                task.Start(null, null);
            }
        }

        /// <summary>
        /// momentIndex selects a cached moment. detailIndexStr is parsed with int.Parse, which
        /// throws on text that is not an integer, and the result indexes both the config parameter
        /// type list for the moment's subtype and the moment's own format parameters.
        /// </summary>
        private void OnLinkTextClick(int momentIndex, string detailIndexStr)
        {
            if (this.IsUIInputEnable)
            {
                Debug.Log("GuildMomentsUITask.OnLinkTextClick");
                GuildMomentsInfo momentInfo = this.m_guildMomentsInfoList[momentIndex];
                int detailIndex = int.Parse(detailIndexStr);
                ConfigDataPredefineGuildMomentsInfo momentsTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataPredefineGuildMomentsInfo(momentInfo.m_subTypeId);
                CommonFormatStringParamType type = momentsTypeInfo.ContentFormatStringParamTypeList[detailIndex];
                FormatStringParamInfo info = momentInfo.m_contentFormatStrParamList[detailIndex];
                // Parameter types other than solar system name and guild link do nothing.
                switch (type)
                {
                    case CommonFormatStringParamType.CommonFormatStringParamType_SolarSystemName:
                    {
                        // Pauses before leaving and clears the refresh flag. It also stores
                        // whether the station background was paused, so OnResume can bring it
                        // back.
                        this.Pause();
                        UIIntentCustom currIntent = base.m_currIntent as UIIntentCustom;
                        currIntent.SetParam("ParamKeyRefreshList", false);
                        bool val = SpaceStationBGTask.PauseStationBgTask();
                        currIntent.SetParam("ParamKeyResumeStationBgWhenResume", val);
                        // For this parameter type, P1 is parsed as the solar system id.
                        int solarSystemId = int.Parse(info.P1);
                        StarMapManagerUITask.StartStarMapForStarfieldUITask(currIntent, solarSystemId, 0, 0, GEBrushType.GEBrushType_SecurityLevel, null, 0, false, null, false, 0, 0UL, null);
                        break;
                    }
                    case CommonFormatStringParamType.CommonFormatStringParamType_GuildLink:
                    {
                        uint guildId = uint.Parse(info.P1);
                        // NPC guilds get an info-unavailable tip instead of opening the guild
                        // page.
                        if (CommonLogicUtil.CheckNpcGuildId(guildId))
                        {
                            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildWarReportNpcGuildInfoCannotGet, new object[0]);
                        }
                        else
                        {
                            UIIntentCustom intent = base.m_currIntent as UIIntentCustom;
                            intent.SetParam("ParamKeyRefreshList", false);
                            intent.SetParam("ParamKeyResumeStationBgWhenResume", false);
                            // This task is paused only if the guild manager task reports success.
                            // A failed prepare leaves this panel active.
                            GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildId, intent, "ModeInfo", delegate (bool res) {
                                if (res)
                                {
                                    this.Pause();
                                }
                            }, null, true, null);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only a true refresh flag has an effect. A false or missing flag leaves the masks and
        /// m_allInfosInList as they are.
        /// </summary>
        private void InitParams(UIIntentCustom intent)
        {
            UITaskPipeLineCtx pipeLineCtx = base.GetPipeLineCtx();
            if (intent.GetStructParam<bool>("ParamKeyRefreshList"))
            {
                pipeLineCtx.AddUpdateMask(0);
                pipeLineCtx.AddUpdateMask(1);
                this.m_allInfosInList = false;
            }
        }

        /// <summary>
        /// Player context cast on each access. It is null if the game's context is another type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx =>
            (ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext);

        protected override LayerDesc[] LayerDescArray =>
            this.m_layerDescArray;

        protected override UIControllerDesc[] UICtrlDescArray =>
            this.m_uiCtrlDescArray;

        /// <summary>
        /// Sends the latest-list request and stops when the matching ack arrives, storing its
        /// result code for EventOnStop listeners.
        /// </summary>
        public class GuildMomentsLatestListReqNetWorkTask : NetWorkTransactionTask
        {
            private readonly uint m_seqId;

            public GuildMomentsLatestListReqNetWorkTask(uint seqId) : base(10f, true, false, false)
            {
                this.m_seqId = seqId;
            }

            public int Result { get; private set; }

            /// <summary>
            /// Subscribes to the ack on the player context; UnregisterNetworkEvent removes the same
            /// handler.
            /// </summary>
            protected override void RegisterNetworkEvent()
            {
                base.RegisterNetworkEvent();
                ProjectXPlayerContext netWorkTransactionTask = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (netWorkTransactionTask != null)
                {
                    netWorkTransactionTask.EventOnGuildMomentsLatestListAck += new Action<int>(this.OnGuildMomentsLatestListAck);
                }
            }

            protected override void UnregisterNetworkEvent()
            {
                base.UnregisterNetworkEvent();
                ProjectXPlayerContext netWorkTransactionTask = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (netWorkTransactionTask != null)
                {
                    netWorkTransactionTask.EventOnGuildMomentsLatestListAck -= new Action<int>(this.OnGuildMomentsLatestListAck);
                }
            }

            /// <summary>
            /// Returns false when the context cast fails or the send call returns false.
            /// </summary>
            protected override bool StartNetWorking()
            {
                base.StartNetWorking();
                ProjectXPlayerContext netWorkTransactionTask = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                return ((netWorkTransactionTask != null) && netWorkTransactionTask.SendGuildMomentsLatestListReq(this.m_seqId));
            }

            /// <summary>
            /// Stop ends the task, which fires EventOnStop for the caller's handler.
            /// </summary>
            private void OnGuildMomentsLatestListAck(int result)
            {
                this.Result = result;
                this.Stop();
            }
        }

        /// <summary>
        /// Same pattern as the latest-list task, but it also sends a count. The ack overwrites
        /// m_count with the count it reports, and Count exposes that value.
        /// </summary>
        public class GuildMomentsOldListReqNetWorkTask : NetWorkTransactionTask
        {
            private readonly uint m_seqId;
            private int m_count;

            public GuildMomentsOldListReqNetWorkTask(uint seqId, int count) : base(10f, true, false, false)
            {
                this.m_seqId = seqId;
                this.m_count = count;
            }

            public int Result { get; private set; }

            public int Count =>
                this.m_count;

            protected override bool StartNetWorking()
            {
                base.StartNetWorking();
                ProjectXPlayerContext netWorkTransactionTask = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                // Returns false when the context cast fails or the send call returns false.
                return ((netWorkTransactionTask != null) && netWorkTransactionTask.SendGGuildMomentsOldListReq(this.m_seqId, this.m_count));
            }

            protected override void RegisterNetworkEvent()
            {
                base.RegisterNetworkEvent();
                ProjectXPlayerContext netWorkTransactionTask = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (netWorkTransactionTask != null)
                {
                    netWorkTransactionTask.EventOnGuildMomentsOldListAck += new Action<int, int>(this.OnGuildMomentsOldListAck);
                }
            }

            protected override void UnregisterNetworkEvent()
            {
                base.UnregisterNetworkEvent();
                ProjectXPlayerContext netWorkTransactionTask = ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (netWorkTransactionTask != null)
                {
                    netWorkTransactionTask.EventOnGuildMomentsOldListAck -= new Action<int, int>(this.OnGuildMomentsOldListAck);
                }
            }

            /// <summary>
            /// Stores the result and the returned count before Stop, so EventOnStop handlers see
            /// both.
            /// </summary>
            private void OnGuildMomentsOldListAck(int result, int count)
            {
                this.Result = result;
                this.m_count = count;
                this.Stop();
            }
        }

        /// <summary>
        /// Values 0 and 1 match the numeric masks passed to AddUpdateMask and IsNeedUpdate above.
        /// </summary>
        private enum PipeLineStateMaskType
        {
            UpDateDataCache,
            UpdateFromBegin
        }
    }
}
