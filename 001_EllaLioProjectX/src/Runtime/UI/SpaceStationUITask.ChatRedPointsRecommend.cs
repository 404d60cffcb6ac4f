/*
 * Prepares the space station screen on entry and keeps its chat, quest, red point and
 * recommended-item widgets up to date. Entry preparation starts several requests: the automatic
 * unload from ship to mother ship store, the station's dynamic NPC talkers and, with the SDK, gift
 * package and goods lists. Each request sets its own flag, and
 * OnAllReqPrepareEnterSpaceStationSucceed reports success only once every required flag is true.
 * Chat and quest handlers are attached and detached in matched pairs. Recommended items are
 * gathered into m_RecommendItemListEx and shown through a queued UI action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.SDK;

namespace EllaLio.ProjectX.Runtime.UI
{
	//空间站UITask
	public partial class SpaceStationUITask : UITaskBase,CommonStrikeUtil.IStrikeSrcUITask
	{
		/// <summary>
		/// Resets m_unLoadItemCount, then calls onEnd at once if the unload already ran. It sends
		/// the unload request only when the intent says the player arrived from space, the current
		/// ship is found and the player stays with the mother ship. In every other case it marks
		/// the unload done and ends.
		/// </summary>
		private void AutoUnLoad(Action onEnd, UIIntent intent)
		{
			m_unLoadItemCount = 0;
			if (m_isAutoUnLoad)
			{
				onEnd();
				return;
			}
			UIIntentCustom customIntent = intent as UIIntentCustom;
			if (customIntent != null)
			{
				m_enterType = customIntent.GetStructParam<EnterSpaceStationType>(m_paramKeyEnterType);
				// The enter type is read first and then overwritten with FromStation. A later read
				// of the same intent therefore does not count as arriving from space.
				customIntent.SetParam(m_paramKeyEnterType, EnterSpaceStationType.FromStation);
				if (m_enterType == EnterSpaceStationType.FromSpace)
				{
					var fromShip = PlayerCtx.GetLBShipHangars().GetILBStaticPlayerShipByInstanceId(PlayerCtx.GetLBCharacter().GetCurrShipInstanceId(), false)
					as LBStaticPlayerShipClient;
					if (fromShip != null && PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
					{
						LogicBlockShipCompItemStoreClient lbFromShipStoreHs = fromShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
						if (lbFromShipStoreHs != null)
						{
							// A failing local check shows the error code, marks the unload done
							// and ends without sending the request.
							var result2 = lbFromShipStoreHs.CheckTransformAllItemFromShip2MSStore();
							if (result2 != (int)ErrorCodes.OK)
							{
								TipWindowUITask.ShowTipWindowWithErrorCode(result2);
								m_isAutoUnLoad = true;
								onEnd();
								return;
							}
						}
						HangarShipTransformItemToForStationEnterReqNetTask fromShipHST = new HangarShipTransformItemToForStationEnterReqNetTask(fromShip.GetHangarIndex());
						fromShipHST.EventOnStop += (Task task) =>
						{
							HangarShipTransformItemToForStationEnterReqNetTask res = task as HangarShipTransformItemToForStationEnterReqNetTask;
							// On a network error the callback returns without setting
							// m_isAutoUnLoad or calling onEnd. The entry gate stays closed.
							if (res.IsNetworkError)
							{
								return;
							}
							// A server error shows the code and records zero unloaded items.
							// Success stores the count from the ack. Both paths then mark the
							// unload done and call onEnd.
							if (res.AckResult != (int)ErrorCodes.OK)
							{
								Debug.LogError(string.Format("HangarShipTransformItemToForStationEnterReqNetTask AckResult = {0}", res.AckResult));
								TipWindowUITask.ShowTipWindowWithErrorCode(res.AckResult);
								m_unLoadItemCount = 0;
							}
							else
							{
								m_unLoadItemCount = res.UnloadItemCount;
							}
							m_isAutoUnLoad = true;
							onEnd();
						};
						fromShipHST.Start();
						// Returns here so the fallback at the end of the method does not also call
						// onEnd. For this path, onEnd runs from the request callback.
						return;
					}
				}
			}
			m_isAutoUnLoad = true;
			onEnd();
		}

		private  void GetStationDynamicNpcTalker(Action onEnd) {
			GetStationDynamicNpcTalkerReq getStationTalkerTask = new GetStationDynamicNpcTalkerReq(null);
			// The flag is set whenever the task stops, whatever its result.
			getStationTalkerTask.EventOnStop += (Task task) => {
				m_isDynamicNpcGot = true;
				if (onEnd != null) {
					onEnd();
				}
			};
			getStationTalkerTask.Start();
		}

		/// <summary>
		/// Two independent requests each set their own flag and call onEnd. onEnd can therefore run
		/// twice, once after each reply.
		/// </summary>
		private  void RequestGiftPackageList(Action onEnd) {
			BlackMarkUIHelper.SendRechargeGiftPackageListReq(res => {
				m_isGiftPackgeListReqEnd = true;
				if (onEnd != null) {
					onEnd();
				}
			});
			PlayerCtx.GetLBSdkInterface().RequestSdkRechargeGoodsInfoList(res => {
				m_isSdkGoodsListReqEnd = true;
				if (onEnd != null) {
					onEnd();
				}
			});
		}

		/// <summary>
		/// Returns true only when every preparation flag is set. Without the SDK, the gift and
		/// goods flags are ignored. It never calls OnComplete(false), so an unfinished step just
		/// leaves it waiting for the next call. If it is called again after all flags are true,
		/// OnComplete(true) fires again.
		/// </summary>
		private  void OnAllReqPrepareEnterSpaceStationSucceed(Action<bool> OnComplete) {
			bool ret = m_isAutoReloadComplete && m_isAutoUnLoad && m_isDynamicNpcGot && m_isGuildCompensationListComplete && m_isPlayerListReqEnd;
			if (SDKHelper.IsUseSdk()) {
				ret = ret && (m_isGiftPackgeListReqEnd && m_isSdkGoodsListReqEnd);
			}
			if (ret) {
				OnComplete(true);
			}
		}

		private void ReSortPlayerList() {
			m_playerInfoList.Sort(ComparePlayerList);
		}

		/// <summary>
		/// The local player, matched by PlayerCtx.m_gameUserId, always sorts first. For other
		/// players the current sort type decides. Level ties fall back to name ascending. Example
		/// with LevelDown: a level 10 and b level 7 gives 7 - 10 = -3, so a comes first. An unknown
		/// sort type returns 0.
		/// </summary>
		private int ComparePlayerList(ProPlayerSimplestInfo a, ProPlayerSimplestInfo b) {
			if (a.PlayerGameUserId == b.PlayerGameUserId) {
				return 0;
			}
			if (a.PlayerGameUserId == PlayerCtx.m_gameUserId) {
				return -1;
			}
			if (b.PlayerGameUserId == PlayerCtx.m_gameUserId) {
				return 1;
			}
			switch (m_currentPlayerListSortType) {
				case PlayerListSortType.NameDown:
					// Swapping the arguments turns the name order into descending.
					return CompareForName(b, a);
				case PlayerListSortType.NameUp:
					return CompareForName(a, b);
				case PlayerListSortType.LevelDown:
					if (a.Level == b.Level) {
						return CompareForName(a, b);
					}
					return b.Level - a.Level;
				case PlayerListSortType.LevelUp:
					if (a.Level == b.Level) {
						return CompareForName(a, b);
					}
					return a.Level - b.Level;
			}
			return 0;
		}

		private int CompareForName(ProPlayerSimplestInfo a, ProPlayerSimplestInfo b) {
			return CommonUIUtil.CompareForString(a.Name,b.Name);
		}

		/// <summary>
		/// Opens the entry panels in a fixed order. The app score prompt opens only when the
		/// publish setting enables the Android OBB. The special gift recommendation opens only when
		/// the SDK is in use.
		/// </summary>
		protected void ShowSpaceStationEnterInfo() {
			ShowSpaceStationNameTipWindow();
			ShowQuestCompletePipeLine();
			ShowQuestAcceptDialogPanel();
			ShowSailReportPanel(); 
			if (GameManager.Instance.GameClientSetting.m_publishSetting.EnableAndroidObb)
			{
				ShowAppScoreUITask();
			}
			if (SDKHelper.IsUseSdk()) {
				ShowSpecialGiftPackageRecommedPanel();
			}
		}

		protected void UpdateSpaceStationIntroduceInfo() {
			int currSolarId = PlayerCtx.CurrSolarSystemId;
			int currSpaceStationId = PlayerCtx.GetLBCharacter().GetSpaceStationId();
			// The text is refreshed when either the solar system or the station id differs from
			// the one shown.
			if (currSolarId != m_spaceStationIntroduceUICtrl.SolarystemID
				   || currSpaceStationId != m_spaceStationIntroduceUICtrl.SpaceStationId) {
				var solarData = PlayerCtx.GetLBCharacter().GetCurrGDBSolarSystemInfo();
				var stationData = PlayerCtx.GDBDataLoader.GetGDBSpaceStationInfo(solarData, currSpaceStationId);
				m_spaceStationIntroduceUICtrl.SetStationInfo(currSolarId, currSpaceStationId, CommonLogicUtil.GetSpaceStationName(solarData, currSpaceStationId), StarMapUIHelper.GetSpaceStationDes(stationData));
			}
			// The battle pass button is refreshed on every call, even when the text did not
			// change.
			SetBattlePassButtonState();
		}

		/// <summary>
		/// Rebuilds the chat tip queue from the chat block's last message only. The message is
		/// queued only if it differs from m_lastChatInfo, so m_currNewMsgCount ends as 0 or 1.
		/// </summary>
		private void ResetChatMsgTipView() {
			m_chatListCache.Clear();
			m_currNewMsgCount = 0;
			LogicBlockChatClient chat = PlayerCtx.GetLBChat() as LogicBlockChatClient;
			if (chat != null && chat.LastMsg != null) {
				if (m_lastChatInfo == null || !chat.LastMsg.Equals(m_lastChatInfo.m_chatInfo)) {
					m_chatListCache.Enqueue(new ChatUIInfo(chat.LastMsgChannel, chat.LastMsg));
					m_currNewMsgCount = 1;
				}
			}
		}

		private void OnChatUITaskPause(Task task) {
			// The handler removes itself, so it runs once for each subscription.
			task.EventOnPause -= OnChatUITaskPause;
			m_unReadChatMsgCountToShow = 0;
		}

		/// <summary>
		/// Runs at most once every 200 ms, and only when new messages arrived. The scroll and stay
		/// time is 2 / (count / 0.2) = 0.4 / count seconds. For example, 1 message gives 0.4 s and
		/// 4 messages give 0.1 s. The zero check comes before the division, which keeps the float
		/// result from becoming infinite.
		/// </summary>
		private  void UpdateChatMsgDisPlayTime() {
			if (Timer.m_currTime < m_nextCalculatChatShowSpeedTime) {
				return;
			}
			if (m_currNewMsgCount == 0) {
				return;
			}
			m_nextCalculatChatShowSpeedTime = Timer.m_currTime.AddMilliseconds(200d);
			m_spaceStationUICtrl.m_chatScrollTime = 2f / (m_currNewMsgCount / 0.2f);
			m_spaceStationUICtrl.m_chatStayTime = m_spaceStationUICtrl.m_chatScrollTime;
			m_currNewMsgCount = 0;
		}

		/// <summary>
		/// Must stay paired with UnRegisterChatNetWorkEvent so that each handler is added and
		/// removed exactly once.
		/// </summary>
		private void RegisterChatNetWorkEvent() {
			if (PlayerCtx != null) {
				PlayerCtx.EventOnStarFieldChatNtf += OnStarFieldChatNtf;
				PlayerCtx.EventOnSolarSystemChatNtf += OnSolarSystemChatNtf;
				PlayerCtx.EventOnWisperChatNtf += OnWisperChatNtf;
				PlayerCtx.EventOnLocalChatNtf += OnLocalChatNtf;
				PlayerCtx.EventOnTeamChatNtf += OnTeamChatNtf;
				PlayerCtx.EventOnAllianceChatNtf += OnAllianceChatNtf;
				PlayerCtx.EventOnGuildChatNtf += OnGuildChatNtf;
			}
		}

		private void UnRegisterChatNetWorkEvent() {
			if (PlayerCtx != null) {
				PlayerCtx.EventOnStarFieldChatNtf -= OnStarFieldChatNtf;
				PlayerCtx.EventOnSolarSystemChatNtf -= OnSolarSystemChatNtf;
				PlayerCtx.EventOnWisperChatNtf -= OnWisperChatNtf;
				PlayerCtx.EventOnLocalChatNtf -= OnLocalChatNtf;
				PlayerCtx.EventOnTeamChatNtf -= OnTeamChatNtf;
				PlayerCtx.EventOnAllianceChatNtf -= OnAllianceChatNtf;
				PlayerCtx.EventOnGuildChatNtf -= OnGuildChatNtf;
			}
		}

		/// <summary>
		/// This method reads PlayerCtx without a null check, so the player context must exist when
		/// it is called. The unregister below does check for null.
		/// </summary>
		private void RegisterQuestEvent() {
			PlayerCtx.GetLBQuest().EventOnQuestWaitForAcceptListRemove += OnQuestWaitForAcceptListRemove;
			PlayerCtx.GetLBQuest().EventOnQuestWaitForAcceptListAdd += OnQuestWaitForAcceptListAdd;
			PlayerCtx.GetLBQuest().EventOnQuestAccept += OnQuestAccept;
			PlayerCtx.GetLBQuest().EventOnQuestCancel += OnQuestCancel;
			PlayerCtx.EventOnQuestCompleteConfirmAck += OnQuestCompletConfirmAck;
			PlayerCtx.EventOnChapterQuestCutsceneStartNtf += OnChapterQuestCutsceneStartNtf;
			PlayerCtx.EventOnChapterQuestCutsceneEnd += OnChapterQuestCutsceneEnd;
		}

		private void UnRegisterQuestEvent() {
			if (PlayerCtx != null) {
				PlayerCtx.GetLBQuest().EventOnQuestWaitForAcceptListRemove -= OnQuestWaitForAcceptListRemove;
				PlayerCtx.GetLBQuest().EventOnQuestWaitForAcceptListAdd -= OnQuestWaitForAcceptListAdd;
				PlayerCtx.GetLBQuest().EventOnQuestAccept -= OnQuestAccept;
				PlayerCtx.GetLBQuest().EventOnQuestCancel -= OnQuestCancel;
				PlayerCtx.EventOnQuestCompleteConfirmAck -= OnQuestCompletConfirmAck;
				PlayerCtx.EventOnChapterQuestCutsceneStartNtf -= OnChapterQuestCutsceneStartNtf;
				PlayerCtx.EventOnChapterQuestCutsceneEnd -= OnChapterQuestCutsceneEnd;
			}
		}

		private void UpdateUnReadChatMsgTipInfo() {
			if (m_unReadChatMsgCountToShow == 0) {
				m_spaceStationUICtrl.SetChatUnReadTipState(false);
				return;
			}
			m_spaceStationUICtrl.SetChatUnReadTipState(true,m_unReadChatMsgCountToShow);
		}

		/// <summary>
		/// The red point shows if the menu panel wants one or if there is a cracked box, a finished
		/// production line or a delegate mission that needs attention.
		/// </summary>
		private void UpdateMenuFunctionButtonRedPoint() {
			m_spaceStationUICtrl.SetMenuFunctionButtonRedPoint(
				m_menuPanelUITask.IsMenuPanelShowRedPoint()
				|| ExistCrackedBoxList() || ExistCompleteProduceLine() || ExistCompleteDelagateMission());
		}

		private void UpdateGuildButtonRedPoint() {
			// The guild button red point is always switched off here.
			m_spaceStationUICtrl.SetGuildButtonRedPoint(false);
		}

		private void UpdateActionButtonInfo(bool isCountChange = false) {
			bool isEvent; bool exsitEventInGuding;
			// The same story count and event flags go to the station controller and to the menu
			// panel. Each receives them only if it exists.
			int unReadStoryCount = QuestUIHelper.ShowStoryAndQuestConerTip(out isEvent, out exsitEventInGuding);
			if (PlayerCtx != null && m_spaceStationUICtrl != null) {
				m_spaceStationUICtrl.UpdateActionButtonInfo(isEvent, exsitEventInGuding, unReadStoryCount);
			}
			if (m_menuPanelUITask != null)
			{
				m_menuPanelUITask.UpdateActionPlanButtonUI(isEvent, exsitEventInGuding, unReadStoryCount);
			}
		}

		/// <summary>
		/// Scans the headquarters NPC talkers and stops early once both an acceptable and a
		/// completable quest are found. Without a context the list stays empty and both states are
		/// false.
		/// </summary>
		private void UpdateBGTaskHeadQuarterQuestState() {
			if (m_spaceStationBGTask == null) {
				return;
			}
			ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			var npcInHeadQuarter = new List<LBNpcTalkerBase>();
			ctx?.GetLBStationContext().GetNpcTalkerInRoom(SpaceStationRoomType.SpaceStationRoomType_HeadQuarter, npcInHeadQuarter);
			bool has2Accept = false;
			bool has2Complete = false;
			foreach (var npc in npcInHeadQuarter) {
				if (npc.HasQuest2Accept()) {
					has2Accept = true;
				}
				if (npc.HasQuest2Complete()) {
					has2Complete = true;
				}
				if (has2Accept && has2Complete) {
					break;
				}
			}
			m_spaceStationBGTask.SetHeadQuarterQuestState(has2Accept, has2Complete);
		}

		private bool ExistCrackedBoxList() {
			return PlayerCtx.GetLBCrack().GetCrackedBoxList().Count > 0;
		}

		private bool ExistCompleteProduceLine() {
			// True as soon as any production line reports that its completion has been notified.
			foreach (var productionLine in PlayerCtx.GetLBProduce().GetProductionLineList()) {
				if (productionLine.IsCompletedNotified())
				{
					return true;
				}
			}
			return false;
		}
		
		private bool ExistCompleteDelagateMission() {
			// Completed, cancelled and player-cancelled missions all count as finished ones that
			// need attention.
			return PlayerCtx.GetLBDelegateMission().GetMissionList().Find(item => {
				switch (item.GetState()) {
					case DelegateMissionState.Complete:
					case DelegateMissionState.Cancel:
					case DelegateMissionState.CancelByPlayer:
						return true;
					}
				return false;
			}) != null;
		}

		protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state) {
			return m_currPipeLineCtx.IsNeedUpdate((int)state);
		}

		protected void EnablePipelineStateMask(PipeLineStateMaskType state) {
			m_currPipeLineCtx.AddUpdateMask((int)state);
		}

		private void RegisterRecommendUIEvent() {
			m_spaceStationUICtrl.EventOnRecommendItemClicked += OnRecommendItemClick;
			m_spaceStationUICtrl.EventOnRecommendItemClose += OnRecommendItemCloseClick;
		}

		private void UnRegisteRecommendEvent() {
			m_spaceStationUICtrl.EventOnRecommendItemClicked -= OnRecommendItemClick;
			m_spaceStationUICtrl.EventOnRecommendItemClose -= OnRecommendItemCloseClick;
		}

		/// <summary>
		/// Marks the recommendation for update whenever either important mark exists. The
		/// closed-tip flags are not checked here; they are applied when the list is collected.
		/// </summary>
		private void IsNeedUpdateRecommend() {

			if (IsAnyImportantRecommendMarkInfo()) {
				m_currPipeLineCtx.AddUpdateMask((int)PipeLineStateMaskType.RecommendItemUpdate);
			}
		}
	
		/// <summary>
		/// The item store's recommend marks are refreshed before they are read. The list is then
		/// rebuilt with at most two entries, weapon first and then chip. Each entry is skipped if
		/// the player closed that tip.
		/// </summary>
		private void CollectRecommendItemDataCache() {
			var storeLogic = PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
			m_RecommendItemListEx.Clear();
			PlayerCtx.RefreshItemStoreRecommendMarkInfo();
			if (storeLogic != null) {
				var weaponRecommendMarkInfo = storeLogic.GetImportantWeaponEquipRecommendMarkInfo();
				if (weaponRecommendMarkInfo != null && !m_closedRecommendWeaponTip) {
					var fakeItem = new FakeLBStoreItem(
						weaponRecommendMarkInfo.m_itemType,
						weaponRecommendMarkInfo.m_configId,
						weaponRecommendMarkInfo.m_isBind);
					m_RecommendItemListEx.Add(fakeItem);
				}
				var chipRecommendMarkInfo = storeLogic.GetImportantChipRecommendMarkInfo();
				if (chipRecommendMarkInfo != null && !m_closedRecommendChipTip) {
					var fakeItem = new FakeLBStoreItem(
						chipRecommendMarkInfo.m_itemType,
						chipRecommendMarkInfo.m_configId,
						chipRecommendMarkInfo.m_isBind);
					m_RecommendItemListEx.Add(fakeItem);
				}
			}
		}

		private bool IsAnyImportantRecommendMarkInfo() {
			var storeLogic = PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
			if (storeLogic != null) {
				var weaponRecommendMarkInfo = storeLogic.GetImportantWeaponEquipRecommendMarkInfo();
				var chipRecommendMarkInfo = storeLogic.GetImportantChipRecommendMarkInfo();
				return weaponRecommendMarkInfo != null || chipRecommendMarkInfo != null;
			}
			return false;
		}

		/// <summary>
		/// Adds each recommended item's icon path, skipping empty paths and paths already in
		/// resList.
		/// </summary>
		private void CollectRecommendItemRes(List<string> resList) {
			foreach (var fakeStoreItem in m_RecommendItemListEx) {
				var iconRes = ClientStoreItemBaseHelper.GetItemIconResFullPath(fakeStoreItem.GetItemType(), fakeStoreItem.GetConfgId());
				if (!string.IsNullOrEmpty(iconRes) && !resList.Contains(iconRes)) {
					resList.Add(iconRes);
				} 
			}
		}

		/// <summary>
		/// Queues a one-try UI action that may start at any time and blocks global input while it
		/// waits. On start it passes the list, the closed flags and the dynamic resource cache to
		/// the controller, then ends the action at once.
		/// </summary>
		private void CreateShowRecommondItemStoreUIQuene() {
			UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem();
			item.m_priority = UIActionQueueItemPriority.RecommondItemStorePriority;
			item.m_name = RecommendItemSotreUIQueueName;
			item.m_blockGlobalUIInputForWaiting = true;
			item.m_ignoreBlockGlobalUIInputForWaitingInProcessing = true;
			item.m_cbCanStart = () => {
				return true;
			};
			item.m_onlyTryOnce = true;
			item.m_cbOnStart = () => {
				m_spaceStationUICtrl.UpdateRecommendItem(
				m_RecommendItemListEx,
				m_closedRecommendWeaponTip,
				m_closedRecommendChipTip,
				m_dynamicResCacheDict);
				item.OnEnd();
			};
			UIManager.Instance.RegisterUIAction(item);
		}

		/// <summary>
		/// A chip opens the character screen, and a weapon or equip opens the hangar. Either one
		/// sets its closed flag, so the next collection leaves that kind out. Any other item type
		/// is only hidden.
		/// </summary>
		private void OnRecommendItemClick(FakeLBStoreItem fakeItem) {
			
			if (fakeItem.GetItemType() == StoreItemType.StoreItemType_Chip) {
				OnCharacterButtonClickImp(null);
				m_closedRecommendChipTip = true;
			}
			else if (fakeItem.GetItemType() == StoreItemType.StoreItemType_Weapon ||
					 fakeItem.GetItemType() == StoreItemType.StoreItemType_Equip) {
				OnHangarButtonClickImp(null);
				m_closedRecommendWeaponTip = true;
			}
			m_spaceStationUICtrl.HidRecommendItem(fakeItem);
		}
	}
}
