/*
 * Runs the scene animation mask as a one-controller UI task. The static start helper launches the
 * task only when none is found under TaskName. The static stop helper asks a running task to play
 * the hide state, and the task stops itself from that process's completion callback, so it ends
 * only after the hide animation finishes. Each view update replays the show state.
 */
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SceneAnimationMaskUITask : UITaskBase
    {
        protected SceneAnimationMaskUIController m_mainCtrl;

        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc("Layer",0)
        };

        /// <summary>
        /// The only controller description, so it becomes element 0 of m_uiCtrlArray, which
        /// InitAllUIControllers relies on.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc("Layer","Create",typeof(SceneAnimationMaskUIController).Name,"SceneAnimationMaskUIPrefab","")
        };

        /// <summary>
        /// Matches the type name the constructor passes to the base, so lookups by this name find
        /// running instances.
        /// </summary>
        public const string TaskName = "SceneAnimationMaskUITask";

        public SceneAnimationMaskUITask(string name) 
            : base(typeof(SceneAnimationMaskUITask).Name)
        {
        }

        /// <summary>
        /// Repeated calls while the task exists start no second one.
        /// </summary>
        public static void StartSceneAnimationMaskUITask()
        {
            var uiTask = UIManager.Instance.FindUITaskWithName(TaskName, true) as SceneAnimationMaskUITask;
            if (uiTask == null)
            {
                UIManager.Instance.StartUITask(new UIIntent(TaskName));
            }
        }

        public static void StopSceneAnimationMaskUITask()
        {
            var uiTask = UIManager.Instance.FindUITaskWithName(TaskName, true) as SceneAnimationMaskUITask;
            if (uiTask != null)
            {
                uiTask.StopMask();
            }
        }

        /// <summary>
        /// m_mainCtrl must be set here before StartMask or StopMask can run.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            m_mainCtrl = m_uiCtrlArray[0] as SceneAnimationMaskUIController;
        }

        protected override void UpdateView()
        {
            StartMask();
        }

        public void StartMask()
        {
            PlayUIProcess(m_mainCtrl.CreateMainUICtrl(true), true);
        }

        public void StopMask()
        {
            // Stop runs in the completion callback, so the task stays alive until the "Out"
            // animation completes.
            PlayUIProcess(m_mainCtrl.CreateMainUICtrl(false), true, (p, r)=> { Stop(); });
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
