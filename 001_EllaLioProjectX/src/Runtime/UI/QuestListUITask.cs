/*
 * Drives the quest list screen: a quest list layer and an allowed-ship-type layer, each with one
 * controller, showing accepted quests, quests waiting for acceptance and manual or emergency
 * signal quests. Each update pipeline first runs UpdateDataCache, which picks the selected quest
 * from intent parameters or from persisted action plan data and rebuilds the sorted unaccepted
 * list. It then loads the selection's dynamic resources and runs UpdateView, which hands
 * everything to QuestListUIController and plays show or hide processes. The first pipeline after
 * start builds the UI and then pauses the task, so ShowQuestPanel must be called to display it.
 * Clicks change the selection, persist it and restart the pipeline. Leaving for another screen
 * goes through the EventOnRequestQuestUIClose and EventOnRequestSwitchTask events, so their
 * subscriber decides whether and when any follow-up runs.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Hosted UI task; the CommonStrikeUtil.IStrikeSrcUITask interface is met by OnStrikeEnd,
    /// BeforeEnterSpaceStationUITask and BeforeChooseShipForStrike at the end of the class.
    /// </summary>
    public class QuestListUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
	{
		/// <summary>
		/// Set by UpdateView on the init pipeline and consumed by PostUpdateView, which then pauses
		/// the task instead of running the base PostUpdateView.
		/// </summary>
		private bool m_isTaskInit;
		/// <summary>
		/// Used both as an intent parameter (boxed int, 0 when an unaccepted quest is selected) and
		/// as an action plan data key (long, -1 meaning no accepted selection).
		/// </summary>
		public const string SelectedQuestInstanceId_ParamKey = "SelectedQuestInstanceId";
		/// <summary>
		/// Intent-only key holding an UnAcceptedQuestUIInfo object; its string value differs from
		/// the constant name, so always use the constant.
		/// </summary>
		public const string SelectedUnAcceptQuestInfo_ParamKey = "SelectedUnAcceptQuestInfoId";
		/// <summary>
		/// Boolean intent flag read once by UpdateDataCache and then reset to false there.
		/// </summary>
		public const string IsPlayPanelOpenAaim_ParamKey = "IsPlayPanelOpenAaim";
		/// <summary>
		/// Action plan data key for the selected unaccepted quest's config id; -1 marks that no
		/// unaccepted quest is selected, and UpdateDataCache skips the restore in that case.
		/// </summary>
		public const string SelectedUnAcceptQuestConfigId_ParamKey = "SelectedUnAcceptQuestConfigId";
		/// <summary>
		/// This key and the next two hold the remaining fields needed to rebuild a
		/// QuestWaitForAcceptInfo from persisted data after a restart of the task.
		/// </summary>
		public const string SelectedUnAcceptQuestLevel_ParamKey = "SelectedUnAcceptQuestLevel";
		public const string SelectedUnAcceptQuestSSId_ParamKey = "SelectedUnAcceptQuestSSId";
		public const string SelectedUnAcceptQuestFactionId_ParamKey = "SelectedUnAcceptQuestFactionId";
		/// <summary>
		/// Also returned by CollectResPathForReserve and used as the resource path of the first
		/// layer.
		/// </summary>
		protected static string QuestListUIPrefabAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/Quest/QuestListUIPrefabNew.prefab";
		/// <summary>
		/// Popup started by ShowItemSimpleInfoPanel; kept so a second click on the same item closes
		/// it instead of opening another.
		/// </summary>
		private ItemSimpleInfoUITask m_itemSimpleInfoUITask;
		private QuestListUIController m_questListCtrl;
		private AllowInShipGroupUIController m_allowInShipCtrl;
		/// <summary>
		/// At most one of this and the next field is meant to be set: every selection path clears
		/// the other one, and UpdateView checks this one first.
		/// </summary>
		private LBProcessingQuestBase m_currSelectedAcceptedQuest;
		private UnAcceptedQuestUIInfo m_currSelectedUnacceptedQuestInfo;
		/// <summary>
		/// Rebuilt on every UpdateDataCache from the wait-for-accept list plus manual and emergency
		/// signals, then sorted with UnAcceptedQuestUIInfoComparable.
		/// </summary>
		private List<UnAcceptedQuestUIInfo> m_unacceptedQuestInfoList;
		/// <summary>
		/// True from the start of UpdateView until PostUpdateView; the list item click handlers
		/// ignore clicks while it is set.
		/// </summary>
		private bool m_isUpdatingView;
		private bool m_isPlayPanelOpenAnim;
		/// <summary>
		/// Optional, set through SetBackGroundManager; LeaveCurrBackground checks it for null, and
		/// it is handed on to the item detail and popup tasks.
		/// </summary>
		private IUIBackgroundManager m_backgroundManager;
		public const string Mode_AcceptedQuest = "AcceptedQuest";
		public const string Mode_UnAcceptedQuest = "UnAcceptedQuest";
		/// <summary>
		/// Order matters: m_layerArray[1] and m_uiCtrlArray[0]/[1] in this class index into the
		/// arrays built from these descriptions.
		/// </summary>
		private LayerDesc[] m_layerDescArray;
		private UIControllerDesc[] m_uiCtrlDescArray;

		/// <summary>
		/// Raised by the Contact button with the current unaccepted selection, which may be null.
		/// </summary>
		public event Action<UnAcceptedQuestUIInfo> EventOnUnAcceptQuestImmediateCommunicationButtonClick;
		/// <summary>
		/// Arguments are the callback to run after the panel is closed, whether to skip the
		/// animation, and the repeatable-guide flag; raised only through CloseActionPlanUIPanel.
		/// With no subscriber the callback never runs.
		/// </summary>
		public event Action<Action, bool, bool> EventOnRequestQuestUIClose;
		/// <summary>
		/// The subscriber calls the given action with a return intent for the next screen; with no
		/// subscriber the follow-up screen is never started.
		/// </summary>
		public event Action<Action<UIIntent>> EventOnRequestSwitchTask;

		/// <summary>
		/// Builds the two layer descriptions and the two controller descriptions; each controller
		/// is attached at the root of the layer of the same index.
		/// </summary>
		public QuestListUITask(string name)
			: base(name)
		{
			this.m_unacceptedQuestInfoList = new List<UnAcceptedQuestUIInfo>();
			this.m_layerDescArray = new LayerDesc[]
			{
				new LayerDesc() { m_layerName = "QuestListUILayer", m_layerResPath = QuestListUIPrefabAssetPath, m_isUILayer = true },
				new LayerDesc() { m_layerName = "AllowInShipLayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/AllowInShipGroupUIPrefab.prefab", m_isUILayer = true },
			};
			this.m_uiCtrlDescArray = new UIControllerDesc[]
			{
				new UIControllerDesc(){ m_attachLayerName = "QuestListUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.QuestListUIController"), m_ctrlName = "QuestListUIController" },
				new UIControllerDesc(){ m_attachLayerName = "AllowInShipLayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AllowInShipGroupUIController"), m_ctrlName = "AllowInShipGroupUIController" },
			};
        }

        /// <summary>
        /// Adds only the main list prefab; the allowed-ship-type prefab is not reserved here.
        /// </summary>
        public static void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(QuestListUIPrefabAssetPath);
        }

		/// <summary>
		/// The mode string is passed as the intent's mode and is not read elsewhere in this class.
		/// Returns null after logging an error when UIManager does not hand back a QuestListUITask.
		/// </summary>
		public static QuestListUITask StartQuestListUITask(string mode, bool isPlayOpenAnim = true, Action onResLoadEnd = null)
		{
			UIIntentCustom intent = new UIIntentCustom(TaskName, mode);
			intent.SetParam(QuestListUITask.IsPlayPanelOpenAaim_ParamKey, isPlayOpenAnim);
			QuestListUITask retTask = UIManager.Instance.StartUITask(intent, false, false, onResLoadEnd) as  QuestListUITask;
            if(retTask == null)
            {
                Debug.LogError("StartQuestListUITask fail!");
            }
            return retTask;
		}
		/// <summary>
		/// Reuses the current intent, which must be a UIIntentCustom, and restarts the task with
		/// it; onEnd is passed through to UIManager.StartUITask. A questInsId of 0 keeps the stored
		/// accepted selection. Example: ShowQuestPanel(false, 42) sets the animation flag to true
		/// and the instance id to 42, so the next UpdateDataCache selects processing quest 42.
		/// </summary>
		public void ShowQuestPanel(bool isImmediate = false, int questInsId = 0, object unaccptQuest = null, Action<bool> onEnd = null, bool isRepeatableUserGuide = false)
		{
			UIIntentCustom intent = this.CurrentIntent as UIIntentCustom;
			// Inverted so that isImmediate=true means no open animation on the next UpdateView.
			intent.SetParam(QuestListUITask.IsPlayPanelOpenAaim_ParamKey, !isImmediate);
            intent.SetParam(QuestListUITask.ParamKeyIsRepeatableUserGuide, isRepeatableUserGuide);
            if (questInsId != 0)
			{
				intent.SetParam(QuestListUITask.SelectedQuestInstanceId_ParamKey, questInsId);
			}
			// A quest waiting for acceptance or a manual signal quest becomes the unaccepted
			// selection, and the instance id is overwritten with 0 even if questInsId was passed.
			// Other object types are ignored.
			if(unaccptQuest is QuestWaitForAcceptInfo)
            {
				intent.SetParam(QuestListUITask.SelectedUnAcceptQuestInfo_ParamKey, new UnAcceptedQuestUIInfo(unaccptQuest as QuestWaitForAcceptInfo));
				this.m_currSelectedAcceptedQuest = null;
				intent.SetParam(QuestListUITask.SelectedQuestInstanceId_ParamKey, 0);
			}
			else if (unaccptQuest is LBSignalManualQuest)
			{
				LBSignalManualQuest quest = unaccptQuest as LBSignalManualQuest;
				intent.SetParam(QuestListUITask.SelectedUnAcceptQuestInfo_ParamKey, new UnAcceptedQuestUIInfo(quest.GetQuestId(), quest.GetQuestInfo(), quest.GetQuestLevel()));
				this.m_currSelectedAcceptedQuest = null;
				intent.SetParam(QuestListUITask.SelectedQuestInstanceId_ParamKey, 0);
			}
			UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
		}
		/// <summary>
		/// If the task is not running, onEnd(true) is called at once. Otherwise the hide process
		/// plays first, then the task is paused and onEnd receives the process result.
		/// </summary>
		public void HideQuestPanel(bool isImmediate, Action<bool> onEnd = null)
		{
			if (this.State != TaskState.Running)
			{
				if (onEnd != null)
					onEnd.Invoke(true);
			}
			else
			{
				// Needs m_questListCtrl, which exists once InitAllUIControllers has run.
				CommonUIStateEffectProcess hideProcess = this.m_questListCtrl.GetQuestPanelShowOrHideUIProcess(false, isImmediate);
				base.PlayUIProcess(hideProcess, true, delegate(UIProcess process, bool result)
				{
					this.Pause();
					if (onEnd != null)
					{
						onEnd.Invoke(result);
					}
				}, false);
			}
		}
		/// <summary>
		/// Null-guarded because the controller is only created after the layers are loaded.
		/// </summary>
		public void SetPanelPostion(Vector3 position)
		{
			if(this.m_questListCtrl != null)
            {
                this.m_questListCtrl.SetPanelPosition(position);
            }
		}
		/// <summary>
		/// Only acts while the main layer is in the scene stack; otherwise the call does nothing.
		/// </summary>
		public void BringLayerToTop()
		{
			if (this.MainLayer != null && this.MainLayer.State == SceneLayerBase.LayerState.InStack)
			{
				SceneManager.Instance.BringLayerToTop(this.MainLayer as UISceneLayer);
			}
		}
		/// <summary>
		/// Needs MainLayer to be loaded.
		/// </summary>
		public Camera GetLayerCamera()
		{
			return this.MainLayer.LayerCamera;
		}
		/// <summary>
		/// This method and the following accessors forward to the list controller and need
		/// InitAllUIControllers to have run.
		/// </summary>
		public RectTransform GetFirstStoryQuestItem()
		{
			return this.m_questListCtrl.GetFirstStoryQuestItem();
		}
		public RectTransform GetUnacceptQuestItemRectById(int questId)
		{
			return this.m_questListCtrl.GetQuestItemRectById(questId);
		}
		public bool GetAcceptQuestItemSelectState(int questId)
		{
			return this.m_questListCtrl.GetAcceptQuestItemSelectState(questId);
		}
		/// <summary>
		/// Maps the config quest type to the controller's category type. Returns true when that
		/// category is unfolded, and false when it is folded or has no category controller.
		/// </summary>
		public bool IsQuestTypeItemsExpand(ConfigData.QuestType qstType)
		{
            QuestListCategoryUIController categoryCtrl = this.m_questListCtrl.GetCategoryControllerWithQuestType(this.m_questListCtrl.GetCategoryQuestTypeWithConfigQuestType(qstType));
            if (categoryCtrl != null)
			{
				return !categoryCtrl.FoldState;
			}
			return false;
		}
		public void ExpandQuestTypeItems(ConfigData.QuestType qstType)
		{
			this.m_questListCtrl.ExpandQuestCategory(qstType);
		}
		/// <summary>
		/// Only stores the reference; it is used when leaving the screen and when starting item
		/// popups or detail views.
		/// </summary>
		public void SetBackGroundManager(IUIBackgroundManager backgroundManager)
		{
			this.m_backgroundManager = backgroundManager;
		}
		/// <summary>
		/// Clears both selections before the base start, so the first UpdateDataCache restores them
		/// only from the intent or from persisted data. The first-pipeline mask is set only when
		/// the base start succeeds.
		/// </summary>
		protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
		{
			this.m_currSelectedAcceptedQuest = null;
			this.m_currSelectedUnacceptedQuestInfo = null;
			if (base.OnStart(intent, onPipelineEnd))
			{
				this.EnablePipelineStateMask(QuestListUITask.PipeLineStateMaskType.IsFirstUpdatePipeLine);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Pushes the two layers again if the list layer is not in the stack, and re-subscribes the
		/// player context events that OnPause removed, before the base resume starts the pipeline.
		/// </summary>
		protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
		{
			this.InitLayerState();
			this.RegisterPlayerContextEvent();
			if (base.OnResume(intent, onPipelineEnd))
			{
				this.EnablePipelineStateMask(QuestListUITask.PipeLineStateMaskType.IsFirstUpdatePipeLine);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Drops the popup reference and stops listening to quest changes while paused, so hidden
		/// states do not run update pipelines.
		/// </summary>
		protected override void OnPause()
		{
			this.CloseItemSimpleInfoPanel();
			this.UnregisterPlayerContextEvent();
			base.OnPause();
		}
		/// <summary>
		/// Stops a popup that is still tracked, then removes both the player context and the UI
		/// subscriptions.
		/// </summary>
		protected override void OnStop()
		{
			if (this.m_itemSimpleInfoUITask != null)
			{
                this.m_itemSimpleInfoUITask.Stop();
                this.m_itemSimpleInfoUITask = null;
			}
			this.UnregisterPlayerContextEvent();
			this.UnregisterUIEvents();
			base.OnStop();
		}
		/// <summary>
		/// Called from InitAllUIControllers and from OnResume; both handlers only restart the
		/// update pipeline.
		/// </summary>
		private void RegisterPlayerContextEvent()
		{
			ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			playerCtx.GetLBQuest().EventOnQuestWaitForAcceptListAdd += new Action<int, int, int, int, bool, LBQuestEnv>(this.OnQuestWaitForAcceptListAdd);
			playerCtx.EventOnQuestCompleteConfirmAck += new Action<int, int, List<QuestRewardInfo>, bool>(this.OnQuestCompleteConfirm);
		}
		/// <summary>
		/// Unsubscribing with a new delegate works because delegates for the same target and method
		/// compare equal; the null check covers a player context that is not a
		/// ProjectXPlayerContext.
		/// </summary>
		private void UnregisterPlayerContextEvent()
		{
			ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (playerCtx != null)
			{
				playerCtx.GetLBQuest().EventOnQuestWaitForAcceptListAdd -= new Action<int, int, int, int, bool, LBQuestEnv>(this.OnQuestWaitForAcceptListAdd);
				playerCtx.EventOnQuestCompleteConfirmAck -= new Action<int, int, List<QuestRewardInfo>, bool>(this.OnQuestCompleteConfirm);
			}
		}
		/// <summary>
		/// Always true, so every pipeline goes through StartLoadDynamicRes.
		/// </summary>
		protected override bool IsNeedLoadDynamicRes()
		{
			return true;
		}
		/// <summary>
		/// The counter is raised before the base call, and each branch below lowers it exactly once
		/// and then calls OnLoadDynamicResCompleted, so resource loading completes only after this
		/// branch has finished. The unaccepted selection is checked before the accepted one here.
		/// </summary>
		protected override void StartLoadDynamicRes()
		{
			ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			this.m_loadingDynamicResCorutineCount++;
			base.StartLoadDynamicRes();
			if (this.m_currSelectedUnacceptedQuestInfo != null)
			{
				NpcDNId npcId = QuestUIHelper.GetQuestAcceptNpcDNId(this.m_currSelectedUnacceptedQuestInfo.ConfigInfo);
				// A solar system id of 0 or less skips the request and completes at once.
				if (npcId.SolarSystemId > 0)
				{
					// The callback waits for the solar system data request and then loads the
					// accept NPC's body icon.
					playerCtx.GDBDataLoader.GetGDBSolarSystemInfoAsync(npcId.SolarSystemId, delegate(GDBSolarSystemInfo ssInfo)
					{
						List<string> dynamicResPathList = new List<string>();
						string questAcceptNpcBodyResPath = this.GetQuestAcceptNpcBodyResPath(this.m_currSelectedUnacceptedQuestInfo.ConfigInfo);
						if (!string.IsNullOrEmpty(questAcceptNpcBodyResPath) && !dynamicResPathList.Contains(questAcceptNpcBodyResPath))
						{
							dynamicResPathList.Add(questAcceptNpcBodyResPath);
						}
						HashSet<string> originNeedLoadPathDict = this.CalculateDynamicResReallyNeedLoad(dynamicResPathList);
						// An empty set means nothing needs loading, so completion is reported
						// without starting a load.
						if (originNeedLoadPathDict.Count == 0)
						{
							this.m_loadingDynamicResCorutineCount--;
							this.OnLoadDynamicResCompleted();
						}
						else
						{
							// Loaded assets go into m_dynamicResCacheDict, the same cache that
							// UpdateView passes to the list controller.
							ResourceManager.Instance.StartLoadAssetsCorutine(originNeedLoadPathDict, this.m_dynamicResCacheDict, delegate
							{
								this.m_loadingDynamicResCorutineCount--;
								this.OnLoadDynamicResCompleted();
							}, false);
						}
					});
				}
				else
				{
					this.m_loadingDynamicResCorutineCount--;
					this.OnLoadDynamicResCompleted();
				}
			}
			else if (this.m_currSelectedAcceptedQuest != null && this.m_currSelectedAcceptedQuest.GetCompleteSolarSystemId() > 0)
			{
				playerCtx.GDBDataLoader.GetGDBSolarSystemInfoAsync(this.m_currSelectedAcceptedQuest.GetCompleteSolarSystemId(), delegate(GDBSolarSystemInfo ssInfo)
				{
					this.m_loadingDynamicResCorutineCount--;
					this.OnLoadDynamicResCompleted();
				});
			}
			else
			{
				this.m_loadingDynamicResCorutineCount--;
				this.OnLoadDynamicResCompleted();
			}
		}
		/// <summary>
		/// Collects paths for whichever selections exist plus the common item icon paths; paths
		/// returned by the helpers are added only when non-empty and not yet in the list.
		/// </summary>
		protected override List<string> CollectAllDynamicResForLoad()
		{
			List<string> resPathList = new List<string>();
			if (this.m_currSelectedAcceptedQuest != null)
			{
				this.CollectDynamicResWithQuest(this.m_currSelectedAcceptedQuest, resPathList);
			}
			if (this.m_currSelectedUnacceptedQuestInfo != null)
			{
				this.CollectDynamicResWithQuestInfo(this.m_currSelectedUnacceptedQuestInfo.ConfigInfo, resPathList);
			}
			StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
			return resPathList;
		}
		/// <summary>
		/// Gathers reward icons, icons of the random drop's showcase items, icons of items to hand
		/// in, faction icons and the quest type icon. The Contains checks keep each path once.
		/// </summary>
		private void CollectDynamicResWithQuest(LBProcessingQuestBase quest, List<string> resPathList)
		{
			foreach (QuestRewardInfo current in quest.GetReward())
			{
				string questRewardIconPath = QuestUIHelper.GetQuestRewardIconResPathWithInfo(current);
				if (!string.IsNullOrEmpty(questRewardIconPath) && !resPathList.Contains(questRewardIconPath))
				{
					resPathList.Add(questRewardIconPath);
				}
			}
			// A missing drop config returns null and simply adds no drop icons.
			ConfigDataItemDropInfo itemDropInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(quest.GetRandomDropId());
			if (itemDropInfo != null)
			{
				foreach (ItemDropInfoUIShowItemList showItem in itemDropInfo.UIShowItemList)
				{
					string itemDropIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(showItem.type, showItem.configId);
					if (!string.IsNullOrEmpty(itemDropIconPath) && !resPathList.Contains(itemDropIconPath))
					{
						resPathList.Add(itemDropIconPath);
					}
				}
			}
			// For hand-in conditions, P1 is read as the StoreItemType and P2 as the item config
			// id.
			foreach (QuestCompleteCondInfo completeCond in quest.GetConfInfo().CompleteCondList)
			{
				if (completeCond.CondType == QuestCompleteCondType.QuestCompleteCondType_CommitItem)
				{
					string commitItemIconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)completeCond.P1, completeCond.P2);
					if (!string.IsNullOrEmpty(commitItemIconPath) && !resPathList.Contains(commitItemIconPath))
					{
						resPathList.Add(commitItemIconPath);
					}
				}
			}
			// This value is replaced only for faction quests, where the parent faction of the
			// quest's default faction is used. Icons are then collected for both the parent and
			// the default faction.
			int parentFactionId = 11;
			if (quest.GetConfInfo().QuestType == QuestType.QuestType_Faction)
			{
				ConfigDataFactionInfo factionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(quest.GetConfInfo().DefaultFactionId);
				parentFactionId = factionInfo.ParentFaction;
				string fatherFactionIconPath = QuestUIHelper.GetQuestIconResPath(quest.GetConfInfo().QuestType, parentFactionId);
				if (!string.IsNullOrEmpty(fatherFactionIconPath) && !resPathList.Contains(fatherFactionIconPath))
				{
					resPathList.Add(fatherFactionIconPath);
				}
				string factionIconPath = QuestUIHelper.GetQuestIconResPath(quest.GetConfInfo().QuestType, quest.GetConfInfo().DefaultFactionId);
				if (!string.IsNullOrEmpty(factionIconPath) && !resPathList.Contains(factionIconPath))
				{
					resPathList.Add(factionIconPath);
				}
			}
			// The quest type icon is requested with the same fixed id for every quest type.
			string questTypeIconPath = QuestUIHelper.GetQuestIconResPath(quest.GetConfInfo().QuestType, 11);
			if (!string.IsNullOrEmpty(questTypeIconPath) && !resPathList.Contains(questTypeIconPath))
			{
				resPathList.Add(questTypeIconPath);
			}
		}
		/// <summary>
		/// An unaccepted quest needs only the accept NPC's body icon and the quest type icon.
		/// </summary>
		private void CollectDynamicResWithQuestInfo(ConfigDataQuestInfo questInfo, List<string> resPathList)
		{
			string avatarPortIconPath = this.GetQuestAcceptNpcBodyResPath(questInfo);
			if (!string.IsNullOrEmpty(avatarPortIconPath) && !resPathList.Contains(avatarPortIconPath))
			{
				resPathList.Add(avatarPortIconPath);
			}
			string questTypeIconPath = QuestUIHelper.GetQuestIconResPath(questInfo.QuestType, 11);
			if (!string.IsNullOrEmpty(questTypeIconPath) && !resPathList.Contains(questTypeIconPath))
			{
				resPathList.Add(questTypeIconPath);
			}
		}
		/// <summary>
		/// Resolves the accept NPC, then its talker info for the quest's environment type, then
		/// that talker's body icon path; the isFirst out value is not used.
		/// </summary>
		private string GetQuestAcceptNpcBodyResPath(ConfigDataQuestInfo questInfo)
		{
			bool isFirst = true;
			NpcDNId npcDnId = QuestUIHelper.GetQuestAcceptNpcDNId(questInfo);
			ConfigDataNpcTalkerInfo npcTalkerInfo = NPCChatHelper.GetNpcTalkerInfoByNpcDNId(npcDnId, out isFirst, questInfo.EnvTypeId);
			return NPCChatHelper.GetNpcBodyIconPathByTalkerInfo(npcTalkerInfo);
		}
		/// <summary>
		/// Always true, so the selection and the unaccepted list are refreshed on every pipeline.
		/// </summary>
		protected override bool IsNeedUpdateDataCache()
		{
			return true;
		}
		/// <summary>
		/// Order: the intent's accepted id, then the intent's unaccepted info, then persisted data
		/// when neither gave a selection, then the one-shot animation and guide flags. After that
		/// come the checks of the accepted selection, the rebuild of the list and the check of the
		/// unaccepted selection.
		/// </summary>
		protected override void UpdateDataCache()
		{
			ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			UIIntentCustom intent = this.m_currIntent as UIIntentCustom;
			if (intent != null)
			{
				object questInsIdObj = null;
				if (intent.TryGetParam(QuestListUITask.SelectedQuestInstanceId_ParamKey, out questInsIdObj) && questInsIdObj != null)
				{
					// The parameter must hold a boxed int; the unboxing throws for any other type.
					int questInsId = (int)questInsIdObj;
					this.m_currSelectedAcceptedQuest = playerCtx.GetLBQuest().GetProcessingQuestByInstanceId(questInsId);
				}
				object unAcceptQuestInfoObj = null;
				if (intent.TryGetParam(QuestListUITask.SelectedUnAcceptQuestInfo_ParamKey, out unAcceptQuestInfoObj) && unAcceptQuestInfoObj != null)
				{
					this.m_currSelectedUnacceptedQuestInfo = (UnAcceptedQuestUIInfo)unAcceptQuestInfoObj;
				}
				// Restores the last selection from persisted data only when the intent gave none.
				// Example: a previous click on an unaccepted quest stored its config id, level,
				// solar system id and faction id; these four longs are cast to int into a new
				// QuestWaitForAcceptInfo.
				if (this.m_currSelectedAcceptedQuest == null && this.m_currSelectedUnacceptedQuestInfo == null)
				{
					long questInsIdTemp;
					if (playerCtx.GetLBClientCustomData().TryGetActionPlanData(QuestListUITask.SelectedQuestInstanceId_ParamKey, out questInsIdTemp) && questInsIdTemp != -1L)
					{
						this.m_currSelectedAcceptedQuest = playerCtx.GetLBQuest().GetProcessingQuestByInstanceId((int)questInsIdTemp);
					}
					long questConfigIdTemp;
					if (playerCtx.GetLBClientCustomData().TryGetActionPlanData(QuestListUITask.SelectedUnAcceptQuestConfigId_ParamKey, out questConfigIdTemp) && questConfigIdTemp != -1L)
					{
						long questLevel;
						playerCtx.GetLBClientCustomData().TryGetActionPlanData(QuestListUITask.SelectedUnAcceptQuestLevel_ParamKey, out questLevel);
						long solarSystemIdTemp;
						playerCtx.GetLBClientCustomData().TryGetActionPlanData(QuestListUITask.SelectedUnAcceptQuestSSId_ParamKey, out solarSystemIdTemp);
						long questFactionId;
						playerCtx.GetLBClientCustomData().TryGetActionPlanData(QuestListUITask.SelectedUnAcceptQuestFactionId_ParamKey, out questFactionId);
						QuestWaitForAcceptInfo info = new QuestWaitForAcceptInfo();
						info.m_questId = (int)questConfigIdTemp;
						info.m_level = (int)questLevel;
						info.m_sceneSolarSystemId = (int)solarSystemIdTemp;
						info.m_factionId = (int)questFactionId;
						this.m_currSelectedUnacceptedQuestInfo = new UnAcceptedQuestUIInfo(info);
					}
				}
				object isPlayPanelOpenAnim = null;
				// Reset to false after reading, so later pipelines such as selection changes show
				// the panel without the open animation until ShowQuestPanel sets it again.
				if (intent.TryGetParam(QuestListUITask.IsPlayPanelOpenAaim_ParamKey, out isPlayPanelOpenAnim))
				{
					this.m_isPlayPanelOpenAnim = (bool)isPlayPanelOpenAnim;
					intent.SetParam(QuestListUITask.IsPlayPanelOpenAaim_ParamKey, false);
				}
                else
				{
					this.m_isPlayPanelOpenAnim = false;
				}
                // Reads and resets the repeatable guide flag in the same one-shot way.
                this.InitRepeatableDataFromIntent(intent);
            }
			// An accepted selection that is no longer in the processing list is dropped here.
			if (this.m_currSelectedAcceptedQuest != null && !playerCtx.GetLBQuest().GetProcessingQuestList().Contains(this.m_currSelectedAcceptedQuest))
			{
				this.m_currSelectedAcceptedQuest = null;
			}
			this.m_unacceptedQuestInfoList.Clear();
			// Branch-story quests are skipped when they have no extension config or are marked as
			// puzzles.
			foreach (QuestWaitForAcceptInfo questInfo in playerCtx.GetLBQuest().GetQuestWaitForAcceptList())
			{
				UnAcceptedQuestUIInfo unAcceptedQuest = new UnAcceptedQuestUIInfo(questInfo);
				if (unAcceptedQuest.QuestType == QuestType.QuestType_BranchStory)
				{
					ConfigDataBranchStoryQuestExInfo bsqInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBranchStoryQuestExInfo(unAcceptedQuest.ConfigId);
					if (bsqInfo == null || bsqInfo.IsPuzzle)
					{
						continue;
					}
				}
				this.m_unacceptedQuestInfoList.Add(unAcceptedQuest);
			}
			List<LBSignalManualBase> manualSignalList = playerCtx.GetLBSignal().GetManualSignalList();
			// The loop variable's type makes each element of the base-typed list get cast; every
			// manual signal must be an LBSignalManualQuest or the cast throws
			// InvalidCastException.
			foreach (LBSignalManualQuest signal in manualSignalList)
			{
				UnAcceptedQuestUIInfo unAcceptedQuest2 = new UnAcceptedQuestUIInfo(signal.GetQuestId(), signal.GetQuestInfo(), signal.GetQuestLevel());
				this.m_unacceptedQuestInfoList.Add(unAcceptedQuest2);
			}
			List<LBSignalManualBase> emergencySignalList = playerCtx.GetLBSignal().GetEmergencySignalList();
			foreach (LBSignalManualQuest signal2 in emergencySignalList)
			{
				UnAcceptedQuestUIInfo unAcceptedQuest3 = new UnAcceptedQuestUIInfo(signal2.GetQuestId(), signal2.GetQuestInfo(), signal2.GetQuestLevel());
				this.m_unacceptedQuestInfoList.Add(unAcceptedQuest3);
			}
			// List.Sort is not stable, so entries that the comparer reports as equal may come out
			// in any order.
			this.m_unacceptedQuestInfoList.Sort(new Comparison<UnAcceptedQuestUIInfo>(this.UnAcceptedQuestUIInfoComparable));
			if (this.m_currSelectedUnacceptedQuestInfo != null)
			{
				// The kept selection must match an entry of the rebuilt list under the == operator
				// of UnAcceptedQuestUIInfo. If nothing matches, the selection is cleared, also where it
				// is kept (the intent, the persisted data), which would bring it back once offered again.
				bool isValid = false;
				foreach (UnAcceptedQuestUIInfo info in this.m_unacceptedQuestInfoList)
				{
					if (info == this.m_currSelectedUnacceptedQuestInfo)
					{
						isValid = true;
						break;
					}
				}
				if (!isValid)
				{
					this.m_currSelectedUnacceptedQuestInfo = null;
					// The null-conditional is needed because this check runs even when the current
					// intent is not a UIIntentCustom.
					intent?.SetParam(QuestListUITask.SelectedUnAcceptQuestInfo_ParamKey, null);
					playerCtx.GetLBClientCustomData().SetActionPlanData(QuestListUITask.SelectedUnAcceptQuestConfigId_ParamKey, -1);
				}
			}
		}
		/// <summary>
		/// Pushes the list layer and then the allowed-ship-type layer, only when the main layer is
		/// not yet in the stack.
		/// </summary>
		protected override void InitLayerStateOnLoadAllResCompleted()
		{
			if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
			{
				SceneManager.Instance.PushLayer(this.MainLayer);
				SceneManager.Instance.PushLayer(this.m_layerArray[1]);
			}
		}
		/// <summary>
		/// Controllers are cached by the index order of m_uiCtrlDescArray; events are wired only
		/// when the base created controllers.
		/// </summary>
		protected override void InitAllUIControllers()
		{
			base.InitAllUIControllers();
			if (this.m_uiCtrlArray.Length != 0)
			{
				this.m_questListCtrl = (this.m_uiCtrlArray[0] as QuestListUIController);
				this.m_allowInShipCtrl = (this.m_uiCtrlArray[1] as AllowInShipGroupUIController);
				this.RegisterUIEvents();
				this.RegisterPlayerContextEvent();
			}
		}
		/// <summary>
		/// Buttons are looked up by their names in the prefabs; the detail controllers are fields
		/// of QuestListUIController, so this needs that controller to be fully built.
		/// </summary>
		protected void RegisterUIEvents()
		{
			this.m_questListCtrl.SetButtonClickListener("BackGroundButton", new Action<UIControllerBase>(this.OnBackGroundButtonClick));
			this.m_questListCtrl.SetButtonClickListener("AllowInShipButton", new Action<UIControllerBase>(this.OnAllowInShipTypeButtonClick));
			this.m_questListCtrl.EventOnQuestCategoryToggleChanged += new Action<QuestListCategoryUIController.CategoryQuestType>(this.OnQuestCategoryToggleChanged);
			this.m_questListCtrl.EventOnAcceptQuestItemClick += new Action<int>(this.OnAcceptQuestListItemClick);
			this.m_questListCtrl.EventOnUnAcceptQuestItemClick += new Action<UnAcceptedQuestUIInfo>(this.OnUnAcceptQuestListItemClick);
			this.m_questListCtrl.m_unacceptedQuestDetailInfoUICtrl.SetButtonClickListener("ContactButton", new Action<UIControllerBase>(this.OnContactQuestNpcButtonClick));
			this.m_questListCtrl.m_unacceptedQuestDetailInfoUICtrl.SetButtonClickListener("StarMapButton", new Action<UIControllerBase>(this.OnViewStarMapButtonClickForUnacceptQuest));
			this.m_questListCtrl.m_unacceptedQuestDetailInfoUICtrl.EventOnLossWarningButtonClick += new Action<bool>(this.OnUnacceptQuestLossWarningButtonClick);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("StarMapButton", new Action<UIControllerBase>(this.OnViewStarMapButtonClickForAccpetQuest));
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("AbortButton", new Action<UIControllerBase>(this.OnAbortQuestButtonClick));
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("StrikeButton", new Action<UIControllerBase>(this.OnQuestStrikeButtonClick));
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("CloseQuestButton", new Action<UIControllerBase>(this.OnCloseQuestButtonClick));
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("RewardBonusButton", new Action<UIControllerBase>(this.OnQuestRewardBonusButtonClick));
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("RecoverButton", new Action<UIControllerBase>(this.OnQuestRecoverStarMapButtonClick));
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("RetryButton", new Action<UIControllerBase>(this.OnQuestRetryButtonClick));
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("TraceButton", new Action<UIControllerBase>(this.OnFactionQuestTraceButtonClick));
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnQuestCommitItemClick += new Action<CommonItemIconUIController>(this.OnQuestCommitItemClick);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnQuestCommitItem3DTouch += new Action<CommonItemIconUIController>(this.OnQuestCommitItem3DTouch);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnQuestRewardItemClick += new Action<QuestRewardInfo>(this.OnQuestRewardItemClick);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnQuestRewardItem3DTouch += new Action<QuestRewardInfo>(this.OnQuestRewardItem3DTouch);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnQuestRandomRewardItemClick += new Action<ItemDropInfoUIShowItemList>(this.OnQuestRandomRewardItemClick);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnQuestRandomRewardItem3DTouch += new Action<ItemDropInfoUIShowItemList>(this.OnQuestRandomRewardItem3DTouch);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnQuestDetailScrollViewClick += new Action(this.OnQuestDetailScrollViewClick);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnLossWarningButtonClick += new Action<bool>(this.OnAcceptQuestLossWarningButtonClick);
			this.m_allowInShipCtrl.SetButtonClickListener("BGButton", new Action<UIControllerBase>(this.OnBGButtonClick));
		}
		/// <summary>
		/// Clears named listeners by setting them to null and removes the event subscriptions;
		/// called from OnStop.
		/// </summary>
		protected void UnregisterUIEvents()
		{
			this.m_questListCtrl.SetToggleValueChangedListener("BackButton", null);
			this.m_questListCtrl.SetToggleValueChangedListener("AcceptedQuestToggle", null);
			this.m_questListCtrl.SetToggleValueChangedListener("UnacceptedQuestToggle", null);
			this.m_questListCtrl.SetButtonClickListener("StoryButton", null);
			this.m_questListCtrl.SetButtonClickListener("ExploreButton", null);
			this.m_questListCtrl.SetButtonClickListener("CloseButton", null);
			this.m_questListCtrl.SetButtonClickListener("BackGroundButton", null);
			this.m_questListCtrl.SetButtonClickListener("AllowInShipButton", null);
			this.m_questListCtrl.EventOnQuestCategoryToggleChanged -= new Action<QuestListCategoryUIController.CategoryQuestType>(this.OnQuestCategoryToggleChanged);
			this.m_questListCtrl.EventOnAcceptQuestItemClick -= new Action<int>(this.OnAcceptQuestListItemClick);
			this.m_questListCtrl.EventOnUnAcceptQuestItemClick -= new Action<UnAcceptedQuestUIInfo>(this.OnUnAcceptQuestListItemClick);
			this.m_questListCtrl.m_unacceptedQuestDetailInfoUICtrl.SetButtonClickListener("ContactButton", null);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("StarMapButton", null);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("AbortButton", null);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.SetButtonClickListener("StrikeButton", null);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnQuestRewardItemClick -= new Action<QuestRewardInfo>(this.OnQuestRewardItemClick);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnQuestRewardItem3DTouch -= new Action<QuestRewardInfo>(this.OnQuestRewardItem3DTouch);
			this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.EventOnQuestDetailScrollViewClick -= new Action(this.OnQuestDetailScrollViewClick);
		}
		/// <summary>
		/// Selection detail is redrawn only on the init pipeline, on resume or after a selection
		/// change; with no selection, the hide-all process is added every time. Example:
		/// OnQuestWaitForAcceptListAdd restarts the pipeline with no mask, so only the panel and
		/// list show processes are added, without animation once the open flag has been used.
		/// </summary>
		protected override void UpdateView()
		{
			this.m_isUpdatingView = true;
			ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			bool isAcceptListNeedUpdate = this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume || this.IsPipelineStateMaskNeedUpdate(QuestListUITask.PipeLineStateMaskType.IsItemSelectionChanged);
			// Parallel mode lets the detail switch and the panel show run at the same time.
			CommonUIStateEffectProcess mainProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
			this.m_questListCtrl.UpdateQuestListUI(playerCtx.GetLBQuest().GetProcessingQuestList(), this.m_unacceptedQuestInfoList, this.m_dynamicResCacheDict, this.m_currSelectedAcceptedQuest, this.m_currSelectedUnacceptedQuestInfo);
			if (this.m_currSelectedAcceptedQuest != null)
			{
				if (isAcceptListNeedUpdate)
					mainProcess.AddChild(this.GetShowSelectedAcceptedQuestInfoProcess());
			}
			else if (this.m_currSelectedUnacceptedQuestInfo != null)
			{
				if (isAcceptListNeedUpdate)
					mainProcess.AddChild(this.GetShowSelectedUnacceptedQuestInfoProcess());
			}
			else
			{
				mainProcess.AddChild(this.GetHideAllDetailUIProcess());
			}
			// On the init pipeline no process is played; the allowed-ship-type group is placed at
			// the anchor the list controller reports, and PostUpdateView then pauses the task.
			if (this.m_currPipeLineCtx.m_isInitPipeLine)
			{
				this.m_allowInShipCtrl.SetPostion(this.m_questListCtrl.GetShipAllowInInfoAnchorPosition());
				this.m_isTaskInit = true;
			}
			else
			{
				// A pure selection change keeps the panel as it is and only switches the detail
				// view.
				if (!this.IsPipelineStateMaskNeedUpdate(QuestListUITask.PipeLineStateMaskType.IsItemSelectionChanged))
				{
					CommonUIStateEffectProcess panelShowEffectProcess = this.m_questListCtrl.GetQuestPanelShowOrHideUIProcess(true, !this.m_isPlayPanelOpenAnim);
					mainProcess.AddChild(panelShowEffectProcess);
					CommonUIStateEffectProcess listShowEffectProcess = this.m_questListCtrl.GetQuestListShowOrHideProcess(true, !this.m_isPlayPanelOpenAnim);
					mainProcess.AddChild(listShowEffectProcess);
				}
				// After the processes end, the open-quest-list guide trigger fires and then the
				// repeatable guide is tried.
				base.PlayUIProcess(mainProcess, true, delegate(UIProcess process, bool result)
				{
					UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_OpenQuestList);
                    StartRepeatableUserGuide();
                }, false);
			}
		}
		/// <summary>
		/// The first pipeline ends by pausing the task, which keeps the built panel hidden until
		/// ShowQuestPanel; the base PostUpdateView is skipped in that case.
		/// </summary>
		protected override void PostUpdateView()
		{
			this.m_isUpdatingView = false;
			if (this.m_isTaskInit)
			{
				this.Pause();
				this.m_isTaskInit = false;
			}
			else
			{
				base.PostUpdateView();
			}
		}
		/// <summary>
		/// Same layer pushes as InitLayerStateOnLoadAllResCompleted, but checked on the first layer
		/// instead of MainLayer; used on resume.
		/// </summary>
		private void InitLayerState()
		{
			if (this.m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
			{
				SceneManager.Instance.PushLayer(this.m_layerArray[0]);
				SceneManager.Instance.PushLayer(this.m_layerArray[1]);
			}
		}
		/// <summary>
		/// Every tick refreshes the countdown only when an accepted quest with a time limit is
		/// selected and has not failed.
		/// </summary>
		protected override void OnTick()
		{
			if (this.m_questListCtrl != null && this.m_currSelectedAcceptedQuest != null && QuestUIHelper.IsQuestMustCompleteInTime(this.m_currSelectedAcceptedQuest.GetConfInfo()) && !this.m_currSelectedAcceptedQuest.IsQuestFail())
			{
				this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.UpdateQuestTimer(this.m_currSelectedAcceptedQuest);
			}
			base.OnTick();
		}
        /// <summary>
        /// The enum value is passed as an int to the pipeline context: IsFirstUpdatePipeLine is 0
        /// and IsItemSelectionChanged is 1.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
			return this.m_currPipeLineCtx.IsNeedUpdate((int)state);
		}
		protected void EnablePipelineStateMask(PipeLineStateMaskType state)
		{
			this.m_currPipeLineCtx.AddUpdateMask((int)state);
		}
		/// <summary>
		/// Needs an accepted quest to be selected, because the ship type list comes from it.
		/// </summary>
		private void OnAllowInShipTypeButtonClick(UIControllerBase ctrl)
		{
			if (!IsUIInputEnable)
			{
				return;
			}
			CommonUIStateEffectProcess effectProcess = this.m_allowInShipCtrl.ShowAllowInShipTypePanel(this.m_currSelectedAcceptedQuest.GetValidShipTypeList());
			base.PlayUIProcess(effectProcess, true, null, false);
		}
		/// <summary>
		/// A cancel result of 0 clears the selection and reruns the pipeline; any other result
		/// shows a fixed failure tip; a network error shows nothing.
		/// </summary>
		private void OnCloseQuestButtonClick(UIControllerBase uCtrl)
		{
			if (!IsUIInputEnable)
			{
				return;
			}
			CancelQuestReqNetTask cqNetTask = new CancelQuestReqNetTask(this.m_currSelectedAcceptedQuest.GetInstanceId());
			cqNetTask.EventOnStop += delegate(Task task)
			{
				CancelQuestReqNetTask nt = task as CancelQuestReqNetTask;
				if (!nt.IsNetworkError)
				{
					if (nt.QuestCancelResult == 0)
					{
                        this.m_currSelectedAcceptedQuest = null;
                        this.StartUpdatePipeLine(null, false, false, true);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_QuestListCancelQuestFail);
                    }			
				}
			};
			cqNetTask.Start(null, null);
		}
		private void OnBackGroundButtonClick(UIControllerBase ctrl)
		{
			if (!IsUIInputEnable)
			{
				return;
			}
		}
		/// <summary>
		/// Plays the controller's effect and then deactivates the allowed-ship-type object; unlike
		/// most handlers it does not check IsUIInputEnable.
		/// </summary>
		private void OnBGButtonClick(UIControllerBase ctrl)
		{
			CommonUIStateEffectProcess effectProcess = this.m_allowInShipCtrl.GetEffectProcess();
			base.PlayUIProcess(effectProcess, true, (Process, bo) =>
			{
				this.m_allowInShipCtrl.gameObject.SetActive(false);
			}, false);
		}
		private void OnQuestDetailScrollViewClick()
		{
            if (!this.IsUIInputEnable)
            {
                return;
            }
		}
		/// <summary>
		/// Forwards the current unaccepted selection to the subscriber, even when it is null,
		/// without checking input.
		/// </summary>
		private void OnContactQuestNpcButtonClick(UIControllerBase ctrl)
		{
			Debug.Log("OnContactQuestNpcButtonClick");
			if(this.EventOnUnAcceptQuestImmediateCommunicationButtonClick != null)
            {
                this.EventOnUnAcceptQuestImmediateCommunicationButtonClick.Invoke(this.m_currSelectedUnacceptedQuestInfo);
            }
		}
		/// <summary>
		/// The panel is closed first; inside the switch callback the background is left, and the
		/// solar system map opens when the player is already in the quest's completion system.
		/// Otherwise the starfield map opens centred on that system and is given the quest instance
		/// id.
		/// </summary>
		private void OnViewStarMapButtonClickForAccpetQuest(UIControllerBase ctrl)
		{
			Debug.Log("OnViewStarMapButtonClickForAccpetQuest");
			if (!this.IsUIInputEnable)
			{
				return;
			}
			if (this.m_currSelectedAcceptedQuest == null)
			{
				return;
			}
            this.CloseActionPlanUIPanel(delegate
            {
                this.RequestSwitchTask(delegate (UIIntent returnIntent)
                {
                    this.LeaveCurrBackground();
                    ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    if (playerCtx.CurrSolarSystemId == this.m_currSelectedAcceptedQuest.GetCompleteSolarSystemId())
                    {
                        StarMapManagerUITask.StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", this.m_currSelectedAcceptedQuest.GetCompleteSolarSystemId(), returnIntent, null, null, null);
                    }
                    else
                    {
                        StarMapManagerUITask.StartStarMapForStarfieldUITask(returnIntent, this.m_currSelectedAcceptedQuest.GetCompleteSolarSystemId(), playerCtx.CurrSolarSystemId, this.m_currSelectedAcceptedQuest.GetCompleteSolarSystemId(), GEBrushType.GEBrushType_SecurityLevel, null, this.m_currSelectedAcceptedQuest.GetInstanceId());
                    }
                });
            }, true);
		}
		/// <summary>
		/// Unlike the accepted variant, the background is left and the close request is raised
		/// without waiting for it, so the switch request follows at once. The starfield view is
		/// given 0 as the quest instance id.
		/// </summary>
		private void OnViewStarMapButtonClickForUnacceptQuest(UIControllerBase ctrl)
		{
			Debug.Log("OnViewStarMapButtonClickForUnacceptQuest");
			if (!this.IsUIInputEnable)
			{
				return;
			}
			if (this.m_currSelectedUnacceptedQuestInfo == null)
			{
				return;
			}
			this.LeaveCurrBackground();
			this.CloseActionPlanUIPanel(null, true);
			int solarSystemId = QuestUIHelper.GetQuestAcceptSolarSystemId(this.m_currSelectedUnacceptedQuestInfo.ConfigInfo);
            if (this.EventOnRequestSwitchTask != null)
			{
				this.EventOnRequestSwitchTask(delegate(UIIntent returnIntent)
				{
					if (this.PlayerCtx.CurrSolarSystemId == solarSystemId)
					{
						StarMapManagerUITask.StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", solarSystemId, returnIntent, null, null, null);
					}
					else
					{
						StarMapManagerUITask.StartStarMapForStarfieldUITask(returnIntent, solarSystemId, this.PlayerCtx.CurrSolarSystemId, solarSystemId, GEBrushType.GEBrushType_SecurityLevel, null, 0);
					}
				});
			}
		}
		/// <summary>
		/// The confirmation text comes from a fixed string table entry; confirming calls
		/// OnAbortQuestConfirmButtonClick.
		/// </summary>
		private void OnAbortQuestButtonClick(UIControllerBase ctrl)
		{
			Debug.Log("OnAbortQuestButtonClick");
			if (!this.IsUIInputEnable)
			{
				return;
			}
			if (this.m_currSelectedAcceptedQuest == null)
			{
				return;
			}
			ClientConfigDataLoader configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
			string msg = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(264).ValueStrKey);
			MsgBoxUITask.ShowMsgBox(msg, delegate
			{
				this.OnAbortQuestConfirmButtonClick();
			}, delegate
			{
				this.OnAbortQuestCancelButtonClick();
			});
		}
		/// <summary>
		/// The instance id and quest type are captured before the level prompt, so the callback
		/// uses the values from click time. If an auto-complete dialog can start in the station,
		/// the station UI is reset; otherwise a strike starts with this task as the strike source.
		/// </summary>
		private void OnQuestStrikeButtonClick(UIControllerBase ctrl)
		{
			Debug.Log("QuestListUITask OnQuestStrikeButtonClick");
			if (!this.IsUIInputEnable)
			{
				return;
			}
			if (this.m_currSelectedAcceptedQuest == null)
			{
				return;
			}
			int questInstanceId = this.m_currSelectedAcceptedQuest.GetInstanceId();
			QuestType questType = this.m_currSelectedAcceptedQuest.GetConfInfo().QuestType;
			CharacterUIHelper.CheckTaskIsNeedPrompted(this.m_currSelectedAcceptedQuest.GetLevel(), StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TaskLevelIsTooHigh, new object[0]), questType, delegate
			{
				if (QuestUtilHelper.TryStartAutoCompleteQuestDialogInStation(questInstanceId, null))
				{
					Debug.Log("OnQuestStrikeButtonClick start auto complete dialog");
					SpaceStationUITask.ResetSpaceStationUIToNormalState(null);
				}
				else
				{
					CommonStrikeUtil.StrikeForQuest(this, questInstanceId, this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip(), delegate
					{
						this.CloseActionPlanUIPanel(delegate
						{
							this.RequestSwitchTask(delegate(UIIntent returnIntent)
							{
								// The return intent from the subscriber must be a
								// UIIntentReturnable, because its previous task intent is the one
								// returned to.
								UIManager.Instance.ReturnUITask((returnIntent as UIIntentReturnable).PrevTaskIntent, null);
							});
						}, true);
					}, null, null);
				}
			});
		}
		private void OnAbortQuestCancelButtonClick()
		{
			if (!this.IsUIInputEnable)
			{
				return;
			}
		}
		/// <summary>
		/// Shares the cancel request with OnCloseQuestButtonClick but shows more detailed failures.
		/// The callback reads the selection when the reply arrives.
		/// </summary>
		private void OnAbortQuestConfirmButtonClick()
		{
			if (!this.IsUIInputEnable)
			{
				return;
			}
			CancelQuestReqNetTask cqNetTask = new CancelQuestReqNetTask(this.m_currSelectedAcceptedQuest.GetInstanceId());
			cqNetTask.EventOnStop += delegate(Task task)
			{
				CancelQuestReqNetTask nt = task as CancelQuestReqNetTask;
				if (!nt.IsNetworkError)
				{
					if (nt.QuestCancelResult == 0)
					{
						this.m_currSelectedAcceptedQuest = null;
						this.StartUpdatePipeLine(null, false, false, true);
					}
					else if (m_currSelectedAcceptedQuest.GetConfInfo().QuestType == QuestType.QuestType_Faction)
					{
						// For faction quests the wait shown is the next cancelable time minus the
						// current server time, formatted as a cooldown string.
						TimeSpan abortCooldownTime = PlayerCtx.GetCharacterFactionDC().GetNextCancelableTime() - PlayerCtx.GetCurrServerTime();
						string tips = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditQuestrCooldownHourTips, new object[] { StringFormatUtil.FormatCoolDownTimeString(abortCooldownTime) });
						TipWindowUITask.ShowTipWindow(tips);
					}
					else
					{
						TipWindowUITask.ShowTipWindowWithErrorCode(nt.QuestCancelResult, true);
					}
				}
			};
			cqNetTask.Start(null, null);
		}
		/// <summary>
		/// Public variant that passes onEnd to the puzzle game task; it skips the input check and
		/// runs only if the switch event has a subscriber.
		/// </summary>
		public void OnQuestRecoverStarMapButtonClick(Action<bool> onEnd)
		{
			CloseActionPlanUIPanel(delegate
			{
				if (EventOnRequestSwitchTask != null)
				{
					EventOnRequestSwitchTask(delegate (UIIntent returnIntent)
					{
						LeaveCurrBackground();
						PuzzleGameUITask.StartPuzzleGameUITask(returnIntent, m_currSelectedAcceptedQuest.GetInstanceId(), onEnd);
					});
				}
			}, true);
        }
		private void OnQuestRecoverStarMapButtonClick(UIControllerBase ctrl)
		{
			CloseActionPlanUIPanel(delegate
			{
				if (this.EventOnRequestSwitchTask != null)
				{
					this.EventOnRequestSwitchTask(delegate(UIIntent returnIntent)
					{
						this.LeaveCurrBackground();
						PuzzleGameUITask.StartPuzzleGameUITask(returnIntent, this.m_currSelectedAcceptedQuest.GetInstanceId(), null);
					});
				}
			}, true);
		}
		/// <summary>
		/// Quests without the retry-on-fail flag get a fixed error tip. A successful retry goes
		/// straight into the strike flow with the same controller.
		/// </summary>
		private void OnQuestRetryButtonClick(UIControllerBase ctrl)
		{
			Debug.Log("QuestListUITask::OnQuestRetryButtonClick");
			if (!this.m_currSelectedAcceptedQuest.CheckQuestFlag(QuestFlag.QuestFlag_RetryOnFail))
			{
				TipWindowUITask.ShowTipWindowWithErrorCode(-1140, true);
				return;
			}
			QuestRetryNetWorkTask questRetryNetTask = new QuestRetryNetWorkTask(this.m_currSelectedAcceptedQuest.GetInstanceId());
			questRetryNetTask.EventOnStop += delegate(Task task)
			{
				QuestRetryNetWorkTask nt = task as QuestRetryNetWorkTask;
				if (nt.Result == 0)
				{
					this.OnQuestStrikeButtonClick(ctrl);
				}
				else
				{
					TipWindowUITask.ShowTipWindowWithErrorCode(nt.Result, true);
				}
			};
			questRetryNetTask.Start(null, null);
		}
		/// <summary>
		/// Reads only the first complete condition, so the quest must have at least one. For the
		/// scan-type conditions listed below, the player's own ship must exist or a tip is shown
		/// and nothing else happens.
		/// </summary>
		private void OnFactionQuestTraceButtonClick(UIControllerBase ctrl)
		{
			ConfigDataQuestInfo info = this.m_currSelectedAcceptedQuest.GetConfInfo();
			QuestCompleteCondType switchTaskType = info.CompleteCondList[0].CondType;
			if (switchTaskType == QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanPlanetCount || switchTaskType == QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanIsInfected || switchTaskType == QuestCompleteCondType.QuestCompleteCondType_StarScanStarRadius || switchTaskType == QuestCompleteCondType.QuestCompleteCondType_StarScanStarAge || switchTaskType == QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetType || switchTaskType == QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetMass || switchTaskType == QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetGravity)
			{
				if(PlayerCtx.SelfShip == null)
                {
					TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_FactionCreditTracDataInSpace);
                    return;
                }
			}
			CloseActionPlanUIPanel(delegate
			{
				if (EventOnRequestSwitchTask != null)
				{
					EventOnRequestSwitchTask(delegate (UIIntent returnIntent)
					{
						// Opens the trace data screen with the quest's config id and instance id.
						FactionCreditTraceDataUITask.StartFactionCreditTraceDataUITask(returnIntent, info.ID, this.m_currSelectedAcceptedQuest.GetInstanceId(), null);
					});
				}
			}, true);
        }
		private void OnQuestCategoryToggleChanged(QuestListCategoryUIController.CategoryQuestType catQuestType)
		{
			this.m_questListCtrl.SwitchQuestCategoryFoldState(catQuestType);
		}
		/// <summary>
		/// Clicking the already-selected quest does nothing. A new choice goes into the intent and
		/// into persisted data, with the unaccepted config id set to -1, and the pipeline restarts
		/// marked as a selection change.
		/// </summary>
		private void OnAcceptQuestListItemClick(int questInsID)
		{
			Debug.Log("OnAcceptQuestListItemClick::QuestInstanceId: " + questInsID.ToString());
			if (!this.IsUIInputEnable || this.m_isUpdatingView)
			{
				return;
			}
			bool isInfoChange = false;
			UIIntentCustom intent = this.m_currIntent as UIIntentCustom;
			if (this.m_currSelectedAcceptedQuest == null || this.m_currSelectedAcceptedQuest.GetInstanceId() != questInsID)
			{
				isInfoChange = true;
				intent.SetParam(QuestListUITask.SelectedQuestInstanceId_ParamKey, questInsID);
				this.m_currSelectedUnacceptedQuestInfo = null;
				intent.SetParam(QuestListUITask.SelectedUnAcceptQuestInfo_ParamKey, null);
				PlayerCtx.GetLBClientCustomData().SetActionPlanData(SelectedQuestInstanceId_ParamKey, questInsID);
				PlayerCtx.GetLBClientCustomData().SetActionPlanData(SelectedUnAcceptQuestConfigId_ParamKey, -1);
			}
			if (isInfoChange)
			{
				this.EnablePipelineStateMask(QuestListUITask.PipeLineStateMaskType.IsItemSelectionChanged);
				this.StartUpdatePipeLine(intent, false, false, true);
			}
		}
		/// <summary>
		/// The != operator of UnAcceptedQuestUIInfo decides whether this is a new selection. The
		/// intent stores 0 for the accepted id while persisted data stores -1, because
		/// UpdateDataCache treats -1 as none only for persisted values.
		/// </summary>
		private void OnUnAcceptQuestListItemClick(UnAcceptedQuestUIInfo unAcceptedQuest)
		{
			Debug.Log("OnUnAcceptQuestListItemClick: " + unAcceptedQuest.ConfigId);
			if (!this.IsUIInputEnable || this.m_isUpdatingView)
			{
				return;
			}
			bool isInfoChange = false;
			UIIntentCustom intent = this.m_currIntent as UIIntentCustom;
			if (this.m_currSelectedUnacceptedQuestInfo == null || this.m_currSelectedUnacceptedQuestInfo != unAcceptedQuest)
			{
				isInfoChange = true;
				intent.SetParam(QuestListUITask.SelectedUnAcceptQuestInfo_ParamKey, unAcceptedQuest);
				this.m_currSelectedAcceptedQuest = null;
				intent.SetParam(QuestListUITask.SelectedQuestInstanceId_ParamKey, 0);
				PlayerCtx.GetLBClientCustomData().SetActionPlanData(SelectedUnAcceptQuestConfigId_ParamKey, unAcceptedQuest.ConfigId);
				PlayerCtx.GetLBClientCustomData().SetActionPlanData(SelectedUnAcceptQuestLevel_ParamKey, unAcceptedQuest.Level);
				PlayerCtx.GetLBClientCustomData().SetActionPlanData(SelectedUnAcceptQuestSSId_ParamKey, unAcceptedQuest.SceneSolarSystemId);
				PlayerCtx.GetLBClientCustomData().SetActionPlanData(SelectedUnAcceptQuestFactionId_ParamKey, unAcceptedQuest.FactionId);
				PlayerCtx.GetLBClientCustomData().SetActionPlanData(SelectedQuestInstanceId_ParamKey, -1);
			}
			if (isInfoChange)
			{
				this.EnablePipelineStateMask(QuestListUITask.PipeLineStateMaskType.IsItemSelectionChanged);
				this.StartUpdatePipeLine(intent, false, false, true);
			}
		}
		/// <summary>
		/// Index 2 picks the hand-in item controller for placing the popup.
		/// </summary>
		private void OnQuestCommitItemClick(CommonItemIconUIController ctrl)
		{
			if (this.m_currSelectedAcceptedQuest == null)
			{
				return;
			}
			if (ctrl.ItemData != null)
			{
				this.ShowItemSimpleInfoPanel((ItemInfo)ctrl.ItemData, ctrl.GetItemIndex(), 2);
			}
		}
		/// <summary>
		/// Same behaviour as a tap on a hand-in item: a 3D touch opens the simple popup.
		/// </summary>
		private void OnQuestCommitItem3DTouch(CommonItemIconUIController ctrl)
		{
			if (this.m_currSelectedAcceptedQuest == null)
			{
				return;
			}
			if (ctrl.ItemData != null)
			{
				this.ShowItemSimpleInfoPanel((ItemInfo)ctrl.ItemData, ctrl.GetItemIndex(), 2);
			}
		}
		/// <summary>
		/// The popup index counts only item-type rewards before the first entry with matching P1,
		/// P2 and P3. Example: rewards [money, item A, item B] and a click on B: money is skipped,
		/// A does not match so the index becomes 1, and B matches, giving 1. With no match the
		/// index equals the number of item rewards.
		/// </summary>
		private void OnQuestRewardItemClick(QuestRewardInfo rewardInfo)
		{
			if (rewardInfo == null || this.m_currSelectedAcceptedQuest == null)
			{
				return;
			}
			List<QuestRewardInfo> rewardInfoList;
			if (this.m_currSelectedAcceptedQuest != null)
			{
				rewardInfoList = this.m_currSelectedAcceptedQuest.GetReward();
			}
			else if (this.m_currSelectedUnacceptedQuestInfo != null)
			{
				rewardInfoList = this.m_currSelectedUnacceptedQuestInfo.ConfigInfo.RewardList;
			}
			else
			{
				return;
			}
			int realIndex = 0;
			for (int i = 0; i < rewardInfoList.Count; i++)
			{
				QuestRewardInfo questReward = rewardInfoList[i];
				if (questReward.RewardType == QuestRewardType.QuestRewardType_Item || questReward.RewardType == QuestRewardType.QuestRewardType_BindItem || questReward.RewardType == QuestRewardType.QuestRewardType_GrandFactionItem || questReward.RewardType == QuestRewardType.QuestRewardType_GrandFactionBindItem)
				{
					if (questReward.P1 == rewardInfo.P1 && questReward.P2 == rewardInfo.P2 && questReward.P3 == rewardInfo.P3)
					{
						break;
					}
					realIndex++;
				}
			}
			ItemInfo itemInfo = this.GetItemInfoByQuestInfo(rewardInfo);
			if (itemInfo != null)
			{
				this.ShowItemSimpleInfoPanel(itemInfo, realIndex, 1);
			}
		}
		/// <summary>
		/// Unlike reward clicks, every showcase entry counts toward the index, matched on type,
		/// config id and bind flag; index 0 picks the random reward controller.
		/// </summary>
		private void OnQuestRandomRewardItemClick(ItemDropInfoUIShowItemList dropInfo)
		{
			if (dropInfo == null)
			{
				return;
			}
			if (this.m_currSelectedAcceptedQuest == null)
			{
				return;
			}
			int realIndex = 0;
			ConfigDataItemDropInfo itemDropInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(this.m_currSelectedAcceptedQuest.GetRandomDropId());
			for (int i = 0; i < itemDropInfo.UIShowItemList.Count; i++)
			{
				ItemDropInfoUIShowItemList dropInfoItem = itemDropInfo.UIShowItemList[i];
				if (dropInfoItem.type == dropInfo.type && dropInfoItem.configId == dropInfo.configId && dropInfoItem.itemIsBind == dropInfo.itemIsBind)
				{
					break;
				}
				realIndex++;
			}
			ItemInfo itemInfo = this.GetItemInfoByDropInfo(dropInfo);
			if (itemInfo != null)
			{
				this.ShowItemSimpleInfoPanel(itemInfo, realIndex, 0);
			}
		}
		/// <summary>
		/// Closes the panel without waiting, then opens the full item detail screen through the
		/// switch request.
		/// </summary>
		private void OnQuestRewardItem3DTouch(QuestRewardInfo rewardInfo)
		{
			if (rewardInfo == null)
			{
				return;
			}
			this.CloseActionPlanUIPanel(null, true);
			this.RequestSwitchTask(delegate(UIIntent returnIntent)
			{
				ItemInfo itemInfo = this.GetItemInfoByQuestInfo(rewardInfo);
				FakeLBStoreItem fakeItem = new FakeLBStoreItem(itemInfo);
				ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(fakeItem, returnIntent, m_backgroundManager, true);
			});
		}
		/// <summary>
		/// Same flow as the reward 3D touch, built from the drop entry, which carries no count.
		/// </summary>
		private void OnQuestRandomRewardItem3DTouch(ItemDropInfoUIShowItemList dropInfo)
		{
			if (dropInfo == null)
			{
				return;
			}
			this.CloseActionPlanUIPanel(null, true);
			this.RequestSwitchTask(delegate(UIIntent returnIntent)
			{
				ItemInfo itemInfo = this.GetItemInfoByDropInfo(dropInfo);
				FakeLBStoreItem fakeItem = new FakeLBStoreItem(itemInfo);
				ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(fakeItem, returnIntent, m_backgroundManager, true);
			});
		}
		private void OnQuestRewardBonusButtonClick(UIControllerBase ctrl)
		{
			// The cast works only because the button is registered on the accepted quest detail
			// controller; a null buff list opens nothing.
			List<VirtualBuffDesc> virtualBuff = (ctrl as QuestDetailInfoForAcceptedQuestUIController).GetQuestVirtualBuff();
			if (virtualBuff != null)
			{
				VirtualBuffDetailUITask.StartSolarSystemBuffDetailUITask(virtualBuff, "AccpetQuest", VirtualBuffDetailUITask.m_defultPos);
			}
		}
		/// <summary>
		/// When the item popup moves to another task, this panel is closed so it is not left open
		/// underneath.
		/// </summary>
		protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
		{
			this.CloseActionPlanUIPanel(null, true);
		}
		/// <summary>
		/// The loss warning window is placed at the dummy position of the unaccepted detail panel;
		/// the next method does the same for the accepted detail panel.
		/// </summary>
		protected void OnUnacceptQuestLossWarningButtonClick(bool isDanger)
		{
			LossWarningWindowUITask.ShowLossWarningWindowUITask(isDanger, this.m_questListCtrl.m_unacceptedQuestDetailInfoUICtrl.GetLossWarningWindowDummyPos(), Vector2.zero, 0f, LossWarningWindowUITask.LossWarningWindowPos.UseInput, null);
		}
		protected void OnAcceptQuestLossWarningButtonClick(bool isDanger)
		{
			LossWarningWindowUITask.ShowLossWarningWindowUITask(isDanger, this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.GetLossWarningWindowDummyPos(), Vector2.zero, 0f, LossWarningWindowUITask.LossWarningWindowPos.UseInput, null);
		}
		/// <summary>
		/// Any change to the wait-for-accept list reruns the pipeline; the arguments are not used.
		/// </summary>
		private void OnQuestWaitForAcceptListAdd(int questId, int questFactionId, int questLevel, int questSolarSystemId, bool fromQuestCancel, LBQuestEnv questEnv)
		{
			this.StartUpdatePipeLine(null, false, false, true);
		}
		/// <summary>
		/// A confirmed completion reruns the pipeline so the finished quest leaves the list and the
		/// selection.
		/// </summary>
		private void OnQuestCompleteConfirm(int rst, int configId, List<QuestRewardInfo> awardList, bool enableMsg)
		{
			this.StartUpdatePipeLine(null, false, false, true);
		}
		/// <summary>
		/// Serial mode lets the unaccepted detail panel, hidden only when active, finish before the
		/// accepted detail panel is shown.
		/// </summary>
		private CommonUIStateEffectProcess GetShowSelectedAcceptedQuestInfoProcess()
		{
			CommonUIStateEffectProcess mainProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[0]);
			if (this.m_questListCtrl.m_unacceptedQuestDetailInfoUICtrl.gameObject.activeSelf)
			{
				CommonUIStateEffectProcess disAppearProcess = this.m_questListCtrl.m_unacceptedQuestDetailInfoUICtrl.GetUnacceptedQuestDetailPanelShowOrHideProcess(false, true);
				mainProcess.AddChild(disAppearProcess);
			}
			CommonUIStateEffectProcess showProcess = this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.GetAcceptQuestDetailPanelShowOrHideProcess(true, false);
			mainProcess.AddChild(showProcess);
			return mainProcess;
		}
		/// <summary>
		/// Mirror of the accepted case: hide the accepted detail if active, then show the
		/// unaccepted detail.
		/// </summary>
		private CommonUIStateEffectProcess GetShowSelectedUnacceptedQuestInfoProcess()
		{
			CommonUIStateEffectProcess mainProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[0]);
			if (this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.gameObject.activeSelf)
			{
				CommonUIStateEffectProcess disAppearProcess = this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.GetAcceptQuestDetailPanelShowOrHideProcess(false, true);
				mainProcess.AddChild(disAppearProcess);
			}
			CommonUIStateEffectProcess showProcess = this.m_questListCtrl.m_unacceptedQuestDetailInfoUICtrl.GetUnacceptedQuestDetailPanelShowOrHideProcess(true, false);
			mainProcess.AddChild(showProcess);
			return mainProcess;
		}
		/// <summary>
		/// Hides both detail panels whatever their current state.
		/// </summary>
		private CommonUIStateEffectProcess GetHideAllDetailUIProcess()
		{
			CommonUIStateEffectProcess mainProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, new UIPlayingEffectInfo[0]);
			CommonUIStateEffectProcess acceptDetailAppearProcess = this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.GetAcceptQuestDetailPanelShowOrHideProcess(false, true);
			mainProcess.AddChild(acceptDetailAppearProcess);
			CommonUIStateEffectProcess unacceptDetailAppearProcess = this.m_questListCtrl.m_unacceptedQuestDetailInfoUICtrl.GetUnacceptedQuestDetailPanelShowOrHideProcess(false, true);
			mainProcess.AddChild(unacceptDetailAppearProcess);
			return mainProcess;
		}
		/// <summary>
		/// Does nothing when no one subscribes, so the callback is not run in that case.
		/// </summary>
		protected void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
		{
			if (this.EventOnRequestSwitchTask != null)
			{
				this.EventOnRequestSwitchTask(onRequestEndAction);
			}
		}
		/// <summary>
		/// P1 is read as the item type, P2 as the config id and P3 as the count; the bind and
		/// grand-faction-bind reward types give a bound item.
		/// </summary>
		protected ItemInfo GetItemInfoByQuestInfo(QuestRewardInfo rewardInfo)
		{
			return new ItemInfo
			{
				m_type = (StoreItemType)rewardInfo.P1,
				m_configId = rewardInfo.P2,
				m_count = rewardInfo.P3,
				m_isBind = (rewardInfo.RewardType == QuestRewardType.QuestRewardType_BindItem || rewardInfo.RewardType == QuestRewardType.QuestRewardType_GrandFactionBindItem)
			};
		}
		/// <summary>
		/// Count is left at its default; any non-zero itemIsBind means bound.
		/// </summary>
		protected ItemInfo GetItemInfoByDropInfo(ItemDropInfoUIShowItemList dropInfo)
		{
			return new ItemInfo
			{
				m_type = dropInfo.type,
				m_configId = dropInfo.configId,
				m_isBind = (dropInfo.itemIsBind != 0)
			};
		}
		/// <summary>
		/// Only clears the tracked reference, so the next click on the same item opens a fresh
		/// popup instead of closing one.
		/// </summary>
		private void CloseItemSimpleInfoPanel()
		{
			if (this.m_itemSimpleInfoUITask != null)
			{
				this.m_itemSimpleInfoUITask = null;
			}
		}
		/// <summary>
		/// Toggle: a second click on the item already shown closes the tracked popup. Items with no
		/// detail info use the NoButton mode.
		/// </summary>
		private void ShowItemSimpleInfoPanel(ItemInfo itemInfo, int index, int ctrlIndex)
		{
			if (itemInfo == null)
			{
				return;
			}
			if (this.m_itemSimpleInfoUITask != null && this.m_itemSimpleInfoUITask.IsTheSameItem(itemInfo.m_type, itemInfo.m_configId))
			{
				this.CloseItemSimpleInfoPanel();
				return;
			}

			FakeLBStoreItem currFakeItem = new FakeLBStoreItem(itemInfo);
            string mode = "OnlyDetail";
			if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(currFakeItem))
			{
				mode = "NoButton";
			}
			Vector3 simpleItemInfoPanelPos = this.m_questListCtrl.GetItemSimpleInfoPanelPos();
			float posY = simpleItemInfoPanelPos.y;
			CommonRewardMoneyItemsUIController rewardMoneyItemsUICtrl = null;
			// ctrlIndex selects the controller: 0 for random rewards, 1 for rewards, 2 for hand-in
			// items; the icon's position and size are read at the given index.
			if (ctrlIndex == 0)
			{
				rewardMoneyItemsUICtrl = this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.m_questRandomRewardCtrl;
			}
			else if (ctrlIndex == 1)
			{
				rewardMoneyItemsUICtrl = this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.m_questRewardCtrl;
			}
			else if (ctrlIndex == 2)
			{
				rewardMoneyItemsUICtrl = this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.m_questCommitItemCtrl;
			}
			Vector3 iconPos = rewardMoneyItemsUICtrl.GetRewardItemPositionByIndex(index);
			Vector2 iconSize = rewardMoneyItemsUICtrl.GetRewardItemSizeByIndex(index);
			// The popup's right side sits 2 units left of the icon's left edge. Example: icon x
			// 300 and width 80 give x = 300 - 40 - 2 = 258, with y from the list controller and z
			// from the icon.
			simpleItemInfoPanelPos = new Vector3(iconPos.x - iconSize.x * 0.5f - 2f, posY, iconPos.z);
			this.RequestSwitchTask(delegate(UIIntent returnIntent)
			{
				this.m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(currFakeItem, returnIntent, true, simpleItemInfoPanelPos, mode, ItemSimpleInfoUITask.PositionType.OnLeft, false, null, this.m_backgroundManager, true, true, true);
				if (this.m_itemSimpleInfoUITask != null)
				{
					// Existing listeners on the new popup are cleared before this task subscribes
					// to its enter-another-task event.
					this.m_itemSimpleInfoUITask.UnregisterAllEvent();
					this.m_itemSimpleInfoUITask.EventOnEnterAnotherTask += new Action<string>(this.OnItemSimpleInfoUITaskEnterAnotherUITask);
				}
			});
		}
		/// <summary>
		/// Passes the repeatable guide flag along with the close request.
		/// </summary>
		private void CloseActionPlanUIPanel(Action eventAfterPause = null, bool isIgnoreAnim = true)
		{
			if (this.EventOnRequestQuestUIClose != null)
			{
				this.EventOnRequestQuestUIClose(eventAfterPause, isIgnoreAnim, this.m_isRepeatableUserGuide);
			}
		}
		/// <summary>
		/// Same type: ascending config id. Otherwise story quests come first, then the four free
		/// signal types, then faction, then activity; any two other types compare equal. Example:
		/// activity against faction returns 1 from the faction check on b, so faction sorts first.
		/// </summary>
		private int UnAcceptedQuestUIInfoComparable(UnAcceptedQuestUIInfo a, UnAcceptedQuestUIInfo b)
		{
			if (a.QuestType == b.QuestType)
			{
				return a.ConfigId - b.ConfigId;
			}
			if (a.QuestType == QuestType.QuestType_Story)
			{
				return -1;
			}
			if (b.QuestType == QuestType.QuestType_Story)
			{
				return 1;
			}
			if (a.QuestType == QuestType.QuestType_FreeSignal_Engineer || a.QuestType == QuestType.QuestType_FreeSignal_Explorer || a.QuestType == QuestType.QuestType_FreeSignal_Scientist || a.QuestType == QuestType.QuestType_FreeSignal_Soldier)
			{
				return -1;
			}
			if (b.QuestType == QuestType.QuestType_FreeSignal_Engineer || b.QuestType == QuestType.QuestType_FreeSignal_Explorer || b.QuestType == QuestType.QuestType_FreeSignal_Scientist || b.QuestType == QuestType.QuestType_FreeSignal_Soldier)
			{
				return 1;
			}
			if (a.QuestType == QuestType.QuestType_Faction)
			{
				return -1;
			}
			if (b.QuestType == QuestType.QuestType_Faction)
			{
				return 1;
			}
			if (a.QuestType == QuestType.QuestType_Activity)
			{
				return -1;
			}
			if (b.QuestType == QuestType.QuestType_Activity)
			{
				return 1;
			}
			return 0;
		}
		/// <summary>
		/// Tells the background manager, if set, that this task's background is being left.
		/// </summary>
		private void LeaveCurrBackground()
		{
			if (this.m_backgroundManager != null)
			{
				this.m_backgroundManager.OnLeaveBackground(QuestListUITask.TaskName);
			}
		}

        /// <summary>
        /// Read from GameManager on every access; null if the player context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        public ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
		{
            get
            {
				return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
				return this.m_uiCtrlDescArray;
            }
        }


		public const string TaskName = "QuestListUITask";
        private bool m_isRepeatableUserGuide;
        public const string ParamKeyIsRepeatableUserGuide = "IsRepeatableUserGuide";
        private GuideState m_currGuideState;
        /// <summary>
        /// Reads the guide flag once and clears it in the intent, so only the pipeline right after
        /// ShowQuestPanel sets it; the state restarts at Start.
        /// </summary>
        private void InitRepeatableDataFromIntent(UIIntentCustom intent)
        {
            if (intent == null)
            {
                return;
            }
            m_isRepeatableUserGuide = intent.GetStructParam<bool>(ParamKeyIsRepeatableUserGuide);
            intent.SetParam(ParamKeyIsRepeatableUserGuide, false);
            m_currGuideState = GuideState.Start;
        }
        /// <summary>
        /// Runs only when the flag is set and no other user guide is active. It points at the
        /// recover button for puzzle quests, otherwise at the strike button, or at the contact
        /// button for an unaccepted selection. Finishing the guide clears the flag and the state.
        /// </summary>
        private void StartRepeatableUserGuide()
        {
            if (this.m_isRepeatableUserGuide && !UserGuideUITask.IsInUserGuide())
            {
                switch (this.m_currGuideState)
                {
                    case GuideState.Start:

                        if (m_currSelectedAcceptedQuest != null)
                        {
                            RectTransform btn = m_currSelectedAcceptedQuest.IsPuzzleGameQuest() ? this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.RecoverButton.transform as RectTransform : this.m_questListCtrl.m_acceptedQuestDetailInfoUICtrl.StrikeButton.transform as RectTransform;
                            RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(this.MainLayer.LayerCamera, btn, (res) =>
                            {
                               this.ResetGuideState();
                            });
                        }
                        else if (m_currSelectedUnacceptedQuestInfo != null)
                        {
                            RectTransform btn = this.m_questListCtrl.m_unacceptedQuestDetailInfoUICtrl.ContactButton.transform as RectTransform;
                            RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(this.MainLayer.LayerCamera, btn, (res) =>
                            {
                                this.ResetGuideState();
                            });
                        }
                        break;
                    default:
                        break;
                }
                
            }
        }
        private void ResetGuideState()
        {
            m_isRepeatableUserGuide = false;
            m_currGuideState = GuideState.None;
        }
        public bool IsRepeatableUserGuide
        {
            get
            {
                return this.m_isRepeatableUserGuide;
            }
        }
        private enum GuideState
        {
            None,
            Start
        }

        protected enum PipeLineStateMaskType
		{
			IsFirstUpdatePipeLine,
			IsItemSelectionChanged
		}

        /// <summary>
        /// Only a successful strike closes the panel, and after the switch request it returns to
        /// the solar system UI only when the character is in space.
        /// </summary>
        public void OnStrikeEnd(bool success)
        {
			ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (success)
            {
                this.CloseActionPlanUIPanel(() =>
                {
                    this.RequestSwitchTask((intent) =>
                    {
                        if (ctx.GetLBCharacter().IsInSpace())
                        {
                            CommonStrikeUtil.ReturnToSolarSystemUITask();
                        } 
                    });
                });
            }
        }

        /// <summary>
        /// Closes the panel and lets the switch request finish before onEnd runs.
        /// </summary>
        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
            this.CloseActionPlanUIPanel(() =>
            {
                this.RequestSwitchTask((intent) =>
                {
                    onEnd();
                });
            });
        }

        /// <summary>
        /// The return intent from the subscriber is passed on together with true.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
            this.CloseActionPlanUIPanel(() =>
            {
                this.RequestSwitchTask((intent) =>
                {
                    onEnd(intent, true);
                });
            });
        }



        /// <summary>
        /// Builds an info with null config info and level 0, which is also what gets persisted. It
        /// stays selected only if the == operator matches an entry of the rebuilt list in
        /// UpdateDataCache; otherwise the selection is cleared.
        /// </summary>
        public void SelectUnaccpetQuestById(int questConfigId)
        {
            EnablePipelineStateMask(PipeLineStateMaskType.IsItemSelectionChanged);
            OnUnAcceptQuestListItemClick(new UnAcceptedQuestUIInfo(questConfigId, null, 0));
        }

        /// <summary>
        /// Sets the enabled flag of the list controller's scroll view component.
        /// </summary>
        public void EnableScrollView(bool enable)
        {
            this.m_questListCtrl.QuestListScrollView.enabled = enable;
        }
    }
}
