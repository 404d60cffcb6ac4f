/*
 * Handles in-space weapon, ammo and wing ship events for the solar-system HUD, and registers how
 * each locked HUD function is enabled and unlocked. Most of the missile, laser and drone callbacks
 * have empty bodies. The handlers that do act first check that the event concerns the player's own
 * ship, comparing against SelfShip or PlayerCtx.SelfShip. InitSystemFuncStateDisplayInfo pairs
 * each SystemFuncType with a bool enable action and an unlock action. The unlock methods shown
 * here enable their panel, play an unlock UI process through PlayUIProcess, and invoke the
 * caller's onEnd callback when that process finishes.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.ClientSolarSystemNs;
using Debug = UnityEngine.Debug;
using EllaLio.ProjectX.Common.Client;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// The missile, laser and drone callbacks from here down to OnHitByDrone do nothing in this
        /// class; any reaction to these events has to be added inside these bodies.
        /// </summary>
        public void OnDefenderAttackMissile(ClientSpaceShip ship, LBSpaceProcessDroneDefenderLaunch.AttackChance chance)
        {
        }

        public void OnMissileWeaponGroupLaunchProcessCancel(ClientSpaceShip ship,
            LBWeaponGroupMissileClient weaponGroup, LBSpaceProcessMissileLaunch process)
        {
        }

        public void OnHitByMissileBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess)
        {
        }

        public void OnLaserWeaponGroupUnitCharge(ClientSpaceShip ship,
            LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserLaunch process, ushort unitIndex)
        { }

        public void OnLaserWeaponGroupUnitFire(ClientSpaceShip ship,
            LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserLaunch process,
            LBSpaceProcessLaserSingleFire laserSingleFireProcess, ushort unitIndex)
        {
        }

        public void OnLaserWeaponGroupLaunchProcessCancel(ClientSpaceShip ship,
            LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserLaunch process)
        {
        }

        public void OnLaserWeaponGroupSingleFireProcessCancel(ClientSpaceShip ship,
            LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserSingleFire process)
        {
        }

        public void OnHitByLaserBullet(ClientSpaceShip ship, LBSpaceProcessLaserSingleFire laserSingleFireProcess)
        {
        }

        public void OnDroneFighterLaunch(ClientSpaceShip ship,
            LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneFighterLaunch process)
        {
        }

        public void OnDroneDefenderLaunch(ClientSpaceShip ship,
            LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneDefenderLaunch process)
        {
        }

        public void OnDroneSniperLaunch(ClientSpaceShip ship,
            LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneSniperLaunch process)
        {
        }

        public void OnDroneUnitCharge(ClientSpaceShip ship,
            LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneLaunchBase launchProcess, ushort unitIndex)
        {
        }

        public void OnDroneWeaponGroupLaunchProcessCancel(ClientSpaceShip ship,
            LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneLaunchBase process)
        {
        }

        public void OnDroneUnitFire(ClientSpaceShip ship,
            LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
        }

        public void OnDroneFighterFire(ClientSpaceShip ship,
            LBSpaceProcessDroneLaunchBase process, int droneIndex)
        {
        }

        public void OnDroneDestroyByDefender(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process)
        {
        }

        public void OnDroneFlyReturnFinished(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process)
        {
        }

        public void OnDroneHitByDefender(ClientSpaceShip ship,
            LBSpaceProcessDroneFighterLaunch process, LBSpaceProcessDroneDefenderLaunch defenderProcess,
            LBSpaceProcessDroneDefenderLaunch.AttackChance chance)
        {
        }

        public void OnDroneSelfExplode(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process)
        {
        }

        public void OnDroneStateChange(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process)
        {
        }

        public void OnHitByDrone(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process, int droneIndex)
        {
        }

        /// <summary>
        /// The guide trigger point runs on every launch cycle start, whatever weapon group starts
        /// it and whichever ship owns it.
        /// </summary>
        public void OnHighSlotWeaponLaunchCycleStart(LBInSpaceWeaponEquipGroupBase weapon)
        {
            UserGuideUITask.ExecuteUserGuideTriggerPoint(this,
                UserGuideTriggerPoint.UserGuideTriggerPoint_UseHighSlotWeapon);
        }

        public void OnReloadAmmoStart(ClientSpaceShip ship, LBWeaponGroupBase weaponGroup)
        {
            // Reload events for other ships are ignored; only the player's own weapon slots have
            // entries in m_normalWeaponEquipInfoList.
            if (ship == SelfShip)
            {
                // Matches the UI entry whose weapon group equals the event's group using ==. The
                // group is expected to be in the list, since List.Find returns null when nothing
                // matches and the next line dereferences the result.
                WeaponEquipGroupItemUIInfo info = m_normalWeaponEquipInfoList.Find(elem =>
                    elem.GetWeaponGroup() == weaponGroup
                );
                info.OnReloadAmmoStart();
            }
        }

        public void OnReloadAmmoFinished(ClientSpaceShip ship, LBWeaponGroupBase group, ItemInfo reloadAmmoInfo)
        {
            if (ship == SelfShip)
            {
                // Uses the same lookup as OnReloadAmmoStart, so the start and finish notifications
                // reach the same WeaponEquipGroupItemUIInfo entry.
                WeaponEquipGroupItemUIInfo info = m_normalWeaponEquipInfoList.Find(elem =>
                    elem.GetWeaponGroup() == group
                );
                info.OnReloadAmmoFinished();
            }
        }

        public void OnWeaponAmmoReloadByPercent(ClientSpaceShip ship, List<ItemInfo> ammoReloadInfoList)
        {
            if (ship == SelfShip)
            {
                // The list index i doubles as the slot position given to PlayAutoAmmoReloadEffect,
                // so the order of ammoReloadInfoList must match the slot order of the weapon equip
                // UI.
                for (int i = 0; i < ammoReloadInfoList.Count; i++)
                {
                    ItemInfo ammoReloadInfo = ammoReloadInfoList[i];
                    // Entries with config id 0 or type StoreItemType_Max are skipped, but i still
                    // advances, so later entries keep their slot. For a list [valid, skipped,
                    // valid], effects play for slots 0 and 2 only.
                    if (ammoReloadInfo.m_configId == 0
                        || ammoReloadInfo.m_type == StoreItemType.StoreItemType_Max)
                    {
                        continue;
                    }
                    m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.PlayAutoAmmoReloadEffect(i, ammoReloadInfo);
                    string ammoName =
                        ClientStoreItemAmmoHelper.GetAmmoNameStr(ammoReloadInfo.m_type, ammoReloadInfo.m_configId);
                    // The reload effect has already played by this point; only the text tip
                    // depends on the ammo name resolving to a non-empty string.
                    if (!string.IsNullOrEmpty(ammoName))
                    {
                        // The string-table text is formatted with the ammo name as argument 0 and
                        // the reloaded count as argument 1.
                        string showStr = string.Format(StringFormatUtil.GetStringInStringTableWithId(
                            StringTableId.StringTableId_AutoAmmoReload), ammoName,
                            ammoReloadInfo.m_count.ToString());
                        TipWindowUITask.ShowTipWindow(showStr);
                    }
                }
            }
        }

        public void OnWingShipSet(ILBInSpaceNpcShip wingShip, ILBInSpaceShip ownerShip)
        {
            // Only a wing ship assigned to the player's own ship updates the HUD; wing ships of
            // other owners are ignored.
            if (ownerShip == PlayerCtx.SelfShip)
            {
                UpdateWingShipButtonState();
                // The captain is read from the owner's current wing ship rather than from the
                // wingShip argument. The cast expects a hired captain, because the next line
                // dereferences the result of the as-cast.
                LBInSpaceShipHiredCaptain captain =
                    PlayerCtx.SelfShip.GetLBWingShipCtrl().GetCurrWingShip().GetLBCaptain().GetCaptain() as
                        LBInSpaceShipHiredCaptain;
                int iconResId = captain.GetNpcCaptainInfo().m_staticInfo.m_resId;
                string iconName = CharacterUIHelper.GetCircularIconFromAvatarId(iconResId);
                // Shows the "LeaveStation" notice with the captain's circular avatar icon, loaded
                // through the sprite cache m_dynamicResCacheDict.
                m_noticeUITask.ShowWingShipState("LeaveStation", true,
                    CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, iconName, true));
                // The greeting audio is deferred by a configured delay. The lambda captures the
                // captain found now, so a later wing ship change does not alter which greeting
                // plays.
                PostDelayTimeExecuteAction(() => {
                    // The configured constant is divided by 1000f before being passed as the
                    // delay, so a value of 1500 becomes 1.5.
                    NPCChatHelper.PlayHiredCaptainGreetingAudio(captain.GetNpcCaptainInfo().m_staticInfo);
                }, ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_HiredCaptainArrivedAudioDelayTime).Value / 1000f);
            }
        }

        public void OnWingShipUnSet(ILBInSpaceNpcShip wingShip, ILBInSpaceShip ownerShip)
        {
            if (ownerShip == PlayerCtx.SelfShip)
            {
                UpdateWingShipButtonState();
                // A dead wing ship shows "Destory". Any other case, including a null wingShip,
                // shows "Evacuate", and neither notice carries an icon.
                if (wingShip != null && wingShip.IsDead())
                {
                    m_noticeUITask.ShowWingShipState("Destory", false, null);
                }
                else
                {
                    m_noticeUITask.ShowWingShipState("Evacuate", false, null);
                }
            }
        }

        public void OnWingShipLeaveView(ILBInSpaceNpcShip wingShip, ILBInSpaceShip ownerShip)
        {
        }

        public void OnSceneWingShipSettingChanged(SceneWingShipSetting setting, bool ignoreCD,
            ILBInSpaceShip ownerShip)
        {
            // The setting and ignoreCD arguments are not read here; a change for the player's ship
            // only refreshes the wingman button state.
            if (ownerShip == PlayerCtx.SelfShip)
            {
                UpdateWingShipButtonState();
            }
        }

        /// <summary>
        /// Registers eight function entries, one per SystemFuncType, in this order. Each entry
        /// holds an enable action and an unlock action; the unlock methods defined in this file
        /// take an onEnd callback.
        /// </summary>
        protected void InitSystemFuncStateDisplayInfo()
        {
            m_funcStateDisplayInfo.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_SolarSystemUITargetList,
                m_enableAction = EnableSolarSystemUITargetList,
                m_unLockAction = ShowTargetListUnlockEffect
            });
            m_funcStateDisplayInfo.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_SolarSystemUISelfInfoPanel,
                m_enableAction = EnableSelfShipInfoUIPanel,
                m_unLockAction = ShowSelfShipInfoPanelUnlockEffect
            });
            m_funcStateDisplayInfo.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_SolarSystemUIWeaponPanel,
                m_enableAction = EnalbeSolarSystemUIWeaponPanel,
                m_unLockAction = ShowWeaponPanelUnlockEffect
            });
            m_funcStateDisplayInfo.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_SolarSystemUIDefalutBooster,
                m_enableAction = EnableSolarSystemUIDefaultBooster,
                m_unLockAction = ShowDefaultBoosterUnlockEffect
            });
            m_funcStateDisplayInfo.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_SolarSystemUIFuncMenuPanel,
                m_enableAction = EnableSolarSystemUIFuncMenuPanel,
                m_unLockAction = ShowFuncMenuButtonPanelUnlockEffect
            });
            m_funcStateDisplayInfo.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_SolarSystemUIChatPanel,
                m_enableAction = EnableSolarSystemUIChatPanel,
                m_unLockAction = ShowChatPanelUnlockEffect
            });
            m_funcStateDisplayInfo.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_WingShip,
                m_enableAction = EnableWingmanButtonState,
                m_unLockAction = UnLockWingmanButtonState
            });

            m_funcStateDisplayInfo.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_SolarSystemUITacticalEquipInfo,
                m_enableAction = EnableTacticalEquipInfoState,
                m_unLockAction = UnLockTacticalEquipInfoState
            });
        }

        /// <summary>
        /// Enabling goes through the unlock effect with a null callback, so turning the menu on
        /// always plays its unlock animation. Disabling hides the panel directly without any
        /// effect.
        /// </summary>
        private void EnableSolarSystemUIFuncMenuPanel(bool enable)
        {
            if (enable)
            {
                ShowFuncMenuButtonPanelUnlockEffect(null);
            }
            else
            {
                EnableSolarSystemUIFuncMenuPanelImp(false);
            }
        }

        private void EnableSolarSystemUIFuncMenuPanelImp(bool enable)
        {
            m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.EnableFuncMenuUIPanel(enable);
        }
        
        /// <summary>
        /// The booster button is shown only when enable is true and the ship has a default booster
        /// group. For example, enable = true with no booster group passes false, and the button
        /// stays hidden.
        /// </summary>
        private void EnableSolarSystemUIDefaultBooster(bool enable)
        {
            var weaponEquipGroup = PlayerCtx.SelfShip.GetLBInSpaceWeaponEquip().GetDefaultBoosterInSpaceEquipGroup();
            m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.EnableDefalutBooster(weaponEquipGroup != null && enable);
        }

        private void EnalbeSolarSystemUIWeaponPanel(bool enable)
        {
            m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.EnableWeaponUIPanel(enable);
        }

        private void EnableSelfShipInfoUIPanel(bool enable)
        {
            m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.EnableSelfShipInfoUIPanel(enable);
        }

        protected void EnableSolarSystemUITargetList(bool enable)
        {
            m_mainCtrl.CurrentSolarSystemTargetListUICtrl.EnableTargetListUIPanel(enable);
        }

        /// <summary>
        /// The chat function toggles several HUD parts together: the equip panel, the default
        /// repair button, the HUD panel, the auto-fire panel and the chat panel. The repair button
        /// is shown only when the ship also has a default repairer group.
        /// </summary>
        private void EnableSolarSystemUIChatPanel(bool enable)
        {
            m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.EnableEquipUIPanel(enable);
            var weaponEquipGroup =
                PlayerCtx.SelfShip.GetLBInSpaceWeaponEquip().GetDefaultRepairerInSpaceEquipGroup();
            m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.EnableDefaultRepair(weaponEquipGroup != null && enable);
            m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.EnableHUDPanel(enable);
            m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.EnableAutoFirePanel(enable);
            m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.EnableChatUIPanel(enable);
        }

        protected void ShowWeaponPanelUnlockEffect(Action onEnd)
        {
            // The panel is enabled before its unlock effect process is created and played.
            EnalbeSolarSystemUIWeaponPanel(true);
            UIProcess unlockShowProcess =
                m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.CreateWeaponPanelUnlockEffectProcess();
            // onEnd is null-checked because callers such as EnableSolarSystemUIFuncMenuPanel pass
            // null when they need no completion notice.
            PlayUIProcess(unlockShowProcess, true, (process, res) => {
                if (onEnd != null)
                {
                    onEnd();
                }
            });
        }

        protected void ShowTargetListUnlockEffect(Action onEnd)
        {
            EnableSolarSystemUITargetList(true);
            UIProcess unlockShowProcess = m_mainCtrl.CurrentSolarSystemTargetListUICtrl.CreateTargetListUnlockEffectProcess();
            // An empty serial executor serves as a container: its children run one after another,
            // first the target-list unlock effect and then a timed delay.
            CustomUIProcess solaerSystemFinishProcess =
                UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, null);
            // The delay child reports completion through onExecuteEnd(true) once
            // PostDelayTimeExecuteAction fires after 20f. The caller's onEnd therefore waits for
            // the unlock effect plus this delay.
            CustomUIProcess delayProcess =
                UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                    new CustomUIProcess.UIProcessExecutor((onExecuteEnd) => {
                        PostDelayTimeExecuteAction(() => {
                            onExecuteEnd(true);
                        }, 20f);
                    })
                );
            solaerSystemFinishProcess.AddChild(unlockShowProcess);
            solaerSystemFinishProcess.AddChild(delayProcess);
            // onEnd runs only after the whole container finishes, that is, after both of its
            // children complete.
            PlayUIProcess(solaerSystemFinishProcess, true, (process, res) => {
                if (onEnd != null)
                {
                    onEnd();
                }
            });
        }

        protected void ShowSelfShipInfoPanelUnlockEffect(Action onEnd)
        {
            EnableSelfShipInfoUIPanel(true);
            UIProcess unlockShowProcess =
                m_mainCtrl.CurrentSolarSystemSelfShipUICtrl.CreateSelfShipInfoPanelUnlockEffectProcess();
            PlayUIProcess(unlockShowProcess, true, (process, res) => {
                if (onEnd != null)
                {
                    onEnd();
                }
            });
        }

        protected void ShowDefaultBoosterUnlockEffect(Action onEnd)
        {
            var weaponEquipGroup = PlayerCtx.SelfShip.GetLBInSpaceWeaponEquip().GetDefaultBoosterInSpaceEquipGroup();
            // Without a default booster group this method does nothing, and onEnd is never
            // invoked, so a caller waiting on the callback receives no completion notice.
            if (weaponEquipGroup != null)
            {
                EnableSolarSystemUIDefaultBooster(true);
                UIProcess unlockShowProcess =
                    m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.CreateDefaultBoosterUnlockEffectProcess();
                PlayUIProcess(unlockShowProcess, true, (process, res) => {
                    if (onEnd != null)
                    {
                        onEnd();
                    }
                });
            }
        }

        protected void ShowFuncMenuButtonPanelUnlockEffect(Action onEnd)
        {
            // Calls the Imp method rather than EnableSolarSystemUIFuncMenuPanel. That method's
            // true branch calls back into this one, so using it here would recurse without end.
            EnableSolarSystemUIFuncMenuPanelImp(true);
            UIProcess unlockShowProcess =
                m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.CreateFuncMenuUIPanelUnlockEffectProcess();
            PlayUIProcess(unlockShowProcess, true, (process, res) => {
                if (onEnd != null)
                {
                    onEnd();
                }
            });
        }

        protected void ShowChatPanelUnlockEffect(Action onEnd)
        {
            // The chat function has no unlock animation, so onEnd is invoked synchronously right
            // after the panels are enabled.
            EnableSolarSystemUIChatPanel(true);
            if (onEnd != null)
            {
                onEnd();
            }
        }

        protected void EnableWingmanButtonState(bool isEnable)
        {
            // The bool selects the wing ship button's UI state, "Show" for true and "Close" for
            // false.
            m_mainCtrl.CurrentSolarSystemFunButtonsUICtrl.WingShipShowStateCtrl.SetToUIStateExtra(isEnable ? "Show" : "Close", false, false, null);
        }
    }
}
