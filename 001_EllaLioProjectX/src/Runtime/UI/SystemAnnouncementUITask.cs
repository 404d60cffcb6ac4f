/*
 * Queues system announcements from the player context and hands them out one at a time. OnStart
 * creates the queue and subscribes to the notification event, and OnStop unsubscribes. Each
 * non-empty notification text goes to the system chat channel. Unless its config sets
 * NotShowOnScreen, the text is also queued by SortOrder. Callers poll GetNextAnnoucement, which
 * returns the current entry again until its configured Count of showings is used up, then takes
 * the head of the queue; the display time depends on whether the player's character is in space.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class SystemAnnouncementUITask : UITaskBase
	{
		public const string TaskName = "SystemAnnouncementUITask";

		/// <summary>
		/// The constructor sets both arrays empty, so this task declares no layers or UI
		/// controllers of its own.
		/// </summary>
		private UITaskBase.LayerDesc[] m_layerDescArray;

		private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

		/// <summary>
		/// Stays set across GetNextAnnoucement calls until its showings are used up;
		/// ClearCurrAnnoucement drops it early.
		/// </summary>
		private SystemAnnouncementUITask.AnnouceMentInfo m_currAnnouceMentInfo;

		/// <summary>
		/// Fallbacks used when the config's Speed or Time is zero or negative.
		/// </summary>
		private float defultSpeed;
		private float defultTime;
		/// <summary>
		/// Created in OnStart and kept in ascending SortOrder, except that entries with SortOrder 0
		/// are always appended.
		/// </summary>
		private List<SystemAnnouncementUITask.AnnouceMentInfo> announcementStrList;

		/// <summary>
		/// The argument is true only when the new entry found both the queue and the current
		/// announcement empty.
		/// </summary>
		public event Action<bool> EventOnAnnouncementAdd;

		private ProjectXPlayerContext PlayerCtx
		{
			get
			{
				return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			}
		}

		public SystemAnnouncementUITask(string name)
			: base(name)
		{
			m_layerDescArray = new UITaskBase.LayerDesc[0];
			m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[0];
			defultSpeed = 8f;
			defultTime = 3f;
		}

		protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
		{
			announcementStrList = new List<SystemAnnouncementUITask.AnnouceMentInfo>();
			RegisterEvent();
			return base.OnStart(intent, onPipelineEnd);
		}

		protected override void OnStop()
		{
			UnregisterEvent();
			base.OnStop();
		}

		protected override void UpdateView()
		{
		}

		protected override void CheckLayerDescArray(List<UITaskBase.LayerDesc> layerDescArray)
		{
		}

		/// <summary>
		/// With no current entry and an empty queue this returns time 0 and msg null. If Count is
		/// 3, three calls return the same message before the entry is cleared.
		/// </summary>
		public void GetNextAnnoucement(out float time, out string msg)
		{
			time = 0.0f;
			msg = null;
			if (m_currAnnouceMentInfo == null)
			{
				if (announcementStrList.Count == 0)
				{
					return;
				}
				m_currAnnouceMentInfo = announcementStrList[0];
				announcementStrList.Remove(m_currAnnouceMentInfo);
			}
			m_currAnnouceMentInfo.currCount++;
			msg = m_currAnnouceMentInfo.msg;
			if (PlayerCtx.GetLBCharacter().IsInSpace())
			{
				time = m_currAnnouceMentInfo.config.Time;
				if (time <= 0.0)
				{
					time = defultTime;
				}
			}
			else
			{
				float speed = m_currAnnouceMentInfo.config.Speed;
				if (speed <= 0.0)
				{
					speed = defultSpeed;
				}
				// Two seconds per character at the given speed: a 20-character message with Speed
				// 0 falls back to 8, giving 40 / 8 = 5 seconds.
				time = 2 * msg.Length / speed;
			}
			if (m_currAnnouceMentInfo.currCount >= m_currAnnouceMentInfo.config.Count)
			{
				m_currAnnouceMentInfo = null;
			}
		}

		/// <summary>
		/// Only the queue is checked, so an entry still repeating as current does not count.
		/// </summary>
		public bool IsNeedShowAnnoucement()
		{
			return announcementStrList.Count > 0;
		}

		public void ClearCurrAnnoucement()
		{
			m_currAnnouceMentInfo = null;
		}

		protected override UITaskBase.LayerDesc[] LayerDescArray
		{
			get
			{
				return m_layerDescArray;
			}
		}

		protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
		{
			get
			{
				return m_uiCtrlDescArray;
			}
		}

		protected void RegisterEvent()
		{
			PlayerCtx.EventOnSystemAnnouncementNtf += OnSystemAnnouncementNtf;
		}

		protected void UnregisterEvent()
		{
			// Unlike RegisterEvent, this checks for a missing player context first.
			if (PlayerCtx != null)
			{
				PlayerCtx.EventOnSystemAnnouncementNtf -= OnSystemAnnouncementNtf;
			}
		}

		protected void OnSystemAnnouncementNtf(int id, string content, List<FormatStringParamInfo> formatStringParamInfos)
		{
			AddAnnoucementToList(id, ChatUIHelper.GetAnnouncementString(id, content, formatStringParamInfos));
		}

		/// <summary>
		/// The order rule: SortOrder 0, an empty queue, or a SortOrder above the last entry's
		/// appends the entry. Otherwise it goes before the first entry whose SortOrder is equal or
		/// higher. For example, a 3 added to [1,3,5] lands at index 1. Only the append path raises
		/// EventOnAnnouncementAdd.
		/// </summary>
		private void AddAnnoucementToList(int id, string msg)
		{
			if (!string.IsNullOrEmpty(msg))
			{
				ChatUIHelper.AddMsgToChat(msg, ChatChannel.Sys);
				ConfigDataSystemMessage configDataSystemMessage = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataSystemMessage(id);
				if (!configDataSystemMessage.NotShowOnScreen)
				{
					SystemAnnouncementUITask.AnnouceMentInfo announceMentInfo = new SystemAnnouncementUITask.AnnouceMentInfo();
					announceMentInfo.config = configDataSystemMessage;
					announceMentInfo.msg = msg;
					int queueCount = announcementStrList.Count;
					if (configDataSystemMessage.SortOrder == 0 || queueCount == 0 || configDataSystemMessage.SortOrder > announcementStrList[queueCount - 1].config.SortOrder)
					{
						announcementStrList.Add(announceMentInfo);
						if (EventOnAnnouncementAdd != null)
						{
							EventOnAnnouncementAdd(queueCount == 0 && m_currAnnouceMentInfo == null);
						}
					}
					else
					{
						for (int i = 0; i < announcementStrList.Count; i++)
						{
							if (configDataSystemMessage.SortOrder <= announcementStrList[i].config.SortOrder)
							{
								announcementStrList.Insert(i, announceMentInfo);
								break;
							}
						}
					}
				}
			}
		}

		private class AnnouceMentInfo
		{
			public string msg;
			public int currCount;
			public ConfigDataSystemMessage config;
		}
	}
}
