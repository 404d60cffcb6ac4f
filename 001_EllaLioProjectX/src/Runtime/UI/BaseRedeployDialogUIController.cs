/*
 * Groups eight redeploy confirmation panels under one controller and keeps track of which of them
 * is shown, so that at most one is active through GetShowProcess and HideDialog. Once fields are
 * bound, it creates controllers under each panel root and then fetches each panel's typed dialog
 * controller from that root. The public methods do not animate anything themselves. They return
 * CommonUIStateEffectProcess objects that play each panel's "Close" or "Show" state, and the
 * caller runs them. The tracked active dialog is updated as soon as a process is built, before it
 * runs.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BaseRedeployDialogUIController : UIControllerBase
    {

        /// <summary>
        /// These eight controller fields stay null until OnBindFiledsCompleted reads them from the
        /// root objects below, so HideAllDialog and the other methods depend on binding having
        /// finished.
        /// </summary>
        public BaseRedeployAccelerateConfirmDialogUIController m_baseRedeployAccelerateConfirmDialog = null;
        public BaseRedeployCancelRedeployDialogUIController m_baseRedeployCancelRedeployDialog = null;
        public BaseRedeployFleetRecallDialogUIController m_baseRedeployFleetRecallDialog = null;
        public BaseRedeploySpeedUpWithMoneyDialogUIController m_baseRedeploySpeedUpWithMoneyDialog = null;
        public BaseRedeployStartRedeployDialogUIController m_baseRedeployStartRedeployDialog = null;
        public BaseRedeployStopRedeployDialogUIController m_baseRedeployStopRedeployDialog = null;
        public BaseRedeployFleetRecallFailDialogUIController m_baseRedeployFleetRecallFailDialog = null;
        public BaseRedeployFinishRedeployDialogUIController m_baseRedeployFinishRedeployDialog = null;

        [AutoBind("./AccelerateConfirmPanel ", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_baseRedeployAccelerateConfirmDialogRoot;

        [AutoBind("./CancelConfirmPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_baseRedeployCancelRedeployDialogRoot;

        [AutoBind("./StopConfirmPanel ", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_baseRedeployStopRedeployDialogRoot;

        [AutoBind("./FleetRecallConfirmPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_baseRedeployFleetRecallDialogRoot;

        [AutoBind("./StartConfirmPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_baseRedeployStartRedeployDialogRoot;

        [AutoBind("./SpeedUpWithMoneyPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_baseRedeploySpeedUpWithMoneyDialogRoot;

        [AutoBind("./FleetRecallFailPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_baseRedeployFleetRecallFailDialogRoot;

        [AutoBind("./FinishConfirmPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_baseRedeployFinishRedeployDialogRoot;

        /// <summary>
        /// Holds the dialog most recently passed to GetShowProcess, compared by reference. It is
        /// null when no dialog is tracked as shown, and HideDialog sets it back to null.
        /// </summary>
        private BaseRedeployDialogUIControllerBase m_currActiveDialog = null;

        protected override void OnBindFiledsCompleted()
        {
            // Each root gets its controllers created before the GetComponent lookups below, which
            // read the typed controllers from these same roots.
            PrefabControllerCreater.CreateAllControllers(m_baseRedeployAccelerateConfirmDialogRoot);
            PrefabControllerCreater.CreateAllControllers(m_baseRedeployCancelRedeployDialogRoot);
            PrefabControllerCreater.CreateAllControllers(m_baseRedeployStopRedeployDialogRoot);
            PrefabControllerCreater.CreateAllControllers(m_baseRedeployFleetRecallDialogRoot);
            PrefabControllerCreater.CreateAllControllers(m_baseRedeployStartRedeployDialogRoot);
            PrefabControllerCreater.CreateAllControllers(m_baseRedeploySpeedUpWithMoneyDialogRoot);
            PrefabControllerCreater.CreateAllControllers(m_baseRedeployFleetRecallFailDialogRoot);
            PrefabControllerCreater.CreateAllControllers(m_baseRedeployFinishRedeployDialogRoot);



            m_baseRedeployAccelerateConfirmDialog = m_baseRedeployAccelerateConfirmDialogRoot.GetComponent<BaseRedeployAccelerateConfirmDialogUIController>();
            m_baseRedeployCancelRedeployDialog = m_baseRedeployCancelRedeployDialogRoot.GetComponent<BaseRedeployCancelRedeployDialogUIController>();
            m_baseRedeployFleetRecallDialog = m_baseRedeployFleetRecallDialogRoot.GetComponent<BaseRedeployFleetRecallDialogUIController>();
            m_baseRedeploySpeedUpWithMoneyDialog = m_baseRedeploySpeedUpWithMoneyDialogRoot.GetComponent<BaseRedeploySpeedUpWithMoneyDialogUIController>();
            m_baseRedeployStartRedeployDialog = m_baseRedeployStartRedeployDialogRoot.GetComponent<BaseRedeployStartRedeployDialogUIController>();
            m_baseRedeployStopRedeployDialog = m_baseRedeployStopRedeployDialogRoot.GetComponent<BaseRedeployStopRedeployDialogUIController>();
            m_baseRedeployFleetRecallFailDialog = m_baseRedeployFleetRecallFailDialogRoot.GetComponent<BaseRedeployFleetRecallFailDialogUIController>();
            m_baseRedeployFinishRedeployDialog = m_baseRedeployFinishRedeployDialogRoot.GetComponent<BaseRedeployFinishRedeployDialogUIController>();

            // The flag is set before the base call, so it is already in place when the base
            // completion logic runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Closes all eight panels at once in a parallel process, passing the same extra true flag
        /// on every Close. It does not change m_currActiveDialog.
        /// </summary>
        public CommonUIStateEffectProcess HideAllDialog()
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_baseRedeployAccelerateConfirmDialog.m_mainStateCtrl, "Close", true),
                new UIPlayingEffectInfo(m_baseRedeployCancelRedeployDialog.m_mainStateCtrl, "Close", true),
                new UIPlayingEffectInfo(m_baseRedeployFleetRecallDialog.m_mainStateCtrl, "Close", true),
                new UIPlayingEffectInfo(m_baseRedeploySpeedUpWithMoneyDialog.m_mainStateCtrl, "Close", true),
                new UIPlayingEffectInfo(m_baseRedeployStartRedeployDialog.m_mainStateCtrl, "Close", true),
                new UIPlayingEffectInfo(m_baseRedeployStopRedeployDialog.m_mainStateCtrl, "Close", true),
                new UIPlayingEffectInfo(m_baseRedeployFleetRecallFailDialog.m_mainStateCtrl, "Close", true),
                new UIPlayingEffectInfo(m_baseRedeployFinishRedeployDialog.m_mainStateCtrl, "Close", true)
                );
        }


        /// <summary>
        /// Returns null when the requested dialog is already the tracked one, which includes
        /// passing null while nothing is tracked. Otherwise it returns a serial process. For
        /// example, with A tracked and B requested, A plays "Close" and B then plays "Show", and B
        /// becomes tracked. With nothing tracked, B only plays "Show".
        /// </summary>
        public CommonUIStateEffectProcess GetShowProcess(BaseRedeployDialogUIControllerBase dialog)
        {
            if (dialog == m_currActiveDialog)
            {
                return null;
            }
            
            if (m_currActiveDialog != null)
            {
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Serial,
                    new UIPlayingEffectInfo(m_currActiveDialog.m_mainStateCtrl, "Close", true),
                    new UIPlayingEffectInfo(dialog.m_mainStateCtrl, "Show")
                    );
                // The tracked dialog switches here, when the process is built and before it plays.
                // A second call for the same dialog therefore returns null even if the first
                // process has not run yet.
                m_currActiveDialog = dialog;
                return process;
            }
            else
            {
                m_currActiveDialog = dialog;
                return UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Serial,
                    new UIPlayingEffectInfo(dialog.m_mainStateCtrl, "Show")
                    );
            }

        }

        /// <summary>
        /// Closes only the tracked dialog and clears the tracking. isImmediate is passed through to
        /// the Close effect. With nothing tracked it returns null, so callers must handle a null
        /// process.
        /// </summary>
        public CommonUIStateEffectProcess HideDialog(bool isImmediate = false)
        {
            if (m_currActiveDialog != null)
            {
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Serial,
                    new UIPlayingEffectInfo(m_currActiveDialog.m_mainStateCtrl, "Close", isImmediate,true)
                    );
                m_currActiveDialog = null;
                return process;
            }
            return null;
        }
    }
}
