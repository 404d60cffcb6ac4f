/*
 * Runs the commander level-up popup. ShowCommanderLevelUpTips packs both levels into an intent and
 * starts the task, and UpdateDataCache reads them back. InitAllUIControllers subscribes to the
 * controller's end event, and UpdateView passes the levels to the controller. About five seconds
 * later that event pauses the task, and OnStop unsubscribes again.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommanderLevelUpTipsUITask : UITaskBase
    {
        public static string ParamKey_PreviousCommanderLevel = "PreviousCommanderLevel";
        public static string ParamKey_CurrentCommanderLevel = "CurrentCommanderLevel";

        private CommanderLevelUpTipsUIController m_mainCtrl;
        private int m_prevCommanderLevel;
        private int m_currCommanderLevel;
        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// The base name is taken from the type, giving the same string that
        /// ShowCommanderLevelUpTips uses for its intent; the name argument is not used.
        /// </summary>
        public CommanderLevelUpTipsUITask(string name) : base(typeof(CommanderLevelUpTipsUITask).Name)
        {
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc
                {
                    m_layerName = "CommanderLevelUpTipsUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CommanderLevelUpTipsUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };
            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc
                {
                    // The "./" attach path puts the controller on the root of the layer prefab.
                    m_attachLayerName = "CommanderLevelUpTipsUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommanderLevelUpTipsUIController"),
                    m_ctrlName = "CommanderLevelUpTipsUIController",
                },
            };
        }

        public static void ShowCommanderLevelUpTips(int preLevel, int currLevel)
        {
            UIIntentCustom intent = new UIIntentCustom("CommanderLevelUpTipsUITask");
            intent.SetParam(ParamKey_PreviousCommanderLevel, preLevel);
            intent.SetParam(ParamKey_CurrentCommanderLevel, currLevel);

            // A failed start is only logged; the caller gets no result.
            UITaskBase level = UIManager.Instance.StartUITask(intent);
            if (level == null)
            {
                Debug.Log("CommanderLevelUpTipsUITask start fail");
            }
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
            {
                ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnAnimationEnd -= OnAnimationEnd;
            }
            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            // Without a custom intent, both level fields keep their previous values, which are 0
            // on a first run.
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                return;
            }

            if (intent.TryGetParam(ParamKey_PreviousCommanderLevel, out object previousCommanderLevel))
            {
                // This unboxing cast needs a boxed int, which ShowCommanderLevelUpTips supplies.
                m_prevCommanderLevel = (int)previousCommanderLevel;
            }

            if (intent.TryGetParam(ParamKey_CurrentCommanderLevel, out object currentCommanderLevel))
            {
                m_currCommanderLevel = (int)currentCommanderLevel;
            }

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The current level always comes from the player context in the end. For example, an
            // intent carrying 5 while the character is at level 6 displays 6.
            m_currCommanderLevel = pc.GetLBCharacter().GetLevel();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Only the first controller is taken, and the constructor declares exactly one.
            if (this.m_uiCtrlArray.Length > 0)
                this.m_mainCtrl = this.m_uiCtrlArray[0] as CommanderLevelUpTipsUIController;

            if (m_mainCtrl != null)
            {
                // This is paired with the removal in OnStop. Controller.Clear also drops all
                // handlers.
                m_mainCtrl.EventOnAnimationEnd += OnAnimationEnd;
            }
        }

        protected override void UpdateView()
        {
            // The controller is assumed to be bound here. If InitAllUIControllers found none, this
            // line throws.
            m_mainCtrl.ShowLevelUpTips(m_prevCommanderLevel, m_currCommanderLevel);
        }

        private void OnAnimationEnd()
        {
            // The task is paused rather than stopped, so the popup ends without OnStop running.
            Pause();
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
