/*
 * Shows the NPC talker dialog panel as a UI task. StartNpcTalkerDialog packs the NPC id, the
 * dialog info, an optional main intent, a close callback and the audio flags into a custom intent
 * and starts the task through UIManager. OnStart and OnResume read those values into fields, turn
 * on 3D layer blur and hand over to the base pipeline, whose overrides here collect the resources
 * to load, refresh the audio flags, wire up the controller and play the view update. OnStop and
 * OnPause turn the blur off and call the close callback once. ResumeTaskFromOptionTask asks the
 * server to start the dialog again and resumes with the reply.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NpcTalkerDialogUITask : NpcTalkerDialogBase
    {
        /// <summary>
        /// This callback is called at most once, by whichever of OnStop or OnPause runs first, and
        /// is then cleared.
        /// </summary>
        protected System.Action<Task> m_clostPanelAction = null;

        /// <summary>
        /// These keys index the UIIntentCustom parameters; StartNpcTalkerDialog writes them and
        /// InitParamFromIntent and UpdateDataCache read them, so a key string must stay the same on
        /// both sides.
        /// </summary>
        public static string NpcTalkerDialogCustomParamKey_SolarSystemId = "SolarSystemId";

        public static string NpcTalkerDialogCustomParamKey_NpcDNId = "NpcId";
        public static string NpcTalkerDialogCustomParamKey_DialogInfo = "DialogInfo";
        public static string NpcTalkerDialogCustomParamKey_MainUIIntent = "MainUIIntent";
        public static string NpcTalkerDialogCustomParamKey_ClostPanelAction = "ClostPanelAction";
        public static string NpcTalkerDialogCustomParamKey_PlayNpcAudio = "PlayNpcAudio";
        public static string NpcTalkerDialogCustomParamKey_PlayNpcGreetingAudio = "PlayNpcGreetingAudio";

        /// <summary>
        /// This is the single layer loaded from the prefab; its name ties it to the controller
        /// description below through m_attachLayerName.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[1] {
            new UITaskBase.LayerDesc {
                m_layerName = "NpcTalkerDialogUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Npc/NPCTalkerDialogUIPrefabNEW.prefab",
                m_isUILayer = true
            }};

        /// <summary>
        /// The controller is attached at the layer root and its type is resolved from the type
        /// name; InitAllUIControllers takes entry 0 and casts it.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[1] {
            new UITaskBase.UIControllerDesc {
                m_attachLayerName = "NpcTalkerDialogUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.NpcTalkerDialogUIController"),
                m_ctrlName = "NpcTalkerDialogUIController" }};

        /// <summary>
        /// TaskName is the intent name used by both StartNpcTalkerDialog and
        /// ResumeTaskFromOptionTask to reach this task.
        /// </summary>
        public const string TaskName = "NpcTalkerDialogUITask";

        public NpcTalkerDialogUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// The main intent is stored only when it is non-null, so an earlier m_mainUIIntent
        /// survives an intent without one; closePanelAction is stored even when it is null.
        /// </summary>
        public static void StartNpcTalkerDialog(UIIntent mainIntent, NpcDNId npcDNId, NpcDialogInfo dialogInfo, System.Action<Task> closePanelAction = null, bool playNpcAudio = true, bool playGreetingAudio = true)
        {
            UIIntentCustom npcTalkerUIIntent = new UIIntentCustom(TaskName);
            if (mainIntent != null)
            {
                npcTalkerUIIntent.SetParam(NpcTalkerDialogCustomParamKey_MainUIIntent, mainIntent);
            }
            npcTalkerUIIntent.SetParam(NpcTalkerDialogCustomParamKey_NpcDNId, npcDNId);
            npcTalkerUIIntent.SetParam(NpcTalkerDialogCustomParamKey_DialogInfo, dialogInfo);
            npcTalkerUIIntent.SetParam(NpcTalkerDialogCustomParamKey_ClostPanelAction, closePanelAction);
            npcTalkerUIIntent.SetParam(NpcTalkerDialogCustomParamKey_PlayNpcAudio, playNpcAudio);
            npcTalkerUIIntent.SetParam(NpcTalkerDialogCustomParamKey_PlayNpcGreetingAudio, playGreetingAudio);
            bool isHiatus = false;
            bool isHideBefore = false;
            UITaskBase uiTask = UIManager.Instance.StartUITask(npcTalkerUIIntent, isHiatus, isHideBefore);
            // A failed start is only logged, and the caller gets no signal.
            if (uiTask == null)
            {
                Debug.LogError("Start NpcTalkerDialogUITask failed!");
            }                      
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A null intent skips parameter reading, so the fields keep their previous values.
            if (intent != null)
            {
                InitParamFromIntent(intent);
            }
            // Blur is turned on for each start or resume and turned off in OnStop or OnPause.
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Parameters are read again only for a different intent, such as the one built in
            // ResumeTaskFromOptionTask; resuming with the current intent keeps the fields,
            // including the option page index.
            if (intent != null && intent != m_currIntent)
            {
                InitParamFromIntent(intent);
            }

            // The layer is pushed again only if it has left the stack, which avoids pushing it
            // twice.
            InitLayerState();
            SceneManager.Instance.Enable3DLayerBlur(true);

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            if (m_npcTalkerUICtrl != null)
            {
                // This removes the handler added in InitAllUIControllers.
                m_npcTalkerUICtrl.EventOnNpcDialogOptionClick -= OnDialogOptionClick;
            }

            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();

            // The callback runs after base.OnStop and receives this task; clearing it stops a
            // later pause or stop from calling it again.
            if (m_clostPanelAction != null)
            {
                m_clostPanelAction(this);
                m_clostPanelAction = null;
            }            
        }

        protected override void OnPause()
        {
            // Pausing empties the dynamic resource cache and counts as closing for the callback,
            // like OnStop.
            m_dynamicResCacheDict.Clear();
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
            if (m_clostPanelAction != null)
            {
                m_clostPanelAction(this);
                m_clostPanelAction = null;
            }
        }

        /// <summary>
        /// The intent must be a UIIntentCustom. The NPC id is unboxed with a hard cast and must be
        /// an NpcDNId, while the dialog info is read with "as" and becomes null if it has another
        /// type. If either is missing, the error is only logged and the old field value stays. The
        /// main intent is optional.
        /// </summary>
        void InitParamFromIntent(UIIntent intent)
        {            
            object paramObj = null;
            if ((intent as UIIntentCustom).TryGetParam(NpcTalkerDialogCustomParamKey_NpcDNId, out paramObj))
            {
                m_currentNpcDNId = (NpcDNId)paramObj;
            }
            else 
            {
                Debug.LogError("intent parameter missing: " + NpcTalkerDialogCustomParamKey_NpcDNId);
            }

            paramObj = null;
            if ((intent as UIIntentCustom).TryGetParam(NpcTalkerDialogCustomParamKey_DialogInfo, out paramObj))
            {
                m_currentDialogInfo = paramObj as NpcDialogInfo;
            }
            else
            {
                Debug.LogError("intent parameter missing: " + NpcTalkerDialogCustomParamKey_DialogInfo);
            }

            paramObj = null;
            if ((intent as UIIntentCustom).TryGetParam(NpcTalkerDialogCustomParamKey_MainUIIntent, out paramObj))
            {
                m_mainUIIntent = paramObj as UIIntent;
            }

            m_clostPanelAction = (intent as UIIntentCustom).GetClassParam<System.Action<Task>>(NpcTalkerDialogCustomParamKey_ClostPanelAction);

            m_isPlayNpcAudio = (intent as UIIntentCustom).GetStructParam<bool>(NpcTalkerDialogCustomParamKey_PlayNpcAudio);
            
            // Each new intent starts the options again at the first page.
            m_currentOptionTopIndex = 0;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            bool ret = true;
            // m_currentDialogInfo must be set before this runs. The portrait is added only when
            // both the talker info and its resource info are found.
            ConfigDataNpcTalkerInfo npcTalkerInfo = NPCChatHelper.GetNpcTalkerInfoForDialog(m_currentDialogInfo.DialogId, out ret, null, m_currentNpcDNId, 0);
            if (npcTalkerInfo != null)
            {
                ConfigDataNpcTalkerResInfo npcTalkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(npcTalkerInfo.ResId);
                if (npcTalkerResInfo != null)
                {
                    resPathList.Add(CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", npcTalkerResInfo.ResPath));
                }
            }

            //未知NPC的立绘
            string unknownNpcResPath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", "Group01_ABS/Icon_UnknownCharacter");
            // The unknown-character portrait is queued in addition to the NPC's own portrait.
            if (!string.IsNullOrEmpty(unknownNpcResPath))
            {
                resPathList.Add(unknownNpcResPath);
            }

            //option icon array
            foreach (NpcDialogOptInfo optInfo in m_currentDialogInfo.OptList)
            {
                string iconResPath = NpcUIHelper.GetNpcDialogOptionIconResPath(optInfo);
                if (!resPathList.Contains(iconResPath))
                {
                    resPathList.Add(iconResPath);
                }
            }

            //下一页按钮的图标
            if (m_currentDialogInfo.OptList.Count > NpcTalkerDialogUIController.MaxOptionCountInOnePage)
            {
                if (!resPathList.Contains("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next"))
                {
                    resPathList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next");
                }
            }
            return resPathList;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // The cache is refreshed only on the first pipeline run or on a resume.
            return m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume;
        }

        protected override void UpdateDataCache()
        {
            if (m_isPlayNpcAudio)
            {
                // The greeting flag is read and then set to false in the current intent, so the
                // greeting plays on the first refresh only and a later resume with the same intent
                // gets false. When m_isPlayNpcAudio is false, m_isFirstDialogForAudio is left
                // unchanged.
                m_isFirstDialogForAudio = ((UIIntentCustom)m_currIntent).GetStructParam<bool>(NpcTalkerDialogCustomParamKey_PlayNpcGreetingAudio);
                ((UIIntentCustom)m_currIntent).SetParam(NpcTalkerDialogCustomParamKey_PlayNpcGreetingAudio, false);
            }     
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Only entry 0 is used, matching the one controller description. The countdown events
            // are pointed at the controller's callbacks so that countdown changes reach the view.
            if (m_uiCtrlArray.Length > 0)
            {
                m_npcTalkerUICtrl = m_uiCtrlArray[0] as NpcTalkerDialogUIController;
                if (m_npcTalkerUICtrl != null)
                {
                    m_npcTalkerUICtrl.EventOnNpcDialogOptionClick += OnDialogOptionClick;
                    EventSetCountdownState = m_npcTalkerUICtrl.EventCallBackSetCountdownState;
                    EventOnCountdownInProgress = m_npcTalkerUICtrl.EventCallBackCountdownInProgress;
                    EventOnDialogAutoClosed = m_npcTalkerUICtrl.EventCallBackOnDialogAutoClosed;
                }
                else
                {
                    Debug.LogError("NpcTalkerDialogUITask m_npcTalkerUICtrl == null");
                }
            }
        }

        protected override void UpdateView()
        {
            var uiProcess = UpdateNpcTalkerDialogUI();
            PlayUIProcess(uiProcess, true);
        }

        private void InitLayerState()
        {
            // With no layer there is nothing to push, so the method logs and returns.
            if (m_layerArray == null || m_layerArray.Length < 1)
            {
                Debug.LogError("NpcTalkerDialogUITask error: m_layerArray == null || m_layerArray.Length < 1");
                return;
            }

            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
        }

        /// <summary>
        /// This runs only while the character is not in space. It requests the dialog start for the
        /// current NPC, ignores network errors and shows a tip for any result other than OK. On OK
        /// it resumes with a fresh intent that carries only the NPC id and dialog info, so OnResume
        /// reads them again and m_mainUIIntent keeps its earlier value.
        /// </summary>
        void ResumeTaskFromOptionTask()
        {
            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (!playerCtx.GetLBCharacter().IsInSpace())
            {
                InStationNpcDialogStartReqNetTask netTask = new InStationNpcDialogStartReqNetTask(m_currentNpcDNId.NpcId);
                netTask.EventOnStop += (Task newTask) =>
                {
                    InStationNpcDialogStartReqNetTask netTaskLocal = newTask as InStationNpcDialogStartReqNetTask;
                    if (netTaskLocal.IsNetworkError)
                    {
                        return;
                    }
                    if (netTaskLocal.StartNpcDialogReqResult == (int)ErrorCodes.OK)
                    {
                        UIIntentCustom NpcTalkerIntent = new UIIntentCustom(TaskName);
                        // The id is stored as an NpcDNId of this station, since InitParamFromIntent
                        // casts this value to NpcDNId.
                        NpcTalkerIntent.SetParam(NpcTalkerDialogCustomParamKey_NpcDNId, new NpcDNId(playerCtx.CurrSolarSystemId, playerCtx.GetLBCharacter().GetSpaceStationId(), netTaskLocal.ReturnNpcId, false));
                        NpcTalkerIntent.SetParam(NpcTalkerDialogCustomParamKey_DialogInfo, netTaskLocal.DialogInfo);

                        Resume(NpcTalkerIntent);
                    }
                    else
                    {                        
                        TipWindowUITask.ShowTipWindowWithErrorCode(netTaskLocal.StartNpcDialogReqResult, true);
                    }
                };

                // The stop handler is attached before Start so it is in place whenever the task
                // stops.
                netTask.Start();

            }
        }

        /// <summary>
        /// The same array instance is returned on every call.
        /// </summary>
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
