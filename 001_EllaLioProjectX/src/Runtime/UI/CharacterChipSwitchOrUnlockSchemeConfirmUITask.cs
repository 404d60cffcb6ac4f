/*
 * Runs a confirmation dialog with two modes: switching the character's active chip scheme, or
 * unlocking a scheme for a cost. The two static starters pack the scheme index, cost and callbacks
 * into a custom intent, and OnStart or OnResume copy them into fields through InitDataFromIntent.
 * InitAllUIControllers takes the first created controller and wires its confirm and cancel
 * buttons. UpdateView fills that controller for the current mode and plays the show process.
 * Either button plays the hide process, then pauses the task and runs the matching caller
 * callback.
 */
using System;
using UnityEngine;
using EllaLio.ProjectX.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using Random = UnityEngine.Random;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class CharacterChipSwitchOrUnlockSchemeConfirmUITask : UITaskBase
	{
		/// <summary>
		/// Keys under which the starters store values in the intent and InitDataFromIntent reads
		/// them back; both sides must use the same key.
		/// </summary>
		public static String ParamKeyChipSchemeIndex = "Index";
		public static String ParamKeySwitchCost = "Cost";
		public static String ParamKeyCancelAction = "CancelAction";
		public static String ParamKeyConfirmAction = "ConfirmAction";

		/// <summary>
		/// Mode names registered in InitlizeBeforeManagerStartIt and passed as the intent mode;
		/// UpdateView compares m_currMode against them.
		/// </summary>
		public const String TaskModeSwitch = "Switch";
		public const String TaskModeUnLock = "UnLock";
		private int m_chipSchemeIndex;
		private int m_cost;
		private Action m_confirmAction;
		private Action m_cancelAction;
		private CharacterChipSwitchOrUnlockSchemeConfirmUIController m_mainCtrl;

		public CharacterChipSwitchOrUnlockSchemeConfirmUITask(string name)
			: base(name)
		{
			// The controller below finds its layer by m_layerName, so the two layer names must
			// stay identical.
			m_layerDescArray = new LayerDesc[]
			{
				new LayerDesc { 
					m_layerName = "CharacterChipSwitchOrUnlockSchemeConfirmUILayer",
					m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/SwitchThePagingUIPrefab.prefab",
					m_isUILayer = true, 
				},
			};

			m_uiCtrlDescArray = new UIControllerDesc[]
			{
				new UIControllerDesc { 
					m_attachLayerName = "CharacterChipSwitchOrUnlockSchemeConfirmUILayer",
					m_attachPath = "./",
					m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterChipSwitchOrUnlockSchemeConfirmUIController"), 
					m_ctrlName = "CharacterChipSwitchOrUnlockSchemeConfirmUIController" 
				},
			};
		}

		/// <summary>
		/// Switch mode always stores a cost of 0. The "as" cast returns null if the manager hands
		/// back a task of another type.
		/// </summary>
		public static CharacterChipSwitchOrUnlockSchemeConfirmUITask StartCharacterChipSwitchSchemeConfirmUITask(int schemeIndex, Action onConfrimAction, Action onCancelAction = null)
		{
			var intent = new UIIntentCustom("CharacterChipSwitchOrUnlockSchemeConfirmUITask", TaskModeSwitch);
			intent.SetParam(ParamKeyChipSchemeIndex, schemeIndex);
			intent.SetParam(ParamKeySwitchCost, 0);
			intent.SetParam(ParamKeyCancelAction, onCancelAction);
			intent.SetParam(ParamKeyConfirmAction, onConfrimAction);
			return UIManager.Instance.StartUITask(intent) as CharacterChipSwitchOrUnlockSchemeConfirmUITask;
		}

		/// <summary>
		/// Unlock mode stores the given cost, which UpdateView later shows next to the player's
		/// trade money.
		/// </summary>
		public static CharacterChipSwitchOrUnlockSchemeConfirmUITask StartCharacterChipUnLockConfirmUITask(int schemeIndex,int cost,Action onConfrimAction, Action onCancelAction = null)
		{
			var intent = new UIIntentCustom("CharacterChipSwitchOrUnlockSchemeConfirmUITask", TaskModeUnLock);
			intent.SetParam(ParamKeyChipSchemeIndex, schemeIndex);
			intent.SetParam(ParamKeySwitchCost, cost);
			intent.SetParam(ParamKeyCancelAction, onCancelAction);
			intent.SetParam(ParamKeyConfirmAction, onConfrimAction);
			return UIManager.Instance.StartUITask(intent) as CharacterChipSwitchOrUnlockSchemeConfirmUITask;
		}

		public override void InitlizeBeforeManagerStartIt()
		{
			base.InitlizeBeforeManagerStartIt();

			this.RegisterModesDefine(TaskModeSwitch,TaskModeUnLock);
		}

		protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
		{
			this.InitDataFromIntent(intent as UIIntentCustom);
			return base.OnStart(intent, onPipelineEnd);
		}

		protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
		{
			// Reads the intent again on resume so a reused task shows the new index, cost and
			// callbacks instead of those from the earlier start.
			this.InitDataFromIntent(intent as UIIntentCustom);

			if (base.MainLayer != null)
			{
				// Pushes the layer only when it is not already in the stack, so a resume never
				// pushes it twice.
				if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
				{
					SceneManager.Instance.PushLayer(base.MainLayer);
				}
			}

			return base.OnResume(intent, onPipelineEnd);
		}

		protected override void InitAllUIControllers()
		{
			base.InitAllUIControllers();

			// Only the first controller is used. If the cast fails, m_mainCtrl stays null and the
			// buttons are not wired.
			if (this.m_uiCtrlArray.Length >= 1)
			{
				m_mainCtrl = this.m_uiCtrlArray[0] as CharacterChipSwitchOrUnlockSchemeConfirmUIController;
			}

			if (this.m_mainCtrl != null)
			{
				this.m_mainCtrl.SetButtonClickListener("m_confirmButton", OnConfirmButtonClick);
				this.m_mainCtrl.SetButtonClickListener("m_cancelButton", OnCancelButtonClick);
			}
		}

		protected override void UpdateView()
		{
			// A mode matching neither case updates nothing, but the show process below still
			// plays.
			switch (this.m_currMode)
			{
				case TaskModeUnLock:
					this.m_mainCtrl.UpdateUnLockUI(m_cost, this.PlayerCtx.GetLBCharacter().GetTradeMoney(), m_chipSchemeIndex);
					break;
				case TaskModeSwitch:
					// The chip logic block is cast to its client type to read the scheme that is
					// active now, shown beside the target index.
					this.m_mainCtrl.UpdateSwitchUI(((LogicBlockCharacterChipClient)PlayerCtx.GetLBCharacterChip()).GetCurrSchemeIndex(),m_chipSchemeIndex);
					break;
			}

			this.PlayUIProcess(this.m_mainCtrl.GetMainUIProcess(true), true, null, false);
		}

		void OnConfirmButtonClick(UIControllerBase ctrl)
		{
			// The callback runs only after the hide process ends. The task is paused before the
			// caller's action runs, and a null action is skipped.
			this.PlayUIProcess(this.m_mainCtrl.GetMainUIProcess(false), true, (p, r) =>
			{
				this.Pause();
				if (m_confirmAction != null)
				{
					m_confirmAction.Invoke();
				}
			}, false);
		}

		void OnCancelButtonClick(UIControllerBase ctrl)
		{
			// Same order as confirm: hide, pause, then the optional cancel action.
			this.PlayUIProcess(this.m_mainCtrl.GetMainUIProcess(false), true, (p, r) =>
			{
				this.Pause();
				if (m_cancelAction != null)
				{
					m_cancelAction.Invoke();
				}
			}, false);
		}

		void InitDataFromIntent(UIIntentCustom intent)
		{
			// A null intent, including one that is not a UIIntentCustom, leaves every field at its
			// previous value.
			if (intent != null)
			{
				m_chipSchemeIndex = intent.GetStructParam<int>(ParamKeyChipSchemeIndex);
				m_cost = intent.GetStructParam<int>(ParamKeySwitchCost);
				m_cancelAction = intent.GetClassParam<Action>(ParamKeyCancelAction);
				m_confirmAction = intent.GetClassParam<Action>(ParamKeyConfirmAction);
			}
		}

		private ProjectXPlayerContext PlayerCtx
		{
			get
			{
				// Null when the game's player context is not a ProjectXPlayerContext.
				return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			}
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

		private readonly LayerDesc[] m_layerDescArray;
		private readonly UIControllerDesc[] m_uiCtrlDescArray;
	}
}
