/*
 * Checks the selected hangar ship's fitted weapons and equipment against per-ship-type
 * configuration, then shows a notice and a detail panel marking slots whose item size does not
 * fit. It also supplies checks run against a ship (driving license, CPU and power, name text,
 * destroyed state, store recommendations) and drives the lock overlays on the pack,
 * loadout-template and ammo-reload buttons. m_currSelectShipListIndex indexes
 * m_shipHangarShipInfoCacheList. m_assemblyOptimizationInfo is filled by
 * UpdatAssemblyOptimizationState and later read by the notice click handler, so that update must
 * run for the current ship before the panel is opened. InitFunctionOpenStateDisplayInfos must fill
 * m_functionOpenStateDisplayInfos before the first ShowOrHideFunctionLock(true), which consumes
 * that list.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipHangarUITask : UITaskBase
    {
        #region UNITask layout

        /// <summary>
        /// Hands the base task the layer descriptions kept in m_layerDescArray.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// Hands the base task the controller descriptions kept in m_uiCtrlDescArray.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        #endregion

        #region ILBStaticPlayerShip

        /// <summary>
        /// Rebuilds m_assemblyOptimizationInfo for the selected ship and shows or hides the
        /// optimization notice. An out-of-range selection index logs an error and leaves both the
        /// info and the notice as they were.
        /// </summary>
        private void UpdatAssemblyOptimizationState()
        {
            // 判断配装优化检查是否合格

            if (m_currSelectShipListIndex < 0 || m_currSelectShipListIndex >= m_shipHangarShipInfoCacheList.Count)
            {
                Debug.LogError("ShipHangarUITask.UpdateViewOnAssemblyOptimizationState m_currSelectShipListIndex Error");
                return;
            }

            CollectAssemblyOptimizationInformation();

            if (IsAssemblyOptimizable())
            {
                // When optimizable, the notice is shown only after a five-tick delay, while the
                // hidden case is applied at once.
                ExecAfterTicks(() =>
                {
                    m_mainCtrl.ShowAssemblyOptimizationNotice(true, false, true);
                }, 5);
            }
            else
            {
                m_mainCtrl.ShowAssemblyOptimizationNotice(false, true, false);
            }
        }

        /// <summary>
        /// Records, per slot index, the fitted items whose size differs from what the ship type's
        /// ConfigDataShipAssemblyOptimizingInfo allows. The caller has already checked the
        /// selection index.
        /// </summary>
        private void CollectAssemblyOptimizationInformation()
        {
            // Reset first so indices from a previously checked ship do not carry over.
            m_assemblyOptimizationInfo.Clear();

            ILBStaticPlayerShip ship = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];

            // The ship is cast to the client class to read its type, which keys the optimizing
            // config.
            ShipType shipType = ((LBStaticPlayerShipClient)ship).GetShipType();

            ConfigDataShipAssemblyOptimizingInfo shipAssemblyOptimizingInfo = ConfigDataLoader.GetConfigDataShipAssemblyOptimizingInfo((int)shipType);

            LogicBlockShipCompStaticWeaponEquipBase weaponEquip = ship.GetLBWeaponEquip();

            // 高槽
            for (int i = 0; i < weaponEquip.GetHighSlotGroupCount(); i++)
            {
                // Null or empty groups are skipped, so an empty high slot never counts as
                // unreasonable here.
                LBStaticWeaponEquipSlotGroup highWeaponEquipSlotGroup = weaponEquip.GetHighSlotGroup(i);
                if (highWeaponEquipSlotGroup == null || highWeaponEquipSlotGroup.IsGroupEmpty())
                {
                    continue;
                }

                ConfigDataWeaponInfo weaponInfo = highWeaponEquipSlotGroup.GetConfInfo<ConfigDataWeaponInfo>();
                // A single allowed size applies to every high slot. For example, with
                // RationalWeaponSize Medium, a Large weapon in high slot 2 adds index 2.
                if (shipAssemblyOptimizingInfo.RationalWeaponSize != weaponInfo.SizeType)
                {
                    m_assemblyOptimizationInfo.m_unreasonableHightSlotIndexList.Add(i);
                }
            }

            // 中槽
            for (int i = 0; i < weaponEquip.GetMiddleSlotGroupCount(); i++)
            {
                LBStaticWeaponEquipSlotGroup midWeaponEquipSlotGroup = weaponEquip.GetMiddleSlotGroup(i);
                if (midWeaponEquipSlotGroup == null || midWeaponEquipSlotGroup.IsGroupEmpty())
                {
                    continue;
                }

                ConfigDataShipEquipInfo equipInfo = midWeaponEquipSlotGroup.GetConfInfo<ConfigDataShipEquipInfo>();
                // Only items whose Category and Type both match an entry in RationalEquipTypeList
                // are size-checked; other middle-slot equipment is never flagged. If several
                // entries match, the index is added once per match.
                foreach (RationalEquipType rationalEquipType in shipAssemblyOptimizingInfo.RationalEquipTypeList)
                {
                    if (rationalEquipType.Category == equipInfo.Category && rationalEquipType.Type == equipInfo.Type)
                    {
                        // Unlike the high slots, several sizes may be allowed here. With allowed
                        // sizes {Small, Medium}, a matching Large item in middle slot 1 adds index
                        // 1.
                        if (!shipAssemblyOptimizingInfo.RationalEquipSizeList.Contains(equipInfo.SizeType))
                        {
                            m_assemblyOptimizationInfo.m_unreasonableMidSlotIndexList.Add(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The decision is delegated entirely to the collected info object.
        /// </summary>
        private bool IsAssemblyOptimizable()
        {
            return m_assemblyOptimizationInfo.IsOptimizable();
        }

        #endregion

        /// <summary>
        /// Returns the driving-license level at which the given middle or low slot unlocks, where 0
        /// means available from the start. Any slot type other than middle reads the low-slot list.
        /// Example: with MiddleSlotUnlockList [0, 3, 5], middle slot 2 returns 5 and middle slot 4
        /// returns 0.
        /// </summary>
        protected int GetShipWeaponEquipSlotUnlockDriveingLicenseLevel(ILBStaticPlayerShip ship, LBStaticWeaponEquipSlotGroup slotGroup)
        {
            int slotIndex = slotGroup.GetGroupIndex();

            int driveingLicenseId = ship.GetLBStaticBasicCtx().GetDrivingLicenseId();

            ConfigDataDrivingLicenseInfo driveingLicenseInfo = ConfigDataLoader.GetConfigDataDrivingLicenseInfo(driveingLicenseId);
            // An unknown license id is treated as no restriction.
            if (driveingLicenseInfo == null)
            {
                return 0;
            }

            List<int> slotUnlokList = null;

            if (slotGroup.GetSlotType() == ShipEquipSlotType.ShipEquipSlotType_Middle)
            {
                slotUnlokList = driveingLicenseInfo.MiddleSlotUnlockList;
            }
            else
            {
                slotUnlokList = driveingLicenseInfo.LowSlotUnlockList;
            }

            if (slotUnlokList.Count == 0) // 配置都没了, 默认初始都是可用的
            {
                return 0;
            }

            if (slotUnlokList.Count <= slotIndex) // 没配这么多 初始都是可用的
            {
                return 0;
            }

            int unlockLevel = slotUnlokList[slotIndex];
            return unlockLevel;
        }

        /// <summary>
        /// True when the ship carries the flag allowing it to launch without a license, otherwise
        /// only if the player's driving-license block holds the license id the ship requires.
        /// </summary>
        private bool CheckShipDrivingLicenseRequest(ILBStaticPlayerShip ship)
        {
            if (((LBStaticShipBase)ship).CheckShipFlag(ShipFlag.ShipFlag_StrikeWithoutDrivingLicense))
            {
                return true;
            }

            LogicBlockShipCompStaticBasicCtx basicCtx = ship.GetLBStaticBasicCtx();
            int driveingLicenseId = basicCtx.GetDrivingLicenseId();

            ProjectXPlayerContext pxPlayerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pxPlayerCtx.GetLBDrivingLicense().GetDrivingLicense(driveingLicenseId) == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when IsStayWithMotherShip holds; otherwise it opens the enter-station message box
        /// and returns false, so callers should stop their action on false.
        /// </summary>
        private bool CheckIsOperatorNeedReturnBase()
        {
            if (IsStayWithMotherShip())
            {
                return true;
            }
            else
            {
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(true, true);
                return false;
            }
        }

        /// <summary>
        /// Both CPU and power must be enough for take-off; the CPU check runs first and
        /// short-circuits.
        /// </summary>
        private bool CheckShipCostRequest(ILBStaticPlayerShip ship)
        {
            var lbBasicCtx = ship.GetLBStaticBasicCtx() as LogicBlockShipCompStaticBasicCtxClient;
            if (lbBasicCtx.IsCPUEnough4TackOff() == false)
            {
                return false;
            }

            if (lbBasicCtx.IsPowerEnough4TackOff() == false)
            {
                return false;
            }

            //  cpu 和 能量都足够
            return true;
        }

        /// <summary>
        /// Validates a ship name against the configured maximum length with every check flag,
        /// showing the matching error tip on failure. Any result other than Empty, LengthError or
        /// CharacterIllegal is accepted.
        /// </summary>
        private bool CheckShipName(string shipName)
        {
            int maxLength = ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.MaxShipNameLength).Value;

            InputStringCheckFlag checkFlags = InputStringCheckFlag.CheckAll;

            string errorMsg;
            switch (InputStringValidCheckHelper.CheckInputStringValid(shipName, maxLength, checkFlags, out errorMsg, InputType.InputType_ShipName))
            {
                case InputStringCheckResult.Empty:
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipName_EmptyShipNameError);
                    return false;

                case InputStringCheckResult.LengthError:
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipName_ShipNameLengthError);
                    return false;

                case InputStringCheckResult.CharacterIllegal:
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.ShipName_ShipNameIllegal);
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Plays the equipped effect on the slot currently being edited, choosing the controller by
        /// edit type. m_currSelectSlotIndex is passed through unchecked, and other edit types show
        /// nothing.
        /// </summary>
        protected void ShowWeaponEquipEquipedEffect()
        {
            switch (m_currSlotEditType)
            {
                case SlotEditType.HighSlot:
                    m_weaponEquipSlotPanelUICtrl.ShowHighSlotEquipedEffect(m_currSelectSlotIndex);
                    break;
                case SlotEditType.MiddleSlot:
                    m_weaponEquipSlotPanelUICtrl.ShowMiddleSlotEquipedEffect(m_currSelectSlotIndex);
                    break;
                case SlotEditType.LowSlot:
                    m_lowSlotGroupAssemblyUICtrl.ShowLowSlotEquipedEffect(m_currSelectSlotIndex);
                    break;
                case SlotEditType.Ammo:
                    m_ammoReloadUICtrl.ShowAmmoEquipedEffect(m_currSelectSlotIndex);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Resets the auction filters for every item category to Invalid and the drop-down values
        /// to 0. Ammo has a filter but no drop-down value to reset.
        /// </summary>
        protected void ClearWeaponEquipSetFilter()
        {
            this.m_currWeaponAuctionFilter = AuctionBuyItemFilterType.Invalid;
            this.m_currWeaponItemDropDownValue = 0;

            this.m_currAmmoAuctionFilter = AuctionBuyItemFilterType.Invalid;

            this.m_currDeviceAuctionFilter = AuctionBuyItemFilterType.Invalid;
            this.m_currDeviceItemDropDownValue = 0;

            this.m_currComponentAuctionFilter = AuctionBuyItemFilterType.Invalid;
            this.m_currComponentItemDropDownValue = 0;
        }

        /// <summary>
        /// Any destroy state other than None counts as destroyed.
        /// </summary>
        private bool CheckShipDestoryed(ILBStaticPlayerShip ship)
        {
            var destroyState = ship.GetLBStaticBasicCtx().GetShipDestroyState();
            return (destroyState != ShipDestroyState.None);
        }

        /// <summary>
        /// Asks the player context to refresh store recommendation marks; the flags below read from
        /// that data.
        /// </summary>
        private void StartRecommendData()
        {
            PlayerCtx.RefreshItemStoreRecommendMarkInfo();
        }

        /// <summary>
        /// True when the item store holds any recommended item for this item type and config id.
        /// </summary>
        private bool GetRecommendFlag(StoreItemType itemType, int configId)
        {
            LogicBlockItemStoreClient itemStoreClient = PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient;

            bool retVal = itemStoreClient.HasAnyRecommendStoreItemForCertainItem(itemType, configId);
            if (retVal == false)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Destroyed ships are never flagged. Otherwise the first slot group whose item has a
        /// recommendation sets the flag and ends the scan; a ship with no slot groups returns
        /// false.
        /// </summary>
        private bool GetShipRecommendFlag(ILBStaticPlayerShip shipInfo)
        {
            if (shipInfo.GetLBStaticBasicCtx().GetShipDestroyState() != ShipDestroyState.None)
            {
                return false;
            }

            bool retVal = false;
            LogicBlockShipCompStaticWeaponEquipBase weaponEquip = shipInfo.GetLBWeaponEquip();

            foreach (var slotGroup in weaponEquip.GetAllWeaponEquipSlotGroups())
            {
                retVal = GetRecommendFlag(slotGroup.GetItemType(), slotGroup.GetItemConfId());
                if (retVal)
                {
                    break;
                }
            }

            return retVal;
        }

        #region 函数功能解锁和红点显示

        /// <summary>
        /// Appends one entry per hangar function, pairing its function type with the callbacks that
        /// lock or unlock its button. Each call appends four more entries, so it should run once
        /// per task. The equip-slot entry carries null callbacks.
        /// </summary>
        protected void InitFunctionOpenStateDisplayInfos()
        {
            // 基地船坞 - 技能包
            this.m_functionOpenStateDisplayInfos.Add(
                new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
                {
                    m_funcType = SystemFuncType.SystemFuncType_ShipHangarPack,
                    m_enableAction = new Action<bool>(EnableShipPack),
                    m_unLockAction = new Action<Action>(UnLockShipPack),
                });

            // 基地船坞 - 配装方案
            this.m_functionOpenStateDisplayInfos.Add(
                new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
                {
                    m_funcType = SystemFuncType.SystemFuncType_ShipHangarShipConfig,
                    m_enableAction = new Action<bool>(EnableShipHangarConfig),
                    m_unLockAction = new Action<Action>(UnLockShipHangarConfig),
                });

            // 基地船坞 - 弹药换装
            this.m_functionOpenStateDisplayInfos.Add(
                new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
                {
                    m_funcType = SystemFuncType.SystemFuncType_ShipHangarAmmoReload,
                    m_enableAction = new Action<bool>(EnableAmmoReload),
                    m_unLockAction = new Action<Action>(UnLockAmmoReload),
                });

            // 配装槽位
            this.m_functionOpenStateDisplayInfos.Add(
                new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo()
                {
                    m_funcType = SystemFuncType.SystemFuncType_ShipHangarEquipSlot,
                    m_enableAction = null,
                    m_unLockAction = null,
                });
        }
        /// <summary>
        /// Only the disabled case does anything: it locks the loadout-template button, using the
        /// button as both target lists and naming the function type it belongs to. Passing true
        /// does not unlock; UnLockShipHangarConfig does that.
        /// </summary>
        private void EnableShipHangarConfig(bool enable)
        {
            if (!enable)
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.EffectSystemButton,
                this,
                LockLayerName,
                new List<string>() { LockShipConfigName },
                new List<RectTransform>() { m_mainCtrl.ShipTemplateButton.transform as RectTransform },
                new List<RectTransform>() { m_mainCtrl.ShipTemplateButton.transform as RectTransform },
                true, null, new List<SystemFuncType>() { SystemFuncType.SystemFuncType_ShipHangarShipConfig });
            }
        }

        /// <summary>
        /// Passes false to lift the lock on the loadout-template button, forwarding the optional
        /// callback to the lock task.
        /// </summary>
        private void UnLockShipHangarConfig(Action action = null)
        {
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
            GameFunctionLockEffectType.EffectSystemButton,
            this,
            LockLayerName,
            new List<string>() { LockShipConfigName },
            new List<RectTransform>() { m_mainCtrl.ShipTemplateButton.transform as RectTransform },
            new List<RectTransform>() { m_mainCtrl.ShipTemplateButton.transform as RectTransform },
            false, action);
        }

        /// <summary>
        /// Locks the pack button when disabled and does nothing when enabled, mirroring
        /// EnableShipHangarConfig.
        /// </summary>
        private void EnableShipPack(bool enable)
        {
            if (!enable)
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.EffectSystemButton,
                this,
                LockLayerName,
                new List<string>() { LockShipPackName },
                new List<RectTransform>() { m_mainCtrl.ShipPackButton.transform as RectTransform },
                new List<RectTransform>() { m_mainCtrl.ShipPackButton.transform as RectTransform },
                true, null, new List<SystemFuncType>() { SystemFuncType.SystemFuncType_ShipHangarPack });
            }

        }

        /// <summary>
        /// Lifts the lock on the pack button and forwards the optional callback.
        /// </summary>
        private void UnLockShipPack(Action action = null)
        {
            GameFunctionLockAndUnlockUITask.Instance .SetLockStateForGameFunction(
            GameFunctionLockEffectType.EffectSystemButton,
            this,
            LockLayerName,
            new List<string>() { LockShipPackName },
            new List<RectTransform>() { m_mainCtrl.ShipPackButton.transform as RectTransform },
            new List<RectTransform>() { m_mainCtrl.ShipPackButton.transform as RectTransform },
            false, action);
        }

        /// <summary>
        /// Locks the ammo-reload button under LockShipAmmoReloadLayerName when disabled; enabling
        /// is left to UnLockAmmoReload.
        /// </summary>
        private void EnableAmmoReload(bool enable)
        {
            if (!enable)
            {
                GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
                GameFunctionLockEffectType.EffectSystemButton,
                this,
                LockLayerName,
                new List<string>() { LockShipAmmoReloadLayerName },
                new List<RectTransform>() { m_mainCtrl.AmmoReloadButton.transform as RectTransform },
                new List<RectTransform>() { m_mainCtrl.AmmoReloadButton.transform as RectTransform },
                true, null, new List<SystemFuncType>() { SystemFuncType.SystemFuncType_ShipHangarAmmoReload });
            }
        }

        /// <summary>
        /// Lifts the ammo-reload button lock and forwards the optional callback.
        /// </summary>
        private void UnLockAmmoReload(Action action = null)
        {
            GameFunctionLockAndUnlockUITask.Instance.SetLockStateForGameFunction(
            GameFunctionLockEffectType.EffectSystemButton,
            this,
            LockLayerName,
            new List<string>() { LockShipAmmoReloadLayerName },
            new List<RectTransform>() { m_mainCtrl.AmmoReloadButton.transform as RectTransform },
            new List<RectTransform>() { m_mainCtrl.AmmoReloadButton.transform as RectTransform },
            false, action);
        }

        /// <summary>
        /// The first request to show locks hands the display infos to FunctionOpenStateUtil and
        /// clears m_needInitFuncLock, without calling SetVisible on that pass. Every later call,
        /// and any hide request, only toggles this task's lock visibility.
        /// </summary>
        protected void ShowOrHideFunctionLock(bool showLock)
        {
            if(showLock == true && m_needInitFuncLock == true)
            {
                FunctionOpenStateUtil.UpdateFunctionOpenStateInview(this.m_functionOpenStateDisplayInfos);
                m_needInitFuncLock = false;
            }
            else
            {
                GameFunctionLockAndUnlockUITask.Instance.SetVisible(this, showLock);
            }
        }
            #endregion

        /// <summary>
        /// Builds a hangar background manager that starts from the current intent of m_bgTask.
        /// </summary>
        private ShipHangarBGUIBackgroundManager CreateShipHangarBgBackGroudManager()
        {
            var backgroudMgr = new ShipHangarBGUIBackgroundManager();
            backgroudMgr.SetManagerIntent(m_bgTask.CurrentIntent);
            return backgroudMgr;
        }


        /// <summary>
        /// Casts the base pipeline context; it is null when the current context is of another type.
        /// The setter has no body.
        /// </summary>
        protected ShipHangarUITaskPipeLineCtx CurrPipeLineCtx
        {
            get
            {
                return m_currPipeLineCtx as ShipHangarUITaskPipeLineCtx;
            }
            private set
            {
            }
        }

        /// <summary>
        /// Re-read from GameManager on each access, via an as cast.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Opens the optimization detail panel for the selected ship and highlights the offending
        /// slots using the info gathered by the last UpdatAssemblyOptimizationState. Input is
        /// ignored while UI input is disabled, and an out-of-range selection only logs an error.
        /// </summary>
        private void OnAssemblyOptimizationNoticeButtonClick(UIControllerBase controllerBase)
        {
            if(IsUIInputEnable == false)
            {
                return;
            }
            Debug.Log("ShipHangarUITask.OnAssemblyOptimizationNoticeButtonClick");

            if (m_currSelectShipListIndex < 0 || m_currSelectShipListIndex >= m_shipHangarShipInfoCacheList.Count)
            {
                Debug.LogError("ShipHangarUITask.OnAssemblyOptimizationNoticeButtonClick m_currSelectShipListIndex Error");
                return;
            }

            ILBStaticPlayerShip ship = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            m_assemblyOptimizationInfoPanelUICtrl.UpdatePanelInformation(ship, m_assemblyOptimizationInfo);

            m_mainCtrl.ShowAssemblyOptimizationInfoPanel(true, false, false);
            // High and middle slots are each marked twice, once for the empty-slot index list and
            // once for the unreasonable-size list.
            m_weaponEquipSlotPanelUICtrl.ShowAssemblyOptimizationHighSlotState(true, false, false, false, m_assemblyOptimizationInfo.m_emptyHightSlotIndexList);
            m_weaponEquipSlotPanelUICtrl.ShowAssemblyOptimizationHighSlotState(true, false, false, false, m_assemblyOptimizationInfo.m_unreasonableHightSlotIndexList);
            m_weaponEquipSlotPanelUICtrl.ShowAssemblyOptimizationMiddleSlotState(true, false, false, false, m_assemblyOptimizationInfo.m_emptyMidSlotIndexList);
            m_weaponEquipSlotPanelUICtrl.ShowAssemblyOptimizationMiddleSlotState(true, false, false, false, m_assemblyOptimizationInfo.m_unreasonableMidSlotIndexList);

            // Low slots and power use are marked as a whole rather than per index.
            if (m_assemblyOptimizationInfo.m_lowSlotGroupContainsEmptySlot)
            {
                m_weaponEquipSlotPanelUICtrl.ShowAssemblyOptimizationLowSlotState(true, false, false);
            }

            if (m_assemblyOptimizationInfo.m_lowPowerUtilization)
            {
                m_shipDetailInfoPanelCtrl.ShowLowPowerUtilizationState(true, false, true);
            }
        }

        /// <summary>
        /// Closes the detail panel and clears every highlight the notice click may have set. It
        /// passes null lists and resets low slots and power unconditionally, whether or not they
        /// were marked.
        /// </summary>
        private void OnAssmeblyOptimizationInfoPanelBackGroundButtonClick(UIControllerBase controllerBase)
        {
            if (IsUIInputEnable == false)
            {
                return;
            }
            Debug.Log("ShipHangarUITask.OnAssmeblyOptimizationInfoPanelBackGroundButtonClick");

            m_mainCtrl.ShowAssemblyOptimizationInfoPanel(false, false, false);
            m_weaponEquipSlotPanelUICtrl.ShowAssemblyOptimizationHighSlotState(false, true, false, true, null);
            m_weaponEquipSlotPanelUICtrl.ShowAssemblyOptimizationMiddleSlotState(false, true, false, true, null);
            m_weaponEquipSlotPanelUICtrl.ShowAssemblyOptimizationLowSlotState(false, true, false);
            m_shipDetailInfoPanelCtrl.ShowLowPowerUtilizationState(false, true, false);
        }
    }
}
