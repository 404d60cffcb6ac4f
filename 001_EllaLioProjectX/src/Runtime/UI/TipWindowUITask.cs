/*
 * Queues short tip messages and shows them one at a time through a single UI task that is looked
 * up by name. The static entry points wrap text and a Normal or Error type in a TipInfoData.
 * StartTask then either appends it to the running task's queue or starts or resumes the task with
 * the data in the intent, where OnStart or OnResume queues it. When a tick passes its 0.3-second
 * gate and the controller has a free tip slot, the oldest queued item becomes m_currTipInfo and an
 * update pipeline shows it, after which the current tip is cleared again.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TipWindowUITask : UITaskBase
    {
        #region Events
        /// <summary>
        /// Raised from OnTick on every tick that passes the 0.3-second gate while a tip slot is
        /// free and the queue is empty, so handlers can run repeatedly rather than once.
        /// ClearTipWindowEndEvent drops all handlers.
        /// </summary>
        public event Action EventOnShowTipsEnd = null;
        #endregion
        
        static string m_normalMode = "NormalMode";
        /// <summary>
        /// Key under which StartTask stores the TipInfoData in the intent and InitDataFromUIIntent
        /// reads it back; both sides must use the same key.
        /// </summary>
        static string m_paramKeyTipInfoData = "TipInfo";
        
        /// <summary>
        /// Immutable message record. Because it is private, it only reaches the task through
        /// intents built in StartTask or through PushTipInfo.
        /// </summary>
        private class TipInfoData
        {
            public readonly string m_content;
            public readonly TipWindowUITask.TipType m_tipType;

            public TipInfoData(string content, TipWindowUITask.TipType tipType)
            {
                this.m_content = content;
                this.m_tipType = tipType;
            }
        }

        public enum TipType
        {
            Normal,
            Error,
        }

        TipWindowUIController m_mainCtrl;

        /// <summary>
        /// Unscaled time of the last tick that passed the throttle. It starts at 0, so the first
        /// dequeue can only happen once unscaledTime reaches 0.3.
        /// </summary>
        float m_lastTime = 0;
        /// <summary>
        /// FIFO queue of pending tips: PushTipInfo appends to the back and OnTick removes from the
        /// front.
        /// </summary>
        readonly LinkedList<TipInfoData> m_tipInfoList = new LinkedList<TipInfoData>();

        /// <summary>
        /// Tip that the current update pipeline should display. OnTick sets it, UpdateTipWindowInfo
        /// reads it, and it is reset by ClearContextOnUpdateViewEnd and InitDataFromUIIntent.
        /// </summary>
        TipInfoData m_currTipInfo = null;
        
        public const string TaskName = "TipWindowUITask";

        readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[1]
        {
            new UITaskBase.LayerDesc {m_layerName = "TipWindowUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/TipWindowUIPrefab.prefab", m_isUILayer = true }
        };

        /// <summary>
        /// The controller attaches to the layer by the name "TipWindowUILayer", so this name must
        /// match m_layerName above.
        /// </summary>
        readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[1]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "TipWindowUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName(
                    "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TipWindowUIController"
                    ),
                m_ctrlName = "TipWindowUIController"
            }
        };
        
        public TipWindowUITask(string name) : 
            base(name)
        {
        }
        
        /// <summary>
        /// Drops only queued tips; the tip currently being shown is not affected. Does nothing if
        /// no task with this name exists.
        /// </summary>
        public static void ClearMsg()
        {
            var tipWindowTask = UIManager.Instance.FindUITaskWithName(TipWindowUITask.TaskName, true) as TipWindowUITask;
            if (tipWindowTask != null)
            {
                tipWindowTask.m_tipInfoList.Clear();
            }
        }
        
        public static void ShowTipWindow(string tipInfo)
        {
            TipInfoData tipInfoData = new TipInfoData(tipInfo, TipType.Normal);
            StartTask(tipInfoData);
        }

        /// <summary>
        /// The looked-up string is passed to string.Format, so its placeholders must match args.
        /// Nothing is shown when the loader is not a ClientConfigDataLoader.
        /// </summary>
        public static void ShowTipWindowWithStringTableId(StringTableId stringTableId, 
            params object[] args)
        {
            var stringTableMgr = GameManager.Instance.StringTableManager;
            var configData = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            if (configData != null)
            {
                string valStr = stringTableMgr.GetStringInDefaultStringTable(
                    configData.GetConfigDataStringTable((int) stringTableId).ValueStrKey);
                var content = string.Format(valStr, args);
                ShowTipWindow(content);
            }
        }

        /// <summary>
        /// An unknown code, or one flagged InternalError "1", falls back to the entry under
        /// Int32.MinValue with the code appended. For example, code 123 gives "&lt;fallback
        /// text&gt;(123)" and two error logs.
        /// </summary>
        public static void ShowTipWindowWithErrorCode(int errCode, bool isError=true)
        {
            var configData = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            var stringTableMgr = GameManager.Instance.StringTableManager;
            var content = string.Empty;
            if (configData != null)
            {
                var errCodeTip = configData.GetConfigDataErrorCodeTip(errCode);
                if (errCodeTip == null || errCodeTip.InternalError == "1")
                {
                    errCodeTip = configData.GetConfigDataErrorCodeTip(System.Int32.MinValue);
                    content = string.Format("{0}({1})", stringTableMgr.GetStringInDefaultStringTable(errCodeTip.ValueStrKey), errCode);
                    Debug.LogError("TipWindowUITask::ShowTipWindowWithErrorCode Find errCode Tip Fail: " + errCode + content);                    
                    Debug.LogError(CommonLogHelper.GetStackTraceInfoForDebugging());
                }
                else
                {
                    content = stringTableMgr.GetStringInDefaultStringTable(errCodeTip.ValueStrKey);
                }
            }
            
            // Content stays empty when the loader is missing or the looked-up string is empty, and
            // in that case nothing is queued.
            if (!string.IsNullOrEmpty(content))
            {
                StartTask(new TipInfoData(content, isError ? TipType.Error : TipType.Normal));
            }
        }

        /// <summary>
        /// The error sound plays even when no entry matches. Only the first entry whose
        /// SystemFuncType matches is used.
        /// </summary>
        public static void ShowSystemFunctionNotOpenTipWindow(SystemFuncType funcType)
        {
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_ErrorAudioResFullPath);
            var configData = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            if (configData != null)
            {
                var datas = configData.GetAllConfigDataSystemFuncTypeInfo();
                foreach (var dataKV in datas)
                {
                    if (dataKV.Value.SystemFuncType == funcType)
                    {
                        ShowTipWindowWithErrorCode(dataKV.Value.ErrorCode);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Counts queued tips only; the tip taken for display has already been removed.
        /// </summary>
        public int GetMsgCount()
        {
            return m_tipInfoList.Count;
        }

        public void BringTipWindowToTop()
        {
            if (MainLayer != null)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
        }

        public void ClearTipWindowEndEvent()
        {
            EventOnShowTipsEnd = null;
        }

        static void StartTask(TipInfoData tipInfoData)
        {
            var tipWindowTask = UIManager.Instance.FindUITaskWithName(TipWindowUITask.TaskName, true) as TipWindowUITask;
            // A running task just gets the message appended to its queue and its layer raised;
            // starting a new task here would bypass the existing queue. A paused task does not
            // tick, so it is resumed below with the message, which its resume appends to the queue.
            if (tipWindowTask != null && tipWindowTask.State == Task.TaskState.Running)
            {
                tipWindowTask.BringTipWindowToTop();    // 当任务是活动的将TipWindow带到栈顶，避免其它界面入栈的时候遮挡TipWindow，界面状态混乱
                tipWindowTask.PushTipInfo(tipInfoData);
                return;
            }

            UIIntentCustom intent = new UIIntentCustom(TaskName, m_normalMode);
            intent.SetParam(m_paramKeyTipInfoData, tipInfoData);
            var task = UIManager.Instance.StartUITask(intent, false);
            // A null task means the manager could not start or resume the task, so the tip is
            // lost.
            if (task == null)
            {
                Debug.LogError("ShowTipWindow failed!");
            }
        }
        
        private void PushTipInfo(TipInfoData tipInfo)
        {
            this.m_tipInfoList.AddLast(tipInfo);
        }
        
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            
            this.RegisterModesDefine(m_normalMode);
        }
        
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
            
            //PushLayer
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        protected override void OnTick()
        {
            base.OnTick();

            float now = UnityEngine.Time.unscaledTime;
            // Throttle example: with m_lastTime 10.0, a tick at 10.2 returns, while a tick at
            // 10.35 proceeds and stores 10.35. As a result, at most one tip is dequeued every 0.3
            // seconds.
            if(now - m_lastTime < 0.3)
            {
                return;
            }
            m_lastTime = now;

            // m_mainCtrl stays null until InitAllUIControllers runs, so nothing is dequeued before
            // the controllers exist.
            if(m_mainCtrl != null && m_mainCtrl.IsAnyTipItemEmpty())
            {
                if (m_tipInfoList.Count > 0)
                {
                    TipInfoData data = m_tipInfoList.First.Value;
                    m_tipInfoList.RemoveFirst();
                    // Null entries are removed from the queue and skipped without being shown.
                    if (data != null)
                    {
                        m_currTipInfo = data;
                        // Re-runs the update pipeline with the current intent, which reaches
                        // UpdateView and hands m_currTipInfo to the controller.
                        StartUpdatePipeLine(m_currIntent, false, false);
                    }
                }
                else
                {
                    if (EventOnShowTipsEnd != null)
                    {
                        EventOnShowTipsEnd();
                    }
                }
            }
        }
        
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The tip is only queued here; InitDataFromUIIntent clears m_currTipInfo, so the start
            // pipeline displays nothing and the first tip appears on a later tick.
            this.InitDataFromUIIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }
        
        //执行OnResume后，界面内容相关的一些运行时数据也会被重新初始化
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The layer may have left the stack while the task was paused, so it is pushed again
            // before the resume pipeline runs.
            if (MainLayer != null)
            {
                if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(MainLayer);
                }
            }
            
            this.InitDataFromUIIntent(intent);
            return base.OnResume(intent, onPipelineEnd);
        }
        
        /// <summary>
        /// Intents that are not UIIntentCustom leave both the queue and the current tip untouched.
        /// A custom intent without a tip still clears the current tip.
        /// </summary>
        protected void InitDataFromUIIntent(UIIntent intent)
        {
            var intentCustom = intent as UIIntentCustom;
            if (intentCustom != null)
            {
                m_currTipInfo = null;
                var tipInfo = intentCustom.GetClassParam<TipInfoData>(m_paramKeyTipInfoData);
                if (tipInfo != null)
                {
                    PushTipInfo(tipInfo);
                }
            }
        }

        //强烈建议保持实现方式：调用基类函数进行初始化
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            
            if (m_uiCtrlArray.Length >= 1)
            {
                // The "as" cast yields null if the controller has another type, and OnTick then
                // never dequeues.
                this.m_mainCtrl = m_uiCtrlArray[0] as TipWindowUIController;
            }
        }

        protected override void UpdateView()
        {
            // Only the mode registered in InitlizeBeforeManagerStartIt updates the view.
            if (m_currMode == m_normalMode)
            {
                UpdateTipWindowInfo();
            }
        }
        
        private void UpdateTipWindowInfo()
        {
            if(m_currTipInfo != null)
            {
                // Stays false unless a ProjectXPlayerContext exists, is initialized, and has a
                // character data container.
                bool isInSpace = false;
                if (PlyCtx != null)
                {
                    var charDC = PlyCtx.GetCharacterDC();
                    if (charDC != null && PlyCtx.IsInited())
                    {
                        isInSpace = charDC.GetIsInSpace();
                    }
                }
                m_mainCtrl.UpdateTipWindowInfo(
                    m_currTipInfo.m_content,
                    m_currTipInfo.m_tipType, isInSpace);
            }
        }

        //ClearContextOnUpdateViewEnd被调用说明数据同步已经完成，进行最后的清理工作
        protected override void ClearContextOnUpdateViewEnd()
        {
            base.ClearContextOnUpdateViewEnd();
            m_currTipInfo = null;
        }

        /// <summary>
        /// Both overloads only store the flag; isGlobalEnable has no effect here.
        /// </summary>
        public override void EnableUIInput(bool isEnable)
        {
            this.m_isUIInputEnable = isEnable;
        }

        public override void EnableUIInput(bool isEnable, bool isGlobalEnable)
        {
            this.m_isUIInputEnable = isEnable;
        }

        private ProjectXPlayerContext PlyCtx
        {
            get
            {
                // Null when the game's player context is not a ProjectXPlayerContext, which
                // UpdateTipWindowInfo handles by treating the player as not in space.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
