/*
 * Runs the guild-war personal kill ranking panel as a UI task. The ranking list and an "immediate"
 * flag travel in the task's custom intent. The static ShowRankingListPanel starts the task when it
 * cannot be found. On that first run the task loads icons, fills the panel and pauses itself, and
 * its completion callback then restarts it through the intent so the resume branch of UpdateView
 * plays the show effect. HideRankingListPanel plays the hide effect and pauses the task again.
 * Player icon clicks from the controller are re-raised through EventOnPlayerIconClick, which is
 * subscribed in InitAllUIControllers and removed in OnStop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
	/// <summary>
	/// 公会战 击杀排行榜 任务
	/// </summary>
	public class WarPersonalKillRankingListUITask : UITaskBase
	{
		// PipeLine控制变量
		protected enum PipeLineStateMaskType
		{
			/// <summary>
			/// The value is used as a mask index: UpdateDataCache adds it to the pipeline context
			/// and UpdateView tests it to pick an instant or animated show.
			/// </summary>
			IsImmediate = 0,
		}

		// 参数：是否立即执行
		public static string ParamKey_IsImmediate = "IsImmediate";

		// 任务参数：排行榜数据
		public const string ParamKey_RankingList = "GuildBattleRankingList";

		public System.Action<GuildBattlePlayerKillLostStatInfo, UIControllerBase> EventOnPlayerIconClick;

		/// <summary>
		/// This is true only between UpdateView on the initial pipeline and the next
		/// PostUpdateView, which pauses the task instead of completing normally.
		/// </summary>
		private bool m_isTaskInit;

		// 公会战排行榜数据
		private List<GuildBattlePlayerKillLostStatInfo> m_rankingList;

		// 主ui
		private WarPersonalKillRankingListUIController m_mainCtrl;

		private LayerDesc[] m_layerDescArray = new LayerDesc[]
		{
			new LayerDesc()
			{
				m_layerName = "WarPersonalKillRankingListUILayer",
				m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/War/GuildKillGroupUIPrefab.prefab",
				m_isUILayer = true,
			},
		};

		private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
		{
			new UIControllerDesc()
			{
				m_attachLayerName = "WarPersonalKillRankingListUILayer",
				m_attachPath = "GuildKillGroupUIPrefab",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WarPersonalKillRankingListUIController"),
				m_ctrlName = "WarPersonalKillRankingListUIController",
			},
		};

		/// <summary>
		/// 任务类型名
		/// </summary>
		public const string TaskName = "WarPersonalKillRankingListUITask";

		/// <summary>
		/// 公会战 击杀排行榜 任务 构造函数
		/// </summary>
		/// <param name="name"></param>
		public WarPersonalKillRankingListUITask(string name)
			: base(name)
		{
		}

		/// <summary>
		/// 公会战 击杀排行榜 任务 静态初始化
		/// </summary>
		/// <param name="rankingList"></param>
		/// <param name="onResLoadEnd"></param>
		/// <param name="onPipelineEnd"></param>
		/// <returns></returns>
		public static WarPersonalKillRankingListUITask StartGuildWarRankingListUITask(
			List<GuildBattlePlayerKillLostStatInfo> rankingList, System.Action onResLoadEnd, System.Action<bool> onPipelineEnd)
		{
			UIIntentCustom intent = new UIIntentCustom(WarPersonalKillRankingListUITask.TaskName, null);
			intent.SetParam(WarPersonalKillRankingListUITask.ParamKey_RankingList, rankingList);
			// The caller's onPipelineEnd runs when this first pipeline ends; the cast yields null
			// if the returned task is of another type.
			return UIManager.Instance.StartUITask(intent, true, false, onResLoadEnd, onPipelineEnd) as WarPersonalKillRankingListUITask;
		}

		/// <summary>
		/// 显示 公会战 击杀排行榜 任务
		/// </summary>
		/// <param name="rankingList"></param>
		/// <param name="isImmediate"></param>
		/// <param name="onEnd"></param>
		public static void ShowRankingListPanel(
			List<GuildBattlePlayerKillLostStatInfo> rankingList, bool isImmediate, System.Action<bool> onEnd)
		{
			WarPersonalKillRankingListUITask task =
				UIManager.Instance.FindUITaskWithName(WarPersonalKillRankingListUITask.TaskName, true)
				as WarPersonalKillRankingListUITask;

			// 任务不存在时
			//	1 先初始化 WarPersonalKillRankingListUITask
			//	2 再获取 WarPersonalKillRankingListUITask 进行 showPanel操作
			if (task == null)
			{
				// The callback's bool result is ignored. The task is looked up again by name, and
				// onEnd is handed to the second start, so the caller hears back only after the
				// show pipeline, not after this initial load.
				StartGuildWarRankingListUITask(rankingList, null, (bool res) =>
				{
					WarPersonalKillRankingListUITask task1 =
						UIManager.Instance.FindUITaskWithName(WarPersonalKillRankingListUITask.TaskName, true)
						as WarPersonalKillRankingListUITask;

					task1.ShowRankingListPanelInternal(rankingList, isImmediate, onEnd);
				});
			}
			else
			{
				task.ShowRankingListPanelInternal(rankingList, isImmediate, onEnd);
			}
		}

		/// <summary>
		/// 隐藏 公会战 击杀排行榜 任务
		/// </summary>
		/// <param name="isImmediate"></param>
		/// <param name="onEnd"></param>
		public static void HideRankingListPanel(bool isImmediate, System.Action<bool> onEnd)
		{
			WarPersonalKillRankingListUITask task =
				UIManager.Instance.FindUITaskWithName(WarPersonalKillRankingListUITask.TaskName, true)
				as WarPersonalKillRankingListUITask;
			// A missing or non-running task, such as one paused after hiding, is treated as
			// already hidden, and onEnd(true) is reported at once.
			if (task == null || task.State != Task.TaskState.Running)
			{
				if (onEnd != null)
				{
					onEnd(true);
				}
				return;
			}

			task.HideRankingListPanelInternal(isImmediate, onEnd);
		}

		/// <summary>
		/// 设置面板位置
		/// </summary>
		/// <param name="position"></param>
		public void SetPanelPosition(Vector3 position)
		{
			if (m_mainCtrl != null)
			{
				m_mainCtrl.SetPanelPosition(position);
			}
		}

		/// <summary>
		/// 将当前层挪到顶部
		/// </summary>
		public void BringLayerToTop()
		{
			// The layer is brought to the top only while it is in the stack; otherwise nothing
			// happens.
			if (MainLayer != null && MainLayer.State == SceneLayerBase.LayerState.InStack)
			{
				SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
			}
		}

		#region Override

		protected override bool OnResume(UIIntent intent, System.Action<bool> onPipelineEnd)
		{
			// A paused task's layer may not be in the stack. Pushing it back before the base
			// resume lets the show effect play on a visible layer.
			if (MainLayer.State != SceneLayerBase.LayerState.InStack)
			{
				// 层不在栈中时, 需要重新加入层级
				SceneManager.Instance.PushLayer(MainLayer);
			}

			return base.OnResume(intent, onPipelineEnd);
		}

		protected override void OnStop()
		{
			if (m_mainCtrl != null)
			{
				m_mainCtrl.EventOnPlayerIconClick -= OnPlayerIconClick;
			}

			base.OnStop();
		}

		protected override bool IsNeedUpdateDataCache()
		{
			return true;
		}

		protected override void UpdateDataCache()
		{
			// The list is cleared first, so a stale list is not kept when the intent is not custom
			// or has no list param.
			m_rankingList = null;
			UIIntentCustom intent = CurrentIntent as UIIntentCustom;
			if (intent == null)
			{
				return;
			}

			bool isImmediate = intent.GetStructParam<bool>(ParamKey_IsImmediate);
			if (isImmediate == true)
			{
				EnablePipelineStateMask(PipeLineStateMaskType.IsImmediate);
			}

			object param;
			if (intent.TryGetParam(ParamKey_RankingList, out param))
			{
				m_rankingList = param as List<GuildBattlePlayerKillLostStatInfo>;
			}
		}

		protected override bool IsNeedLoadDynamicRes()
		{
			return true;
		}

		/// <summary>
		/// Paths are de-duplicated. For example, two players sharing one avatar id and one
		/// profession add two paths, not four, and empty paths are skipped.
		/// </summary>
		protected override List<string> CollectAllDynamicResForLoad()
		{
			List<string> dynamicResList = new List<string>();
			// 玩家图标 和 职业图标
			if (m_rankingList != null && m_rankingList.Count > 0)
			{
				foreach (var rankInfo in m_rankingList)
				{
					string iconResPath = CharacterUIHelper.GetSquareIconFromAvatarId(rankInfo.m_playerInfo.m_avatarId);
					if (string.IsNullOrEmpty(iconResPath) == false && dynamicResList.Contains(iconResPath) == false)
					{
						dynamicResList.Add(iconResPath);
					}

					string professionResPath = NpcUIHelper.GetNpcProfessionIconResPath(rankInfo.m_playerInfo.m_profession);
					if (string.IsNullOrEmpty(professionResPath) == false && dynamicResList.Contains(professionResPath) == false)
					{
						dynamicResList.Add(professionResPath);
					}
				}
			}

			return dynamicResList;
		}

		protected override void InitAllUIControllers()
		{
			base.InitAllUIControllers();

			// Only one controller is described in m_uiCtrlDescArray, so index 0 is the main
			// controller.
			if (this.m_uiCtrlArray.Length > 0)
			{
				m_mainCtrl = this.m_uiCtrlArray[0] as WarPersonalKillRankingListUIController;
			}

			if (m_mainCtrl != null)
			{
				m_mainCtrl.EventOnPlayerIconClick += OnPlayerIconClick;
			}
		}

		protected override void UpdateView()
		{
			// The loaded icons come from m_dynamicResCacheDict, which holds what
			// CollectAllDynamicResForLoad requested for the same list.
			m_mainCtrl.UpdateKillRankingList(m_rankingList, m_dynamicResCacheDict);

			bool isImmediate = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsImmediate);

			// On a resume the show effect plays. On the initial pipeline the panel is only filled,
			// and the flag makes PostUpdateView pause.
			if (m_currPipeLineCtx.m_isTaskResume)
			{
				CommonUIStateEffectProcess process = m_mainCtrl.GetPanelShowOrHideProcess(true, isImmediate);
				this.PlayUIProcess(process, true, null, false);
			}
			else if (m_currPipeLineCtx.m_isInitPipeLine)
			{
				// 初始化显示任务在update面板后将自己挂起
				// 等待下一次显示请求
				m_isTaskInit = true;
			}
		}

		protected override void PostUpdateView()
		{
			if (m_isTaskInit)
			{
				// Pausing here leaves the task loaded but not running, so HideRankingListPanel
				// reports hidden and the next show resumes it.
				Pause();
				m_isTaskInit = false;
			}
			else
			{
				// 正常恢复/启动
				base.PostUpdateView();
			}
		}

		#endregion

		public void ShowRankingListPanelInternal(
			List<GuildBattlePlayerKillLostStatInfo> rankingList, bool isImmediate, System.Action<bool> onEnd)
		{
			// The intent is assumed to be the task's UIIntentCustom. Its params are overwritten in
			// place, and the task is restarted with that intent, which reruns UpdateDataCache with
			// the new list and flag.
			UIIntentCustom intent = CurrentIntent as UIIntentCustom;

			intent.SetParam(WarPersonalKillRankingListUITask.ParamKey_RankingList, rankingList);
			intent.SetParam(WarPersonalKillRankingListUITask.ParamKey_IsImmediate, isImmediate);
			UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
		}

		private void HideRankingListPanelInternal(bool isImmediate, System.Action<bool> onEnd)
		{
			if (State != Task.TaskState.Running)
			{
				if (onEnd != null)
				{
					onEnd(true);
				}
				return;
			}

			// The hide effect plays on the main controller. Only when it finishes is the task
			// paused and onEnd given the effect's result.
			CommonUIStateEffectProcess process = m_mainCtrl.GetPanelShowOrHideProcess(false, isImmediate);
			this.PlayUIProcess(process, true, (UIProcess process1, bool res) =>
			{
				Pause();

				if (onEnd != null)
				{
					onEnd(res);
				}
			}, false);
		}

		/// <summary>
		/// This tests the bit that EnablePipelineStateMask added to the current pipeline context
		/// during UpdateDataCache.
		/// </summary>
		protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
		{
			return m_currPipeLineCtx.IsNeedUpdate((int)state);
		}

		protected void EnablePipelineStateMask(PipeLineStateMaskType state)
		{
			m_currPipeLineCtx.AddUpdateMask((int)state);
		}

		private void OnPlayerIconClick(GuildBattlePlayerKillLostStatInfo info, UIControllerBase ctrl)
		{
			// Clicks are forwarded only when an outside listener has subscribed; otherwise they
			// are dropped.
			if (EventOnPlayerIconClick != null)
			{
				EventOnPlayerIconClick(info, ctrl);
			}
		}

		protected override LayerDesc[] LayerDescArray
		{
			get { return m_layerDescArray; }
		}

		protected override UIControllerDesc[] UICtrlDescArray
		{
			get { return m_uiCtrlDescArray; }
		}
	}
}
