/*
 * Runs the tech upgrade cancel panel as a returnable UI task. StartTechCancelUITask stores the
 * tech id in the intent, UpdateDataCache copies it into m_techId on every update, and UpdateView
 * fills the controller and plays the Show effect on first start or resume. Confirm checks the
 * cancel locally, locks input and sends a cancel request whose completion unlocks input, shows the
 * result and closes. Cancel closes at once, and a tech upgrade notification for the same tech also
 * closes. Closing plays the Close effect, pauses and returns to the previous intent, adding a mode
 * and the tech id when it targets TechUpgradeManageUITask.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using System;
using UnityEngine;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeCancelUITask : UITaskBase
    {
        private int m_techId;
        private TechUpgradeCancelUIController m_mainCtrl;
        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;
        /// <summary>
        /// Key shared by StartTechCancelUITask, which writes the id, and UpdateDataCache, which
        /// reads it back.
        /// </summary>
        private const string Params_SetTechId = "SetShowTechId";
        public const string TaskName = "TechUpgradeCancelUITask";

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

        public TechUpgradeCancelUITask(string name)
            : base(name)
        {
            // The layer name here must equal m_attachLayerName below so the controller is attached
            // to this prefab layer.
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc()
                {
                    m_layerName = "TechUpgradeCancelUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Tech/TechUpgradeCancelWndUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };

            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "TechUpgradeCancelUILayer",
                    m_attachPath = "TechUpgradeCancelWndUIPrefab",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TechUpgradeCancelUIController"),
                    m_ctrlName = "TechUpgradeCancelUIController",
                },                
            };
        }

        public static TechUpgradeCancelUITask StartTechCancelUITask(UIIntent returnToIntent, int techId)
        {
            // The previous intent is kept so CloseCancelPanel can return to it and adjust its
            // mode.
            UIIntentReturnable uiIntent = new UIIntentReturnable(returnToIntent, TaskName);

            uiIntent.SetParam(Params_SetTechId, techId);
            return UIManager.Instance.StartUITask(uiIntent) as TechUpgradeCancelUITask;
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Pushing only when the layer is not in the stack keeps a resume from pushing it
            // twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // While in front, this attaches the notify handler once; OnPause detaches it, so the
            // handler is attached only while this screen is in front.
            playerCtx.EventOnTechUpgradeNtf -= OnTechUpgradeNtf;
            playerCtx.EventOnTechUpgradeNtf += OnTechUpgradeNtf;

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnTechUpgradeNtf -= OnTechUpgradeNtf;
            
            base.OnPause();
        }

        protected override void OnStop()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if(playerCtx!= null)
                playerCtx.EventOnTechUpgradeNtf -= OnTechUpgradeNtf;

            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // With no controllers m_mainCtrl stays null and no events are attached.
            if (m_uiCtrlArray == null || m_uiCtrlArray.Length == 0)
                return;

            m_mainCtrl = m_uiCtrlArray[0] as TechUpgradeCancelUIController;
            m_mainCtrl.EventOnCancelButtonClick += OnCancelButtonClick;
            m_mainCtrl.EventOnConfirmButtonClick += OnConfirmButtonClick;

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // OnResume removes the handler before adding it, so this subscription does not end up
            // doubled when the task resumes.
            playerCtx.EventOnTechUpgradeNtf += OnTechUpgradeNtf;
        }

        protected override bool IsNeedUpdateDataCache()
        {
            //这个界面可能连续更新多次
            return true;
        }

        protected override void UpdateDataCache()
        {
            base.UpdateDataCache();

            var intent = CurrentIntent as UIIntentCustom;
            if (intent == null)
                return;

            // When the param is absent m_techId keeps its previous value.
            object techIdParam;
            if (intent.TryGetParam(Params_SetTechId, out techIdParam))
            {
                // Unboxing needs an int in the param, which StartTechCancelUITask supplies.
                m_techId = (int)techIdParam;
            }
        }

        protected override void UpdateView()
        {
            // Zero means no tech id was given, so nothing is shown or played.
            if (m_techId != 0)
            {
                m_mainCtrl.UpdateCancelInfo(m_techId);
                // The Show effect plays only on the first pipeline or a resume, not on the
                // repeated refreshes that IsNeedUpdateDataCache allows.
                if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
                {
                    UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Show", false, true);
                    CommonUIStateEffectProcess p = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);
                    PlayUIProcess(p);
                }
            }
        }

        private void OnTechUpgradeNtf(int techId, int level, bool isByTime)
        {
            // Only matching notifications close the panel while it is running; e.g. one for tech
            // 1002 is ignored while tech 1001 is shown.
            if (State == Task.TaskState.Running && techId == m_techId)
            {
                CloseCancelPanel("NormalMode");
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgrade_UpgradeSuccessNtfToQuitCurrWindow));
            }
        }

        private void OnConfirmButtonClick()
        {
            if (!IsUIInputEnable)
                return;

            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            int lastError = 0;
            if (!ctx.GetLBTech().CheckTechUpgradeCancel(m_techId, out lastError))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(lastError);
                return;
            }
            
            // Input stays locked until the request stops, so repeated clicks cannot send more
            // cancel requests.
            EnableUIInput(false);
            TechUpgradeCancelReqNetTask req = new TechUpgradeCancelReqNetTask(m_techId);
            req.EventOnStop += (Task task) =>
            {
                // Input is unlocked before any early return, so a network error does not leave the
                // panel stuck without input.
                EnableUIInput(true);
                var netTask = task as TechUpgradeCancelReqNetTask;
                if (netTask.IsNetworkError)
                {
                    // On a network error the panel stays open with no tip.
                    return;
                }

                if (netTask.TechUpgradeCancelResult != 0)
                {                    
                    TipWindowUITask.ShowTipWindowWithErrorCode(netTask.TechUpgradeCancelResult);
                }
                else
                {
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgrade_CancelUpgradeSuccess));
                }

                // Reached for both a server error code and success, so the panel closes either
                // way.
                CloseCancelPanel("NormalMode");
            };

            req.Start();
        }

        private void OnCancelButtonClick()
        {
            if (!IsUIInputEnable)
                return;
            
            // Cancel returns with SimpleInfoMode, while confirm and notifications use NormalMode.
            CloseCancelPanel("SimpleInfoMode");
        }

        private void CloseCancelPanel(string mode)
        {
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_mainCtrl.m_commonUIStateCtrl, "Close", false, true);
            CommonUIStateEffectProcess p = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);

            // The callback does not check isCompleted; it pauses and returns whatever the flag.
            PlayUIProcess(p, true, (currProcess, isCompleted) =>
            {
                Pause();

                UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                if (intent != null)
                {
                    // Only a previous TechUpgradeManageUITask gets the mode and selected tech id;
                    // any other previous task is returned to unchanged.
                    if (intent.PrevTaskIntent.TargetTaskName == "TechUpgradeManageUITask")
                    {
                        intent.PrevTaskIntent.TargetMode = mode;

                        var customInent = intent.PrevTaskIntent as UIIntentCustom;
                        if (customInent != null)
                        {
                            customInent.SetParam(TechUpgradeManageUITask.ParamKey_SelectedTechId, m_techId);
                        }
                    }

                    UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                }
            });
        }
    }

}
