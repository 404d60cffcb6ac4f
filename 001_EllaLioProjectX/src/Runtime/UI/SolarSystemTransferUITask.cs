/*
 * Shows a full-screen fade layer while a solar system transfer is pending, and returns to login if
 * no start notification arrives in time. OnStart sets a deadline from config and subscribes to
 * EventOnSolarSystemTransferStartNtf. OnTick compares the clock against that deadline every tick.
 * The notification clears the deadline, tears down solar-system UI and tasks when the character is
 * already in space, and plays the hide transition before stopping. OnStop unsubscribes.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class SolarSystemTransferUITask : UITaskBase
	{
		public const string TaskName = "SolarSystemTransferUITask";
		
		private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
		{
			new LayerDesc()
			{
				m_layerName = "SolarSystemTransferUILayer",
				m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ScreenFadeInOutUIPrefab.prefab",
				m_isUILayer = true,
			},
		};
		
		private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
		{
			new UIControllerDesc()
			{
				m_attachLayerName = "SolarSystemTransferUILayer",
				m_attachPath = "./",
				m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemTransferUIController"),
				m_ctrlName = "SolarSystemTransferUIController",
			},
		};

		private SolarSystemTransferUIController m_mainCtrl;

		/// <summary>
		/// DateTime.MaxValue means no pending timeout: the comparison in OnTick can then never be
		/// true.
		/// </summary>
		private DateTime m_return2LoginTime;


		public SolarSystemTransferUITask(string name) : base(name)
		{
			m_return2LoginTime = DateTime.MaxValue;
		}

		public static void StartSolarSystemTransferUITask()
		{
			UIManager.Instance.StartUITask(new UIIntent(TaskName));
		}

		protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
		{
			var ret = base.OnStart(intent, onPipelineEnd);
			if (ret)
			{
				// The config value is read as seconds; for example, 30 sets the deadline 30
				// seconds from now.
				m_return2LoginTime = DateTime.Now.AddSeconds(ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigDataConfigableConstId.ID_SOLAR_SYSTEM_TRANSFER_TIME_OUT_LIMIT).Value);

				PlayerCtx.EventOnSolarSystemTransferStartNtf += OnSolarSystemTransferStartNtf;
			}
			
			return ret;
		}

		protected override void OnStop()
		{
			if (PlayerCtx != null)
			{
				PlayerCtx.EventOnSolarSystemTransferStartNtf -= OnSolarSystemTransferStartNtf;
			}

			base.OnStop();
		}

		protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
		{
			// 恢复的时候准备界面元素
			InitLayerStateOnLoadAllResCompleted();

			return base.OnResume(intent, onPipelineEnd);
		}

		protected override void InitAllUIControllers()
		{
			base.InitAllUIControllers();
			// Index 0 matches the single entry in m_uiCtrlDescArray.
			m_mainCtrl = m_uiCtrlArray[0] as SolarSystemTransferUIController;
		}

		protected override void UpdateView()
		{
			// Passing true for allowToRefreshSameState makes the show state replay even if the
			// controller is already in it.
			PlayUIProcess(m_mainCtrl.GetMainWindowUIProcess(true, false, true), true);
		}

		protected override void OnTick()
		{
			if (System.DateTime.Now > m_return2LoginTime)
			{
				OnTimeOut();
			}
			
			base.OnTick();
		}

		private void OnTimeOut()
		{
			Debug.LogError("SolarSystemTransfer Time Out");

			// The deadline is reset before stopping so a later tick cannot trigger the timeout a
			// second time.
			m_return2LoginTime = DateTime.MaxValue;
			this.Stop();
			GameManager.Instance.Return2Login(false, true);
		}

		private void OnSolarSystemTransferStartNtf()
		{
			// The deadline is cleared first so the timeout cannot fire while the hide transition
			// plays.
			m_return2LoginTime = DateTime.MaxValue;	
			// 如果已经在星系里面了，说明已经走过登陆流程了，这时候需要清理异地头部界面
			// 如果还没进入星系，走的是登陆流程，这时候不需要清理
			if (PlayerCtx != null && PlayerCtx.GetLBCharacter().IsInSpace())
			{
				CommonUITaskHelper.ClearUIActionWindowItem();
				CommonUITaskHelper.ClearFullScreenAction();
				CommonUITaskHelper.UnLockUIBlock();
			
				// stop solar system tasks
				TaskManager.Instance.StopTaskWithTaskName("SolarSystemTask");
				UIManager.Instance.StopUITask("SolarSystemTeleportUITask");
				UIManager.Instance.StopUITaskByGroup((int)UIGroupTag.SolarSystemMenu);
				UIManager.Instance.StopUITaskByGroup((int)UIGroupTag.SolarSystemLeftInfo);
			}
			
			// The task stops only in the completion callback, after the hide transition finishes.
			PlayUIProcess(m_mainCtrl.GetMainWindowUIProcess(false, false, true),true, (p,r)=>
			{
				this.Stop();	
			});
		}

		protected override LayerDesc[] LayerDescArray
		{
			get { return m_layerDescArray; }
		}

		protected override UIControllerDesc[] UICtrlDescArray
		{
			get { return m_uiCtrlDescArray; }
		}

		private ProjectXPlayerContext PlayerCtx =>
			GameManager.Instance.PlayerContext as ProjectXPlayerContext;
	}
}
