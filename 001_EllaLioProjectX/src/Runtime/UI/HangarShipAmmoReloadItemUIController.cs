/*
 * Drives one row of an ammo reload screen: a weapon slot display, an ammo icon, a slider for
 * choosing how many rounds to load, and a depot count beside it. OnBindFiledsCompleted must run
 * first, because it builds both child prefabs under their dummy anchors and hooks up the slider.
 * UpdateAmmoReloadItem, or UpdateAmmoItem directly, then resets the state and fills the row from a
 * weapon slot group. Dragging the slider moves rounds between the depot count and the wanted
 * count, capped by the depot. It reports the new depot count and ItemIndex through
 * EventOnAmmoCountChange, and the owner can push a depot count back through SetDepotCount.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using UnityEngine.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
	/// <summary>
	/// 武器弹药补充界面中的简化的武器槽
	/// </summary>
	public class HangarShipAmmoReloadItemUIController : UIControllerBase
	{
		#region Varables

		/// <summary>
		/// 背包中的弹药库存
		/// </summary>
		private int m_depotCount = 0;

		/// <summary>
		/// 携带弹药的一弹夹的容量
		/// </summary>
		private int m_ammoClipSize = 0;

		/// <summary>
		/// 携带弹药的当前数量
		/// </summary>
		private int m_ammoReloadNumber = 0;

		/// <summary>
		/// 当前想要装填的弹药数
		/// </summary>
		private int m_wantedAmmoNumber = 0;

		/// <summary>
		/// 武器Item位子
		/// </summary>
		private int m_itemIndex = 0;

		/// <summary>
		/// 武器Item的数量被修改的事件
		/// </summary>
		public Action<int, int> EventOnAmmoCountChange = null;

		/// <summary>
		/// 武器槽CtrL
		/// </summary>
		private ShipWeaponEquipSlotItemUIController m_highSlotCtrl = null;

		/// <summary>
		/// 小头像Ctrl
		/// </summary>
		private CommonItemIconUIController m_ammoCtrl = null;

		#endregion //Varables

		#region AssetName

		private const string AmmoAssetName = "CommomItemUIPrefab";

		#endregion //AssetName

		#region AutoBind

		#region UIState

		/// <summary>
		/// 弹药Icon的State
		/// </summary>
		private const string UIStateNoAmmo = "NoAmmo";
		private const string UIStateHaveAmmo = "HaveAmmo";
		/// <summary>
		/// Chosen in UpdateAmmoItem when the slot group is empty or IsEquip() is true; in that
		/// branch the slider and texts are left as they were.
		/// </summary>
		private const string UIStateCanNotLoadAmmo = "CanNotAdd";

		/// <summary>
		/// 当弹药不足的值
		/// </summary>
		private const float LowAmmoValue = 0.3f;

		#endregion //UIState

		/// <summary>
		/// 弹药进度条特效的UIStateController
		/// </summary>
		[AutoBind("./AmmoItem", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_stateCtrl = null;

		/// <summary>
		/// 装备后弹药特效的UIStateController
		/// </summary>
		[AutoBind("./AmmoItem/EquipedEffect", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_effectedEffectStateCtrl = null;

		/// <summary>
		/// Switched between "Flicker" and "NoEffect" by SetLowAmmoEffectState.
		/// </summary>
		[AutoBind("./AmmoItem/LowAmmoEffect", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_lowAmmoEffectStateCtrl = null;

		/// <summary>
		/// 包裹当前弹药的UIStateController
		/// </summary>
		[AutoBind("./AmmoInfo/DepotAmmoNumberText", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_depotAmmoNumberTextStateCtrl = null;

		#endregion //AutoBind

		#region const

		/// <summary>
		/// 预设的资源名
		/// </summary>
		private const string ItemAssetName = "SlotUIPrefab";

		#endregion

		#region AutoBindFileds

		/// <summary>
		/// AmmoItem大小引用
		/// </summary>
		[AutoBind("./AmmoItem/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
		public RectTransform AmmoItemDummy;

		/// <summary>
		/// WeaponItem大小引用
		/// </summary>
		[AutoBind("./SlotItemDummy", AutoBindAttribute.InitState.NotInit, false)]
		public RectTransform SlotItemDummy;

		/// <summary>
		/// 携带弹药的名字的Text
		/// </summary>
		[AutoBind("./AmmoInfo/AmmoNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text AmmoNameText = null;

		/// <summary>
		/// 包裹中弹药数量的Text
		/// </summary>
		[AutoBind("./AmmoInfo/DepotAmmoNumberText", AutoBindAttribute.InitState.NotInit, false)]
		public Text DepotAmmoNumberText = null;

		/// <summary>
		/// 当前携带弹药的Text
		/// </summary>
		[AutoBind("./AmmoInfo/ProgressBar/AmmoNumberText", AutoBindAttribute.InitState.NotInit, false)]
		public Text AmmoNumberText = null;

		/// <summary>
		/// 用这个进度条来显示和修改弹药数量
		/// </summary>
		[AutoBind("./AmmoInfo/Slider", AutoBindAttribute.InitState.NotInit, false)]
		public Slider AmmoCountSlider = null;

		/// <summary>
		/// 整个Item的Button
		/// </summary>
		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public Button AmmoReloadItemButton = null;

		/// <summary>
		/// 弹药部分的button
		/// </summary>
		[AutoBind("./AmmoItem", AutoBindAttribute.InitState.NotInit, false)] 
		public Button AmmoItemButton = null;

		/// <summary>
		/// 传弹按钮
		/// </summary>
		[AutoBind("./AddButton", AutoBindAttribute.InitState.NotInit, false)]
		public Button AddButton = null;

		#endregion //AutoBindFileds

		#region Init && Update

		/// <summary>
		/// The flag is set before the base call so that it is already in place while the base runs.
		/// Both prefabs are parented with worldPositionStays false, so they take the dummies' local
		/// layout. CreateAllControllers runs before GetComponent so that the fetched controllers
		/// exist.
		/// </summary>
		protected override void OnBindFiledsCompleted()
		{
			AutoInitLocalizedString = true;
			base.OnBindFiledsCompleted();
			var itemGo = GetAssetInContainer(ItemAssetName) as GameObject;
			
			var ammoGo = GetAssetInContainer(AmmoAssetName) as GameObject;

			var ammoObj = Instantiate<GameObject>(ammoGo);
			ammoObj.transform.SetParent(AmmoItemDummy, false);
			
			var itemObj = Instantiate<GameObject>(itemGo);
			itemObj.transform.SetParent(SlotItemDummy, false);

			PrefabControllerCreater.CreateAllControllers(ammoObj);
			PrefabControllerCreater.CreateAllControllers(itemObj);
			
			m_highSlotCtrl = itemObj.GetComponent<ShipWeaponEquipSlotItemUIController>();
			m_ammoCtrl = ammoObj.GetComponent<CommonItemIconUIController>();
			m_ammoCtrl.Init();
			AmmoCountSlider.onValueChanged.AddListener(OnSliderValueChange);
		}

		/// <summary>
		/// Shows the row, then refreshes the slot display and the ammo part with the same
		/// arguments.
		/// </summary>
		public void UpdateAmmoReloadItem(LBStaticWeaponEquipSlotGroup weaponSlotGroup, ILBStaticPlayerShip staticShip, int ammoReloadNumber, int ammoTotalNumber, Dictionary<String, UnityEngine.Object> dynamicResCacheDict)
		{
			gameObject.SetActive(true);
			
			// 武器槽的Ctrl
			m_highSlotCtrl.UpdateSlotGroup(weaponSlotGroup, staticShip, dynamicResCacheDict);

			// 弹药的Ctrl
			UpdateAmmoItem(weaponSlotGroup, staticShip, ammoReloadNumber, ammoTotalNumber, dynamicResCacheDict);
		}

		/// <summary>
		/// Picks one of three states: cannot load, no ammo (only the add button shows) or has ammo.
		/// ammoReloadNumber is the part of the current count already added, and it is shown in
		/// orange. For example, a count of 30, ammoReloadNumber 10 and clip 50 give "20+10/50".
		/// </summary>
		public void UpdateAmmoItem(LBStaticWeaponEquipSlotGroup weaponSlotGroup, ILBStaticPlayerShip staticShip, int ammoReloadNumber, int ammoTotalNumber, Dictionary<String, UnityEngine.Object> dynamicResCacheDict)
		{
			AddButton.gameObject.SetActive(false);

			// Also clears the clamp re-entry flag, so a stale flag cannot swallow the first slider
			// change after a refresh.
			ClearData();

			// Stays 1 in the first two branches, so the low-ammo flicker is turned off there.
			float normalValue = 1;

			if (weaponSlotGroup.IsGroupEmpty() || weaponSlotGroup.IsEquip())
			{
				m_stateCtrl.SetToUIStateExtra(UIStateCanNotLoadAmmo);
			}
			else if (weaponSlotGroup.GetAmmoInfo() == null)
			{
				m_stateCtrl.SetToUIStateExtra(UIStateNoAmmo);
				AddButton.gameObject.SetActive(true);
			}
			else
			{
				m_stateCtrl.SetToUIStateExtra(UIStateHaveAmmo);

				int ammoConfId = weaponSlotGroup.GetAmmoConfId();
				StoreItemType ammoType =  weaponSlotGroup.GetAmmoType();

				var ammoConfigInfo = ClientStoreItemBaseHelper.GetItemConfigData(ammoType, ammoConfId);
				AmmoNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(ammoType, ammoConfigInfo));
				CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(ammoType, ammoConfigInfo, false, false, m_ammoCtrl, dynamicResCacheDict);

				m_depotCount = ammoTotalNumber;
				DepotAmmoNumberText.text = m_depotCount.ToString();
				m_depotAmmoNumberTextStateCtrl.SetToUIStateExtra("Normal");

				m_ammoClipSize = weaponSlotGroup.GetAmmoClipSize();
				int ammoCount = weaponSlotGroup.GetAmmoCount();

				// Set before the slider value below. If writing slider.value fires
				// OnSliderValueChange, the handler then sees an equal count and returns without
				// touching the depot.
				m_wantedAmmoNumber = ammoCount;
				m_ammoReloadNumber = ammoCount;

				AmmoCountSlider.maxValue = m_ammoClipSize;
				AmmoCountSlider.minValue = 0;
				AmmoCountSlider.value = m_ammoReloadNumber;

				// The value divided by the clip size. With a clip of 30, a count of 9 gives 0.3,
				// which does not flicker; a count of 8 gives about 0.267, which does.
				normalValue = AmmoCountSlider.normalizedValue;

				if (ammoCount < m_ammoClipSize)
				{
					AddButton.gameObject.SetActive(true);
				}

				if (ammoReloadNumber == 0)
				{
					AmmoNumberText.text = string.Format("{0}/{1}", ammoCount, m_ammoClipSize);
				}
				else
				{
					int orignalAmmo = ammoCount - ammoReloadNumber;

					AmmoNumberText.text = string.Format("{0}<color=#fc7a00ff>+{1}</color>/{2}", orignalAmmo, ammoReloadNumber, m_ammoClipSize);
				}
			}

			SetLowAmmoEffectState(normalValue);
		}

		private void ClearData()
		{
			m_ammoClipSize = 0;
			m_ammoReloadNumber = 0;
			m_depotCount = 0;
			m_isInNoRemainAmmoAnim = false;
			m_wantedAmmoNumber = 0;
		}

		private void SetLowAmmoEffectState(float value)
		{
			// A strict less-than, so exactly 0.3 shows no effect.
			m_lowAmmoEffectStateCtrl.SetToUIStateExtra(value < LowAmmoValue ? "Flicker" : "NoEffect", false, false);
		}

		#endregion //Init && Update

		#region Animation

		public void ShowEquipedEffect()
		{
			m_effectedEffectStateCtrl.SetToUIStateExtra("Show");
		}

		#endregion //Animation

		#region update many

		/// <summary>
		/// 该组件是否处于强制修改数量的动画状态
		/// </summary>
		private bool m_isInNoRemainAmmoAnim = false;

		/// <summary>
		/// Turns a slider drag into a wanted count. The count is capped at the current wanted count
		/// plus the depot, and a drag to zero becomes 1 while the depot has rounds. The depot then
		/// shifts by the difference, and the result is reported and written back to the slider and
		/// texts.
		/// </summary>
		private void OnSliderValueChange(float value)
		{
			var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			if (playerCtx == null)
			{
				return;
			}

			// Set at the clamp below. The clamped write-back to AmmoCountSlider.value re-enters
			// this handler once, and the flag makes that call return.
			if (m_isInNoRemainAmmoAnim)
			{
				m_isInNoRemainAmmoAnim = false;
				return;
			}
			// Skips changes that do not alter the whole-number count, including writes from
			// UpdateAmmoItem.
			if ((int)value == m_wantedAmmoNumber)
			{
				return;
			}

			// Uses the slider's raw position, before any clamp or the zero-to-one change.
			SetLowAmmoEffectState(AmmoCountSlider.normalizedValue);

			int ammoNumber = (int)value;

			// For example, with depot 5 and wanted 20, a drag to 40 is capped at 25. The depot
			// text plays "Insufficient" and goes back to "Normal" when that state finishes.
			if (ammoNumber > (m_depotCount + m_wantedAmmoNumber))
			{
				m_isInNoRemainAmmoAnim = true;
				ammoNumber = m_depotCount + m_wantedAmmoNumber;
				m_depotAmmoNumberTextStateCtrl.SetToUIStateExtra("Insufficient", false, true, (ret) =>
				{
					m_depotAmmoNumberTextStateCtrl.SetToUIStateExtra("Normal", true);
				});
			}
			else
			{
				//如果发现还有库存，且输入0，那么修正为输入1，因为0没有意义
				if (ammoNumber == 0 && m_depotCount > 0)
				{
					// If the depot is empty, 0 is kept, and the row can be emptied.
					ammoNumber = 1;
				}
				m_depotAmmoNumberTextStateCtrl.SetToUIStateExtra("Normal");
			}

			if (m_wantedAmmoNumber != ammoNumber)
			{
				// The depot absorbs the difference. Going from 20 wanted to 25 takes the depot
				// from 5 to 0; going down to 15 raises it to 10.
				m_depotCount = m_depotCount + m_wantedAmmoNumber - ammoNumber;
				m_wantedAmmoNumber = ammoNumber;
				
				if (EventOnAmmoCountChange != null)
				{
					// The depot count is sent first and the index second.
					EventOnAmmoCountChange(m_depotCount, m_itemIndex);
				}
			}

			if (m_wantedAmmoNumber != (int)value)
			{
				// This write re-enters the handler. After a clamp, the flag swallows it; after the
				// zero-to-one change, the equal-count check does.
				AmmoCountSlider.value = m_wantedAmmoNumber;
			}

			// The add button stays visible while the slider is below the clip size.
			AddButton.gameObject.SetActive(AmmoCountSlider.value < AmmoCountSlider.maxValue);

			DepotAmmoNumberText.text = m_depotCount.ToString();
			// The orange "+n" part from UpdateAmmoItem is dropped once the player adjusts the
			// slider.
			AmmoNumberText.text = string.Format("{0}/{1}", m_wantedAmmoNumber, m_ammoClipSize);
		}

		/// <summary>
		/// Overwrites only the depot count and its text; the wanted count and slider are left
		/// unchanged.
		/// </summary>
		public void SetDepotCount(int value)
		{
			m_depotCount = value;
			DepotAmmoNumberText.text = m_depotCount.ToString();
			m_depotAmmoNumberTextStateCtrl.SetToUIStateExtra("Normal", false, false);
		}

		/// <summary>
		/// The net rounds chosen since the last UpdateAmmoItem, which set both fields to the slot's
		/// count. Wanted 25 after a count of 20 gives 5; unloading gives a negative value.
		/// </summary>
		public int ChangeValue()
		{
			return m_wantedAmmoNumber - m_ammoReloadNumber;
		}

		#endregion //update many

		/// <summary>
		/// Sent as the second argument of EventOnAmmoCountChange so the listener can tell rows
		/// apart.
		/// </summary>
		public int ItemIndex
		{
			get
			{
				return m_itemIndex;
			}
			set
			{
				m_itemIndex = value;
			}
		}

		/// <summary>
		/// The setter writes the field only; the slider, depot count and texts are not updated.
		/// </summary>
		public int WantedAmmoNumber
		{
			get
			{
				return m_wantedAmmoNumber;
			}
			set
			{
				m_wantedAmmoNumber = value;
			}
		}
	}
}
