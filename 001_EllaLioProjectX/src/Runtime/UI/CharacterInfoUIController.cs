/*
 * Drives the character info window, which holds a basic info panel, an overview panel, overview
 * and centus tabs, a close button and a crime description panel. When binding completes, it
 * instantiates both sub-panel prefabs from its asset container, builds their controllers and keeps
 * references to them. Tab and button clicks go to private handlers, which raise the private
 * delegates that outside code subscribes to through the public events. The owning task gets show
 * and close processes for the main window and the crime panel through the two Create methods.
 * Clear drops subscribers and clears both sub-panel controllers before the base clear.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;

using UnityEngine;
namespace EllaLio.ProjectX.Runtime.UI
{
	public class CharacterInfoUIController : UIControllerBase
	{
		private CharacterBasicInfoPanelUIController m_characterBasicInfoCtrl;
		private CharacterOverviewInfoUIController m_characterOverviewInfoCtrl;
		private bool m_isCharacterInfoUIShowAnimEnd;
		private bool m_isCharacterOverViewUIShowAnimEnd;
		private bool m_isCharacterBasicUIShowAnimEnd;

		private const string PanelState_Open = "Show";
		private const string PanelState_Close = "Close";

		private Action OnCloseButtonClickEvent;
		private Action OnOverviewToggleSelectedEvent;
		private Action OnCentusToggleSelectedEvent;
		private Action OnCrimeDescPanelBGButtonClickEvent;

		protected override void OnBindFiledsCompleted()
		{
			this.AutoInitLocalizedString = true;
			base.OnBindFiledsCompleted();
			// Both sub-panels are built the same way: instantiate, create controllers on the
			// instance, activate it, then parent it. Passing false to SetParent keeps the prefab's
			// local position, rotation and scale under the new root. GetComponent reads only the
			// instance root, so the sub-panel controller must sit there or the reference is null.
			var characterBasicInfoUIPrefabGo = this.GetAssetInContainer<GameObject>("CharacterBasicInfoPanelUIPrefab");
			var characterBasicInfoUIInstanceGo = UnityEngine.Object.Instantiate(characterBasicInfoUIPrefabGo);
			PrefabControllerCreater.CreateAllControllers(characterBasicInfoUIInstanceGo);
			characterBasicInfoUIInstanceGo.SetActive(true);
			characterBasicInfoUIInstanceGo.transform.SetParent(m_basicInfoTrans, false);
			this.m_characterBasicInfoCtrl = characterBasicInfoUIInstanceGo.GetComponent<CharacterBasicInfoPanelUIController>();

			var characterOverviewInfoUIPrefabGo = this.GetAssetInContainer<GameObject>("CharacterOverviewInfoUIPrefab");
			var characterOverviewInfoUIInstanceGo = UnityEngine.Object.Instantiate(characterOverviewInfoUIPrefabGo);
			PrefabControllerCreater.CreateAllControllers(characterOverviewInfoUIInstanceGo);
			characterOverviewInfoUIInstanceGo.SetActive(true);
			characterOverviewInfoUIInstanceGo.transform.SetParent(m_overviewInfoTrans, false);
			this.m_characterOverviewInfoCtrl = characterOverviewInfoUIInstanceGo.GetComponent<CharacterOverviewInfoUIController>();
			// Handlers are bound by field name, so these strings must match the AutoBind field
			// names below.
			this.SetToggleValueChangedListener("m_overviewToggle", this.OnOverviewToggleClick);
			this.SetToggleValueChangedListener("m_centusToggle", this.OnCentusToggleClick);
			this.SetButtonClickListener("m_closeButton", OnCloseButtonClick);

			// This button sits on the same object as the crime panel state controller, so clicking
			// the panel background raises the crime description event.
			this.SetButtonClickListener("m_crimeInfoPanelBgBAckGroundButton", OnCrimeDescPanelBGButtonClick);
			
		}

		public void SwitchToOverviewInfo(bool isSelfInfoMode)
		{
			// The overview root is activated, and its mode set, only when it is found inactive. A
			// later call with a different isSelfInfoMode does nothing to the mode while the root
			// stays active.
			m_overviewToggle.isOn = true;
			if (!m_overviewInfoTrans.gameObject.activeSelf)
			{
				m_overviewInfoTrans.gameObject.SetActive(true);
				m_characterOverviewInfoCtrl.SetOverviewInfoMode(isSelfInfoMode);
			}
		}

		public void SwitchToCentusInfo()
		{
			m_centusToggle.isOn = true;
		}
		/// <summary>
		/// Forwards the slot index to the basic info panel, which plays the effect for that slot.
		/// </summary>
		public void ShowSetChipSucceedEffect(int slotIndex)
		{
			m_characterBasicInfoCtrl.ShowChipSetEffect(slotIndex);
		}

		/// <summary>
		/// Builds a process that moves the window's state controller to "Show" or "Close".
		/// immediateComplete and allowToRefreshSameState pass through unchanged, and the mode
		/// defaults to Parallel.
		/// </summary>
		public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
		{
			var effectInfo = new UIPlayingEffectInfo(this.m_sateCtrl, isShow ? PanelState_Open : PanelState_Close, immediateComplete, allowToRefreshSameState);
			return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new[] { effectInfo });
		}

		/// <summary>
		/// Same as the main window process, but targets the crime panel's state controller.
		/// </summary>
		public UIProcess CreateCrimeDescPanelProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
		{
			var effectInfo = new UIPlayingEffectInfo(this.m_crimeInfoPanelStateCtrl, isShow ? PanelState_Open : PanelState_Close, immediateComplete, allowToRefreshSameState);
			return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new[] { effectInfo });
		}

		/// <summary>
		/// Clears subscribers first, then both sub-panel controllers, then the base controller; the
		/// sub-panel references must already be set by OnBindFiledsCompleted.
		/// </summary>
		public override void Clear()
		{
			OnCloseButtonClickEvent = null;
			OnOverviewToggleSelectedEvent = null;
			OnCentusToggleSelectedEvent = null;
			
			this.m_characterOverviewInfoCtrl.Clear();
			this.m_characterBasicInfoCtrl.Clear();
			
			base.Clear();
		}

		/// <summary>
		/// Each click handler raises its event only when it has at least one subscriber.
		/// </summary>
		void OnCloseButtonClick(UIControllerBase ctrl)
		{
			if (OnCloseButtonClickEvent != null)
			{
				OnCloseButtonClickEvent();
			}
		}

		/// <summary>
		/// Deselection is ignored, so switching tabs raises only the newly selected tab's event.
		/// </summary>
		void OnOverviewToggleClick(UIControllerBase ctrl, bool isSelected)
		{
			if (isSelected)
			{
				if (OnOverviewToggleSelectedEvent != null)
				{
					OnOverviewToggleSelectedEvent();
				}
			}
		}

		void OnCentusToggleClick(UIControllerBase ctrl, bool isSelected)
		{
			if (isSelected)
			{ 
				if (OnCentusToggleSelectedEvent != null)
				{
					OnCentusToggleSelectedEvent();
				}
			}
		}
		void OnCrimeDescPanelBGButtonClick(UIControllerBase ctrl)
		{
			if (this.OnCrimeDescPanelBGButtonClickEvent != null)
			{
				this.OnCrimeDescPanelBGButtonClickEvent();
			}
		}

		public CharacterBasicInfoPanelUIController CharacterBasicInfoCtrl {
			get
			{
				return m_characterBasicInfoCtrl;
			}
		}

		public CharacterOverviewInfoUIController CharacterOverviewInfoCtrl
		{
			get
			{
				return m_characterOverviewInfoCtrl;
			}
		}

		/// <summary>
		/// Adds a subscriber without a lock. It reads the delegate, combines it with the new
		/// handler and swaps it in only if the field still holds what was read. Example: if the
		/// field changed from A to B in between, CompareExchange returns B, which is not A, so the
		/// loop combines again with B.
		/// </summary>
		public event Action EventOnCloseButtonClick
		{
			add
			{
				Action action = this.OnCloseButtonClickEvent;
				Action action2;
				do
				{
					action2 = action;
					action = Interlocked.CompareExchange<Action>(ref this.OnCloseButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
				}
				while (action != action2);
			}
			// Removal uses the same compare-and-retry loop, with Delegate.Remove in place of
			// Combine.
			remove
			{
				Action action = this.OnCloseButtonClickEvent;
				Action action2;
				do
				{
					action2 = action;
					action = Interlocked.CompareExchange<Action>(ref this.OnCloseButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
				}
				while (action != action2);
			}
		}

		/// <summary>
		/// Same compare-and-retry add and remove as the close event, on the overview delegate.
		/// </summary>
		public event Action EventOnOverviewToggleSelected
		{
			add
			{
				Action action = this.OnOverviewToggleSelectedEvent;
				Action action2;
				do
				{
					action2 = action;
					action = Interlocked.CompareExchange<Action>(ref this.OnOverviewToggleSelectedEvent, (Action)Delegate.Combine(action2, value), action);
				}
				while (action != action2);
			}
			remove
			{
				Action action = this.OnOverviewToggleSelectedEvent;
				Action action2;
				do
				{
					action2 = action;
					action = Interlocked.CompareExchange<Action>(ref this.OnOverviewToggleSelectedEvent, (Action)Delegate.Remove(action2, value), action);
				}
				while (action != action2);
			}
		}

		/// <summary>
		/// Same compare-and-retry pattern, on the centus delegate.
		/// </summary>
		public event Action EventOnCentusToggleSelected
		{
			add
			{
				Action action = this.OnCentusToggleSelectedEvent;
				Action action2;
				do
				{
					action2 = action;
					action = Interlocked.CompareExchange<Action>(ref this.OnCentusToggleSelectedEvent, (Action)Delegate.Combine(action2, value), action);
				}
				while (action != action2);
			}
			remove
			{
				Action action = this.OnCentusToggleSelectedEvent;
				Action action2;
				do
				{
					action2 = action;
					action = Interlocked.CompareExchange<Action>(ref this.OnCentusToggleSelectedEvent, (Action)Delegate.Remove(action2, value), action);
				}
				while (action != action2);
			}
		}
		/// <summary>
		/// Same compare-and-retry pattern, on the crime description background delegate.
		/// </summary>
		public event Action EventOnCrimeDescPanelBGButtonClick
		{
			add
			{
				Action action = this.OnCrimeDescPanelBGButtonClickEvent;
				Action action2;
				do
				{
					action2 = action;
					action = Interlocked.CompareExchange<Action>(ref this.OnCrimeDescPanelBGButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
				}
				while (action != action2);
			}
			remove
			{
				Action action = this.OnCrimeDescPanelBGButtonClickEvent;
				Action action2;
				do
				{
					action2 = action;
					action = Interlocked.CompareExchange<Action>(ref this.OnCrimeDescPanelBGButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
				}
				while (action != action2);
			}
		}

		#region AutoBind Fileds

		#region Output fileds

		/// <summary>
		/// AutoBind paths are relative to this controller's object; "./" binds the state controller
		/// on the object itself.
		/// </summary>
		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_sateCtrl;

		[AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_closeButton;

		[AutoBind("./ToggleGroup/CharacterOverviewToggle", AutoBindAttribute.InitState.NotInit, false)]
		public ToggleEx m_overviewToggle;

		[AutoBind("./ToggleGroup/CharacterCentusToggle", AutoBindAttribute.InitState.NotInit, false)]
		public ToggleEx m_centusToggle;

		/// <summary>
		/// Parent for the instantiated basic info panel.
		/// </summary>
		[AutoBind("./CharacterBasicInfoPanelRoot", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_basicInfoTrans;

		[AutoBind("./CharacterOverviewInfoRoot", AutoBindAttribute.InitState.NotInit, false)]
		public Transform m_overviewInfoTrans;

		/// <summary>
		/// Both crime panel fields bind the same object: one drives its show and close states, the
		/// other catches background clicks.
		/// </summary>
		[AutoBind("./CrimeLVInfoUIPanel", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_crimeInfoPanelStateCtrl;
		[AutoBind("./CrimeLVInfoUIPanel", AutoBindAttribute.InitState.NotInit, false)]
		public Button m_crimeInfoPanelBgBAckGroundButton;
		#endregion //Output fileds

		#endregion
	}
}
