/*
 * Runs the player ID window as a UI task. It loads one layer from a prefab, attaches
 * PlayerIDUIController at that layer's root, fills the text with the current character's user ID
 * and handles two buttons. ShowPlayerIDWindow is the entry point: it reuses a running or paused
 * instance by raising its layer, or starts a new task whose returnable intent remembers the
 * caller's intent. The copy button puts the ID on the clipboard and shows a tip, and the confirm
 * button pauses the task and returns to the remembered intent.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class PlayerIDUITask : UITaskBase
    {
        private PlayerIDUIController m_mainCtrl;

        /// <summary>
        /// This name is used both to look up an existing instance and to build the start intent, so
        /// they always refer to the same task.
        /// </summary>
        public const string TaskName = "PlayerIDUITask";

        public PlayerIDUITask(string name)
            : base(name)
        {
        }

        public static void ShowPlayerIDWindow(UIIntent returnToUIIntent)
        {
            var playerIDUITask =
                UIManager.Instance.FindUITaskWithName(TaskName) as
                    PlayerIDUITask;
            // An instance that is Running or Paused is raised to the top instead of starting a
            // second one. Any other state, or no instance at all, starts a new task.
            if (playerIDUITask != null &&
                (playerIDUITask.State == TaskState.Running ||
                 playerIDUITask.State == TaskState.Paused))
            {
                playerIDUITask.BringTipWindowToTop();
            }
            else
            {
                // The caller's intent is wrapped so that OnDetermineButtonClick can later return
                // to it through PrevTaskIntent.
                var intent = new UIIntentReturnable(returnToUIIntent, TaskName);
                playerIDUITask = UIManager.Instance.StartUITask(intent) as PlayerIDUITask;
                if (playerIDUITask == null)
                {
                    Debug.LogError("ShowTipWindow failed!");
                }
            }
        }

        readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc()
                {
                    m_layerName = "CharacterIDUILayer",
                    m_layerResPath =
                        "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterIDUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };

        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc()
                {
                    // The controller attaches at the layer root and is the only entry, which is
                    // why InitAllUIControllers reads it from m_uiCtrlArray[0].
                    m_attachLayerName = "CharacterIDUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName(
                        "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.PlayerIDUIController"),
                    m_ctrlName = "PlayerIDUIController",
                },
            };

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
            // The layer is pushed only when it is not already in the scene stack, which avoids a
            // double push.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Resume runs the same check and also guards against a null MainLayer before pushing.
            if (MainLayer != null && MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // The cast yields null if the first controller has another type. In that case no
            // listeners are attached.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as PlayerIDUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_copyButton", OnCopyButtonClick);
                m_mainCtrl.SetButtonClickListener("m_determineButton", OnDetermineButtonClick);
            }
        }

        protected override void UpdateView()
        {
            // The ID is read from the player context on each view update. This assumes
            // InitAllUIControllers has set m_mainCtrl.
            m_mainCtrl.SetPlayerID(PlyCtx.GetLBCharacter().GetPlayerUserId());
            Debug.Log(string.Format("<color=yellow>{0}</color>",PlyCtx.GetLBCharacter().GetPlayerUserId()));
            return;
        }
        private ProjectXPlayerContext PlyCtx
        {
            // The cast throws InvalidCastException if the game's player context is not a
            // ProjectXPlayerContext.
            get { return (ProjectXPlayerContext)GameManager.Instance.PlayerContext; }
        }
        
        private void BringTipWindowToTop()
        {
            if (MainLayer != null)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
        }
        
  
        private void OnCopyButtonClick(UIControllerBase ctrl)
        {
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }
            // The tip text comes from the string table, and the clipboard receives the same user
            // ID that is on screen.
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerIDHasBeenCopy));
            SystemClipboard.Clipboard.Text = PlyCtx.GetLBCharacter().GetPlayerUserId();
        }
        
        private void OnDetermineButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // The task pauses itself first. It returns only when it was started with a returnable
            // intent; otherwise it just stays paused.
            Pause();
            var returnable = m_currIntent as UIIntentReturnable;
            if (returnable != null)
            {
                UIManager.Instance.ReturnUITask(returnable.PrevTaskIntent);
            }
        }
        
        
    }
}
