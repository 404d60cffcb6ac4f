/*
 * Runs as a background UI task with no layers or controllers of its own. It listens to
 * player-context, SDK and resource events and turns them into tips, chat lines, message boxes,
 * queued UI actions and task starts. OnStart subscribes everything through RegisterEvent and the
 * per-area Register methods, and OnStop removes the same handlers and stops any open captain
 * level-up report. Each tick first checks whether a pending solar-system teleport wait has ended,
 * then measures the time since the last server heartbeat and starts a session relogin when that
 * time reaches the timeout. The heartbeat, pause and network-block timestamps use
 * DateTime.MinValue to mean "not set", and the teleport end time uses float.MaxValue the same way.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.Runtime.SolarSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class BGWatchingUITask : UITaskBase
	{
		/// <summary>
		/// Same text as the literal that UploadClientLogFile passes to FindUITaskWithName to locate
		/// the running instance.
		/// </summary>
		public const string TaskName = "BGWatchingUITask";
		/// <summary>
		/// Name of the only mode, registered in InitlizeBeforeManagerStartIt with no sub entries.
		/// </summary>
		public static string BGWatchingUITask_Default = "BGWatchingUITask_Default";
		/// <summary>
		/// Set while a log upload coroutine is in flight, so UploadClientLogFile ignores repeated
		/// requests until the upload callback clears it.
		/// </summary>
		private bool m_isUploadingClientLog;
		/// <summary>
		/// Both descriptor arrays are empty, so the task builds no layer and no UI controller of
		/// its own.
		/// </summary>
		private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[0];
		private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[0];
		/// <summary>
		/// Mirror of the last application-pause event; while it is true, the heartbeat check is
		/// skipped entirely.
		/// </summary>
		private bool m_isApplicationPause;
		/// <summary>
		/// Time the app was last paused. Tick4ServerHeartBeat adds the paused span to the heartbeat
		/// time and then resets this to MinValue.
		/// </summary>
		private DateTime m_applicationPauseTime;
		/// <summary>
		/// Time the client started blocking its network; MinValue when no block is being timed.
		/// </summary>
		private DateTime m_startBlockClientTime;
		/// <summary>
		/// Time of the last server heartbeat notification, possibly shifted forward to cover pauses
		/// and network blocks. MinValue turns the timeout check off until something sets it again.
		/// </summary>
		private DateTime m_lastServerHeartNtfTime;
		/// <summary>
		/// The report task most recently started; it decides whether the next level-up can show at
		/// once or must wait in the queue.
		/// </summary>
		private CaptainLevelUpReportUITask m_captainLevelUpUITask;
		/// <summary>
		/// Level-ups that arrived while a report was on screen; one is shown per background click.
		/// </summary>
		private Queue<CaptainLevelUpInfo> m_captainLevelUpInfoQueue;
		/// <summary>
		/// Static, so it is shared by all instances: config ID of the cutscene whose queued action
		/// has started, reset to 0 when that action ends.
		/// </summary>
		private static int m_currentPlayingCutscene;
		/// <summary>
		/// Time.time at which the teleport wait ends and the solar system task is started;
		/// float.MaxValue means no wait is pending.
		/// </summary>
		private float m_teleportLoopMaintainPeriodEndTime;
		/// <summary>
		/// Effect of the announced teleport, cast to int, or -1 when none has been announced since
		/// the last space entry.
		/// </summary>
		private int m_teleportEffectType;
		private ProjectXPlayerContext PlayerCtx
		{
			get
			{
				// The as-cast yields null when the game's player context is not a
				// ProjectXPlayerContext. That is why UnregisterEvent, the heartbeat tick and the
				// solar-system registration test it for null.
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
		public BGWatchingUITask(string name) : base(name)
		{
			// All three timestamps start at MinValue, so no heartbeat, pause or block is tracked
			// until OnStart seeds the heartbeat time.
			this.m_applicationPauseTime = DateTime.MinValue;
			this.m_startBlockClientTime = DateTime.MinValue;
			this.m_lastServerHeartNtfTime = DateTime.MinValue;
			this.m_captainLevelUpInfoQueue = new Queue<CaptainLevelUpInfo>();
			// float.MaxValue keeps Tick4SolarSystemTeleport idle until a teleport sets a real end
			// time.
			this.m_teleportLoopMaintainPeriodEndTime = 3.40282347E+38f;
			// -1 marks that no teleport effect has been announced yet.
			this.m_teleportEffectType = -1;
		}
		protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
		{
			// Removal in OnStop and UnregisterEvent uses a freshly built delegate. This works
			// because delegates compare equal when their target and method match.
			PDSDK.Instance.eventSwitchUserSuccessCallback += new Action(this.OnSwitchUserSuccessCallback);
			// RegisterEvent dereferences PlayerCtx without a null check, so the player context
			// must already be a ProjectXPlayerContext when the task starts.
			this.RegisterEvent();
			// Seeding the heartbeat time here starts the timeout window at task start. Otherwise
			// the check would stay off until the first heartbeat or station exit.
			this.m_lastServerHeartNtfTime = Timer.m_currTime;
			return base.OnStart(intent, onPipelineEnd);
		}
		protected override void OnStop()
		{
			PDSDK.Instance.eventSwitchUserSuccessCallback -= new Action(this.OnSwitchUserSuccessCallback);
			this.UnregisterEvent();
			// The click handler is detached before the report is stopped. Because that handler is
			// what dequeues further level-ups, none are started from it once this task has
			// stopped.
			if (this.m_captainLevelUpUITask != null)
			{
				this.m_captainLevelUpUITask.EventOnBGButtonClick -= new Action(this.OnCaptainLevelUpUIBGButtonClick);
				this.m_captainLevelUpUITask.Stop();
			}
			base.OnStop();
		}
		protected override void OnTick()
		{
			// Teleport handling runs before the heartbeat check on every tick.
			base.OnTick();
			this.Tick4SolarSystemTeleport();
			this.Tick4ServerHeartBeat();
		}
		protected override void UpdateView()
		{
		}
		public override void InitlizeBeforeManagerStartIt()
		{
			base.InitlizeBeforeManagerStartIt();
			this.RegisterModesDefine(BGWatchingUITask.BGWatchingUITask_Default, new string[0]);
		}
		protected override void CheckLayerDescArray(List<UITaskBase.LayerDesc> layerDescArray)
		{
		}
		/// <summary>
		/// Static entry point. It finds the running instance by name and starts GameManager's
		/// upload coroutine on that instance's coroutine helper. It does nothing when no such task
		/// exists, and it returns early while a previous upload is still in flight.
		/// </summary>
		public static void UploadClientLogFile(string bugDesc = "")
		{
			BGWatchingUITask bGWatchingUITask = UIManager.Instance.FindUITaskWithName("BGWatchingUITask", true) as BGWatchingUITask;
			if (bGWatchingUITask != null)
			{
				if (bGWatchingUITask.m_isUploadingClientLog)
				{
					return;
				}
				Debug.Log("开始上传日志");
				// The flag is set before the coroutine starts and is cleared only in the
				// completion callback, which also logs the result.
				bGWatchingUITask.m_isUploadingClientLog = true;
				bGWatchingUITask.m_corutineHelper.StartCorutine(GameManager.Instance.UploadClientLogFile(delegate(bool ret)
				{
					Debug.Log(new object[]
					{
						"上传日志结束",
						ret
					});
					bGWatchingUITask.m_isUploadingClientLog = false;
				}, bugDesc));
			}
		}
		/// <summary>
		/// Subscribes the general handlers first, then each area group, with the solar-system group
		/// last. Multicast delegates run in subscription order, so on a space-entry notification
		/// OnSpaceEnterNtf4ServerHeartBeat runs before OnSpaceEnterNtf.
		/// </summary>
		protected void RegisterEvent()
		{
			this.PlayerCtx.GetLBFunctionOpenState().EventOnFuctionStateOpen += new Action<SystemFuncType>(this.OnFunctionOpenStateUpdate);
			this.PlayerCtx.EventOnServerDisconnectNtf += new Action<int>(this.OnServerDisconnectNtf);
			this.PlayerCtx.EventOnSpaceEnterNtf += new Action<bool>(this.OnSpaceEnterNtf4ServerHeartBeat);
			this.PlayerCtx.EventOnSpaceStationEnterNtf += new Action<SpaceStationEnterNtf>(this.OnSpaceStationEnterNtf);
			this.PlayerCtx.EventServerHeartBeatNtf += new Action(this.OnServerHeartBeatNtf);
			this.PlayerCtx.EventOnApplicationPause += new Action<bool>(this.OnApplicationClientPause);
			this.PlayerCtx.GetLBUserSetting().EventOnGraphicQualityLevelChanged += new Action(this.OnGraphicQualityLevelChange);
			ResourceManager.Instance.EventOnBundleDataVersionMisMatch += new Action(this.OnBundleDataVersionMisMatch);
			this.PlayerCtx.EventOnSolarSystemTransferPrepareStartNtf += new Action(this.OnSolarSystemTransferPrepareStartNtf);
			this.RegisterCaptainEvent();
			this.RegisterCharacterEvent();
			this.RegisterCrackEvent();
			this.RegisterGuildEvent();
			this.RegisterProduceEvent();
			this.RegisterQuestAndSignalEvent();
			this.RegisterShipHangarEvent();
			this.RegisterTeamEvent();
			this.RegisterTechEvent();
			this.RegisterSolarSystemEvent();
		}
		/// <summary>
		/// Undoes RegisterEvent. Player-context handlers are removed only while the context is
		/// available, but the resource-manager handler is removed either way.
		/// </summary>
		protected void UnregisterEvent()
		{
			if (this.PlayerCtx != null)
			{
				this.PlayerCtx.GetLBFunctionOpenState().EventOnFuctionStateOpen -= new Action<SystemFuncType>(this.OnFunctionOpenStateUpdate);
				this.PlayerCtx.GetLBUserSetting().EventOnGraphicQualityLevelChanged -= new Action(this.OnGraphicQualityLevelChange);
				this.PlayerCtx.EventOnSpaceEnterNtf -= new Action<bool>(this.OnSpaceEnterNtf4ServerHeartBeat);
				this.PlayerCtx.EventOnSpaceStationEnterNtf -= new Action<SpaceStationEnterNtf>(this.OnSpaceStationEnterNtf);
				this.PlayerCtx.EventOnServerDisconnectNtf -= new Action<int>(this.OnServerDisconnectNtf);
				this.PlayerCtx.EventServerHeartBeatNtf -= new Action(this.OnServerHeartBeatNtf);
				this.PlayerCtx.EventOnApplicationPause -= new Action<bool>(this.OnApplicationClientPause);
				this.PlayerCtx.EventOnSolarSystemTransferPrepareStartNtf -= new Action(this.OnSolarSystemTransferPrepareStartNtf);
				this.UnregisterCaptainEvent();
				this.UnregisterCharacterEvent();
				this.UnregisterCrackEvent();
				this.UnregisterGuildEvent();
				this.UnregisterProduceEvent();
				this.UnregisterQuestAndSignalEvent();
				this.UnregisterShipHangarEvent();
				this.UnregisterTeamEvent();
				this.UnregisterTechEvent();
				this.UnregisterSolarSystemEvent();
			}
			ResourceManager.Instance.EventOnBundleDataVersionMisMatch -= new Action(this.OnBundleDataVersionMisMatch);
		}
		/// <summary>
		/// Picks the message by error code: -2 selects the same-account-login text, -5 the
		/// ban-shutdown text, -101 the solar-system-full text, and any other code the generic
		/// disconnect text. It then sends the game back to login and shows the message in a box
		/// with no callback.
		/// </summary>
		private void OnServerDisconnectNtf(int errCode)
		{
			Debug.Log(string.Format("BGWatchingUITask OnServerDisconnectNtf errCode: {0}", errCode));
			string inStringTableWithId;
			if (errCode == -2)
			{
				inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DisconnectedBySameAccountLogin, new object[0]);
			}
			else
			{
				if (errCode == -5)
				{
					inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GameServerShutdownContextReasonBan, new object[0]);
				}
				else
				{
					if (errCode == -101)
					{
						inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_EnterWorldErrorSolarSystemFull, new object[0]);
					}
					else
					{
						inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DisconnectedByServer, new object[0]);
					}
				}
			}
			GameManager.Instance.Return2Login(true, true);
			MsgBoxUITask.ShowMsgBox(inStringTableWithId, false, null);
		}
		private void OnGraphicQualityLevelChange()
		{
			// Applies the level from user settings to the graphics. It then stores that level as
			// an int under the "GraphicQualityLevel" player preference.
			LogicBlockUserSettingClient.GraphicQualityLevel graphicQualityLevel = this.PlayerCtx.GetLBUserSetting().GetGraphicQualityLevel();
			GraphicSettingHelper.SetGraphicSettingLevel(graphicQualityLevel);
			PlayerPrefs.SetInt("GraphicQualityLevel", (int)graphicQualityLevel);
		}
		/// <summary>
		/// Shows the function's lock-tip text only when its config exists and has a non-empty
		/// LockTipsKey; otherwise the event is ignored.
		/// </summary>
		private void OnFunctionOpenStateUpdate(SystemFuncType fucType)
		{
			ConfigDataSystemFuncTypeInfo configDataSystemFuncTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSystemFuncTypeInfo((int)fucType);
			if (configDataSystemFuncTypeInfo != null && !string.IsNullOrEmpty(configDataSystemFuncTypeInfo.LockTipsKey))
			{
				TipWindowExUITask.ShowTipWindowEx(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataSystemFuncTypeInfo.LockTipsKey), TipWindowExUITask.PromptType.Normal);
			}
		}
		private void OnSwitchUserSuccessCallback()
		{
			Debug.Log("BGWatchingUITask OnSwitchUserSuccessCallback() ");
			// Returns to login with a first argument of false, unlike the server-disconnect path,
			// which passes true.
			GameManager.Instance.Return2Login(false, true);
		}
		private void OnBundleDataVersionMisMatch()
		{
			string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BundleVersionMisMatch, new object[0]);
			// Top-layer box whose callback quits the application.
			TopLayerMsgBoxUITask.ShowMsgBox(inStringTableWithId, false, new Action(Application.Quit));
		}
		private void OnSolarSystemTransferPrepareStartNtf()
		{
			SolarSystemTransferUITask.StartSolarSystemTransferUITask();
		}
		private void OnServerHeartBeatNtf()
		{
			// Any heartbeat re-arms the timeout check, even after a station entry or a timeout has
			// cleared it.
			this.m_lastServerHeartNtfTime = Timer.m_currTime;
		}
		private void OnSpaceStationEnterNtf(SpaceStationEnterNtf msg)
		{
			// Inside a station the heartbeat check is turned off by clearing the time. It resumes
			// when the player leaves the station into space or when a heartbeat arrives.
			this.m_lastServerHeartNtfTime = DateTime.MinValue;
			Debug.Log("[HeartBeat]BGWatchingUITask::OnSpaceStationEnterNtf Reset m_lastServerHeartNtfTime = MinValue");
		}
		private void OnSpaceEnterNtf4ServerHeartBeat(bool isLeaveStation)
		{
			// Only leaving a station re-arms the heartbeat here; other space entries keep whatever
			// time is stored.
			if (isLeaveStation)
			{
				this.m_lastServerHeartNtfTime = Timer.m_currTime;
				Debug.Log("[HeartBeat]BGWatchingUITask::OnSpaceEnterNtf4ServerHeartBeat Set m_lastServerHeartNtfTime: " + this.m_lastServerHeartNtfTime);
			}
		}
		private void OnApplicationClientPause(bool isPause)
		{
			Debug.Log("[HeartBeat]BGWatchingUITask::OnApplicationClientPause");
			this.m_isApplicationPause = isPause;
			// The pause time is recorded only on pause. On resume it stays set, so the next
			// heartbeat tick can add the paused span and then clear it.
			if (isPause)
			{
				this.m_applicationPauseTime = Timer.m_currTime;
			}
		}
		/// <summary>
		/// Heartbeat watchdog. It skips the check while the pipeline is missing or initialising,
		/// while the player is not in space, while the app is paused, or while the heartbeat time
		/// is cleared. Time spent in a network block or an app pause is added to the heartbeat time
		/// so it does not count toward the timeout.
		/// </summary>
		private void Tick4ServerHeartBeat()
		{
			if (this.m_currPipeLineCtx == null || this.m_currPipeLineCtx.m_isInitPipeLine)
			{
				return;
			}
			if (this.PlayerCtx == null || !this.PlayerCtx.GetLBCharacter().IsInSpace())
			{
				return;
			}
			if (this.m_isApplicationPause)
			{
				return;
			}
			if (this.m_lastServerHeartNtfTime == DateTime.MinValue)
			{
				return;
			}
			// While the client blocks its network, only the block start is recorded, and only
			// once; the timeout is not evaluated.
			if (this.PlayerCtx.IsBlockNetworkClient())
			{
				if (this.m_startBlockClientTime == DateTime.MinValue)
				{
					Debug.Log("[HeartBeat]BGWatchingUITask::BlockNetwork Start");
					this.m_startBlockClientTime = Timer.m_currTime;
				}
				return;
			}
			// Example: heartbeat at 10:00:00 and a block from 10:00:20 to 10:00:50. The heartbeat
			// time moves 30 s forward to 10:00:30, so at 10:01:00 the elapsed time is exactly 30 s
			// and the timeout fires.
			if (this.m_startBlockClientTime != DateTime.MinValue)
			{
				this.m_lastServerHeartNtfTime += Timer.m_currTime.Subtract(this.m_startBlockClientTime);
				this.m_startBlockClientTime = DateTime.MinValue;
				Debug.Log("[HeartBeat]BGWatchingUITask::ServerHeartBeat Time Modify(By Network Block) To: " + this.m_lastServerHeartNtfTime);
			}
			// Example: heartbeat at 10:00:00, paused at 10:00:05, first tick after resume at
			// 10:02:05. The heartbeat time becomes 10:02:00, so only 5 s count as elapsed.
			if (this.m_applicationPauseTime != DateTime.MinValue)
			{
				this.m_lastServerHeartNtfTime += Timer.m_currTime.Subtract(this.m_applicationPauseTime);
				this.m_applicationPauseTime = DateTime.MinValue;
				Debug.Log("[HeartBeat]BGWatchingUITask::ServerHeartBeat Time Modify(By Application Pause) To: " + this.m_lastServerHeartNtfTime);
			}
			// If the shifts push the heartbeat time past now, it is clamped to now and checking
			// resumes on the next tick.
			if (Timer.m_currTime < this.m_lastServerHeartNtfTime)
			{
				this.m_lastServerHeartNtfTime = Timer.m_currTime;
				return;
			}
			TimeSpan timeSpan = Timer.m_currTime.Subtract(this.m_lastServerHeartNtfTime);
			double totalSeconds = timeSpan.TotalSeconds;
			// The comparison uses >=, so a gap of exactly the timeout counts as expired.
			if (totalSeconds >= this.GetServerHeartTimeOutTime())
			{
				Debug.LogError("[HeartBeat]BGWatchingUITask::ServerHeartBeatNtf TimeOut(单位: s) - " + totalSeconds);
				// Clearing the time makes the timeout fire once. Checking stays off until a
				// heartbeat or a station exit sets the time again.
				this.m_lastServerHeartNtfTime = DateTime.MinValue;
				UITaskBase uITaskBase = UIManager.Instance.FindUITaskWithName("ReloginUITask", true);
				// No second relogin is started when a relogin task is already running.
				if (uITaskBase != null && uITaskBase.State == Task.TaskState.Running)
				{
					Debug.Log("[HeartBeat]BGWatchingUITask::ServerHeartBeat TimeOut, Start Relogin, but Relogin Areadly Start");
					return;
				}
				// Starts the relogin task in its WaitForReloginConfirm mode; a null result is only
				// logged.
				ReloginBySessionUIIntent reloginBySessionUIIntent = new ReloginBySessionUIIntent("ReloginUITask", null, "WaitForReloginConfirm");
				UITaskBase uITaskBase2 = UIManager.Instance.StartUITask(reloginBySessionUIIntent, false, false, null, null);
				if (uITaskBase2 == null)
				{
					Debug.LogError("[HeartBeat]BGWatchingUITask::StartUITask for ReloginUITask fail");
				}
			}
		}
		public int GetServerHeartTimeOutTime()
		{
			// Timeout in seconds, compared against TotalSeconds in Tick4ServerHeartBeat.
			return 30;
		}
		protected void RegisterCaptainEvent()
		{
			this.PlayerCtx.EventOnHiredCaptainLevelUpNtf += new ProjectXPlayerContext.CaptainLevelUpDelegate(this.OnCaptainLevelUpNtf);
			this.PlayerCtx.GetLBHiredCaptainManagement().EventAddCaptain += new Action<ulong>(this.OnNewCaptainGetNtf);
		}
		protected void UnregisterCaptainEvent()
		{
			this.PlayerCtx.EventOnHiredCaptainLevelUpNtf -= new ProjectXPlayerContext.CaptainLevelUpDelegate(this.OnCaptainLevelUpNtf);
			this.PlayerCtx.GetLBHiredCaptainManagement().EventAddCaptain -= new Action<ulong>(this.OnNewCaptainGetNtf);
		}
		/// <summary>
		/// Queues the level-up. It then shows the oldest queued entry at once when no report task
		/// exists or the last one is paused or stopped; otherwise the entry waits for a background
		/// click. The level currently stored for the captain goes into the info's earlier-level
		/// slot, and currentLevel into the new-level slot.
		/// </summary>
		private void OnCaptainLevelUpNtf(ulong captainInsId, int currentLevel, List<LBNpcCaptainFeats> preFeats, List<LBNpcCaptainFeats> newFeats, List<LBNpcCaptainFeats> upFeats)
		{
			LBStaticHiredCaptain captainByInstanceId = this.PlayerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(captainInsId);
			CaptainLevelUpInfo item = new CaptainLevelUpInfo(captainInsId, captainByInstanceId.GetLevel(), currentLevel, preFeats, newFeats, upFeats);
			this.m_captainLevelUpInfoQueue.Enqueue(item);
			if (this.m_captainLevelUpUITask == null || this.m_captainLevelUpUITask.State == Task.TaskState.Paused || this.m_captainLevelUpUITask.State == Task.TaskState.Stopped)
			{
				CaptainLevelUpInfo captainLevelUpInfo = this.m_captainLevelUpInfoQueue.Dequeue();
				// The click handler is attached only when the previous task was null or stopped;
				// in the paused case no handler is added.
				bool needRegisterBGClick = this.m_captainLevelUpUITask == null || this.m_captainLevelUpUITask.State == Task.TaskState.Stopped;
				this.m_captainLevelUpUITask = CaptainLevelUpReportUITask.StartCaptainLevelUpReportUITask(captainLevelUpInfo.m_captainInstanceId, captainLevelUpInfo.m_preLevel, captainLevelUpInfo.m_currentLevel, captainLevelUpInfo.m_preFeats, captainLevelUpInfo.m_newFeats, captainLevelUpInfo.m_upgradeFeats);
				if (needRegisterBGClick)
				{
					this.m_captainLevelUpUITask.EventOnBGButtonClick += new Action(this.OnCaptainLevelUpUIBGButtonClick);
				}
			}
		}
		/// <summary>
		/// Each background click on the report dequeues and shows the next level-up, one per click,
		/// until the queue is empty.
		/// </summary>
		private void OnCaptainLevelUpUIBGButtonClick()
		{
			if (this.m_captainLevelUpInfoQueue.Count > 0)
			{
				CaptainLevelUpInfo captainLevelUpInfo = this.m_captainLevelUpInfoQueue.Dequeue();
				this.m_captainLevelUpUITask = CaptainLevelUpReportUITask.StartCaptainLevelUpReportUITask(captainLevelUpInfo.m_captainInstanceId, captainLevelUpInfo.m_preLevel, captainLevelUpInfo.m_currentLevel, captainLevelUpInfo.m_preFeats, captainLevelUpInfo.m_newFeats, captainLevelUpInfo.m_upgradeFeats);
			}
		}
		private void OnNewCaptainGetNtf(ulong captainInsId)
		{
			CommonUIUtil.StartNewCaptainGetActionQueue(captainInsId);
		}
		protected void RegisterCharacterEvent()
		{
			this.PlayerCtx.GetLBCharacter().EventOnLevelUp += new Action<int>(this.OnCommanderLevelUp);
			this.PlayerCtx.GetLBCharacter().EventOnLevelUpBalance += new Action<int, int>(this.OnCommanderLevelUpBanlance);
			this.PlayerCtx.GetLBCharacter().EventOnPrepareAddCharacterExp += new Action<uint>(this.OnCommanderExpAddBanlance);
			this.PlayerCtx.EventOnKillRecordInfoNtf += new Action<KillRecordInfo>(this.OnKillRecordInfoNtf);
			this.PlayerCtx.EventOnPlayerCurrencyInfoNtf += new Action<PlayerCurrencyInfoNtf>(this.OnPlayerCurrencyInfoNtf);
			this.PlayerCtx.EventOnDrivingLicenseUpgradeNtf += new Action<int, int>(this.OnDrivingLicenseUpgrade);
		}
		protected void UnregisterCharacterEvent()
		{
			this.PlayerCtx.GetLBCharacter().EventOnLevelUp -= new Action<int>(this.OnCommanderLevelUp);
			this.PlayerCtx.GetLBCharacter().EventOnLevelUpBalance -= new Action<int, int>(this.OnCommanderLevelUpBanlance);
			this.PlayerCtx.GetLBCharacter().EventOnPrepareAddCharacterExp -= new Action<uint>(this.OnCommanderExpAddBanlance);
			this.PlayerCtx.EventOnKillRecordInfoNtf -= new Action<KillRecordInfo>(this.OnKillRecordInfoNtf);
			this.PlayerCtx.EventOnPlayerCurrencyInfoNtf -= new Action<PlayerCurrencyInfoNtf>(this.OnPlayerCurrencyInfoNtf);
			this.PlayerCtx.EventOnDrivingLicenseUpgradeNtf -= new Action<int, int>(this.OnDrivingLicenseUpgrade);
		}
		protected void OnCommanderLevelUp(int lv)
		{
			// Role data is sent to the SDK on level-up only when the login setting says the SDK is
			// used.
			if (GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK)
			{
				PDSDK.Instance.doSetExtData(SDKHelper.PDSDKGameRoleJsonString, "RoleLevelUp");
				Debug.Log(string.Format("PDSDK.Instance.doSetExtData(SDKHelper.PDSDKGameRoleJsonString, RoleLevelUp): {0}", SDKHelper.PDSDKGameRoleJsonString));
			}
		}
		/// <summary>
		/// Registers the commander level-up effect as a queued UI action. It also shows a tip for
		/// every character chip slot whose unlock level falls in the range (preLv, currLv].
		/// </summary>
		protected void OnCommanderLevelUpBanlance(int preLv, int currLv)
		{
			// Captured by both callbacks. It is set in the start callback and read in the end
			// callback, so input is re-enabled only if it was disabled.
			bool isBlockUI = false;
			UIManager.UIActionQueueItem uIActionQueueItem = new UIManager.UIActionQueueItem();
			uIActionQueueItem.m_priority = UIActionQueueItemPriority.CharacterLevelUpPriorty;
			uIActionQueueItem.m_processTimeOut = 3500;
			uIActionQueueItem.m_cbCanStart = (() => true);
			uIActionQueueItem.m_cbOnEnd = delegate
			{
				if (isBlockUI)
				{
					UIManager.Instance.GlobalUIInputEnable("CommanderLevelUp", true);
				}
				// After the effect, input is blocked for 10 more ticks whatever isBlockUI was.
				UIManager.Instance.GlobalUIInputBlockForTicks(10);
				Debug.LogWarning("[弹出窗口]-统帅升级特效结束, Ticks: " + Timer.m_currTick);
			};
			uIActionQueueItem.m_cbOnStart = delegate
			{
				Debug.LogWarning("[弹出窗口]-统帅升级特效开始, Ticks: " + Timer.m_currTick);
				UITaskBase uITaskBase = UIManager.Instance.FindUITaskWithName("SpaceStationUITask", true);
				// Input is locked under the "CommanderLevelUp" name only while the space station
				// UI is running.
				isBlockUI = (uITaskBase != null && uITaskBase.State == Task.TaskState.Running);
				if (isBlockUI)
				{
					UIManager.Instance.GlobalUIInputEnable("CommanderLevelUp", false);
				}
				CommanderLevelUpTipsUITask.ShowCommanderLevelUpTips(preLv, currLv);
				PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_PlayerLevelUpAudioResFullPath, null, 1f);
			};
			UIManager.Instance.RegisterUIAction(uIActionQueueItem);
			int unlockLevel = 0;
			// Unlock levels are running sums of DependLevel in the loader's enumeration order.
			// Example: DependLevel 5, 5, 10 gives 5, 10, 20. Going from level 8 to 12 passes only
			// 10, so one tip shows; going from 4 to 20 shows three.
			foreach (KeyValuePair<int, ConfigDataCharChipSlotInfo> current in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataCharChipSlotInfo())
			{
				unlockLevel += current.Value.DependLevel;
				if (unlockLevel > preLv && unlockLevel <= currLv)
				{
					TipWindowExUITask.ShowTipWindowEx(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Unlock_CharacterSlot, new object[0]), TipWindowExUITask.PromptType.Normal);
				}
			}
		}
		protected void OnCommanderExpAddBanlance(uint addExp)
		{
			string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MsgAnnouncement_ExpressReceive, new object[0]);
			// The added amount fills the template, and the same text goes to the system chat
			// channel and to a tip.
			string msg = string.Format(inStringTableWithId, addExp);
			ChatUIHelper.AddMsgToChat(msg, ChatChannel.Sys);
			TipWindowUITask.ShowTipWindow(msg);
		}
		/// <summary>
		/// A win by this player increments the destroyed-ship count, and any other record marks the
		/// be-killed record unread. A loss by this player adds a system chat line naming the winner
		/// and the winner's ship. The kill-record unread flag is set only if its red point is not
		/// already showing and the kill record UI is not running.
		/// </summary>
		private void OnKillRecordInfoNtf(KillRecordInfo killRecord)
		{
			if (killRecord.m_winnerInfo.m_playerGameUserId == this.PlayerCtx.m_gameUserId)
			{
				LogicBlockSailReportClient lBSailReport = this.PlayerCtx.GetLBSailReport();
				lBSailReport.AddDestroyShipCount();
			}
			else
			{
				CharacterRedPointHelpher.SetBeKilledRecordUnReadState(true);
			}
			if (killRecord.m_losserInfo.m_playerGameUserId == this.PlayerCtx.m_gameUserId)
			{
				string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MsgAnnouncement_Dead, new object[0]);
				string msg = string.Format(inStringTableWithId, CharacterUIHelper.GetPlayerFullName(killRecord.m_winnerInfo.m_playerName, killRecord.m_winnerInfo.m_guildCodeName), StoreItemUIHelper.GetShipFullTypeName(killRecord.m_winnerInfo.m_shipId));
				ChatUIHelper.AddMsgToChat(msg, ChatChannel.Sys);
			}
			if (CharacterRedPointHelpher.ShowKillRecordRedPoint())
			{
				return;
			}
			UITaskBase uITaskBase = UIManager.Instance.FindUITaskWithName("CharacterKillRecordUITask", true);
			if (uITaskBase != null && uITaskBase.State == Task.TaskState.Running)
			{
				return;
			}
			CharacterRedPointHelpher.SetKillRecordUnReadState(true);
		}
		private void OnPlayerCurrencyInfoNtf(PlayerCurrencyInfoNtf ntf)
		{
			// Shows a tip only for currency type 12 with a positive change; the text is the
			// currency name, two spaces, then the amount.
			if (ntf.UpdateInfo != null && ntf.UpdateInfo.CurrencyType == 12 && ntf.UpdateInfo.ChangeValue > 0L)
			{
				TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_PickDropBoxItemSuccess, new object[]
				{
					string.Format("{0}  {1}", StringFormatUtil.GetCurrencyTypeName(CurrencyType.CurrencyType_GuildGala), ntf.UpdateInfo.ChangeValue)
				});
			}
		}
		private void OnDrivingLicenseUpgrade(int id, int level)
		{
			ConfigDataDrivingLicenseInfo configDataDrivingLicenseInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDrivingLicenseInfo(id);
			// A missing license config means no tip is shown.
			if (configDataDrivingLicenseInfo != null)
			{
				TipWindowExUITask.ShowTipWindowEx(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DrivingLicenseUpgrade, new object[]
				{
					ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataDrivingLicenseInfo.NameStrKey),
					level
				}), TipWindowExUITask.PromptType.Normal);
			}
		}
		protected void RegisterCrackEvent()
		{
			this.PlayerCtx.EventOnCrackCompleteNtf += new Action<int>(this.OnCrackCompleteNtf);
		}
		protected void UnregisterCrackEvent()
		{
			this.PlayerCtx.EventOnCrackCompleteNtf -= new Action<int>(this.OnCrackCompleteNtf);
		}
		private void OnCrackCompleteNtf(int index)
		{
			// The index refers to the item store. A missing item is logged as an error and no tip
			// is shown.
			LBStoreItem itemByIndex = this.PlayerCtx.GetLBItemStore().GetItemByIndex(index);
			if (itemByIndex == null)
			{
				Debug.LogError("CrackBox is not exist in store by index：" + index);
				return;
			}
			string stringInDefaultStringTable = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(itemByIndex as ILBStoreItemClient));
			string msg = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BaseDecipheringTaskHasBeenCompleted, new object[0]), stringInDefaultStringTable);
			TipWindowExUITask.ShowTipWindowEx(msg, TipWindowExUITask.PromptType.Normal);
			Debug.Log(string.Format("<color=red>{0}</color>", msg));
		}
		protected void RegisterGuildEvent()
		{
			this.PlayerCtx.EventOnGuildFleetKickOutNtf += new Action<GuildFleetKickOutNtf>(this.OnGuildFleetKickOutNtf);
			this.PlayerCtx.GetLBGuild().EventOnGuildFleetDismissed += new Action<string, int>(this.OnGuildFleetDismissed);
			this.PlayerCtx.GetLBGuild().EventOnSelfFleetPositionChanged += new Action<List<FleetPosition>, List<FleetPosition>>(this.OnSelfFleetPositionChanged);
			this.PlayerCtx.EventOnGuildChatNtf += new Action<ChatInfo, ChatExtraOutputLocationType>(this.OnGuildChatNtf);
			this.PlayerCtx.EventOnTipsWindowExNtf += new Action<TipsWindowExNtf>(this.OnTipsWindowExNtf);
		}
		protected void UnregisterGuildEvent()
		{
			this.PlayerCtx.EventOnGuildFleetKickOutNtf -= new Action<GuildFleetKickOutNtf>(this.OnGuildFleetKickOutNtf);
			this.PlayerCtx.GetLBGuild().EventOnGuildFleetDismissed -= new Action<string, int>(this.OnGuildFleetDismissed);
			this.PlayerCtx.GetLBGuild().EventOnSelfFleetPositionChanged -= new Action<List<FleetPosition>, List<FleetPosition>>(this.OnSelfFleetPositionChanged);
			this.PlayerCtx.EventOnGuildChatNtf -= new Action<ChatInfo, ChatExtraOutputLocationType>(this.OnGuildChatNtf);
			this.PlayerCtx.EventOnTipsWindowExNtf -= new Action<TipsWindowExNtf>(this.OnTipsWindowExNtf);
		}
		private void OnGuildFleetKickOutNtf(GuildFleetKickOutNtf ntf)
		{
			// The tip appears only when the kicked user is this player.
			if (ntf.GameUserId == this.PlayerCtx.m_gameUserId)
			{
				TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFleet_BeKickedOut, new object[0]);
			}
		}
		private void OnGuildFleetDismissed(string fleetCustomName, int fleetSeqId)
		{
			TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleet_SelfFleetDismissed, new object[0]), GuildUIHelper.GetGuildFleetName(fleetCustomName, fleetSeqId)));
		}
		/// <summary>
		/// Appointment and retirement tips are separate. Each is shown only when its list has
		/// entries, with the positions joined by a space.
		/// </summary>
		private void OnSelfFleetPositionChanged(List<FleetPosition> newPositions, List<FleetPosition> oldPositions)
		{
			if (newPositions.Count > 0)
			{
				TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleet_BeAppointed, new object[0]), GuildUIHelper.GetFleetMemberPositionStr(newPositions, " ")));
			}
			if (oldPositions.Count > 0)
			{
				TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleet_BeRetired, new object[0]), GuildUIHelper.GetFleetMemberPositionStr(oldPositions, " ")));
			}
		}
		private void OnGuildChatNtf(ChatInfo chatInfo, ChatExtraOutputLocationType extraOutputType)
		{
			ChatContentText chatContentText = chatInfo as ChatContentText;
			if (chatContentText == null)
			{
				return;
			}
		}
		/// <summary>
		/// Ignores notifications that carry no params. Otherwise it converts each param in order
		/// and fills the configured message template using its declared param types.
		/// </summary>
		private void OnTipsWindowExNtf(TipsWindowExNtf tipsWindowExNtf)
		{
			if (tipsWindowExNtf.FormatStrParamList == null || tipsWindowExNtf.FormatStrParamList.Count == 0)
			{
				return;
			}
			ConfigDataSystemMessage configDataSystemMessage = ConfigDataHelper.ConfigDataLoader.GetConfigDataSystemMessage(tipsWindowExNtf.Id);
			string stringInDefaultStringTable = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataSystemMessage.ContentStrKey);
			List<FormatStringParamInfo> paramInfoList = new List<FormatStringParamInfo>();
			for (int i = 0; i < tipsWindowExNtf.FormatStrParamList.Count; i++)
			{
				paramInfoList.Add(CommonLogicUtil.Convert2FormatStringParamInfo(tipsWindowExNtf.FormatStrParamList[i]));
			}
			string msg = StringFormatUtil.ParseFormatString(stringInDefaultStringTable, configDataSystemMessage.FormatStringParamTypeList, paramInfoList);
			TipWindowExUITask.ShowTipWindowEx(msg, TipWindowExUITask.PromptType.Normal);
		}
		/// <summary>
		/// Subscribes to promoting-pay success. If a promoting goods id is already pending, it
		/// first requests the recharge goods list and handles the pending id only when that request
		/// succeeds.
		/// </summary>
		private void RegisterIosPromotingPayEvent()
		{
			PDSDK.Instance.m_eventOnSDKPromotingPaySuccess += new Action<string>(this.OnSDKPromotingPlaySuccess);
			if (PDSDK.Instance.m_promotingPayGoodsRegisterId != string.Empty)
			{
				LogicBlockClientSdkInterface lBSdkInterface = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSdkInterface();
				lBSdkInterface.RequestSdkRechargeGoodsInfoList(delegate(bool ret)
				{
					if (ret)
					{
						this.OnSDKPromotingPlaySuccess(PDSDK.Instance.m_promotingPayGoodsRegisterId);
					}
				});
			}
		}
		private void UnregisterIosPromotingPayEvent()
		{
			PDSDK.Instance.m_eventOnSDKPromotingPaySuccess -= new Action<string>(this.OnSDKPromotingPlaySuccess);
		}
		private void OnSDKPromotingPlaySuccess(string goodsRegisterId)
		{
			// Clearing the pending id first stops a later RegisterIosPromotingPayEvent from
			// handling the same goods again.
			PDSDK.Instance.m_promotingPayGoodsRegisterId = string.Empty;
			IosPromotingPurchaseTask iosPromotingPurchaseTask = new IosPromotingPurchaseTask(goodsRegisterId, 1);
			iosPromotingPurchaseTask.EventOnPurchaseEnd += delegate(PurchaseRechargeGoodsResult res)
			{
				Debug.Log(string.Format("OnSDKPromotingPlaySuccess res = {0}", res));
			};
			// The purchase result is only logged.
			iosPromotingPurchaseTask.Start(null, null);
		}
		protected void RegisterProduceEvent()
		{
			this.PlayerCtx.GetLBProduce().EventOnProductionLineAdd += new Action<int>(this.OnProductionLineAdd);
			this.PlayerCtx.GetLBProduce().EventOnProductionLineComplete += new Action<LBProductionLine>(this.OnProductionLineCompleteConfirm);
		}
		protected void UnregisterProduceEvent()
		{
			this.PlayerCtx.GetLBProduce().EventOnProductionLineAdd -= new Action<int>(this.OnProductionLineAdd);
			this.PlayerCtx.GetLBProduce().EventOnProductionLineComplete -= new Action<LBProductionLine>(this.OnProductionLineCompleteConfirm);
		}
		private void OnProductionLineAdd(int count)
		{
			TipWindowExUITask.ShowTipWindowEx(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UnLock_ProduceLineSlot, new object[0]), TipWindowExUITask.PromptType.Normal);
		}
		private void OnProductionLineCompleteConfirm(LBProductionLine productionLine)
		{
			// A missing blueprint is logged and nothing is shown; otherwise the product name comes
			// from the blueprint's product type and ID.
			ConfigDataProduceBlueprintInfo configDataProduceBlueprintInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(productionLine.GetBlueprintId());
			if (configDataProduceBlueprintInfo == null)
			{
				Debug.LogError("GetConfigDataProduceBlueprintInfo ==null id=" + productionLine.GetBlueprintId());
				return;
			}
			string stringInDefaultStringTable = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(configDataProduceBlueprintInfo.ProductType, configDataProduceBlueprintInfo.ProductId));
			string msg = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_BaseProductionTaskHasBeenCompleted, new object[0]), stringInDefaultStringTable);
			TipWindowExUITask.ShowTipWindowEx(msg, TipWindowExUITask.PromptType.Normal);
			Debug.Log(string.Format("<color=red>{0}</color>", msg));
		}
		protected void RegisterQuestAndSignalEvent()
		{
			this.PlayerCtx.EventOnQuestCompleteConfirmAck += new Action<int, int, List<QuestRewardInfo>, bool>(this.OnQuestCompleteConfirmAck);
			this.PlayerCtx.EventOnChapterQuestCutsceneStartNtf += new Action<int>(this.OnChapterQuestCutsceneStartNtf);
			((LogicBlockSignalClient)this.PlayerCtx.GetLBSignal()).EventOnAddEmergencySignal += new Action<ulong>(this.OnEmergencySingalAdd);
			this.PlayerCtx.EventOnDelegateMissionInvasionComplete += new Action<ulong, PlayerSimpleInfo>(this.OnEventOnDelegateMissionInvasionComplete);
			this.PlayerCtx.EventOnDelegateMissionInvasionCancel += new Action<ulong, PlayerSimpleInfo>(this.OnDelegateMissionInvasionCancel);
		}
		protected void UnregisterQuestAndSignalEvent()
		{
			this.PlayerCtx.EventOnQuestCompleteConfirmAck -= new Action<int, int, List<QuestRewardInfo>, bool>(this.OnQuestCompleteConfirmAck);
			this.PlayerCtx.EventOnChapterQuestCutsceneStartNtf -= new Action<int>(this.OnChapterQuestCutsceneStartNtf);
			((LogicBlockSignalClient)this.PlayerCtx.GetLBSignal()).EventOnAddEmergencySignal -= new Action<ulong>(this.OnEmergencySingalAdd);
			this.PlayerCtx.EventOnDelegateMissionInvasionComplete -= new Action<ulong, PlayerSimpleInfo>(this.OnEventOnDelegateMissionInvasionComplete);
			this.PlayerCtx.EventOnDelegateMissionInvasionCancel -= new Action<ulong, PlayerSimpleInfo>(this.OnDelegateMissionInvasionCancel);
		}
		protected void OnDelegateMissionInvasionCancel(ulong signalId, PlayerSimpleInfo playerInfo)
		{
			string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TheDispatchFleetDevastatedWithdrawn, new object[0]);
			TipWindowExUITask.ShowTipWindowEx(inStringTableWithId, TipWindowExUITask.PromptType.Normal);
			Debug.Log("<color=red>派遣舰队全灭：提示文字“派遣舰队遭到重创已撤回”</color>" + inStringTableWithId);
		}
		protected void OnEventOnDelegateMissionInvasionComplete(ulong signalId, PlayerSimpleInfo playerInfo)
		{
			string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TheDispatchFleetHasReturnedToTheBase, new object[0]);
			TipWindowExUITask.ShowTipWindowEx(inStringTableWithId, TipWindowExUITask.PromptType.Normal);
			Debug.Log("<color=red>派遣任务完成；提示文字“派遣舰队已返回基地”</color>" + inStringTableWithId);
		}
		/// <summary>
		/// Handles only a successful completion (result 0). It fires the quest-finished guide, plus
		/// the free-quest guide for the four free-signal quest types. Then, if rewards exist and
		/// the player is not in space, it shows reward tips, chat lines and obtain effects.
		/// </summary>
		protected void OnQuestCompleteConfirmAck(int result, int questConfigId, List<QuestRewardInfo> rewardList, bool disableReturnNotice)
		{
			Debug.Log(string.Format("OnQuestCompleteConfirmAck questConfigId = {0}, result = {1}", questConfigId, result));
			if (result != 0)
			{
				return;
			}
			CommonUIUtil.StartUserGuideActionQueue(this, UserGuideTriggerPoint.UserGuideTriggerPoint_QuestFinished, () => true, questConfigId);
			ConfigDataQuestInfo configDataQuestInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questConfigId);
			if (configDataQuestInfo.QuestType == QuestType.QuestType_FreeSignal_Engineer || configDataQuestInfo.QuestType == QuestType.QuestType_FreeSignal_Explorer || configDataQuestInfo.QuestType == QuestType.QuestType_FreeSignal_Scientist || configDataQuestInfo.QuestType == QuestType.QuestType_FreeSignal_Soldier)
			{
				UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_FreeQuestFinished, new object[0]);
			}
			if (rewardList == null)
			{
				return;
			}
			if (this.PlayerCtx.GetLBCharacter().IsInSpace())
			{
				return;
			}
			int shipId = 0;
			foreach (QuestRewardInfo current in rewardList)
			{
				string rewardStringWithInfo = QuestUIHelper.GetRewardStringWithInfo(current);
				// Exp rewards and rewards with empty text get no tip or chat line.
				if (!string.IsNullOrEmpty(rewardStringWithInfo) && current.RewardType != QuestRewardType.QuestRewardType_Exp)
				{
					TipWindowUITask.ShowTipWindow(rewardStringWithInfo);
					ChatUIHelper.AddMsgToChat(rewardStringWithInfo, ChatChannel.Sys);
				}
				if (current.RewardType == QuestRewardType.QuestRewardType_Item || current.RewardType == QuestRewardType.QuestRewardType_BindItem)
				{
					// For an item reward with P1 equal to 4, P2 is kept as shipId. When there are
					// several, the last one wins, and StartNewShipGetActionQueue runs once after
					// the loop.
					if (current.P1 == 4)
					{
						shipId = current.P2;
					}
					ItemObtainEffectUITask.ShowItemObtainEffectUITask((StoreItemType)current.P1, current.P2, null);
				}
			}
			if (shipId != 0)
			{
				CommonUIUtil.StartNewShipGetActionQueue(shipId);
			}
		}
		/// <summary>
		/// Queues the chapter cutscene as a UI action. Without a cut config, it sends the end
		/// request at once and queues nothing.
		/// </summary>
		protected void OnChapterQuestCutsceneStartNtf(int questId)
		{
			Debug.Log("OnChapterQuestCutsceneStartNtf questConfId = " + questId.ToString());
			ConfigDataCutInfo cutInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataCutInfo(questId);
			if (cutInfo == null)
			{
				// The end request is still sent, so the chapter cutscene step is closed even when
				// there is nothing to play.
				this.PlayerCtx.SendChapterQuestCutsceneEndReq();
				Debug.LogError(new object[]
				{
					"Can`t find cutInfo by id ",
					questId
				});
				return;
			}
			string lockName = "CharacterCutScene";
			UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem
			{
				m_name = "ChapterQuestCutsceneStart",
				m_priority = UIActionQueueItemPriority.ChapterCutScenePriorty,
				m_ignoreBlockGlobalUIInputForWaitingInProcessing = true,
				m_cbCanStart = (() => true),
				m_cbOnEnd = delegate
				{
					// Runs when the queued action ends, clearing the shared cutscene ID.
					BGWatchingUITask.m_currentPlayingCutscene = 0;
					Debug.Log(string.Format("[弹出窗口]-章节动画结束, questConfigID:{0},  Ticks:{1}", questId, Timer.m_currTick));
				}
			};
			// The start callback is assigned after construction because it passes item to
			// PlayCharacterCutScene. A lambda inside the object initializer could not use item
			// before it is assigned.
			item.m_cbOnStart = delegate
			{
				Debug.Log(string.Format("[弹出窗口]-章节动画准备开始, questConfigID:{0},  Ticks:{1} ", questId, Timer.m_currTick));
				TipWindowUITask tipWindowUITask = UIManager.Instance.FindUITaskWithName("TipWindowUITask", true) as TipWindowUITask;
				// If tips are still pending, input is locked under "CharacterCutScene" and
				// playback waits for the tip window to finish. The waiting handler unlocks input,
				// clears the tip window's end event and then plays.
				if (tipWindowUITask != null && tipWindowUITask.GetMsgCount() > 0)
				{
					UIManager.Instance.GlobalUIInputEnable(lockName, false);
					Debug.Log(string.Format("[弹出窗口]-章节动画准备开始-等待tipwnd完成, questConfigID:{0} ", questId));
					tipWindowUITask.EventOnShowTipsEnd += delegate
					{
						UIManager.Instance.GlobalUIInputEnable(lockName, true);
						tipWindowUITask.ClearTipWindowEndEvent();
						this.PlayCharacterCutScene(questId, cutInfo, item);
					};
				}
				else
				{
					Debug.Log(string.Format("[弹出窗口]-章节动画直接开始, questConfigID:{0} ", questId));
					this.PlayCharacterCutScene(questId, cutInfo, item);
				}
				// Set as soon as the start callback runs, even when playback is still waiting on
				// tips.
				BGWatchingUITask.m_currentPlayingCutscene = cutInfo.ID;
			};
			UIManager.Instance.RegisterUIAction(item);
		}
		/// <summary>
		/// Plays the chapter intro and the CG in the order the config asks, with the CG first when
		/// IsPlayCGFrist is set. Only after the second one finishes is the queued action ended, the
		/// screen faded in and the end request sent.
		/// </summary>
		private void PlayCharacterCutScene(int questId, ConfigDataCutInfo cutInfo, UIManager.UIActionQueueItem item)
		{
			Debug.Log(string.Format("PlayCharacterCutScene questConfigId = {0}", questId));
			SDKHelper.SDKDebug("37", string.Empty);
			// The battle-pass effect stays off for the whole sequence and is turned back on only
			// in the fade-in callback.
			SpaceStationUIHelper.EnableBattlePassEffect(false);
			if (cutInfo.IsPlayCGFrist)
			{
				CGPlayerUITask.StartPlayCG(cutInfo.ArtSourcePath, delegate
				{
					ChapterBeginUITask.StartChapterBeginUITask(questId, delegate
					{
						item.OnEnd();
						ScreenFadeInOutUITask.StartFadeIn(true, delegate
						{
							SpaceStationUIHelper.EnableBattlePassEffect(true);
						}, true, false);
						this.PlayerCtx.SendChapterQuestCutsceneEndReq();
					});
				}, (CGPlayerUITask.CGLogicType)cutInfo.CGChapterID);
				return;
			}
			ChapterBeginUITask.StartChapterBeginUITask(questId, delegate
			{
				CGPlayerUITask.StartPlayCG(cutInfo.ArtSourcePath, delegate
				{
					item.OnEnd();
					ScreenFadeInOutUITask.StartFadeIn(true, delegate
					{
						SpaceStationUIHelper.EnableBattlePassEffect(true);
					}, true, false);
					this.PlayerCtx.SendChapterQuestCutsceneEndReq();
				}, (CGPlayerUITask.CGLogicType)cutInfo.CGChapterID);
			});
		}
		private void OnEmergencySingalAdd(ulong singalInstanceId)
		{
			Debug.LogWarning("[新手引导触发]-OnEmergencySingalAdd触发");
			// Waits 30 ticks before triggering. The guide then runs against SolarSystemUITask as
			// found at that moment, which may be null.
			this.ExecAfterTicks(delegate
			{
				Debug.LogWarning("[新手引导触发]-OnEmergencySingalAdd delay触发");
				UITaskBase uITaskBase = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true);
				CommonUIUtil.StartUserGuideActionQueue(uITaskBase, UserGuideTriggerPoint.UserGuideTriggerPoint_OnEmergencySingalAdd, () => true, 0);
			}, 30uL);
		}
		/// <summary>
		/// Does nothing when the fleet detail UI is running for the same signal. If it is running
		/// for another signal, the notification returns to that UI's previous intent; otherwise it
		/// gets no return intent.
		/// </summary>
		protected void OnDelegateMissionInvasionStart(ulong signalId, PlayerSimpleInfo playerInfo)
		{
			DelegateMissionFleetDetailUITask delegateMissionFleetDetailUITask = UIManager.Instance.FindUITaskWithName("DelegateMissionFleetDetailUITask", true) as DelegateMissionFleetDetailUITask;
			if (delegateMissionFleetDetailUITask != null && delegateMissionFleetDetailUITask.State == Task.TaskState.Running)
			{
				if (delegateMissionFleetDetailUITask.GetMissionSignalID() == signalId)
				{
					return;
				}
				InvasionNotificationUITask.StartInvasionNotificationUITask(signalId, playerInfo, ((UIIntentReturnable)delegateMissionFleetDetailUITask.CurrentIntent).PrevTaskIntent);
				return;
			}
			else
			{
				InvasionNotificationUITask.StartInvasionNotificationUITask(signalId, playerInfo, null);
			}
		}
		protected void RegisterShipHangarEvent()
		{
			this.PlayerCtx.GetLBShipHangars().EventOnHangerPositionAdd += new Action<int>(this.OnHangerPositionAdd);
		}
		protected void UnregisterShipHangarEvent()
		{
			this.PlayerCtx.GetLBShipHangars().EventOnHangerPositionAdd -= new Action<int>(this.OnHangerPositionAdd);
		}
		private void OnHangerPositionAdd(int count)
		{
			TipWindowExUITask.ShowTipWindowEx(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Unlock_ShipHangarSlot, new object[0]), TipWindowExUITask.PromptType.Normal);
		}
		protected void RegisterSolarSystemEvent()
		{
			// Unlike the other area groups, this one is guarded by a null check on the player
			// context.
			if (this.PlayerCtx != null)
			{
				this.PlayerCtx.EventOnSolarSystemTeleportPrepareNtf += new Action<TeleportEffect, uint>(this.OnSolarSystemTeleportPrepareNtf);
				this.PlayerCtx.EventOnSpaceEnterNtf += new Action<bool>(this.OnSpaceEnterNtf);
				this.PlayerCtx.EventOnInSpaceErrorCodeNtf += new Action<int>(this.OnInSpaceErrorCodeNtf);
				this.PlayerCtx.EventOnOnShipNavigationCmdAck += new Action<int>(this.OnShipNavigationCmdAck);
				this.PlayerCtx.EventOnReplaceShipFailNtf += new Action<bool, int>(this.OnReplaceShipFailNtf);
			}
		}
		protected void UnregisterSolarSystemEvent()
		{
			if (this.PlayerCtx != null)
			{
				this.PlayerCtx.EventOnInSpaceErrorCodeNtf -= new Action<int>(this.OnInSpaceErrorCodeNtf);
				this.PlayerCtx.EventOnOnShipNavigationCmdAck -= new Action<int>(this.OnShipNavigationCmdAck);
				this.PlayerCtx.EventOnSpaceEnterNtf -= new Action<bool>(this.OnSpaceEnterNtf);
				this.PlayerCtx.EventOnSolarSystemTeleportPrepareNtf -= new Action<TeleportEffect, uint>(this.OnSolarSystemTeleportPrepareNtf);
				this.PlayerCtx.EventOnReplaceShipFailNtf -= new Action<bool, int>(this.OnReplaceShipFailNtf);
			}
		}
		private void OnSolarSystemTeleportPrepareNtf(TeleportEffect effectType, uint objId)
		{
			// The effect is remembered until the next space entry that is not a station exit
			// consumes it.
			this.m_teleportEffectType = (int)effectType;
			Debug.Log("BGWatchingUITask::OnSolarSystemTeleportPrepareNtf::m_teleportEffectType: " + this.m_teleportEffectType);
		}
		/// <summary>
		/// Acts only on a space entry that is not a station exit while the player is in space. It
		/// stops any SolarSystemTask that is not stopped. It restarts the task at once when no
		/// effect was announced or the effect is FadeInOut. For the four gate and tunnel effects,
		/// it defers the start to Tick4SolarSystemTeleport through the teleport UI's loop end time.
		/// Other effect values start nothing here.
		/// </summary>
		private void OnSpaceEnterNtf(bool isLeaveStation)
		{
			Debug.Log("BGWatchingUITask::OnSpaceEnterNtf::m_teleportEffectType: " + this.m_teleportEffectType);
			if (isLeaveStation)
			{
				return;
			}
			if (!this.PlayerCtx.GetLBCharacter().IsInSpace())
			{
				Debug.Log("BGWatchingUITask::OnSpaceEnterNtf::Not In Space");
				return;
			}
			SolarSystemTask solarSystemTask = TaskManager.Instance.FindTaskByName<SolarSystemTask>("SolarSystemTask");
			if (solarSystemTask != null && solarSystemTask.State != Task.TaskState.Stopped)
			{
				Debug.Log("BGWatchingUITask::OnSpaceEnterNtf::solarSystemTask.Stop");
				solarSystemTask.Stop();
			}
			if (this.m_teleportEffectType == -1)
			{
				Debug.Log("BGWatchingUITask::OnSpaceEnterNtf::m_teleportEffectType == -1, Default Start SolarSystemTask");
				SolarSystemTask.StartSolarSystemTask(EnterSolarSystemType.FromSpace, false, null, null);
			}
			else
			{
				switch ((TeleportEffect)this.m_teleportEffectType)
				{
				case TeleportEffect.FadeInOut:
					SolarSystemTask.StartSolarSystemTask(EnterSolarSystemType.FromSpace, false, null, null);
					break;
				case TeleportEffect.StarGateDefault:
				case TeleportEffect.JumpingTunnel:
				case TeleportEffect.FlagShipTeleport:
				case TeleportEffect.JumpingByTeleportTunnel:
				{
					SolarSystemTeleportUITask solarSystemTeleportUITask = UIManager.Instance.FindUITaskWithName("SolarSystemTeleportUITask", true) as SolarSystemTeleportUITask;
					// When the teleport UI is not found, the end time is 0, so the next tick
					// starts the task at once.
					this.m_teleportLoopMaintainPeriodEndTime = ((solarSystemTeleportUITask == null) ? 0f : solarSystemTeleportUITask.GetLoopMaintainPeriodEndTime());
					break;
				}
				}
				// The announced effect is consumed once, whichever branch ran.
				this.m_teleportEffectType = -1;
			}
		}
		/// <summary>
		/// Fires once per deferral, because the end time is reset to float.MaxValue before the
		/// start. The start callback hands the new task to the teleport UI if that UI is running;
		/// otherwise it completes the teleport on the task directly.
		/// </summary>
		private void Tick4SolarSystemTeleport()
		{
			if (Time.time < this.m_teleportLoopMaintainPeriodEndTime)
			{
				return;
			}
			this.m_teleportLoopMaintainPeriodEndTime = 3.40282347E+38f;
			SolarSystemTask.StartSolarSystemTask(EnterSolarSystemType.FromSpace, true, delegate(SolarSystemTask task)
			{
				SolarSystemTeleportUITask solarSystemTeleportUITask = UIManager.Instance.FindUITaskWithName("SolarSystemTeleportUITask", true) as SolarSystemTeleportUITask;
				if (solarSystemTeleportUITask != null && solarSystemTeleportUITask.State == Task.TaskState.Running)
				{
					solarSystemTeleportUITask.OnSolarSystemStartEnd(task);
				}
				else
				{
					task.OnTeleportCompleted();
				}
			}, null);
		}
		private void OnReplaceShipFailNtf(bool isBroading, int result)
		{
			// Shows the error tip for every result passed in.
			TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
		}
		private void OnInSpaceErrorCodeNtf(int errorCode)
		{
			// Codes 0 and -725 produce no tip.
			if (errorCode != 0 && !this.IsNeedIgnoreErrorCodeTipWindow(errorCode))
			{
				TipWindowUITask.ShowTipWindowWithErrorCode(errorCode, true);
			}
		}
		private bool IsNeedIgnoreErrorCodeTipWindow(int errorCode)
		{
			if (errorCode == -725)
			{
				return true;
			}
			return false;
		}
		private void OnShipNavigationCmdAck(int result)
		{
			// Only a non-zero result shows an error tip.
			if (result != 0)
			{
				TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
			}
		}
		protected void RegisterTeamEvent()
		{
			this.PlayerCtx.EventOnTeamInviteNtf += new Action<TeamInviteNtf>(this.OnTeamInviteNtf);
			this.PlayerCtx.EventOnTeamMemberAddNtf += new Action<string, string>(this.OnTeamMemberAdd);
			this.PlayerCtx.EventOnTeamMemberLeaveNtf += new Action<string, string>(this.OnTeamMemberLeave);
			this.PlayerCtx.EventOnTeamLeaveAck += new Action<int>(this.OnTeamLeave);
			this.PlayerCtx.EventOnTeamCreateAck += new Action<int>(this.OnTeamCreat);
		}
		protected void UnregisterTeamEvent()
		{
			this.PlayerCtx.EventOnTeamInviteNtf -= new Action<TeamInviteNtf>(this.OnTeamInviteNtf);
			this.PlayerCtx.EventOnTeamMemberAddNtf -= new Action<string, string>(this.OnTeamMemberAdd);
			this.PlayerCtx.EventOnTeamMemberLeaveNtf -= new Action<string, string>(this.OnTeamMemberLeave);
			this.PlayerCtx.EventOnTeamLeaveAck -= new Action<int>(this.OnTeamLeave);
			this.PlayerCtx.EventOnTeamCreateAck -= new Action<int>(this.OnTeamCreat);
		}
		/// <summary>
		/// The invite window opens only when the team function is open, the user allows invite
		/// prompts and a modal task can show. The window then receives the notification as its
		/// "TeamInviteNtf" param, and a system chat line names the inviter.
		/// </summary>
		protected void OnTeamInviteNtf(TeamInviteNtf ntf)
		{
			if (!this.PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Team))
			{
				return;
			}
			if (!this.PlayerCtx.GetLBUserSetting().GetTroopInvitePromptState())
			{
				return;
			}
			if (!CommonUIUtil.IsModelTaskCanShow())
			{
				return;
			}
			UIIntentCustom uIIntentCustom = new UIIntentCustom("TeamInviteConfirmWindowUITask", "TeamInviteConfirmWindowUITaskMode_Normal");
			uIIntentCustom.SetParam("TeamInviteNtf", ntf);
			UIManager.Instance.StartUITask(uIIntentCustom, false, false, null, null);
			string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MsgAnnouncement_Team_Invate, new object[0]);
			string msg = string.Format(inStringTableWithId, ntf.InvitePlayerName);
			ChatUIHelper.AddMsgToChat(msg, ChatChannel.Sys);
		}
		protected void OnTeamMemberAdd(string gameUserId, string userName)
		{
			string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TeamInfo_TeamMemberAdd, new object[0]);
			TipWindowUITask.ShowTipWindow(string.Format(inStringTableWithId, userName));
		}
		protected void OnTeamMemberLeave(string gameUserId, string userName)
		{
			string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TeamInfo_TeamMemberLeave, new object[0]);
			TipWindowUITask.ShowTipWindow(string.Format(inStringTableWithId, userName));
			// Besides the tip, a second template adds a system chat line naming the member who
			// left.
			string leaveOtherFormat = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MsgAnnouncement_Team_LeaveOther, new object[0]);
			string leaveMsg = string.Format(leaveOtherFormat, userName);
			ChatUIHelper.AddMsgToChat(leaveMsg, ChatChannel.Sys);
		}
		protected void OnTeamLeave(int result)
		{
			// Only a successful leave (result 0) posts the chat line.
			if (result != 0)
			{
				return;
			}
			string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MsgAnnouncement_Team_LeaveSelf, new object[0]);
			ChatUIHelper.AddMsgToChat(inStringTableWithId, ChatChannel.Sys);
		}
		protected void OnTeamCreat(int result)
		{
			if (result != 0)
			{
				// Only a successful creation (result 0) posts the chat line.
				return;
			}
			string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MsgAnnouncement_Team_Create, new object[0]);
			ChatUIHelper.AddMsgToChat(inStringTableWithId, ChatChannel.Sys);
		}
		protected void RegisterTechEvent()
		{
			this.PlayerCtx.EventOnTechUpgradeNtf += new Action<int, int, bool>(this.OnTechUpgradNtf);
		}
		protected void UnregisterTechEvent()
		{
			this.PlayerCtx.EventOnTechUpgradeNtf -= new Action<int, int, bool>(this.OnTechUpgradNtf);
		}
		private void OnTechUpgradNtf(int techId, int level, bool isByTime)
		{
			// No tip while the tech function is closed; otherwise the tech's configured name fills
			// the success template.
			if (!this.PlayerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Tech))
			{
				return;
			}
			string inStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TechUpgrade_Success, new object[0]);
			ConfigDataTechInfo configDataTechInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
			string stringInDefaultStringTable = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataTechInfo.NameStrKey);
			TipWindowExUITask.ShowTipWindowEx(string.Format(inStringTableWithId, stringInDefaultStringTable), TipWindowExUITask.PromptType.Normal);
			Debug.Log(string.Format("<color=red>{0}</color>", string.Format(inStringTableWithId, stringInDefaultStringTable)));
		}
	}
}
