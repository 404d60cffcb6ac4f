/*
 * Opens a UI task for an indoor room identified by an integer id, built from one layer and one
 * controller. The static start method fades the screen out, stops any running task with the same
 * name, and starts a new one with the id stored in a custom intent under the SceneId key. The base
 * task's lifecycle then reads that id back in UpdateDataCache, sets the layer's resource path
 * before static resources load, binds the first created controller in InitAllUIControllers, and
 * fades back in during UpdateView. Each method checks a static DelegateBridge field and, when it
 * is non-null, routes the call to it instead of running its own body; the constructor runs its
 * setup first and then calls its bridge.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using IL;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceInDoorRoomUIController : UIControllerBase
    {
        private static DelegateBridge __Hotfix_UpdateInSpaceInDooRoom;

        /// <summary>
        /// Called from the task's UpdateView on each view refresh; when its bridge is null it
        /// returns with no effect.
        /// </summary>
        public void UpdateInSpaceInDooRoom()
        {
            DelegateBridge bridge = __Hotfix_UpdateInSpaceInDooRoom;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
        }
    }

    public class SpaceInDoorRoomUITask : UITaskBase
    {
        private SpaceInDoorRoomUIController m_mainCtrl;
        private int m_inDoorRoomId;
        /// <summary>
        /// StartSpaceInDoorRoomUITask writes the room id under this key and UpdateDataCache reads
        /// it back, but both repeat the literal instead of using this constant, so a rename must
        /// change both sites.
        /// </summary>
        public const string ParamKey_SceneId = "SceneId";
        private static DelegateBridge __Hotfix_ctor;
        private static DelegateBridge __Hotfix_StartSpaceInDoorRoomUITask;
        private static DelegateBridge __Hotfix_IsNeedUpdateDataCache;
        private static DelegateBridge __Hotfix_UpdateDataCache;
        private static DelegateBridge __Hotfix_IsNeedLoadStaticRes;
        private static DelegateBridge __Hotfix_CollectAllStaticResDescForLoad;
        private static DelegateBridge __Hotfix_InitAllUIControllers;
        private static DelegateBridge __Hotfix_UpdateView;
        private static DelegateBridge __Hotfix_OnComfirmButtonClick;
        private static DelegateBridge __Hotfix_get_LayerDescArray;
        private static DelegateBridge __Hotfix_get_UICtrlDescArray;
        /// <summary>
        /// Both the lookup and the start in StartSpaceInDoorRoomUITask repeat this literal, so it
        /// must stay equal to the name passed to the constructor.
        /// </summary>
        public const string TaskName = "SpaceInDoorRoomUITask";
        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;
        public SpaceInDoorRoomUITask(string name) : base(name)
        {
            // The layer path starts empty; CollectAllStaticResDescForLoad fills it in before
            // loading, so this array must exist before that call.
            this.m_layerDescArray = new LayerDesc[] { new LayerDesc { m_layerName = "SpaceInDoorRoomUILayer", m_layerResPath = string.Empty, m_isUILayer = false } };
            // The controller type is resolved from this assembly@type string and attached at the
            // layer root; it must match the controller's namespace and class name, or
            // InitAllUIControllers will not get a SpaceInDoorRoomUIController.
            UIControllerDesc[] descArray = new UIControllerDesc[] { new UIControllerDesc { m_attachLayerName = "SpaceInDoorRoomUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceInDoorRoomUIController"), m_ctrlName = "SpaceInDoorRoomUIController" } };
            this.m_uiCtrlDescArray = descArray;
            DelegateBridge bridge = __Hotfix_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, name);
            }
        }

        public static void StartSpaceInDoorRoomUITask(int inDoorRoomId)
        {
            DelegateBridge bridge = __Hotfix_StartSpaceInDoorRoomUITask;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1293(inDoorRoomId);
            }
            else
            {
                // Fading out first hides the stop and restart; UpdateView fades back in once the
                // new task's view is ready.
                ScreenFadeInOutUITask.StartFadeOut(false, null, true, false);
                // Stopping an existing instance leaves at most one of these tasks running.
                // Example: calling with 5 while room 3 is shown stops the room 3 task and starts
                // one carrying SceneId 5.
                UITaskBase task = UIManager.Instance.FindUITaskWithName("SpaceInDoorRoomUITask", true);
                if (task != null)
                {
                    task.Stop();
                }
                UIIntentCustom intent = new UIIntentCustom("SpaceInDoorRoomUITask", null);
                // Stored as an int, which UpdateDataCache reads back with GetStructParam<int>.
                intent.SetParam<int>("SceneId", inDoorRoomId);
                task = UIManager.Instance.StartUITask(intent, false, false, null, null);
            }
        }

        protected override bool IsNeedUpdateDataCache()
        {
            DelegateBridge bridge = __Hotfix_IsNeedUpdateDataCache;
            // When the bridge is null this returns true, so the data cache is refreshed each time
            // the task starts.
            return ((bridge == null) || bridge.__Gen_Delegate_Imp9(this));
        }

        protected override bool IsNeedLoadStaticRes()
        {
            DelegateBridge bridge = __Hotfix_IsNeedLoadStaticRes;
            return ((bridge == null) || bridge.__Gen_Delegate_Imp9(this));
        }

        /// <summary>
        /// Closes the room UI by stopping this task.
        /// </summary>
        protected void OnComfirmButtonClick(UIControllerBase ctrl)
        {
            DelegateBridge bridge = __Hotfix_OnComfirmButtonClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
            }
            else
            {
                base.Stop();
            }
        }

        protected override List<UITaskBase.LayerDesc> CollectAllStaticResDescForLoad()
        {
            DelegateBridge bridge = __Hotfix_CollectAllStaticResDescForLoad;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp303(this);
            }
            string sceneArtResPath = string.Empty;
            if (string.IsNullOrEmpty(sceneArtResPath))
            {
                UnityEngine.Debug.LogWarning("SpaceStationBGTask CollectAllStaticResDescForLoad error: sceneArtResPath is null");
                this.m_layerDescArray[0].m_layerResPath = "Assets/GameProject/RuntimeAssets/Scenes/N_Buildings/N_SpaceStationShowRoom_001_ABS/N_SpaceStationShowRoom_001_Pfb.prefab";
            }
            else
            {
                this.m_layerDescArray[0].m_layerResPath = sceneArtResPath;
            }
            // The base class builds its load list from LayerDescArray, so the path must already be
            // written into m_layerDescArray[0] at this point.
            return base.CollectAllStaticResDescForLoad();
        }

        protected override void InitAllUIControllers()
        {
            DelegateBridge bridge = __Hotfix_InitAllUIControllers;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.InitAllUIControllers();
                // Guards against an empty controller array; the 'as' cast leaves m_mainCtrl null
                // if the first controller is of another type.
                if (this.m_uiCtrlArray.Length > 0)
                {
                    this.m_mainCtrl = this.m_uiCtrlArray[0] as SpaceInDoorRoomUIController;
                }
            }
        }

        protected override void UpdateView()
        {
            DelegateBridge bridge = __Hotfix_UpdateView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                ScreenFadeInOutUITask.StartFadeIn(false, null, true, false);
                // Relies on InitAllUIControllers having set m_mainCtrl before the view is first
                // updated.
                this.m_mainCtrl.UpdateInSpaceInDooRoom();
            }
        }

        protected override void UpdateDataCache()
        {
            DelegateBridge bridge = __Hotfix_UpdateDataCache;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // Expects the intent built by StartSpaceInDoorRoomUITask; the cast yields null for
                // any other intent type.
                UIIntentCustom intent = this.m_currIntent as UIIntentCustom;
                this.m_inDoorRoomId = intent.GetStructParam<int>("SceneId");
            }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_LayerDescArray;
                // When the bridge is null, the base class gets the arrays built in the
                // constructor.
                return ((bridge == null) ? this.m_layerDescArray : bridge.__Gen_Delegate_Imp309(this));
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_UICtrlDescArray;
                return ((bridge == null) ? this.m_uiCtrlDescArray : bridge.__Gen_Delegate_Imp310(this));
            }
        }
    }
}
