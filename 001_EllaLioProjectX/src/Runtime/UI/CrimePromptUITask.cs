/*
 * Shows a confirm/cancel prompt before an illegal attack and lets the player turn that prompt off.
 * ShowCrimePrompt starts the task only while the stored prompt setting is on, and it passes the
 * caller's Action through the intent. When the view updates, the task pushes its layer, copies the
 * stored setting into m_needNotice and mirrors it on the checkbox. The checkbox button toggles
 * only this in-memory flag. Confirm pauses the task, runs the callback, then saves and flushes the
 * flag. Cancel pauses without saving, so a toggle made before cancelling is lost.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Threading.Tasks;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CrimePromptUITask: UITaskBase
    {
        /// <summary>
        /// True while the prompt should keep appearing; the checkbox shows the inverse, so a
        /// checked box means do not prompt again.
        /// </summary>
        private bool m_needNotice;
        private CrimePromptUIController m_mainCtrl;
        /// <summary>
        /// Intent key written by ShowCrimePrompt and read back by OnConfirmButtonClick; both must
        /// use the same string.
        /// </summary>
        private const string ConfirmCallBack = "ConfirmCallBackAction";

        public CrimePromptUITask(string name)
            : base(typeof(CrimePromptUITask).Name)
        {
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Only the first controller built from UICtrlDescArray is used, and it must be a
            // CrimePromptUIController for the buttons to be wired.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CrimePromptUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_cancelButton", OnCancelButtonClick);
                m_mainCtrl.SetButtonClickListener("m_confirmButton", OnConfirmButtonClick);
                m_mainCtrl.SetButtonClickListener("m_checkBoxButton", OnCheckBoxButtonClick);
            }
        }

        protected override void UpdateView()
        {
            PushAllNeedUILayer();

            m_needNotice = UserSettingCtx.GetIllegalAttackPromptState();
            UpdateCheckBoxState();
        }

        protected override void PostUpdateView()
        {
            //显示启动效果
            CommonUIStateEffectProcess showEffectProcess =
                UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo[]
                    {
                        m_mainCtrl.CreateShowOrHideProcess(m_needNotice)
                    }
                );
            PlayUIProcess(showEffectProcess);
        }

        private void PushAllNeedUILayer()
        {
            // Pushing only when the layer is not already in the stack keeps repeated UpdateView
            // calls from pushing it twice.
            if(MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        
        protected void OnCancelButtonClick(UIControllerBase obj)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Pause();
        }

        protected void OnConfirmButtonClick(UIControllerBase obj)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // The task is paused before the callback runs, and the setting is saved only after the
            // callback returns, so an exception from the callback leaves the old setting in place.
            Pause();

            var intent = m_currIntent as UIIntentCustom;
            if (intent != null)
            {
                var func = intent.GetClassParam<Action>(ConfirmCallBack);
                if (func != null)
                {
                    func();
                }
            }

            //存储
            UserSettingCtx.SetIllegalAttackPromptState(m_needNotice);
            UserSettingCtx.FlushUserSettings();
        }

        protected void OnCheckBoxButtonClick(UIControllerBase obj)
        {
            // Example: a stored setting of on gives m_needNotice true and an unchecked box; one
            // click makes it false and checks the box; Confirm then stores false, so later
            // ShowCrimePrompt calls return null without showing anything.
            m_needNotice = !m_needNotice;
            UpdateCheckBoxState();
        }

        public const string TaskName = "CrimePromptUITask";
        public static CrimePromptUITask ShowCrimePrompt(Action callBack,bool isRangeAttack = false)
        {
            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            var illegalState = playerCtx.GetLBUserSetting().GetIllegalAttackPromptState();
            // With prompting off the callback is not invoked here, so callers must handle the null
            // result themselves.
            if (illegalState != true)
            {
                return null;
            }

            UIIntentCustom intent = new UIIntentCustom(TaskName);
            intent.SetParam(ConfirmCallBack,callBack);

            return UIManager.Instance.StartUITask(intent) as CrimePromptUITask;
        }

        protected void UpdateCheckBoxState()
        {
            m_mainCtrl.UpdateCheckBoxState(!m_needNotice);
        }

        /// <summary>
        /// Looked up from the game manager on every access rather than cached.
        /// </summary>
        private LogicBlockUserSettingClient UserSettingCtx
        {
            get
            {
                var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
                return playerCtx.GetLBUserSetting();
            }
        }

        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                // Must match m_attachLayerName below so the controller attaches to this layer.
                m_layerName = "CrimePromptUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InSpace_ABS/CrimePromptUIPrefab.prefab",
                m_isUILayer = true
            },
        };
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "CrimePromptUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CrimePromptUIController"),
                m_ctrlName = "CrimePromptUIController"
            },
        };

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
