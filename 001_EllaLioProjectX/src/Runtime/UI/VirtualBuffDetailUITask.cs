/*
 * Shows a pop-up listing virtual buff details at a given position, in one of four mode strings.
 * StartSolarSystemBuffDetailUITask packs the buff list, the mode and the position into an intent.
 * OnStart and OnResume copy them into fields. CollectAllDynamicResForLoad then names the icons to
 * load. UpdateView plays the open process, places the window and passes the buffs and loaded
 * resources to the controller's mode-specific method. A background click plays the close process
 * and pauses the task afterwards.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class VirtualBuffDetailUITask : UITaskBase
    {
        private List<VirtualBuffDesc> m_virtualBuffDescs = new List<VirtualBuffDesc>();

        /// <summary>
        /// Vector3.zero acts as the "no world position" marker. When the wanted position equals it,
        /// UpdateView anchors the window instead of placing it at a world position.
        /// </summary>
        public static Vector3 m_defultPos = Vector3.zero;

        public const string ParamKeyVirtualBuffList = "VirtualBuffList";

        public const string ParamKeyUIPos = "UIPos";

        public const string TaskName = "VirtualBuffDetailUITask";

        public const string TaskStateAccpetQuest = "AccpetQuest";

        public const string TaskStateUnAccpetQuest = "UnAccpetQuest";

        public const string TaskStateDelegateMission = "DelegateMission";

        public const string TaskStateSolarSystem = "SolarSystem";

        private Vector3 m_wantedPosition = Vector3.zero;

        private VirtualBuffDetailUIController m_mainCtrl;

        private LayerDesc[] m_layerDescArray;

        private UIControllerDesc[] m_uiCtrlDescArray;

        public VirtualBuffDetailUITask(string name)
            : base(name)
        {
            // A single layer is built from one prefab. The controller description below attaches
            // to it through the same layer name, so the two names must match.
            m_layerDescArray = new LayerDesc[1]
            {
                new LayerDesc
                {
                    m_layerName = "SolarSystemBuffUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/SolarSystemBuffUIPrefab.prefab",
                    m_isUILayer = true
                }
            };
            m_uiCtrlDescArray = new UIControllerDesc[1]
            {
                new UIControllerDesc
                {
                    m_attachLayerName = "SolarSystemBuffUILayer",
                    m_attachPath = "SolarSystemBuffUIPrefab",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.VirtualBuffDetailUIController"),
                    m_ctrlName = "VirtualBuffDetailUIController"
                }
            };
        }

        /// <summary>
        /// The mode should be one of the TaskState constants. UpdateView fills in content only for
        /// those four strings, and any other mode shows an empty window.
        /// </summary>
        public static UITaskBase StartSolarSystemBuffDetailUITask(List<VirtualBuffDesc> buffList, string mode, Vector3 pos)
        {
            UIIntentCustom uIIntentCustom = new UIIntentCustom("VirtualBuffDetailUITask", mode);
            uIIntentCustom.SetParam("VirtualBuffList", buffList);
            uIIntentCustom.SetParam("UIPos", pos);
            return UIManager.Instance.StartUITask(uIIntentCustom);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntent(intent as UIIntentCustom);
            return base.OnStart(intent, onPipelineEnd);
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine("DelegateMission", new string[3]
            {
                "AccpetQuest",
                "UnAccpetQuest",
                "SolarSystem"
            });
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A paused task's layer may have left the scene stack. It is pushed back before the
            // intent data is reloaded and the view is refreshed.
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            InitDataFromIntent(intent as UIIntentCustom);
            return base.OnResume(intent, onPipelineEnd);
        }

        private void InitDataFromIntent(UIIntentCustom intent)
        {
            // The list is cleared first, so a resume replaces the previous buffs instead of
            // appending to them.
            m_virtualBuffDescs.Clear();
            m_wantedPosition = m_defultPos;
            List<VirtualBuffDesc> classParam = intent.GetClassParam<List<VirtualBuffDesc>>("VirtualBuffList");
            if (classParam != null)
            {
                m_virtualBuffDescs.AddRange(classParam);
                // The list parameter is cleared after copying. If the same intent is resumed
                // without a new list, classParam is null and the window shows no buffs.
                intent.SetParam("VirtualBuffList", null);
            }
            m_wantedPosition = intent.GetStructParam<Vector3>("UIPos");
            // The position is reset to the default, so a later resume that brings no new position
            // falls back to anchor placement.
            intent.SetParam("UIPos", m_defultPos);
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            foreach (VirtualBuffDesc virtualBuffDescraction in m_virtualBuffDescs)
            {
                // Each icon path is loaded only once. For example, three buffs sharing one icon
                // add a single entry.
                if (!resPathList.Contains(virtualBuffDescraction.m_bufIconPath))
                {
                    resPathList.Add(virtualBuffDescraction.m_bufIconPath);
                }
            }
            return resPathList;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // The guard keeps m_mainCtrl null when no controllers were built, and then the click
            // listener is not wired.
            if (m_uiCtrlArray.Length != 0)
            {
                m_mainCtrl = (m_uiCtrlArray[0] as VirtualBuffDetailUIController);
            }
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_backGroundButton", OnBackGroundButtonClick);
            }
        }

        protected override void UpdateView()
        {
            // The opening window process plays on every view update, including after a resume.
            PlayUIProcess(m_mainCtrl.CreatWindowUIPrecess(true, false), true, null);
            if (m_wantedPosition == m_defultPos)
            {
                m_mainCtrl.SetAnchorPos(m_wantedPosition);
            }
            else
            {
                m_mainCtrl.SetWorldPos(m_wantedPosition);
            }
            // The three quest and delegate modes share one layout, and the solar system mode has
            // its own. Any other mode leaves the content untouched.
            switch (m_currMode)
            {
                case "AccpetQuest":
                case "DelegateMission":
                case "UnAccpetQuest":
                    m_mainCtrl.UpdateVirtualBuffForQuestOrDelegateMission(m_virtualBuffDescs, m_dynamicResCacheDict);
                    break;
                case "SolarSystem":
                    m_mainCtrl.UpdateVirtualBuffDetailForSolarSystem(m_virtualBuffDescs, m_dynamicResCacheDict);
                    break;
            }
        }

        private void OnBackGroundButtonClick(UIControllerBase ctrl)
        {
            // The task pauses only in the completion callback, so the close animation finishes
            // before the window is hidden.
            PlayUIProcess(m_mainCtrl.CreatWindowUIPrecess(false, false), true, delegate
            {
                Pause();
            });
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
