/*
 * Runs the invasion notification popup. A static starter packs the signal instance id and the
 * invading player's info into a returnable intent and asks UIManager to start the task. On
 * refresh, UpdateDataCache reads the id back, InitAllUIControllers hooks the controller's two
 * buttons, and UpdateView plays the window's show effect. Either button first plays the close
 * effect and then pauses the task. Confirm also opens DelegateMissionFleetDetailUITask for the
 * same signal, handing it the intent that preceded this popup, and OnResume keeps the popup's
 * layer pushed and on top of the scene stack.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class InvasionNotificationUITask : UITaskBase
    {
        private InvasionNotificationUIController m_mainCtrl;

        /// <summary>
        /// Filled from the intent in UpdateDataCache and forwarded by the confirm button; it stays
        /// 0 when the parameter is absent.
        /// </summary>
        private ulong m_invasionSignalInsId;
        /// <summary>
        /// These parameter keys are written by the static starter and read back by UpdateDataCache.
        /// </summary>
        public static string m_customParamKeySignalInstanceId = "SignalInstanceId";
        public static string m_customParamKeyInvasionPlayerInfo = "InvasionPlayerInfo";

        public InvasionNotificationUITask(string name)
            : base(name)
        {
        }

        public static void StartInvasionNotificationUITask(ulong sigInsId, PlayerSimpleInfo playerInfo, UIIntent preIntent = null)
        {
            // The returnable intent keeps preIntent, which the confirm handler later reads back as
            // PrevTaskIntent.
            var intent = new UIIntentReturnable(preIntent, "InvasionNotificationUITask");
            intent.SetParam(m_customParamKeySignalInstanceId, sigInsId);
            intent.SetParam(m_customParamKeyInvasionPlayerInfo, playerInfo);
            // A null result is only logged.
            var task = UIManager.Instance.StartUITask(intent, false, false);
            if (task == null)
            {
                Debug.LogError("Start InvasionNotificationUITask failed!");
            }
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The layer is pushed only when it is not already in the stack, then raised in either
            // case so the popup sits above other layers.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            return base.OnResume(intent, onPipelineEnd);
        }


        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                // This layer name is the one the controller description below attaches to.
                m_layerName = "InvasionNotificationUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/CommonInvasionWindowUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                // Attaches the controller at the root of the layer declared above;
                // InitAllUIControllers picks it up as the first entry of m_uiCtrlArray.
                m_attachLayerName = "InvasionNotificationUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = UIControllerTypeDefine.InvasionNotificationUIController,
                m_ctrlName = "InvasionNotificationUIController"
            },
        };

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            object value;
            // An intent that is not a UIIntentCustom casts to null and falls into the error branch
            // with id 0. The unboxing cast needs the stored value to be a ulong, which is how the
            // static starter stores it.
            if (intent != null &&
                intent.TryGetParam(m_customParamKeySignalInstanceId, out value))
            {
                m_invasionSignalInsId = (ulong) value;
            }
            else
            {
                m_invasionSignalInsId = 0;
                Debug.LogError("InvasionNotificationUITask get param signal instance Id failed!");
            }

            if (intent != null &&
                intent.TryGetParam(m_customParamKeyInvasionPlayerInfo, out value))
            {
            }
            else
            {
                Debug.LogError("InvasionNotificationUITask get param invasion playerInfo failed!");
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                // Only the first controller is used; if the cast fails, m_mainCtrl stays null and
                // no button listeners are added.
                m_mainCtrl = m_uiCtrlArray[0] as InvasionNotificationUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.SetButtonClickListener("CancelButton", OnCancelButtonClick);
                    m_mainCtrl.SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
                }
            }
        }

        protected override void UpdateView()
        {
            SetMainWindowState(true);
        }

        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }
            SetMainWindowState(false, () =>
            {
                Pause();
            });
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            SetMainWindowState(false, () =>
            {
                Pause();
                // The detail task receives this popup's previous intent rather than this popup's
                // own intent.
                DelegateMissionFleetDetailUITask.StartDelegateMissionFleetDetailUITask(m_invasionSignalInsId, (m_currIntent as UIIntentReturnable).PrevTaskIntent); 
            });
        }

        private void SetMainWindowState(bool isShow = true, Action action = null)
        {
            UIPlayingEffectInfo mainPlayingInfo = m_mainCtrl.CreateMainWindownEffectInfo(isShow);
            // Builds a serial process that holds just the main window effect.
            var uiProcess =
                UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial,
                    mainPlayingInfo
                    );
            PlayUIProcess(uiProcess, true, (process, isComplete) =>
            {
                // The action runs from the process callback whatever isComplete reports, so
                // pausing and any follow-up task start only after playback reports back.
                if (action != null)
                {
                    action();
                }
            });
        }


        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
    }
}
