/*
 * Adds to the ship hangar UI task the salvage request flow and its follow-ups, helpers that report
 * or click hangar UI elements, and shared keys, modes, asset paths and nested types.
 * SendShipSalvageReq runs an optional local check through the salvage logic block, then a
 * HangarShipSalvageReqNetTask. It routes the outcome to an end callback, a money-shortage callback
 * or an error tip. Success handlers switch the intent to ShipListOverviewMode and restart the
 * update pipeline with a full refresh. When another task (black market, recharge, ship assignment)
 * is started from here, this task pauses once that start reports success.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipHangarUITask : UITaskBase
    {

        /// <summary>
        /// Passing needCheck as false skips the local check and goes straight to the server. In
        /// both the local and the server path, result -215 calls only onMoneyNotEnough, so onEnd is
        /// not invoked for that code. Every other failure shows an error tip and calls
        /// onEnd(false).
        /// </summary>
        private void SendShipSalvageReq(bool isSalvage, int hangarIndex, Action<bool> onEnd, Action onMoneyNotEnough = null, bool needCheck = true)
        {
            if (needCheck)
            {
                int result;
                int costNum;
                int itemId;
                bool checkMax;
                // A false return ends the method inside this block, so no request is sent when the
                // local check fails.
                if (!PlayerCtx.GetLBShipSalvage().CheckSalvageHangarShip(hangarIndex, isSalvage, out result, out checkMax, out costNum, out itemId))
                {
                    if (result == -215)
                    {
                        if (onMoneyNotEnough != null)
                        {
                            onMoneyNotEnough();
                        }
                    }
                    else
                    {
                        if (onEnd != null)
                        {
                            onEnd(false);
                        }
                        // Here onEnd(false) runs before the tip is shown, which is the reverse of
                        // the server-side default branch below.
                        TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                    }
                    return;
                }
            }
            HangarShipSalvageReqNetTask hangarShipSalvageReqNetTask = new HangarShipSalvageReqNetTask(hangarIndex, isSalvage);
            // On a network error the handler returns early and neither callback runs, so callers
            // cannot count on onEnd always firing.
            hangarShipSalvageReqNetTask.EventOnStop += (Task task) =>
            {
                HangarShipSalvageReqNetTask _task = task as HangarShipSalvageReqNetTask;
                if (_task == null || _task.IsNetworkError)
                {
                    return;
                }
                // 0 is the only code treated as success.
                switch (_task.AckResult)
                {
                    case 0:
                        if (onEnd != null)
                        {
                            onEnd(true);
                        }
                        break;
                    case -215:
                        if (onMoneyNotEnough != null)
                        {
                            onMoneyNotEnough();
                        }
                        break;
                    default:
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(_task.AckResult, true);
                            if (onEnd != null)
                            {
                                onEnd(false);
                            }
                            break;
                        }
                }
            };
            // Start is called after EventOnStop is attached, so the handler is in place before any
            // ack can stop the task.
            hangarShipSalvageReqNetTask.Start(null, null);
        }
        private void OnShipSalvageSucceed(int hangarIndex)
        {
            TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_HangarShipSalvageSucceed, new object[0]);
            // The mode switch and the selection index are set before StartUpdatePipeLine, so the
            // refresh can reselect the hangar that was just salvaged.
            CurrentIntent.TargetMode = ShipHangarUITask.ShipListOverviewMode;
            CurrPipeLineCtx.m_selectHangarShipIndex = hangarIndex;
            SetPipeLineStateToRefreshAll();
            StartUpdatePipeLine(CurrentIntent, false, false, true, null);
        }
        /// <summary>
        /// Unlike OnShipSalvageSucceed, this writes no selection index to the pipeline context and
        /// shows no tip.
        /// </summary>
        private void OnAbandonSalvageShipSucceed()
        {
            CurrentIntent.TargetMode = ShipHangarUITask.ShipListOverviewMode;
            SetPipeLineStateToRefreshAll();
            StartUpdatePipeLine(CurrentIntent, false, false, true, null);
            // A negative list index means nothing is selected, so null is passed to the background
            // task.
            ILBStaticPlayerShip lbship = (m_currSelectShipListIndex < 0) ? null : m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            m_bgTask.SetCurrSelectHangarShip(lbship, true);
        }

        /// <summary>
        /// The branch depends on the ExtraDailyShipSalvageCount customized parameter. Above zero,
        /// the player either gets the buy-item salvage panel or is sent to the black market shop's
        /// other-item category. The panel is shown by switching m_shipSalvageUIMode and refreshing
        /// the pipeline with a null intent. At zero or below, a message box offers the month card
        /// page, and its second callback falls back to the buy-item panel.
        /// </summary>
        private void BuyMothcardOrShipSalvageItem(bool useSimpleBuyPanel)
        {
            if (PlayerCtx.GetLBCustomizedParameter().GetIntValue(CustomizedParameter.CustomizedParameter_ExtraDailyShipSalvageCount) > 0)
            {
                if (useSimpleBuyPanel)
                {
                    this.m_shipSalvageUIMode = HangarShipSalvageUIController.UIMode.BuyShipSalvageItem;
                    StartUpdatePipeLine(null, true, false, true, null);
                }
                else
                {
                    BlackMarketManagerUITask.StartBlackMarketManagerUItaskToIrShopWithPrepare(CurrentIntent, delegate (bool res)
                    {
                        if (res)
                        {
                            // Pausing only when the shop task reports that it started keeps this
                            // task active if the switch fails.
                            Pause();
                        }
                    }, ResourceShopItemCategory.ResourceShopItemCategory_OtherItem, null);
                }
            }
            else
            {
                string msgContentStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ShipSalvageBuyMothCard);
                string msgTitleStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MsgBoxTipsTitle);
                // The first delegate opens the month card page; the second shows the buy-item
                // panel instead.
                MsgBoxUITask.ShowMsgBox(msgContentStr, null, msgTitleStr,delegate
                {
                    BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(CurrentIntent, "MonthCard", delegate (bool res)
                    {
                        if (res)
                        {
                            this.Pause();
                        }
                    }, null);
                }, delegate
                {
                    this.m_shipSalvageUIMode = HangarShipSalvageUIController.UIMode.BuyShipSalvageItem;
                    this.StartUpdatePipeLine(null, true, false, true, null);
                });
            }
        }

        /// <summary>
        /// Shows a message box whose callback is GotoRecharge, which opens the real-money top-up
        /// flow.
        /// </summary>
        private void OnHangarShipSalvageCostError()
        {
            var content = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GotoBlackMarket_LackOfRealMoney);
            MsgBoxUITask.ShowMsgBox(content, GotoRecharge);
        }

        private void GotoRecharge()
        {
            // Pauses this task only when the add-currency flow reports success through its
            // callback.
            CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_RealMoney, CurrentIntent, (bool ret) =>
            {
                if (ret)
                {
                    Pause();
                }
            });
        }
        public Camera GetLayerCamera()
        {
            return this.MainLayer.LayerCamera;
        }

        public RectTransform GetFirstHighSlotWeaponRect()
        {
            return m_weaponEquipSlotPanelUICtrl.GetFirstHighSlotRect();
        }
        public RectTransform GetFirstEmptyHangarSpace()
        {
            // Null when the hangar list has no empty slot; HasEmptyShipSlot relies on that.
            return m_hangarShipListUICtrl.GetFirstEmptyShipHangarRect();
        }

        /// <summary>
        /// Returns the row of the first cached ship whose config ID matches, or null, skipping null
        /// cache entries. The row is taken from the scroll content by the same index, so this
        /// relies on the content's children matching the order of m_shipHangarShipInfoCacheList one
        /// to one.
        /// </summary>
        public RectTransform GetShipInListById(int id)
        {
            for (int index = 0; index < m_shipHangarShipInfoCacheList.Count; index++)
            {
                var ship = m_shipHangarShipInfoCacheList[index];
                if (ship == null)
                {
                    continue;
                }
                if (ship.GetShipConfInfo().ID != id)
                {
                    continue;
                }
                return m_hangarShipListUICtrl.ShipListScrollRect.content.GetChild(index).transform as RectTransform;
            }
            return null;
        }


        public void ClickShipWeaponEquipSlot(ShipEquipSlotType slotType, int index, Action<bool> onEnd)
        {
            // Rejects an empty cache or a selection index that is negative or past its end.
            if (m_shipHangarShipInfoCacheList.Count == 0 || m_currSelectShipListIndex < 0 || m_shipHangarShipInfoCacheList.Count <= m_currSelectShipListIndex)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            // Even after the bounds check, the entry itself can be null, and it is rejected the
            // same way.
            ILBStaticPlayerShip lbship = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (lbship == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            // Any slot type other than high, middle or low falls to default, which returns without
            // calling onEnd.
            switch (slotType)
            {
                case ShipEquipSlotType.ShipEquipSlotType_High:
                    {
                        OnHighSlotItemClickImp(index, onEnd);
                        break;
                    }
                case ShipEquipSlotType.ShipEquipSlotType_Middle:
                    {
                        OnMiddleSlotItemClickImp(index, onEnd);
                        break;
                    }
                case ShipEquipSlotType.ShipEquipSlotType_Low:
                    {
                        OnLowSlotItemClickImp(index, onEnd);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        public void ClickShipWeaponEquipReplaceButton(Action<bool> onEnd)
        {
            // Same guard as ClickShipWeaponEquipSlot: an empty cache or an out-of-range selection
            // reports false.
            if (m_shipHangarShipInfoCacheList.Count == 0 || m_currSelectShipListIndex < 0 || m_shipHangarShipInfoCacheList.Count <= m_currSelectShipListIndex)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            ILBStaticPlayerShip lbship = m_shipHangarShipInfoCacheList[m_currSelectShipListIndex];
            if (lbship == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            // The selected ship is only validated here and is not passed on.
            OnWeaponEquipDetailInfoPanelReplaceButtonClickImp(onEnd);
        }


        /// <summary>
        /// Opens the hangar assignment task for the first empty hangar. The UI list's empty row
        /// decides whether to proceed, but the hangar index handed to ShipHangarAssignUITask comes
        /// from LogicBlockShipHangarsClient.GetFirstEmptyShipHangarIndex. On success onEnd goes to
        /// the assign task; on any early exit it is called here with false.
        /// </summary>
        public void ClickFirstEmptyShipSlot(Action<bool> onEnd)
        {
            RectTransform emptyRect = GetFirstEmptyHangarSpace();
            if (emptyRect == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            var listItem = emptyRect.GetComponent<HangarShipListItemUIController>();
            var index = listItem.GetItemIndex();
            // If the player is not staying with the mother ship, error code -210 is shown and
            // nothing is opened.
            if (!IsStayWithMotherShip())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-210, true);
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            // The pause and the clearing of the background selection happen before the assign task
            // starts. If that start returns null, the code below calls onEnd(false) and resumes
            // this task.
            Pause();
            m_bgTask.SetCurrSelectHangarShip(null, false);
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The as-cast assumes the hangars logic block is a LogicBlockShipHangarsClient; any
            // other type gives null, and the next line throws.
            var shipHangars = playerCtx.GetLBShipHangars() as LogicBlockShipHangarsClient;
            int emptyHangarIndex = shipHangars.GetFirstEmptyShipHangarIndex();
            var uiTask = ShipHangarAssignUITask.StartShipHangarAssignUITask(m_currIntent, emptyHangarIndex, m_isInRepeatUserGuide, m_wantedShipType, CreateShipHangarBgBackGroudManager(), onEnd);
            if (uiTask == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                Resume(null, null);
            }
        }

        public void ClickShipTemplateButton(Action<bool> onEnd)
        {
            OnShipTemplateButtonClickImp(onEnd);
        }

        public bool HasEmptyShipSlot()
        {
            return GetFirstEmptyHangarSpace() != null;
        }

        #region Static Members

        public static string ParamKey_SelectHangarShipIndex = "SelectHangarShipIndex";
        public static string ParamKey_ShipListRefreshMode = "ShipListRefreshMode";
        public static string ParamKey_IsShipDataChanged = "IsShipDataChanged";
        public static string ParamKey_ComingSource = "ComingSource";
        public static string ParamKey_CheckShipState = "CheckShipState";
        public static string ParamKey_IsWeaponEquipEquiped = "IsWeaponEquipEquiped";
        public static string ParamKey_ResetSalvageUIMode = "ResetSalvageUIMode";

        public static string ShipListRefreshMode_RefreshAll = "RefreshAll";
        public static string ShipListRefreshMode_RefreshSingle = "RefreshSingle";

        /// <summary>
        /// Mode names for the intent's TargetMode; both salvage success handlers above set
        /// ShipListOverviewMode.
        /// </summary>
        public static string ShipListOverviewMode = "ShipListOverviewMode";
        public static string AmmoReloadMode = "AmmoReloadMode";
        public static string WeaponEquipDetailInfoMode = "WeaponEquipDetailInfoMode";
        public static string OnlyThreeDBackGroundMode = "OnlyThreeDBackGroundMode";
        public static string ShipSalvageMode = "ShipSalvageMode";
        #endregion
        #region UIPrefabPath

        /// <summary>
        /// Asset paths of the prefabs for the main hangar UI and for its detail, ammo-reload and
        /// salvage layers.
        /// </summary>
        protected static string ShipHangarUIPrefabAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/ShipHangar/ShipHangarUIPrefab.prefab";
        protected static string ShipWeaponEquipDetailInfoUILayerAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/ShipHangar/ShipWeaponEquipDetailInfoUIPrefab.prefab";
        protected static string AmmoReloadUILayerAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/ShipHangar/AmmoReloadUIPrefab.prefab";
        protected static string ShipSalvageUILayerAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/ShipHangar/ShipSalvageUIPrefab.prefab";
        #endregion
        public static string ParameKey_IsInRepeatUserGuide = "IsInRepeatUserGuide";
        public static string ParamKey_RepeatUserGuideType = "RepeatUserGuideType";
        public static string ParamKey_WantedShipType = "WantedShipType";
        /// <summary>
        /// Gathers which high and middle slots are empty or flagged unreasonable, plus two low-slot
        /// flags. IsOptimizable is true when any list is non-empty or either flag is set. For
        /// example, a single index in m_emptyMidSlotIndexList makes it true even with both flags
        /// false. Clear empties the lists in place and resets the flags, so one instance can be
        /// refilled without new allocations.
        /// </summary>
        public class ShipAssemblyOptimizationInfo
        {
            public List<int> m_emptyHightSlotIndexList;
            public List<int> m_unreasonableHightSlotIndexList;
            public List<int> m_emptyMidSlotIndexList;
            public List<int> m_unreasonableMidSlotIndexList;
            public bool m_lowSlotGroupContainsEmptySlot;
            public bool m_lowPowerUtilization;
            /// <summary>
            /// The lists are created here so a fresh instance's Clear and IsOptimizable don't hit
            /// null lists; the two bools start false by default.
            /// </summary>
            public ShipAssemblyOptimizationInfo()
            {
                m_emptyHightSlotIndexList = new List<int>();
                m_unreasonableHightSlotIndexList = new List<int>();
                m_emptyMidSlotIndexList = new List<int>();
                m_unreasonableMidSlotIndexList = new List<int>();
            }

            public void Clear()
            {
                m_emptyHightSlotIndexList.Clear();
                m_unreasonableHightSlotIndexList.Clear();
                m_emptyMidSlotIndexList.Clear();
                m_unreasonableMidSlotIndexList.Clear();
                m_lowSlotGroupContainsEmptySlot = false;
                m_lowPowerUtilization = false;
            }

            public bool IsOptimizable()
            {
                return m_emptyHightSlotIndexList.Count != 0 ||
                    m_unreasonableHightSlotIndexList.Count != 0 ||
                    m_emptyMidSlotIndexList.Count != 0 ||
                    m_unreasonableMidSlotIndexList.Count != 0 ||
                    m_lowSlotGroupContainsEmptySlot ||
                    m_lowPowerUtilization;
            }
        }
        public enum ComingSourceType
        {
            SpaceStation,
            ShipStrike,
            Normal
        }
        protected enum TipWndType
        {
            NoTipWnd,
            SuperWeaponTipWnd,
            NormalWeaponTipWnd,
            RepairTipWnd,
            BoosterTipWnd,
            TacticalEquipTipWnd,
            ShipFeatureTipWnd,
            WeaponEquipInfoTipWnd,
            ToShipYardButton
        }
        protected enum SlotEditType
        {
            None,
            HighSlot,
            MiddleSlot,
            LowSlot,
            Ammo
        }
        /// <summary>
        /// Members take default sequential values from 0 in declaration order, so inserting or
        /// reordering one changes the value of every later member and of any stored value that
        /// relied on it.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsNeedLoadDynamicRes,
            IsOnlyChangeShipOverViewWatchState,
            IsOnlyShowTipWnd,
            IsEditTheSameSlot,

            IsRefreshShipList,
            IsResetSelectHangarShipIndex,
            IsRefreshSingleShip,
            IsUpdateShipListItemSelected,
            IsUpdateShipInfoPanel,
            IsUpdateShipDetailInfoPanel,
            IsUpdateAmmoReloadAllSlot,
            IsUpdateAmmoReloadSingleSlot,
            IsShipDetailShowRadar,
            IsUpdateWeaponEquipSlotPanel,

            ChangeLowSlotAssemblyPanelState,
            IsShowShipRenamePanel,
            IsShowShipPackPanel,
            IsShowAmmoBuyPanel,
            IsAutoRefillSingleAmmo,
            IsCheckShipState,
            IsCheckShipWeaponEquipSlotState,
            IsWeaponEquipEquiped,
            IsUpdateAssemblyOptimizationState
        }

    }
}
