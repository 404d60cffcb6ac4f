/*
 * Shows a popup for a newly obtained hired captain. StartNewCaptainGetUITask starts the task with
 * an intent that carries the captain's instance id. UpdateDataCache turns that id into the captain
 * object through the player context. CollectAllDynamicResForLoad lists the ship, portrait,
 * faction, profession and feat icons to preload. UpdateView passes the captain and the loaded
 * resource cache to the main controller, then plays the show effects and the sounds. A background
 * click first hides an open feat or ship detail panel; with neither open, it plays the close
 * effect, pauses the task and runs the registered close callback.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class NewCaptainGetUITask : UITaskBase
	{
		/// <summary>
		/// The name argument is not used: the task always registers under its own type name, which
		/// matches the string given to UIIntentCustom in StartNewCaptainGetUITask.
		/// </summary>
		public NewCaptainGetUITask(string name)
			: base(typeof(NewCaptainGetUITask).Name)
		{
		}
		
		public static NewCaptainGetUITask StartNewCaptainGetUITask(ulong newCaptainId)
		{
			UIIntentCustom intentCustom = new UIIntentCustom("NewCaptainGetUITask");
			intentCustom.SetParam(ParamKey_NewGetCaptain, newCaptainId);
			
			// If UIManager returns no task or a task of another type, the as-cast gives null, so
			// callers must check the result before registering a close callback.
			UITaskBase task = UIManager.Instance.StartUITask(intentCustom);
			NewCaptainGetUITask newCaptainGetUITask = task as NewCaptainGetUITask;
			
			if(newCaptainGetUITask == null)
				Debug.Log("NewCaptainGetUITask start fail");
			
			return newCaptainGetUITask;
		}
		
		public void RegisteNewCaptainGetUITaskCloseEvent(Action onEnd)
		{
			// The assignment replaces any earlier handler instead of adding one, so only the most
			// recently registered callback runs when the popup closes.
			this.EventOnBGButtonClick = null;
			
			EventOnBGButtonClick = onEnd;
		}

        /// <summary>
        /// UITask 继续
        /// </summary>
        /// <returns></returns>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
			// After a pause the main layer may no longer be in the scene stack, so it is pushed
			// again only when its state is not InStack.
			if(MainLayer.State != SceneLayerBase.LayerState.InStack)
				SceneManager.Instance.PushLayer(MainLayer);
				
			CommonUIUtil.BringTipWindowAndPromptToTop();
			
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// UITask 暂停了
        /// </summary>
        protected override void OnPause()
        {
			// Pausing drops the captain reference. A resume reloads it, because
			// IsNeedUpdateDataCache always returns true and UpdateDataCache reads it again from
			// the intent.
			m_newGetCaptain = null;
			
            base.OnPause();
        }

        /// <summary>
        /// UITask 结束了
        /// </summary>
        protected override void OnStop()
        {
			// m_mainCtrl is set only by InitAllUIControllers, so the BGButton listener and the
			// feat event are unhooked only when that controller exists.
			if(m_mainCtrl != null)
			{
            	m_mainCtrl.SetButtonClickListener("BGButton", null);
				m_mainCtrl.EventOnCaptainFeatsItemClick -= OnCaptainFeatsItemClick;
			}
			
			m_newGetCaptain = null;
			
			EventOnBGButtonClick = null;
			
            base.OnStop();
        }

        /// <summary>
        /// 是否需要刷新数据缓存
        /// </summary>
        /// <returns></returns>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// 刷新数据缓存
        /// </summary>
        protected override void UpdateDataCache()
        {
			// Without a custom intent or the captain key, m_newGetCaptain keeps its current value.
			// CollectAllDynamicResForLoad and UpdateView both read it.
			UIIntentCustom intentCustom = m_currIntent as UIIntentCustom;
            if (intentCustom == null)
            {
                return;
            }
			
			object newCaptainIdObj;
			
			if(intentCustom.TryGetParam(ParamKey_NewGetCaptain, out newCaptainIdObj))
			{
				// The unboxing cast needs the parameter stored as a ulong, as
				// StartNewCaptainGetUITask stores it; a boxed int or long would throw
				// InvalidCastException.
				ulong newCaptainId = (ulong)newCaptainIdObj;
				
				ProjectXPlayerContext pxplayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
				
				m_newGetCaptain = pxplayerContext.GetLBHiredCaptainManagement().GetCaptainByInstanceId(newCaptainId);
			}
        }

        /// <summary>
        /// 是否需要异步加载资源
        /// </summary>
        /// <returns></returns>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }
		
        /// <summary>
        /// 收集要异步加载的所有资源
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();

            // Common item and currency resources are added only on the initial pipeline. The
            // captain-specific paths below are gathered on every run.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                // 公共通用道具信息
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resPathList);
                StoreItemUIHelper.CollectCurrecyIconResPath(resPathList);
            }
			
			foreach(LBStaticHiredCaptain.ShipInfo shipInfo in m_newGetCaptain.GetShipList())
			{
				LBStaticHiredCaptainShipClient shipClient = shipInfo.m_ship as LBStaticHiredCaptainShipClient;
				
				string shipIconFullPath = shipClient.GetLBResouce().GetShipLargeIconArtResourcePath();
				
				// Empty and duplicate paths are skipped, so ships that share a large icon or a
				// faction background put that path in the list once.
				if (!string.IsNullOrEmpty(shipIconFullPath)
					&& !resPathList.Contains(shipIconFullPath))
	            {
	                resPathList.Add(shipIconFullPath);
	            }
				
	            ConfigDataSpaceShipInfo shipData = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(
					shipInfo.m_npcCaptainShipId);
					
				string shipBGFullPath = StoreItemUIHelper.GetShipBGIconPathByFaction(shipData.GrandFaction);
				
				if (!string.IsNullOrEmpty(shipBGFullPath)
					&& !resPathList.Contains(shipBGFullPath))
	            {
	                resPathList.Add(shipBGFullPath);
	            }
				
				var shipTemplateConfig =
                    ConfigDataHelper.ConfigDataLoader.
                    GetConfigDataNpcShipTemplateInfo(shipInfo.m_npcCaptainShipId);

				string shipIconResPath =
					ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Ship,shipTemplateConfig.ShipConfId);

	            // This icon path is added without a Contains check, so two ships with the same
	            // ShipConfId add the same path twice.
	            if (!string.IsNullOrEmpty(shipIconResPath))
	            {
	                resPathList.Add(shipIconResPath);
	            }
			}
			
			int resId = m_newGetCaptain.GetResId();
			
            var configNpcTalkerResInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
			
			// The captain's portrait comes from the talker resource entry for the captain's res
			// id, resolved under the Character image folder.
			string npcBodySpriteResFullPath =
				CommonLogicUtil.GetNpcBodySpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", configNpcTalkerResInfo.ResPath);

            if (!string.IsNullOrEmpty(npcBodySpriteResFullPath)
                && !resPathList.Contains(npcBodySpriteResFullPath))
            {
                resPathList.Add(npcBodySpriteResFullPath);
            }
			
			var npcCaptainInfo = m_newGetCaptain.GetNpcCaptainInfo();
			
			string forceIconPath = CommonUIUtil.GetForceIconResPathByForceType(npcCaptainInfo.m_staticInfo.m_grandFaction);
			
	        if (!string.IsNullOrEmpty(forceIconPath) && !resPathList.Contains(forceIconPath))
	        {
	            resPathList.Add(forceIconPath);
	        }
			
			string professionIconName = NpcUIHelper.GetNpcProfessionIconResPath(m_newGetCaptain.GetProfession());
			
	        if (!string.IsNullOrEmpty(professionIconName) && !resPathList.Contains(professionIconName))
	        {
	            resPathList.Add(professionIconName);
	        }
			
			// Each initial feat adds one passive-skill icon. NewGetCaptainFeatsItemUIController
			// builds the same folder path to look the sprite up in the cache, so the two must stay
			// in step.
			foreach(LBNpcCaptainFeats feats in m_newGetCaptain.GetInitFeats())
			{
				var configNpcCaptainFeats = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(
					feats.GetFeatsId());
					
				string iconPassiveSkillResFullPath =
					CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", configNpcCaptainFeats.IconResPath);
			
			    if (!string.IsNullOrEmpty(iconPassiveSkillResFullPath)
			        && !resPathList.Contains(iconPassiveSkillResFullPath))
			    {
			        resPathList.Add(iconPassiveSkillResFullPath);
			    }
			}
			
            return resPathList;
        }

        protected override void InitAllUIControllers()
        {
			base.InitAllUIControllers();
			
			// The first controller is taken as the main one because NewCaptainGetUI is listed
			// first in m_uiCtrlDescArray. If that entry moves, the cast yields null.
			if (m_uiCtrlArray.Length > 0)
			{
				m_mainCtrl = m_uiCtrlArray[0] as NewCaptainGetUIController;
			}
			
			if (m_mainCtrl != null)
			{
				m_mainCtrl.SetButtonClickListener("BGButton", OnBGButtonClick);
				m_mainCtrl.EventOnCaptainFeatsItemClick += OnCaptainFeatsItemClick;
			}
			
			CommonUIUtil.BringTipWindowAndPromptToTop();
        }

        /// <summary>
        /// 刷新页面
        /// </summary>
        protected override void UpdateView()
        {
			m_mainCtrl.ShowNewCaptainInfo(m_newGetCaptain, m_dynamicResCacheDict);
			
			// The main window's show effect and the feat item effects run as parallel children of
			// one process.
			var process = UIProcessFactory.CreateCommonUIStateEffectProcess(
	            UIProcess.ProcessExecMode.Parallel);
			
			process.AddChild(m_mainCtrl.CreateMainWindowProcess(
                    true, false, true, UIProcess.ProcessExecMode.Parallel));
			
			process.AddChild(m_mainCtrl.GetFeatUIProcess());
			
			PlayUIProcess(process, true);
			
			// Greeting audio and the new-captain sound play only on the initial or resume
			// pipeline, so other refreshes do not replay them.
			if(m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
			{
				CharacterUIHelper.PlayCaptainGreetingAudio(m_newGetCaptain);
				PlayLogicalSoundUtil.PlaySoundIndependently(
                LogicalSoundResTableID.LogicalSoundResTableID_Item_NewCaptainGet,
                null,
                1f);	
			}
        }

        public void OnBGButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnBGButtonClick");
			
			if(!IsUIInputEnable)
                return;
			
			// A background click works as a back step: it hides the feat panel first, then the
			// ship item panel, and closes the window only when neither panel is shown.
			if(m_mainCtrl.IsCaptainFeatPanelShow())
			{
				m_mainCtrl.HideCaptainFeatsInfo();
				return;
			}
			
			if(m_mainCtrl.IsShipitemPanelShow())
			{
				m_mainCtrl.HideShipItemInfo();
				return;
			}
			
			UIProcess process = m_mainCtrl.CreateMainWindowProcess(
                    false, false, true, UIProcess.ProcessExecMode.Parallel);
			
			// After the close effect finishes, the task pauses, which clears the captain, and then
			// the close callback runs.
			PlayUIProcess(process, true, (p, r) =>
			{
				Pause();
				if(EventOnBGButtonClick != null)
					EventOnBGButtonClick();
			});
        }

        public void OnCaptainFeatsItemClick(int idx)
        {
			Debug.Log("OnCaptainFeatsItemClick");
			
			if(!IsUIInputEnable)
                return;
			
			// An index at or past the number of initial feats is logged and ignored.
			if(idx >= m_newGetCaptain.GetInitFeats().Count)
			{
				Debug.LogError("Item index out of range!");
				return;
			}
				
			LBNpcCaptainFeats npcFeats = m_newGetCaptain.GetInitFeats()[idx];
			
			m_mainCtrl.ShowCaptainFeatsInfo(npcFeats, idx, m_dynamicResCacheDict);
        }

        /// <summary>
        /// Holds the single close callback. RegisteNewCaptainGetUITaskCloseEvent sets it, and
        /// OnStop clears it.
        /// </summary>
        protected event Action EventOnBGButtonClick;
		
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
		
		private NewCaptainGetUIController m_mainCtrl;
		private LBStaticHiredCaptain m_newGetCaptain;

        /// <summary>
        /// Intent parameter key that StartNewCaptainGetUITask writes and UpdateDataCache reads.
        /// </summary>
        public const string ParamKey_NewGetCaptain = "NewGetCaptain";

        /// <summary>
        /// Layer names must match the m_layerName values in m_uiCtrlDescArray: "Main" holds the
        /// captain prefab and "Tip" the prompt page.
        /// </summary>
        private LayerDesc[] m_layerDescArray =
        {
               new LayerDesc(){m_layerName = "TipBG", m_isFullScreen = false},
               new LayerDesc(){m_layerName = "Main", m_isFullScreen = false},
               new LayerDesc(){m_layerName = "Tip"},
               new LayerDesc(){m_layerName = "Mask"},
           };

        private UIControllerDesc[] m_uiCtrlDescArray =
        {
               new UIControllerDesc(){
				   m_uiCtrlName="NewCaptainGetUI",
				   m_ctrlType=typeof(NewCaptainGetUIController),
				   m_isAsset = true,
				   m_path="GameProject/UI/Prefab/UIPages/Capatain/NewCaptainGetUIPrefab",
				   m_layerName="Main"
			   },
               new UIControllerDesc(){m_uiCtrlName="PromptTipUI", m_isAsset = true, m_path="GameObject/UI/Prefab/Message/MessagePromptPage_Project", m_layerName="Tip", m_ctrlType=typeof(PromptTipUIController)},
           };
    }
}
