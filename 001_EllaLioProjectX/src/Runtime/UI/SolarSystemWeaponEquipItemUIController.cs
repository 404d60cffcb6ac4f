/*
 * Drives one weapon or equipment slot button in the solar-system UI: it shows the item icon and
 * sub-rank, picks a single display state from the slot's status, and fills the cooldown bar,
 * countdown text and ammo counter. OnBindFiledsCompleted wires the button's click and long-press
 * to the public events. InitWeaponEquipUIInfo stores the slot info that UpdateWeaponGroupInfoUI
 * reads, so it must run before any update, while InitFlagShipTeleportUIInfo switches clicks to the
 * teleport event instead. The ammo text and its background are looked up on first use and cached.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class SolarSystemWeaponEquipItemUIController : UIControllerBase
	{
		public event Action<UIControllerBase> EventOnFlagShipTeleportButtonClick;

		public event Action<UIControllerBase> EventOnWeaponButtonClick;

		public event Action<UIControllerBase> EventOnWeaponButtonLongPressStart;

		public event Action<UIControllerBase> EventOnWeaponButtonLongPressEnd;

		protected override void OnBindFiledsCompleted()
		{
			this.SetUIState("Nomal");
			// The auto-ammo node is looked up by name rather than bound; when found, its overlay
			// starts hidden until PlayAutoAmmoReloadEffect shows it.
			Transform transform = base.transform.Find("AutoAddAmmoRoot");
			if (transform != null)
			{
				this.AutoAddAmmoCtrl = transform.GetComponent<CommonUIStateController>();
				this.AutoAddAmmoText = transform.GetComponentInChildren<FrequentChangeText>(true);
				this.AutoAddAmmoCtrl.SetToUIStateExtra("NotVisible", false, true, null);
			}
			this.WeaponEquipInfoButton.onClick.AddListener(new UnityAction(this.OnWeaponEquipButtonClick));
			this.WeaponEquipInfoButton.onLongPressStart.AddListener(new UnityAction(this.OnWeaponEquipButtonLongPressStart));
			this.WeaponEquipInfoButton.onLongPressEnd.AddListener(new UnityAction(this.OnWeaponEquipButtonLongPressEnd));
			base.OnBindFiledsCompleted();
		}

		private void OnWeaponEquipButtonClick()
		{
			// Teleport mode redirects only the click; long-press events fire the same way in both
			// modes.
			if (this.m_isFlagShipTeleport)
			{
				if (this.EventOnFlagShipTeleportButtonClick != null)
				{
					this.EventOnFlagShipTeleportButtonClick(this);
				}
			}
			else if (this.EventOnWeaponButtonClick != null)
			{
				this.EventOnWeaponButtonClick(this);
			}
		}

		private void OnWeaponEquipButtonLongPressStart()
		{
			if (this.EventOnWeaponButtonLongPressStart != null)
			{
				this.EventOnWeaponButtonLongPressStart(this);
			}
		}

		private void OnWeaponEquipButtonLongPressEnd()
		{
			if (this.EventOnWeaponButtonLongPressEnd != null)
			{
				this.EventOnWeaponButtonLongPressEnd(this);
			}
		}

		public void InitWeaponEquipUIInfo(SolarSystemUITask.WeaponEquipGroupItemUIInfo info, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
		{
			base.gameObject.SetActive(true);
			// Clears teleport mode so a reused item goes back to raising the weapon click event.
			this.m_isFlagShipTeleport = false;
			this.m_weaponEquipInfo = info;
			object confInfo = null;
			// Stays at StoreItemType_Max when the info is neither a weapon nor an equip group;
			// confInfo then stays null and the sub-rank is shown as Empty.
			StoreItemType storeItemType = StoreItemType.StoreItemType_Max;
			if (info.IsWeaponGroup())
			{
				confInfo = info.GetWeaponGroup().GetConfInfo();
				storeItemType = StoreItemType.StoreItemType_Weapon;
			}
			else if (info.IsEquipGroup())
			{
				confInfo = info.GetEquipGroup().GetConfInfo();
				storeItemType = StoreItemType.StoreItemType_Equip;
			}
			if (confInfo == null)
			{
				this.SetWeaponEuipSubRankUI(SubRankType.SubRankType_Invalid);
			}
			else
			{
				string itemIconResFullPathWithConfigInfo = ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(storeItemType, confInfo);
				UnityEngine.Object @object;
				// The icon changes only if its path is already in the cache; on a miss the
				// previous sprite stays.
				if (dynamicResCacheDict.TryGetValue(itemIconResFullPathWithConfigInfo, out @object))
				{
					Sprite iconSprite = @object as Sprite;
					this.IconImage.sprite = iconSprite;
				}
				SubRankType itemSubRankLevel = ClientStoreItemBaseHelper.GetItemSubRankLevel(confInfo);
				this.SetWeaponEuipSubRankUI(itemSubRankLevel);
			}
			this.UpdateWeaponGroupInfoUI();
		}

		public void InitFlagShipTeleportUIInfo()
		{
			base.gameObject.SetActive(true);
			this.m_isFlagShipTeleport = true;
		}

		public void UpdateWeaponGroupInfoUI()
		{
			// The order of checks sets priority: a slot that is both reloading and on fire
			// cooldown shows Reload, and a locked slot shows Locked whatever else is true.
			if (this.m_weaponEquipInfo.IsLocked)
			{
				this.SetUIState("Locked");
			}
			else if (this.m_weaponEquipInfo.IsEmpty)
			{
				this.SetUIState("Empty");
			}
			else if (this.m_weaponEquipInfo.IsNotEnoughAmmo)
			{
				this.SetUIState("DisableForAmmo");
			}
			else if (this.m_weaponEquipInfo.IsReloadingAmmo)
			{
				this.SetUIState("Reload");
				float totalReloadTime;
				float remainReloadTime;
				this.m_weaponEquipInfo.GetReloadAmmoTimeInfo(out totalReloadTime, out remainReloadTime);
				this.SetReloadProgress(totalReloadTime, remainReloadTime);
			}
			else if (this.m_weaponEquipInfo.IsNotEnoughEnergyOrFuel)
			{
				this.SetUIState("DisableForEnergy");
				// A full bar marks the slot as unusable rather than counting down.
				this.CDProgressBar.fillAmount = 1f;
			}
			else if (this.m_weaponEquipInfo.IsInTargetFireRange == 2)
			{
				this.SetUIState("TargetOutOfRange");
				this.CDProgressBar.fillAmount = 1f;
			}
			else if (this.m_weaponEquipInfo.IsOnFireCD)
			{
				this.SetUIState("LaunchCD");
				float totalCDTime;
				float remainCDTime;
				this.m_weaponEquipInfo.GetFireCDTimeInfo(out totalCDTime, out remainCDTime);
				this.SetLaunchCDValue(totalCDTime, remainCDTime);
			}
			else
			{
				this.SetUIState("Nomal");
			}
			// The ammo counter is touched only for weapon groups; equip groups leave it as it was.
			LBWeaponGroupBase weaponGroup = this.m_weaponEquipInfo.GetWeaponGroup();
			if (weaponGroup != null)
			{
				// On a guild flagship the ammo text and its background are hidden instead of
				// filled.
				if (this.IsFlagShip())
				{
					UnityUtil.SetGameObjectActive(this.AmmoCountText.gameObject, false);
					UnityUtil.SetGameObjectActive(this.AmmoCountBg.gameObject, false);
				}
				else
				{
					this.SetAmmoCountInfo(weaponGroup.GetAmmoCount(), weaponGroup.GetStaticWeaponEquipGroup().GetAmmoClipSize());
				}
			}
		}

		public void UpdateFlagShipTeleportInfoUI()
		{
		}

		public void PlayAutoAmmoReloadEffect(ItemInfo ammoReloadInfo)
		{
			// The added ammo count is shown with a plus mark before the overlay plays its
			// AutoAddAmmo state.
			this.AutoAddAmmoText.SetNumber(ammoReloadInfo.m_count, null, FrequentChangeText.PreMark.Plus);
			this.AutoAddAmmoCtrl.SetToUIStateExtra("AutoAddAmmo", false, true, null);
		}

		public SolarSystemUITask.WeaponEquipGroupItemUIInfo GetWeaponEquipInfo()
		{
			return this.m_weaponEquipInfo;
		}

		public void SetWeaponEuipSubRankUI(SubRankType subRankType)
		{
			// Both Invalid and Max are treated as no rank and shown as Empty.
			if (subRankType == SubRankType.SubRankType_Invalid || subRankType == SubRankType.SubRankType_Max)
			{
				this.SubRankImageCtrl.SetToUIStateExtra("Empty", false, true, null);
			}
			else
			{
				string subRankStateNameByType = StringFormatUtil.GetSubRankStateNameByType(subRankType);
				this.SubRankImageCtrl.SetToUIStateExtra(subRankStateNameByType, false, true, null);
			}
		}

		public void SetUIState(string state)
		{
			this.UIStateCtrl.SetToUIStateExtra(state, false, false, null);
		}

		public void SetLaunchCDValue(float totalCDTime, float remainTime)
		{
			// The bar shows the remaining fraction and the text whole seconds, rounded up; for
			// total 4000 and remain 1500 the bar is 0.375 and the text shows ceil(1.5) = 2.
			this.CDProgressBar.fillAmount = remainTime / totalCDTime;
			this.LaunchCDText.SetNumber(Mathf.CeilToInt(remainTime * 0.001f), null, FrequentChangeText.PreMark.None);
		}

		public void SetReloadProgress(float totalReloadTime, float remainTime)
		{
			// Same remaining-fraction fill as the launch cooldown, but without updating the
			// countdown text.
			this.CDProgressBar.fillAmount = remainTime / totalReloadTime;
		}

		public void SetAmmoCountInfo(int currCount, int maxCount)
		{
			// While the text is inactive the cached counts are zeroed, so once it is visible again
			// a call with different counts rewrites it.
			if (!this.AmmoCountText.isActiveAndEnabled)
			{
				this.m_currAmmoCount = 0;
				this.m_ammoMaxCount = 0;
			}
			else if (this.m_currAmmoCount != currCount || this.m_ammoMaxCount != maxCount)
			{
				this.m_currAmmoCount = currCount;
				this.m_ammoMaxCount = maxCount;
				this.AmmoCountText.SetDivNum(currCount, maxCount);
			}
		}

		public void SetWeaponIcon(Sprite iconSprite)
		{
			this.IconImage.sprite = iconSprite;
		}

		public void PlayLaunchableEffect()
		{
			this.LaunchableEffect.RePlayEffect();
		}

		protected bool IsFlagShip()
		{
			return this.PlayerCtx.SelfShip.IsGuildFlagShip();
		}

		private Image AmmoCountBg
		{
			get
			{
				if (this.m_ammoCountBg == null)
				{
					// Looked up under CDStatesRoot, unlike AmmoCountText, which is found directly
					// under this item.
					this.m_ammoCountBg = this.CDStatesRoot.transform.Find("NumberBGImage").GetComponent<Image>();
				}
				return this.m_ammoCountBg;
			}
		}

		private FrequentChangeText AmmoCountText
		{
			get
			{
				if (this.m_ammoCountText == null)
				{
					this.m_ammoCountText = base.transform.Find("AmmoCountText").GetComponent<FrequentChangeText>();
				}
				return this.m_ammoCountText;
			}
		}

		private ProjectXPlayerContext PlayerCtx
		{
			get
			{
				// Yields null when the game's player context is of another type.
				return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
			}
		}

		[AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx WeaponEquipInfoButton;

		[AutoBind("./Quality", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController SubRankImageCtrl;

		[AutoBind("./CDStates", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject CDStatesRoot;

		[AutoBind("./CDStates/WeaponCDProgressBar", AutoBindAttribute.InitState.NotInit, false)]
		public Image CDProgressBar;

		[AutoBind("./CDStates/CDText", AutoBindAttribute.InitState.NotInit, false)]
		public FrequentChangeText LaunchCDText;

		[AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image IconImage;

		[AutoBind("./LaunchableEffect", AutoBindAttribute.InitState.NotInit, false)]
		public EffectRectUVController LaunchableEffect;

		[AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController UIStateCtrl;

		/// <summary>
		/// Filled by the name lookup in OnBindFiledsCompleted, not by AutoBind, and stays null when
		/// the AutoAddAmmoRoot node is absent.
		/// </summary>
		public CommonUIStateController AutoAddAmmoCtrl;

		public FrequentChangeText AutoAddAmmoText;

		/// <summary>
		/// Last counts written to the ammo text, compared in SetAmmoCountInfo to skip unchanged
		/// updates.
		/// </summary>
		protected int m_currAmmoCount;

		protected int m_ammoMaxCount;

		private Image m_ammoCountBg;

		private FrequentChangeText m_ammoCountText;

		protected bool m_isFlagShipTeleport;

		private SolarSystemUITask.WeaponEquipGroupItemUIInfo m_weaponEquipInfo;

		private const string m_normalState = "Nomal";

		private const string m_reloadState = "Reload";

		private const string m_LaunchCDState = "LaunchCD";

		private const string m_disableForEnergyState = "DisableForEnergy";

		private const string m_targetOutOfRange = "TargetOutOfRange";

		private const string m_emptyState = "Empty";

		private const string m_lockedState = "Locked";

		private const string m_disableForAmmoState = "DisableForAmmo";

		private const string m_autoAddAmmoState = "AutoAddAmmo";

		private const string m_autoAddAmmoNotVisibleState = "NotVisible";
	}
}
