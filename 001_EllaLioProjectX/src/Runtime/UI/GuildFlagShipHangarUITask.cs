using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 旗舰机库界面逻辑入口
    /// </summary>
    public sealed class GuildFlagShipHangarUITask : GuildUITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Null until SupplementFuelMode first loads its lazy layer and InitSupplementFuelUICtrl
        /// binds it from m_uiCtrlArray[4]. IsNeedLoadStaticRes tests this null to decide whether
        /// the fuel layer still has to be loaded.
        /// </summary>
        private GuildFlagShipHangarShipSupplementFuelUIContoller m_guildFlagShipHangarShipSupplementFuelUIContoller;

        /// <summary>
        /// Bound from m_uiCtrlArray[5] by InitWeaponEquipDetailUIController once
        /// WeaponEquipDetailInfoMode has loaded its layer. While it is null, IsNeedLoadStaticRes
        /// reports that the detail layer must be loaded.
        /// </summary>
        private HangarShipWeaponEquipDetailInfoPanelUIController m_weaponEquipDetailInfoUICtrl;

        /// <summary>
        /// Background scene task started in OnStart. Its resource-load callback gates
        /// IsLoadAllResCompleted. It is paused together with this task by the back and star map
        /// buttons, resumed in OnResume and stopped in OnStop.
        /// </summary>
        private GuildFlagShipHangarBGUITask m_bgTask;

        /// <summary>
        /// Popup task started by ShowWeaponEquipInfoPanel. A non-null value means a popup was
        /// opened and has not been closed through HideWeaponEquipInfoPanel; OnPause and OnStop also
        /// drop the reference.
        /// </summary>
        private CommonWeaponEquipSimpleInfoUITask m_weaponEquipSimpleInfoTask;

        /// <summary>
        /// The main-layer controllers are cast with "as" from fixed indexes of m_uiCtrlArray in
        /// InitAllUIControllers. Those indexes follow the order of m_uiCtrlDescArray, so reordering
        /// the descriptors makes these fields come out null or wrong.
        /// </summary>
        private GuildFlagShipHangarUIController m_guildFlagShipHangarUIController;
        private GuildFlagShipDetailPanelUIController m_guildFlagShipDetailPanelUIController;
        private GuildFlagShipHangarShipListUIController m_guildFlagShipHangarShipListUIController;
        private HangarShipWeaponEquipSlotPanelUIController m_weaponEquipSlotPanelUICtrl;
        private HangarShipInfoPanelUIController m_shipInfoPanelUICtrl;
        private HangarShipLowSlotGroupAssemblyUIController m_lowSlotGroupAssemblyUICtrl;

        /// <summary>
        /// Filled from m_layerArray indexes 3, 2 and 1 in InitLayerStateOnLoadAllResCompleted the
        /// first time each sub mode loads. InitLayerStateOnResume pushes any of them that is set
        /// back onto the scene stack.
        /// </summary>
        private SceneLayerBase m_weaponEquipDetailInfoLayer;
        private SceneLayerBase m_supplementFuelLayer;
        private SceneLayerBase m_shipHangarListLayer;

        /// <summary>
        /// Chosen in UpdateDataCache by the solar system id stored in the intent, falling back to
        /// the first hangar that is neither destroyed nor recycled. Most request methods take its
        /// building instance id as the hangar id.
        /// </summary>
        private IGuildFlagShipHangarDataContainer m_currFlagShipHangar;
        /// <summary>
        /// One entry per hangar slot, as returned by LbGuild.GetStaticFlagShipList for the current
        /// hangar; a null entry is an empty or destroyed slot. m_currSelectFlagShipListIndex, the
        /// slot click handlers and the request methods all index into this list.
        /// </summary>
        private List<ILBStaticFlagShip> m_currFlagShipHangarShipList;
        /// <summary>
        /// Kept the same length and order as m_currFlagShipHangarShipList and rebuilt on every
        /// UpdateDataCache. For a live ship it holds that ship's data container. For a null slot it
        /// holds the destroyed ship's container when GuildUIHelper.IsFlagShipShowDestroyState
        /// reports one, and otherwise null. The ship list and fuel controllers are drawn from this
        /// list.
        /// </summary>
        private List<IStaticFlagShipDataContainer> m_currFlagShipDestoryedShipListIncludeDetroyed = new List<IStaticFlagShipDataContainer>();
        /// <summary>
        /// Selected slot in the ship list, with -1 meaning no selection. It is set by slot clicks
        /// or the intent parameter, cleared by SetPipeLineStateToRefreshAll, and revalidated in
        /// UpdateDataCache when IsResetSelectHangarShipIndex is set.
        /// </summary>
        private int m_currSelectFlagShipListIndex;
        /// <summary>
        /// Item id read from a configurable constant in OnStart. It is used for the guild store
        /// count shown in the fuel panel and for the fuel icon added to the dynamic resources on
        /// the first pipeline run.
        /// </summary>
        private int m_flagShipFuelId;

        /// <summary>
        /// Set only by the background task's load callback. IsLoadAllResCompleted stays false until
        /// it is true, so this task does not finish loading before the scene is ready.
        /// </summary>
        private bool m_isGuildFlagShipHangarBGUITaskResourceLoadComplete;

        /// <summary>
        /// Selects which popup UpdateTipWndState shows or hides when a pipeline run has
        /// IsOnlyShowTipWnd set. Handlers assign it just before starting that run.
        /// </summary>
        private TipWndType m_currTipWndType;
        /// <summary>
        /// Together with m_currSelectSlotIndex, identifies the slot group that GetEditSlotGroup
        /// returns. The slot click handlers compare the old pair with the clicked one before
        /// overwriting it, to detect a repeated click on the same slot.
        /// </summary>
        private ShipEquipSlotType m_currSlotEditType = ShipEquipSlotType.ShipEquipSlotType_Low;
        private int m_currSelectSlotIndex;

        /// <summary>
        /// Wanted visibility of the low slot assembly panel. UpdateViewShipListOverviewMode
        /// compares it with the controller's actual IsLowSlotAssemblyPanelShow and plays a show or
        /// hide process when they differ.
        /// </summary>
        private bool m_isShowLowSlotGroupPanel;
        /// <summary>
        /// Mode restored when the weapon equip detail background is clicked, and passed to
        /// WeaponEquipSetUITask as the previous task's mode.
        /// </summary>
        private string m_lastMode = ShipListOverviewMode;

        /// <summary>
        /// Intent parameter keys. Callers set them when starting or returning to this task;
        /// InitPipeLineCtxStateFromUIIntent and OnResume read them and then reset them so they act
        /// only once.
        /// </summary>
        public const string ParamKeySelectHangarShipIndex = "SelectHangarShipIndex";
        public const string ParamKeyShipListRefreshMode = "ShipListRefreshMode";
        public const string ParamKeyIsShipDataChanged = "IsShipDataChanged";
        public const string ParamKeySolarSystemId = "SolarSystemId";
        public const string ParamKeyNeedRequsetShipHangarInfo = "NeedRequsetShipHangarInfo";
        public const string ParamKeyNeedRequsetGuildStoreInfo = "NeedRequsetGuildStoreInfo";
        /// <summary>
        /// Values for ParamKeyShipListRefreshMode: RefreshAll leads to
        /// SetPipeLineStateToRefreshAll, and RefreshSingle leads to
        /// SetPipeLineStateToRefreshSingle.
        /// </summary>
        public const string ShipListRefreshModeRefreshAll = "RefreshAll";
        public const string ShipListRefreshModeRefreshSingle = "RefreshSingle";
        /// <summary>
        /// Mode names compared against m_currMode throughout the pipeline overrides.
        /// InitlizeBeforeManagerStartIt registers the overview mode as the one the other three
        /// belong to.
        /// </summary>
        public const string ShipListOverviewMode = "ShipListOverviewMode";
        public const string SupplementFuelMode = "SupplementFuelMode";
        public const string WeaponEquipDetailInfoMode = "WeaponEquipDetailInfoMode";
        public const string HangarListMode = "HangarListMode";
        public const string TaskName = "GuildFlagShipHangarUITask";
        /// <summary>
        /// Index 0 is the main layer, loaded with the task. Indexes 1 to 3 are lazy layers for
        /// hangar list, supplement fuel and weapon equip detail. CollectAllStaticResDescForLoad and
        /// InitLayerStateOnLoadAllResCompleted address them by these indexes, so the order must not
        /// change.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName="GuildShipHangarUILayer",
                m_layerResPath="Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/GuildShipHangar/GuildShipHangarUIPrefab.prefab",
                m_isUILayer=true,
            },
            new UITaskBase.LayerDesc
            {
                m_layerName="GuildShipHangarListUILayer",
                m_layerResPath="Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/GuildShipHangar/GuildShipHangarListUIPrefab.prefab",
                m_isUILayer=true,
                m_isLazyLoad=true,
            },
            new UITaskBase.LayerDesc
            {
                m_layerName="GuildShipSupplementFuelUILayer",
                m_layerResPath="Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/GuildShipHangar/GuildShipSupplementFuelUIPrefab.prefab",
                m_isUILayer=true,
                m_isLazyLoad=true,
            },
            new UITaskBase.LayerDesc
            {
                m_layerName = "ShipWeaponEquipDetailInfoUILayer",
                m_layerResPath="Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/ShipHangar/ShipWeaponEquipDetailInfoUIPrefab.prefab",
                m_isUILayer=true,
                m_isLazyLoad=true,
            },
        };

        /// <summary>
        /// The order here sets the m_uiCtrlArray indexes 0 to 9 used by InitAllUIControllers and
        /// the Init methods. Each controller attaches to a path under the named layer. Controllers
        /// on the lazy list, fuel and detail layers become available only after those layers load.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildShipHangarUILayer",
                m_attachPath = "./ShipDetailPanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFlagShipDetailPanelUIController"),
                m_ctrlName = "GuildFlagShipDetailPanelUIController",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildShipHangarUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarUIController"),
                m_ctrlName = "GuildFlagShipHangarUIController",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildShipHangarUILayer",
                m_attachPath = "./ShipListScrollView",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarShipListUIController"),
                m_ctrlName = "GuildFlagShipHangarShipListUIController",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildShipHangarListUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarListUIController"),
                m_ctrlName = "GuildFlagShipHangarListUIController",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildShipSupplementFuelUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarShipSupplementFuelUIContoller"),
                m_ctrlName = "GuildFlagShipHangarShipSupplementFuelUIContoller",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName="ShipWeaponEquipDetailInfoUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipWeaponEquipDetailInfoPanelUIController"),
                m_ctrlName = "HangarShipWeaponEquipDetailInfoUIController",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildShipHangarUILayer",
                m_attachPath = "./ShipUniqueWeaponEquipTipWindows",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipUniqueWeaponEquipTipWndUIController"),
                m_ctrlName = "HangarShipUniqueWeaponEquipTipWndUIController",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildShipHangarUILayer",
                m_attachPath = "./ShipWeaponEquipSlotGroup",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipWeaponEquipSlotPanelUIController"),
                m_ctrlName = "HangarShipWeaponEquipSlotPanelUIController",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildShipHangarUILayer",
                m_attachPath = "./ShipInfoPanelRoot",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipInfoPanelUIController"),
                m_ctrlName = "HangarShipInfoPanelUIController",
            },
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildShipHangarUILayer",
                m_attachPath = "./LowSlotAssemblyPanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.HangarShipLowSlotGroupAssemblyUIController"),
                m_ctrlName = "HangarShipLowSlotGroupAssemblyUIController",
            },
        };

        /// <summary>
        /// Only forwards the task name to the base class; all state is set up later in OnStart and
        /// the pipeline overrides.
        /// </summary>
        public GuildFlagShipHangarUITask(string name)
            : base(name)
        {

        }

        /// <summary>
        /// Called from InitAllUIControllers on every pipeline run in SupplementFuelMode. It binds
        /// the fuel controller and routes its confirm and close buttons to this task.
        /// </summary>
        private void InitSupplementFuelUICtrl()
        {
            m_guildFlagShipHangarShipSupplementFuelUIContoller = m_uiCtrlArray[4] as GuildFlagShipHangarShipSupplementFuelUIContoller;
            if (m_guildFlagShipHangarShipSupplementFuelUIContoller != null)
            {
                m_guildFlagShipHangarShipSupplementFuelUIContoller.
                    SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
                m_guildFlagShipHangarShipSupplementFuelUIContoller.
                    SetButtonClickListener("CloseButton", OnSupplementFuelCloseButtonClick);
            }
        }

        /// <summary>
        /// Gives the fuel panel the slot list including destroyed ships, the unlocked slot count,
        /// the hangar building level and the amount of fuel held in the guild store under
        /// m_flagShipFuelId, then plays the show process.
        /// </summary>
        private void UpdateViewSupplementFuel()
        {
            m_guildFlagShipHangarShipSupplementFuelUIContoller.
                UpdateViewGuildFlagShipHangarListUI(
                    m_currFlagShipDestoryedShipListIncludeDetroyed,
                    m_dynamicResCacheDict,
                    LbGuild.GetHangarUnlockSlotCount(m_currFlagShipHangar),
                    m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingLevel,
                    LbGuild.GetGuildItemCountByItemId(StoreItemType.StoreItemType_Normal, m_flagShipFuelId)
                    );
            PlayUIProcess(m_guildFlagShipHangarShipSupplementFuelUIContoller.ShowOrHidePanel(true, false, false), true, null);
        }

        /// <summary>
        /// The mode switch happens in the completion callback, so the panel finishes hiding before
        /// the pipeline reloads the overview.
        /// </summary>
        private void OnSupplementFuelCloseButtonClick(UIControllerBase controllerBase)
        {
            PlayUIProcess(m_guildFlagShipHangarShipSupplementFuelUIContoller.ShowOrHidePanel(false, false, true), true, (p, r) =>
              {
                  CurrentIntent.TargetMode = ShipListOverviewMode;
                  StartUpdatePipeLine(CurrentIntent, false, false, true);
              });
        }

        /// <summary>
        /// Waits for the panel's hide animation, then turns the controller's change list into
        /// request entries. Each list position is used directly as the hangar ship index.
        /// </summary>
        private void OnConfirmButtonClick(UIControllerBase controllerBase)
        {
            PlayUIProcess(m_guildFlagShipHangarShipSupplementFuelUIContoller.ShowOrHidePanel(false, false, true), true, (p, r) =>
            {
                List<ProGuildFlagShipHangarShipSupplementFuelInfo> proGuildFlagShipHangarSupplementFuelInfoList =
                    new List<ProGuildFlagShipHangarShipSupplementFuelInfo>();
                List<int> changeFuelList = m_guildFlagShipHangarShipSupplementFuelUIContoller.GetChangeFuelList();
                for (int i = 0; i < changeFuelList.Count; i++)
                {
                    int changeCount = changeFuelList[i];
                    // Zero entries are skipped. For example, a change list of [0, 3, 0, 5] yields
                    // two entries: slot 1 with 3 and slot 3 with 5.
                    if (changeCount != 0)
                    {
                        proGuildFlagShipHangarSupplementFuelInfoList.Add(
                            new ProGuildFlagShipHangarShipSupplementFuelInfo
                            {
                                HangarShipIndex = i,
                                SupplementCount = changeCount,
                            });
                    }
                }

                // With nothing changed, no request is sent and the view simply returns to the
                // overview.
                if (proGuildFlagShipHangarSupplementFuelInfoList.Count == 0)
                {
                    CurrentIntent.TargetMode = ShipListOverviewMode;
                    StartUpdatePipeLine(CurrentIntent, false, false, true);
                    return;
                }

                // The success callback does not inspect res. A failed local check, a failed lock
                // or a failed request therefore still returns to the overview with a full refresh.
                // Server error codes additionally go through OnGuildFlagShipOperateErrorWithAck.
                SendGuildFlagShipHangarShipSupplementFuelReq(m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId,
                    proGuildFlagShipHangarSupplementFuelInfoList,
                    (res) =>
                    {
                        // Passing false keeps m_currSelectFlagShipListIndex, so after refueling
                        // the same ship stays selected if UpdateDataCache still finds it
                        // available.
                        SetPipeLineStateToRefreshAll(false);
                        CurrentIntent.TargetMode = ShipListOverviewMode;
                        StartUpdatePipeLine(CurrentIntent, false, false, true);
                    },
                    OnGuildFlagShipOperateErrorWithAck);
            });
        }

        /// <summary>
        /// Refreshes local guild data from the server. getAllHangarInfo asks for every hangar,
        /// getGuildStoreInfo for the store, and a hangarInstanceId of 0 means no particular hangar.
        /// onEnd receives true only when the network succeeded and the result is OK.
        /// </summary>
        private void SendGuildFlagShipHangarDataSyncReq(
            bool getAllHangarInfo, bool getGuildStoreInfo, ulong hangarInstanceId = 0,
            bool showErrorTips = true, Action<bool> onEnd = null)
        {
            var task = new GuildFlagShipHangarDataSyncNetTask(getAllHangarInfo, getGuildStoreInfo, hangarInstanceId);
            // 网络指令返回后，只要收到正确返回，即可进入界面
            // 不管数据是否有变更，即使为空，也允许显示界面
            task.EventOnStop += (stoppedTask) =>
            {
                // A failed cast or a network error reports false without any tip; the network
                // layer is left to handle that case.
                var T = stoppedTask as GuildFlagShipHangarDataSyncNetTask;
                if (T == null || T.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                    return;
                }

                // On a server error onEnd runs first with false, and the error tip is shown
                // afterwards only when showErrorTips is true.
                if (T.Result == (int)ErrorCodes.OK)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(true);
                    }
                }
                else
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }

                    if (showErrorTips)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(T.Result);
                    }
                }
            };
            task.Start();
        }

        /// <summary>
        /// Flow: a local check with server time, then an attempt to lock the hangar through
        /// GuildUIHelper, then the net task. slotIndex must point at a non-null entry of
        /// m_currFlagShipHangarShipList, because the request reads that ship's store item index.
        /// </summary>
        private void SendGuildFlagShipHangarPackShipReq(
            ulong instanceId, int slotIndex,
            Action<bool> onEnd, Action<int> onAckError)
        {
            // 疲劳值检查+中立权限检查
            DateTime currTime = PlayerCtx.GetCurrServerTime();
            int errorCode;
            // A failing local check shows its error code and reports false without touching the
            // lock or the network.
            if (!LbGuild.CheckForGuildFlagShipPack(instanceId, slotIndex, currTime, out errorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                if (onEnd != null)
                {
                    onEnd.Invoke(false);
                }
                return;
            }

            // If the lock cannot be taken, onEnd gets false and no request is sent; any tip for
            // that case comes from the helper.
            GuildUIHelper.TryLockingGuildFlagShipHangar(true, (result) =>
            {
                if (!result)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                    return;
                }

                // The ship's store item index is read only after the lock succeeds, from the list
                // as it stands at that moment.
                var task = new GuildFlagShipHangarPackShipReqNetTask(instanceId, slotIndex,
                    ((IStaticFlagShipDataContainer)m_currFlagShipHangarShipList[slotIndex].
                    GetShipDataContainer()).
                    GetShipStoreItemIndex());
                task.EventOnStop += (stoppedTask) =>
                {
                    var T = stoppedTask as GuildFlagShipHangarPackShipReqNetTask;
                    if (T == null || T.IsNetworkError)
                    {
                        if (onEnd != null)
                        {
                            onEnd.Invoke(false);
                        }
                        return;
                    }

                    if (T.Result == (int)ErrorCodes.OK)
                    {
                        if (onEnd != null)
                        {
                            onEnd.Invoke(true);
                        }
                    }
                    else
                    {
                        // onAckError runs before the tip, so a handler such as
                        // OnGuildFlagShipOperateErrorWithAck can start its resync while the tip is
                        // shown.
                        if (onAckError != null)
                        {
                            onAckError.Invoke(T.Result);
                        }

                        TipWindowUITask.ShowTipWindowWithErrorCode(T.Result);
                    }
                };
                task.Start();
            });
        }

        /// <summary>
        /// Same check, lock and request sequence as the pack request. The request also carries the
        /// module slot entry at equipSlotIndex of the ship's instance info, so both the ship slot
        /// and the equip slot must exist.
        /// </summary>
        private void SendGuildFlagShipHangarShipRemoveModuleEquip2SlotReq(
            ulong shipHangarInstanseId, int shipSlotIndex, int equipSlotIndex,
            Action<bool> onEnd, Action<int> onAckError)
        {
            // 权限检查 + 中立权限检查
            DateTime currTime = PlayerCtx.GetCurrServerTime();
            int errorCode;
            if (!LbGuild.CheckForGuildFlagShipRemoveModuleEquip(
                shipHangarInstanseId, shipSlotIndex, equipSlotIndex, currTime, out errorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);

                if (onEnd != null)
                {
                    onEnd.Invoke(false);
                }
                return;
            }

            GuildUIHelper.TryLockingGuildFlagShipHangar(true, (result) =>
            {
                if (!result)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                    return;
                }

                // Both the slot entry and its data container are read inside the lock callback, so
                // they reflect the list after any refresh that finished while the lock was
                // pending.
                var shipDestoryContainer = m_currFlagShipHangarShipList[shipSlotIndex];
                var shipDataContainer = (IStaticFlagShipDataContainer)shipDestoryContainer.GetShipDataContainer();

                var task = new GuildFlagShipHangarShipRemoveModuleEquip2SlotReqNetTask(
                    shipHangarInstanseId, shipSlotIndex,
                    shipDataContainer.GetShipStoreItemIndex(),
                    equipSlotIndex,
                    shipDataContainer.GetReadOnlyShipInstanceInfo().m_moduleSlotList[equipSlotIndex]);
                task.EventOnStop += (stoppedTask) =>
                {
                    var T = stoppedTask as GuildFlagShipHangarShipRemoveModuleEquip2SlotReqNetTask;
                    if (T == null || T.IsNetworkError)
                    {
                        if (onEnd != null)
                        {
                            onEnd.Invoke(false);
                        }
                        return;
                    }

                    if (T.Result == (int)ErrorCodes.OK)
                    {
                        if (onEnd != null)
                        {
                            onEnd.Invoke(true);
                        }
                    }
                    else
                    {
                        if (onAckError != null)
                        {
                            onAckError.Invoke(T.Result);
                        }

                        TipWindowUITask.ShowTipWindowWithErrorCode(T.Result);
                    }
                };
                task.Start();
            });
        }

        /// <summary>
        /// Same check, lock and request sequence as the pack request, applied to the list of
        /// per-slot fuel changes built by OnConfirmButtonClick.
        /// </summary>
        private void SendGuildFlagShipHangarShipSupplementFuelReq(
            ulong shipHangarInstanseId, List<ProGuildFlagShipHangarShipSupplementFuelInfo> fuelChangeCountList,
            Action<bool> onEnd, Action<int> onAckError)
        {
            int errorCode;
            if (!LbGuild.CheckForGuildFlagShipSupplementFuel(
                shipHangarInstanseId, fuelChangeCountList
                , PlayerCtx.GetCurrServerTime(), out errorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);

                if (onEnd != null)
                {
                    onEnd.Invoke(false);
                }
                return;
            }

            GuildUIHelper.TryLockingGuildFlagShipHangar(true, (result) =>
            {
                if (!result)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                    return;
                }

                var task = new GuildFlagShipHangarShipSupplementFuelReqNetTask(shipHangarInstanseId, fuelChangeCountList);
                task.EventOnStop += (stoppedTask) =>
                {
                    var T = stoppedTask as GuildFlagShipHangarShipSupplementFuelReqNetTask;
                    if (T == null || T.IsNetworkError)
                    {
                        if (onEnd != null)
                        {
                            onEnd.Invoke(false);
                        }
                        return;
                    }

                    if (T.Result == (int)ErrorCodes.OK)
                    {
                        if (onEnd != null)
                        {
                            onEnd.Invoke(true);
                        }
                    }
                    else
                    {
                        if (onAckError != null)
                        {
                            onAckError.Invoke(T.Result);
                        }

                        TipWindowUITask.ShowTipWindowWithErrorCode(T.Result);
                    }
                };
                task.Start();
            });
        }

        /// <summary>
        /// Has no onEnd. On both success and server error it refreshes the lock button through
        /// UpdateHangarLockState, because the lock owner may have changed either way. A network
        /// error or a failed cast returns without that refresh.
        /// </summary>
        private void SendGuildFlagShipLockReq(bool isLocked)
        {
            var task = new GuildFlagShipHangarLockingReqNetTask(isLocked);
            task.EventOnStop += (stoppedTask) =>
            {
                var T = stoppedTask as GuildFlagShipHangarLockingReqNetTask;
                if (T == null || T.IsNetworkError)
                {
                    return;
                }

                if (T.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(T.Result);

                    // 1、加锁没有成功时， 由于锁的状态可能会改变，需要更新UI
                    // 2、加锁成功时，由于这是用户主动操作，可能考虑到安全问题，
                    // 所以也需要更新界面，若更新界面失败后，会收到通知
                }

                UpdateHangarLockState();
            };
            task.Start();
        }

        /// <summary>
        /// Unlike pack, remove and fuel, this request does not lock the hangar.
        /// drivingLicenseIdList is only used by the local check and is not sent with the request.
        /// </summary>
        private void SendGuildFlagShipHangarShipCaptainRegisterReq(
            ulong shipHangarInstanseId, int shipSlotIndex, List<int> drivingLicenseIdList,
            Action<bool> onEnd, Action<int> onAckError)
        {
            // 权限检查+资格证id合法性检查
            DateTime currTime = PlayerCtx.GetCurrServerTime();
            int errorCode;
            if (!LbGuild.CheckForGuildFlagShipCaptainRegister(
                shipHangarInstanseId, shipSlotIndex, 
                currTime, drivingLicenseIdList, out errorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);

                if (onEnd != null)
                {
                    onEnd.Invoke(false);
                }
                return;
            }

            // The request carries just the hangar id and the slot; the server decides the captain
            // from the sender.
            var task = new GuildFlagShipHangarShipCaptainRegisterReqNetTask(shipHangarInstanseId, shipSlotIndex);
            task.EventOnStop += (stoppedTask) =>
            {
                var T = stoppedTask as GuildFlagShipHangarShipCaptainRegisterReqNetTask;
                if (T == null || T.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                    return;
                }

                if (T.Result == (int)ErrorCodes.OK)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(true);
                    }
                }
                else
                {
                    if (onAckError != null)
                    {
                        onAckError.Invoke(T.Result);
                    }

                    TipWindowUITask.ShowTipWindowWithErrorCode(T.Result);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Unregister follows the same check and request shape as register, with a different tip
        /// for one server error.
        /// </summary>
        private void SendGuildFlagShipHangarShipCaptainUnregisterReq(
            ulong shipHangarInstanseId, int shipSlotIndex,
            Action<bool> onEnd, Action<int> onAckError)
        {
            // 权限检查+中立权限检查
            DateTime currTime = PlayerCtx.GetCurrServerTime();
            int errorCode;
            if (!LbGuild.CheckForGuildFlagShipCaptainUnregister(
                shipHangarInstanseId, shipSlotIndex, currTime, out errorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);

                if (onEnd != null)
                {
                    onEnd.Invoke(false);
                }
                return;
            }

            var task = new GuildFlagShipHangarShipCaptainUnregisterReqNetTask(shipHangarInstanseId, shipSlotIndex);
            task.EventOnStop += (stoppedTask) =>
            {
                var T = stoppedTask as GuildFlagShipHangarShipCaptainUnregisterReqNetTask;
                if (T == null || T.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                    return;
                }

                if (T.Result == (int)ErrorCodes.OK)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(true);
                    }
                }
                else
                {
                    if (onAckError != null)
                    {
                        onAckError.Invoke(T.Result);
                    }

                    // GuildFlagShipCaptainNotInRegisterState is shown to the player as
                    // GuildFlagShipHangarAlreadyBedestroyed, while onAckError still receives the
                    // original code.
                    if (T.Result == (int)ErrorCodes.GuildFlagShipCaptainNotInRegisterState)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.GuildFlagShipHangarAlreadyBedestroyed);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(T.Result);
                    }
                }
            };
            task.Start();
        }

        /// <summary>
        /// The local check also validates newName, in addition to the name check already done in
        /// OnShipRenameConfirmClick; no hangar lock is taken.
        /// </summary>
        private void SendGuildFlagShipRenameReq(
            ulong shipHangarInstanseId, int shipSlotIndex, string newName,
            Action<bool> onEnd, Action<int> onAckError)
        {
            // 权限检查+中立权限检查+名字合法性检查
            DateTime currTime = PlayerCtx.GetCurrServerTime();
            int errorCode;
            if (!LbGuild.CheckForGuildFlagShipRename(
                shipHangarInstanseId, shipSlotIndex, newName,
                currTime, out errorCode))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                if (onEnd != null)
                {
                    onEnd.Invoke(false);
                }
                return;
            }

            var task = new GuildFlagShipRenameReqNetTask(shipHangarInstanseId, shipSlotIndex, newName);
            task.EventOnStop += (stoppedTask) =>
            {
                var T = stoppedTask as GuildFlagShipRenameReqNetTask;
                if (T == null || T.IsNetworkError)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(false);
                    }
                    return;
                }

                if (T.Result == (int)ErrorCodes.OK)
                {
                    if (onEnd != null)
                    {
                        onEnd.Invoke(true);
                    }
                }
                else
                {
                    if (onAckError != null)
                    {
                        onAckError.Invoke(T.Result);
                    }

                    TipWindowUITask.ShowTipWindowWithErrorCode(T.Result);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Shared onAckError handler for server errors. Session expiry, having no guild, or having
        /// lost permission leave the screen for the basic UI task. Any other code resyncs this
        /// hangar and the store, then reruns the overview with a full refresh.
        /// </summary>
        private void OnGuildFlagShipOperateErrorWithAck(int errorCode)
        {
            switch (errorCode)
            {
                // 会话超时
                case (int)ErrorCodes.SessionRPCTokenInvalidateExpired:
                // 未加入公会
                case (int)ErrorCodes.YouHaveNotJoinedAnyGuild:
                // 已没有权限
                case (int)ErrorCodes.GuildFlagShipRenamePermissionDeniedBecauseOfNoPermission:
                    CommonUITaskHelper.ReturnToBasicUITask();
                    break;

                // 同步数据，由上层业务逻辑触发，刷新数据
                default:
                    // The target mode and mask bits are set before the sync, so the pipeline
                    // restart after a successful sync applies the full overview refresh and
                    // revalidates the selected ship.
                    CurrentIntent.TargetMode = ShipListOverviewMode;
                    EnablePipelineStateMask(PipeLineStateMaskType.IsResetSelectHangarShipIndex);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshShipHangar);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipListItemSelected);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipInfoPanel);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
                    // Requests only the current hangar by its building id, plus store data. The
                    // pipeline is restarted only when the sync succeeds.
                    SendGuildFlagShipHangarDataSyncReq(false, true,
                        m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId,
                        true, (res) =>
                    {
                        if (res)
                        {
                            StartUpdatePipeLine(CurrentIntent, false, false, true);
                        }
                    });
                    break;
            }
            return;
        }

        #region 武器装备界面
        /// <summary>
        /// Binds the detail controller at index 5 and routes its background, replace and remove
        /// buttons and its tab change event. Like the fuel binding, it runs on every pipeline run
        /// in this mode.
        /// </summary>
        private void InitWeaponEquipDetailUIController()
        {
            m_weaponEquipDetailInfoUICtrl = m_uiCtrlArray[5] as HangarShipWeaponEquipDetailInfoPanelUIController;
            if (m_weaponEquipDetailInfoUICtrl != null)
            {
                m_weaponEquipDetailInfoUICtrl.SetButtonClickListener("BackGroundButton",
                    OnWeaponEquipDetailInfoPanelBackGroundButtonClick);
                m_weaponEquipDetailInfoUICtrl.SetButtonClickListener("ReplaceButton",
                    OnWeaponEquipDetailInfoPanelReplaceButtonClick);
                m_weaponEquipDetailInfoUICtrl.SetButtonClickListener("RemoveButton",
                    OnWeaponEquipDetailInfoPanelRemoveButtonClick);

                m_weaponEquipDetailInfoUICtrl.EventOnDetailInfoUITabChanged +=
                    OnWeaponEquipDetailInfoToggleChanged;
            }
        }

        /// <summary>
        /// Builds a serial process: first hide the main panels and the low slot panel, then show
        /// the detail panel for the current slot group. If GetEditSlotGroup finds no group, for
        /// example because the selected slot is empty, nothing is played.
        /// </summary>
        private void UpdateViewWeaponEquipDetailInfoMode()
        {
            var showWndProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);

            LBStaticWeaponEquipSlotGroup weaponEquipSlotGroup = GetEditSlotGroup(m_currSlotEditType, m_currSelectSlotIndex);

            if (weaponEquipSlotGroup == null)
            {
                return;
            }

            HideWeaponEquipInfoPanel();
            // The low slot panel state is read before the hide process is added and played, so the
            // background button follows whether that panel was open when the mode was entered.
            m_guildFlagShipHangarUIController.EnableBackGroundButton(m_lowSlotGroupAssemblyUICtrl.IsLowSlotAssemblyPanelShow);
            UIProcess showShipDetailPanelProcess = m_guildFlagShipHangarUIController.
                SetUIMode(GuildFlagShipHangarUIController.UIMode.HideAll, false, false);
            AddHideLowSlotProcessToMainProcess(showShipDetailPanelProcess);
            showWndProcess.AddChild(showShipDetailPanelProcess);
            m_weaponEquipDetailInfoUICtrl.UpdateWeaponEquipInfoAssemblyMode(
                weaponEquipSlotGroup, false, m_dynamicResCacheDict);
            showWndProcess.AddChild(m_weaponEquipDetailInfoUICtrl.ShowWeaponEquipDetailInfo(true, false, true));
            PlayUIProcess(showWndProcess, true);
        }

        /// <summary>
        /// Ignored while UI input is disabled. Otherwise it returns to m_lastMode through the
        /// pipeline.
        /// </summary>
        private void OnWeaponEquipDetailInfoPanelBackGroundButtonClick(
            UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            m_currIntent.TargetMode = m_lastMode;
            StartUpdatePipeLine(m_currIntent, true, false, true);
        }

        /// <summary>
        /// The permission check runs on the client before anything else. On denial it shows the
        /// no-permission tip and refreshes the lock button to match.
        /// </summary>
        private void OnWeaponEquipDetailInfoPanelReplaceButtonClick(UIControllerBase controllerBase)
        {
            if (!LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.GuildFlagShipHangarLockingPermissionDeniedBecauseOfNoPermission);
                UpdateHangarLockState();
                return;
            }
            OnWeaponEquipDetailInfoPanelReplaceButtonClickImp();
        }

        /// <summary>
        /// Does nothing when no slot group is found, and in that case onEnd is never invoked.
        /// </summary>
        private void OnWeaponEquipDetailInfoPanelReplaceButtonClickImp(Action<bool> onEnd = null)
        {
            LBStaticWeaponEquipSlotGroup weaponEquipSlotGroup = GetEditSlotGroup(m_currSlotEditType, m_currSelectSlotIndex);
            if (weaponEquipSlotGroup != null)
            {
                StartWeaponEquipSetUITask(weaponEquipSlotGroup, onEnd);
            }
        }

        /// <summary>
        /// Removes the module in the current slot of the selected ship after the same permission
        /// gate as replace. On success it plays the unload sound and returns to the overview,
        /// refreshing only the slot panel and the detail panel.
        /// </summary>
        private void OnWeaponEquipDetailInfoPanelRemoveButtonClick(
            UIControllerBase controllerBase)
        {
            if (!LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.GuildFlagShipHangarLockingPermissionDeniedBecauseOfNoPermission);
                UpdateHangarLockState();
                return;
            }
            // Server errors go to OnGuildFlagShipOperateErrorWithAck; a false result from a failed
            // check or lock leaves the view as it is.
            SendGuildFlagShipHangarShipRemoveModuleEquip2SlotReq(
                m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId,
                m_currSelectFlagShipListIndex, m_currSelectSlotIndex, (res) =>
            {
                if (!res)
                {
                    return;
                }
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_ShipHangar_UnloadEquip);

                m_currIntent.TargetMode = ShipListOverviewMode;
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
                StartUpdatePipeLine(m_currIntent, true, false, true);
            }, OnGuildFlagShipOperateErrorWithAck);
        }

        /// <summary>
        /// A tab change reruns the pipeline without a new intent, so dynamic resources and the view
        /// are rebuilt for the chosen tab.
        /// </summary>
        private void OnWeaponEquipDetailInfoToggleChanged()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            StartUpdatePipeLine(null, true, false, true);
        }

        /// <summary>
        /// Syncs the guild store first (hangar id 0) so the equip picker sees current stock. On
        /// success it hides whatever covers the ship: the detail panel if it is showing, otherwise
        /// the main panels and the low slot panel. Only after that animation does it open the equip
        /// set task. A failed sync reports false through onEnd.
        /// </summary>
        private void StartWeaponEquipSetUITask(
            LBStaticWeaponEquipSlotGroup slotGroup, Action<bool> onEnd)
        {
            SendGuildFlagShipHangarDataSyncReq(false, true, 0, true, (res) =>
            {
                if (res)
                {
                    if (m_weaponEquipDetailInfoUICtrl != null &&
                        m_weaponEquipDetailInfoUICtrl.IsShow())
                    {
                        PlayUIProcess(m_weaponEquipDetailInfoUICtrl.
                            ShowWeaponEquipDetailInfo(false, false, true), true, (p, r) =>
                        {
                            StartWeaponEquipSetUITaskImp(slotGroup, onEnd);
                        });
                    }
                    else
                    {
                        HideWeaponEquipInfoPanel();
                        m_guildFlagShipHangarUIController.EnableBackGroundButton(false);
                        UIProcess showShipDetailPanelProcess =
                            m_guildFlagShipHangarUIController.SetUIMode(GuildFlagShipHangarUIController.UIMode.HideAll,
                            false, false);
                        AddHideLowSlotProcessToMainProcess(showShipDetailPanelProcess);
                        PlayUIProcess(showShipDetailPanelProcess, true, (p, r) =>
                        {
                            StartWeaponEquipSetUITaskImp(slotGroup, onEnd);
                        });
                    }

                    return;
                }

                if (onEnd != null)
                {
                    onEnd.Invoke(false);
                }
            });
        }

        /// <summary>
        /// Pauses this task before starting the equip set task with a returnable intent, so that
        /// task can come back here. m_currSelectFlagShipListIndex must still be a valid index when
        /// this runs.
        /// </summary>
        private void StartWeaponEquipSetUITaskImp(
            LBStaticWeaponEquipSlotGroup slotGroup,
            Action<bool> onEnd)
        {
            Pause();
            UIIntentReturnable intent = new UIIntentReturnable(m_currIntent,
                WeaponEquipSetUITask.TaskName);
            intent.PrevTaskIntent = m_currIntent;
            intent.SetParam(WeaponEquipSetUITask.ParamKey_StaticShip,
                m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex]);
            intent.SetParam(WeaponEquipSetUITask.ParamKey_WeaponEquipSlotGroup, slotGroup);
            intent.SetParam(WeaponEquipSetUITask.ParamKey_PreTaskLastMode, m_lastMode);
            // The remaining parameters fix the equip picker to its default state for this screen:
            // no user guide, not ammo, no item filter and the first dropdown entry.
            intent.SetParam(WeaponEquipSetUITask.ParameKey_IsInRepeatUserGuide, false);
            intent.SetParam(WeaponEquipSetUITask.ParamKey_IsAmmo, false);
            intent.SetParam(WeaponEquipSetUITask.ParamKey_SelectedItemFilterType, AuctionBuyItemFilterType.Invalid);
            intent.SetParam(WeaponEquipSetUITask.ParamKey_SelectDropDownValue, 0);
            // Marks the source as the guild hangar store and passes this hangar's building id so
            // the picker draws items from the guild store.
            intent.SetParam(WeaponEquipSetUITask.ParamKey_IsGuildShipHangarStore, true);
            ulong factoryId = m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId;
            intent.SetParam(WeaponEquipSetUITask.ParamKey_GuildShipHangarInstanceId, factoryId);

            // A null or wrongly typed result is only logged.
            var task = UIManager.Instance.StartUITask(intent, true, false, null, onEnd) as WeaponEquipSetUITask;
            if (task == null)
            {
                Debug.LogError("start WeaponEquipSetUITask task fail");
            }
        }
        #endregion 武器装备界面

        /// <summary>
        /// Static entry point. A solarSystemId of 0 means the player's current solar system. The
        /// intent opens the overview with a full refresh and no preselected ship (-1), and
        /// StartUITaskWithPrepare runs PrepareForStartOrResume before the task starts.
        /// </summary>
        public static void StartGuildFlagShipHangarUITask(
            UIIntent returnIntent, int solarSystemId = 0,
            Action<bool> onPrepareEnd = null)
        {
            if (solarSystemId == 0)
            {
                solarSystemId = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).
                    GetLBCharacter().GetSolarSystemId();
            }
            UIIntentReturnable intent = new UIIntentReturnable(returnIntent,
                TaskName, ShipListOverviewMode);
            intent.SetParam(ParamKeySolarSystemId, solarSystemId);
            intent.SetParam(ParamKeyShipListRefreshMode, ShipListRefreshModeRefreshAll);
            intent.SetParam(ParamKeySelectHangarShipIndex, -1);

            UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd);
        }

        /// <summary>
        /// Registers the three sub modes under the overview mode.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(ShipListOverviewMode, new[]
            {
                SupplementFuelMode, WeaponEquipDetailInfoMode, HangarListMode,
            });
        }

        /// <summary>
        /// Syncs all hangars and the store before the task may start or resume. Start is allowed
        /// only if at least one hangar is neither destroyed nor recycled; otherwise a tip is shown
        /// and false is reported. onPrepareEnd is invoked without a null check, so it must be
        /// supplied.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            SendGuildFlagShipHangarDataSyncReq(true, true, 0, true, (res) =>
            {
                if (res)
                {
                    bool isHasOneFlagShipHangarAvalibale = false;
                    foreach (var hangar in LbGuild.GetAllFlagShipHangarList())
                    {
                        if (IsGuildFlagShipHangarAvaliable(hangar))
                        {
                            isHasOneFlagShipHangarAvalibale = true;
                            break;
                        }
                    }
                    if (!isHasOneFlagShipHangarAvalibale)
                    {
                        TipWindowUITask.ShowTipWindowWithStringTableId(
                                StringTableId.StringTableId_GuildFlagShipHangarListIsEmpty);
                    }
                    onPrepareEnd.Invoke(isHasOneFlagShipHangarAvalibale);
                }
                else
                {
                    onPrepareEnd.Invoke(false);
                }
            });
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            GraphicSettingHelper.SetShadowDistance(80.0f);

            // The fuel id must be read before base.OnStart runs the first pipeline, because the
            // dynamic resource collection on that first run adds the fuel icon.
            m_flagShipFuelId = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                (int)ConfigableConstId.ConfigableConstId_GuildFalgShipFuelItemId).Value;

            // The pipeline context is fetched and seeded from the intent before base.OnStart, so
            // the first run already carries the refresh bits.
            m_currPipeLineCtx = GetPipeLineCtx();
            InitPipeLineCtxStateFromUIIntent(intent);
            // Forces the hangar list to be rebuilt on the first run regardless of the intent's
            // refresh mode.
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshAllShipHangar);

            bool result = base.OnStart(intent, onPipelineEnd);

            // The lines after base.OnStart read m_currFlagShipHangar and the ship list, which only
            // UpdateDataCache assigns, so they depend on the data cache having been filled by
            // then. An index of -1 gives the background task no ship.
            var currShip = m_currSelectFlagShipListIndex < 0 ? null :
                m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex];
            m_bgTask = GuildFlagShipHangarBGUITask.StartGuildFlagShipHangarBGUITask(
                currShip, m_currFlagShipHangar.GetReadOnlyBasicInfo().m_solarSystemId,
                OnGuildFlagShipHangarBGUITaskAllResourceLoadComplete);

            // Long-press events are subscribed here and removed in OnStop; OnResume re-adds them
            // on its data-sync path.
            m_bgTask.EventOnLongPressd+=OnLongPressed;
            m_bgTask.EventOnLongPressReleased += OnLongPressReleased;

            return result;
        }

        /// <summary>
        /// Releases the hangar lock when the unlocking check returns true or when its out value
        /// equals GuildFlagShipHangarIsBeUnlocking. It then stops the background and popup tasks
        /// before the base class tears down the layers.
        /// </summary>
        protected override void OnStop()
        {
            int time;
            // PlayerCtx can be null here; the lock release is skipped in that case.
            if (PlayerCtx != null)
            {
                if (
                    LbGuild.CheckForGuildFlagShipHangarUnlocking(out time) ||
                    time == (int)ErrorCodes.GuildFlagShipHangarIsBeUnlocking)
                {
                    PlayerCtx.SendGuildFlagShipHangarLockingReq(false);
                }
            }

            if (m_bgTask != null)
            {
                m_bgTask.Stop();
                // Unsubscribing after Stop keeps a stopped background task from calling the
                // long-press handlers on this task.
                m_bgTask.EventOnLongPressd -= OnLongPressed;
                m_bgTask.EventOnLongPressReleased -= OnLongPressReleased;
            }

            if (m_weaponEquipSimpleInfoTask != null)
            {
                m_weaponEquipSimpleInfoTask.Stop();
                m_weaponEquipSimpleInfoTask = null;
            }

            base.OnStop();
        }

        /// <summary>
        /// Pauses the popup task and drops the reference. A later HideWeaponEquipInfoPanel will not
        /// close it, and UpdateTipWndState treats the popup as gone.
        /// </summary>
        protected override void OnPause()
        {
            if (m_weaponEquipSimpleInfoTask != null)
            {
                m_weaponEquipSimpleInfoTask.Pause();
                m_weaponEquipSimpleInfoTask = null;
            }

            base.OnPause();
        }

        /// <summary>
        /// Has two paths. When the returning intent asks for ship or store data, it syncs first and
        /// resumes inside the callback, returning true at once. Otherwise it seeds the pipeline
        /// from the intent and resumes directly.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            GraphicSettingHelper.SetShadowDistance(80.0f);

            bool needRequsetShipHangarInfo = ((UIIntentCustom)intent).GetStructParam<bool>(ParamKeyNeedRequsetShipHangarInfo);
            bool needRequsetGuildStoreInfo = ((UIIntentCustom)intent).GetStructParam<bool>(ParamKeyNeedRequsetGuildStoreInfo);
            if (needRequsetShipHangarInfo || needRequsetGuildStoreInfo)
            {
                var currGuildFlagShipHangarInstanceId = m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId;
                var currGuildFlagShipHangarSolarSystemId = m_currFlagShipHangar.GetReadOnlyBasicInfo().m_solarSystemId;
                // The hangar id is sent only when store data is requested. Ship hangar data alone
                // is requested with id 0 and without all hangars.
                SendGuildFlagShipHangarDataSyncReq(false, needRequsetGuildStoreInfo,
                    needRequsetGuildStoreInfo ? currGuildFlagShipHangarInstanceId : 0,
                    true, (result) =>
                {
                    if (result)
                    {
                        // The hangar is looked up again by solar system id, because the sync may
                        // have replaced or invalidated the old container. If it is no longer
                        // available the screen returns to the basic UI task.
                        m_currFlagShipHangar =
                            LbGuild.GetGuildFlagShipHangarBySolarSystemId(currGuildFlagShipHangarSolarSystemId);
                        if (!IsGuildFlagShipHangarAvaliable(m_currFlagShipHangar))
                        {
                            CommonUITaskHelper.ReturnToBasicUITask();
                        }
                        else
                        {
                            InitPipeLineCtxStateFromUIIntent(intent);

                            // Long-press handlers are re-added only on this path, because
                            // OnGoToStarMapButtonClick and OnBackButtonClick pause the background
                            // task without unsubscribing. They are removed first so that they are
                            // never attached twice.
                            if (m_bgTask.State == Task.TaskState.Paused)
                            {
                                m_bgTask.Resume();
                                m_bgTask.EventOnLongPressd -= OnLongPressed;
                                m_bgTask.EventOnLongPressReleased -= OnLongPressReleased;
                                m_bgTask.EventOnLongPressd += OnLongPressed;
                                m_bgTask.EventOnLongPressReleased += OnLongPressReleased;
                            }
                            // Layers are pushed back onto the scene stack before base.OnResume, so
                            // the resumed pipeline draws onto layers that are in the stack.
                            InitLayerStateOnResume();
                            base.OnResume(intent, onPipelineEnd);
                        }
                    }
                    else
                    {
                        CommonUITaskHelper.ReturnToBasicUITask();
                    }
                });
                ((UIIntentCustom)intent).SetParam(ParamKeyNeedRequsetShipHangarInfo, false);
                ((UIIntentCustom)intent).SetParam(ParamKeyNeedRequsetGuildStoreInfo, false);
                return true;
            }
            else
            {
                // This direct path also forces a full hangar list rebuild; the sync path relies on
                // the intent's refresh mode alone.
                InitPipeLineCtxStateFromUIIntent(intent);
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshAllShipHangar);
                if (m_bgTask.State == Task.TaskState.Paused)
                {
                    m_bgTask.Resume();
                }
                InitLayerStateOnResume();
                bool result = base.OnResume(intent, onPipelineEnd);
                return result;
            }
        }

        /// <summary>
        /// The data cache is rebuilt only when a hangar refresh or a full refresh is flagged.
        /// Handlers that only change panels skip UpdateDataCache.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshShipHangar))
            {
                return true;
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshAllShipHangar))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Always flags a dynamic resource reload, since any cache rebuild can change the icons
        /// needed. The filtered hangar list is rebuilt only on a full refresh.
        /// </summary>
        protected override void UpdateDataCache()
        {
            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);

            #region GuildFlagShipHangar

            #region UpdateDataCache_GuildFlagShipHangar
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshAllShipHangar))
            {
                UpdateDataCache_GuildFlagShipHangar();
            }
            #endregion

            // The solar system id comes from the intent. StartGuildFlagShipHangarUITask sets it,
            // and switching hangars in the hangar list rewrites it before the pipeline runs.
            int solarSystemId = ((UIIntentCustom)CurrentIntent).GetStructParam<int>(ParamKeySolarSystemId);
            m_currFlagShipHangar = LbGuild.GetGuildFlagShipHangarBySolarSystemId(solarSystemId);
            // 应对切服等情况，将导致机库无效
            if (!IsGuildFlagShipHangarAvaliable(m_currFlagShipHangar))
            {
                // 选取一个有效的机库
                foreach (var hangar in LbGuild.GetAllFlagShipHangarList())
                {
                    // Picks the first available hangar in LbGuild's order when the intent's hangar
                    // has become invalid.
                    if (IsGuildFlagShipHangarAvaliable(hangar))
                    {
                        m_currFlagShipHangar = hangar;
                        break;
                    }
                }
            }

            // If no hangar passed the check, m_currFlagShipHangar keeps the value found above. At
            // start, PrepareForStartOrResume has already required at least one available hangar.
            m_currFlagShipHangarShipList = LbGuild.GetStaticFlagShipList(
                m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId);
            // The parallel list is cleared and refilled slot by slot, so it always has exactly one
            // entry per slot of the ship list.
            m_currFlagShipDestoryedShipListIncludeDetroyed.Clear();
            for (int i = 0; i < m_currFlagShipHangarShipList.Count; i++)
            {
                var currShip = m_currFlagShipHangarShipList[i];
                if (currShip == null)
                {
                    IStaticFlagShipDataContainer shipDataContainer;
                    if (GuildUIHelper.IsFlagShipShowDestroyState(
                        m_currFlagShipHangar, i, out shipDataContainer))
                    {
                        // 这些存在外键属性
                        m_currFlagShipDestoryedShipListIncludeDetroyed.Add(shipDataContainer);
                    }
                    else
                    {
                        m_currFlagShipDestoryedShipListIncludeDetroyed.Add(null);
                    }
                }
                else
                {
                    m_currFlagShipDestoryedShipListIncludeDetroyed.Add(
                        currShip.GetShipDataContainer() as IStaticFlagShipDataContainer);
                }
            }

            // 根据选取的当前船的状态， 选取一个默认的选取船
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsResetSelectHangarShipIndex))
            {
                // Only slots below the unlocked count are checked and searched. For example, with
                // 3 unlocked slots holding empty, destroyed and live ships and a current index of
                // 1, the index becomes -1 and then 2. If nothing is available it stays -1.
                int unlockSlotCount = LbGuild.GetHangarUnlockSlotCount(m_currFlagShipHangar);
                if (m_currSelectFlagShipListIndex >= 0 &&
                    m_currSelectFlagShipListIndex < unlockSlotCount &&
                    !IsGuildFlagShipHangarShipAvaliable(
                        m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex]))
                {
                    // An index at or beyond the unlocked count is left unchanged by this check.
                    m_currSelectFlagShipListIndex = -1;
                }

                if (m_currSelectFlagShipListIndex < 0)
                {
                    for (int i = 0; i < unlockSlotCount; i++)
                    {
                        if (IsGuildFlagShipHangarShipAvaliable(m_currFlagShipHangarShipList[i]))
                        {
                            m_currSelectFlagShipListIndex = i;
                            break;
                        }
                    }
                }
            }
            #endregion GuildFlagShipHangar
        }

        /// <summary>
        /// In a sub mode, its lazy layer is requested only while its controller has not been bound.
        /// Once the controller exists, entering that mode again loads no static resources.
        /// </summary>
        protected override bool IsNeedLoadStaticRes()
        {
            if (m_currMode == ShipListOverviewMode)
            {
                return base.IsNeedLoadStaticRes();
            }
            else if (m_currMode == WeaponEquipDetailInfoMode)
            {
                if (m_weaponEquipDetailInfoUICtrl == null)
                {
                    return true;
                }
            }
            else if (m_currMode == SupplementFuelMode)
            {
                if (m_guildFlagShipHangarShipSupplementFuelUIContoller == null)
                {
                    return true;
                }
            }
            else if (m_currMode == HangarListMode)
            {
                if (m_guildFlagShipHangarListUIController == null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a fresh copy of the single lazy layer descriptor for the current sub mode,
        /// leaving the shared descriptor array unmodified. Any mode not listed here yields null.
        /// </summary>
        protected override List<UITaskBase.LayerDesc> CollectAllStaticResDescForLoad()
        {
            if (m_currMode == ShipListOverviewMode)
            {
                return base.CollectAllStaticResDescForLoad();
            }
            else if (m_currMode == HangarListMode)
            {
                List<UITaskBase.LayerDesc> layerList = new List<UITaskBase.LayerDesc>();
                UITaskBase.LayerDesc layDesc = new UITaskBase.LayerDesc();
                layDesc.m_layerName = LayerDescArray[1].m_layerName;
                layDesc.m_layerResPath = LayerDescArray[1].m_layerResPath;
                layDesc.m_isUILayer = LayerDescArray[1].m_isUILayer;
                layDesc.m_index = LayerDescArray[1].m_index;
                layerList.Add(layDesc);
                return layerList;
            }
            else if (m_currMode == SupplementFuelMode)
            {
                List<UITaskBase.LayerDesc> layerList = new List<UITaskBase.LayerDesc>();
                UITaskBase.LayerDesc layDesc = new UITaskBase.LayerDesc();
                layDesc.m_layerName = LayerDescArray[2].m_layerName;
                layDesc.m_layerResPath = LayerDescArray[2].m_layerResPath;
                layDesc.m_isUILayer = LayerDescArray[2].m_isUILayer;
                layDesc.m_index = LayerDescArray[2].m_index;
                layerList.Add(layDesc);
                return layerList;
            }
            else if (m_currMode == WeaponEquipDetailInfoMode)
            {
                List<UITaskBase.LayerDesc> layerList = new List<UITaskBase.LayerDesc>();
                UITaskBase.LayerDesc layDesc = new UITaskBase.LayerDesc();
                layDesc.m_layerName = LayerDescArray[3].m_layerName;
                layDesc.m_layerResPath = LayerDescArray[3].m_layerResPath;
                layDesc.m_isUILayer = LayerDescArray[3].m_isUILayer;
                layDesc.m_index = LayerDescArray[3].m_index;
                layerList.Add(layDesc);
                return layerList;
            }
            return null;
        }

        /// <summary>
        /// Driven only by the mask bit, which UpdateDataCache always sets and several handlers set
        /// explicitly.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedLoadDynamicRes);
        }

        /// <summary>
        /// Detail mode needs only the current slot group's item and tech icons, so its slot group
        /// must exist. Other modes collect the ship list's icons; hangar list mode adds the other
        /// hangars' ship icons. Fixed sprites and the fuel icon are added only on the first
        /// pipeline run.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList;
            if (m_currMode == WeaponEquipDetailInfoMode)
            {
                resList = new List<string>();
                LBStaticWeaponEquipSlotGroup slotGroup = GetEditSlotGroup(m_currSlotEditType, m_currSelectSlotIndex);
                // slotGroup is used without a null check, so entering detail mode requires
                // GetEditSlotGroup to find a group.
                StoreItemUIHelper.CollectItemDepenceAndRelativeTechIcon(
                    slotGroup.GetItemType(), slotGroup.GetConfInfo<object>(), resList);
            }
            else
            {
                // 机库列表中的资源， 不是必须存在的。
                // 而根据舰船列表槽位的资源来加载的图片，才需要一直重复缓存，以免出现闪现的情况
                resList = CollectDynamicResForLoadFromShipList();
            }

            if (m_currMode == HangarListMode)
            {
                CollectDynamicResForGuildFlagShipHangarList(resList);
            }

            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                CollectDynmaicResForSlotItemBackGroundSprite(resList);
                CollectDynmaicResForForceIcon(resList);
                CollectDynmaicResForShipBGImage(resList);
                CollectDynamicResForShipRank(resList);
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resList);
                resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Normal, m_flagShipFuelId));
            }
            return resList;
        }

        /// <summary>
        /// The selected slot loads all of its icons plus its captain's player resources, while
        /// every other live slot loads only its large icon. A destroyed slot gets its large icon
        /// path from the ship config by conf id.
        /// </summary>
        private List<string> CollectDynamicResForLoadFromShipList()
        {
            List<string> resList = new List<string>();
            for (int i = 0; i < m_currFlagShipHangarShipList.Count; i++)
            {
                var ship = m_currFlagShipHangarShipList[i];
                if (ship != null)
                {
                    // Every non-null entry is cast to LBStaticFlagShipClient to reach its resource
                    // collector.
                    var shipResForLoaders = ((LBStaticFlagShipClient)ship).GetLBResouce();
                    if (i != m_currSelectFlagShipListIndex)
                    {
                        shipResForLoaders.CollectShipLargeIconResourcePath(resList);
                    }
                    else
                    {
                        shipResForLoaders.CollectAllIconResources(resList);
                        // Captain resources are loaded only for the selected ship, which is why a
                        // captain change triggers a dynamic resource reload.
                        var captainInfo = ((IStaticFlagShipDataContainer)ship.GetShipDataContainer()).GetFlagShipCaptainInfo();
                        if (captainInfo != null)
                        {
                            CharacterUIHelper.CollectAllResForPlayer(captainInfo, resList);
                        }
                    }
                }
                else
                {
                    var shipDataContainer = m_currFlagShipDestoryedShipListIncludeDetroyed[i];
                    if (shipDataContainer != null)
                    {
                        // 摧毁的船只没有外键数据，需要从配置表中取图标
                        var shipConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipDataContainer.GetShipConfId());
                        if(shipConf!=null)
                        {
                            if (!string.IsNullOrEmpty(shipConf.IconResPath))
                            {
                                resList.Add(CommonLogicUtil.GetIconSpriteResFullPath(
                                    "Assets/GameProject/RuntimeAssets/UI/UIImages/ShipLargeIcon/", shipConf.IconResPath));
                            }
                        }
                    }
                }
            }
            return resList;
        }

        /// <summary>
        /// Fixed sprites for the slot group placeholders, added once on the first pipeline run so
        /// they stay cached.
        /// </summary>
        private void CollectDynmaicResForSlotItemBackGroundSprite(List<string> resPath)
        {
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/HighSlotGroupAddImage.png@HighSlotGroupAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/MiddleSlotGroupAddImage.png@MiddleSlotGroupAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/MiddleSlotGroupAddImage.png@MiddleSlotGroupAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupAddImage.png@LowSlotGroupAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupAddImage.png@LowSlotGroupAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupsAddImage.png@LowSlotGroupsAddImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/AmmoAddImage.png@AmmoAddImage");
        }

        /// <summary>
        /// Fixed icon sprites added on the first pipeline run.
        /// </summary>
        private void CollectDynmaicResForForceIcon(List<string> resPath)
        {
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/NEFIconImage.png@NEFIconImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/RIconImage.png@RIconImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/OEIconImage.png@OEIconImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/TIconImage.png@TIconImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/UIconImage.png@UIconImage");
        }

        /// <summary>
        /// Fixed rank sprites added on the first pipeline run.
        /// </summary>
        private void CollectDynamicResForShipRank(List<string> resPath)
        {
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/T1BigImage.png@T1BigImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/T2BigImage.png@T2BigImage");
            resPath.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/T3BigImage.png@T3BigImage");
        }

        /// <summary>
        /// Collects the ship background images and the common item icon resources through
        /// StoreItemUIHelper.
        /// </summary>
        private void CollectDynmaicResForShipBGImage(List<string> resPath)
        {
            StoreItemUIHelper.CollectShipBGImageResPath(resPath);
            StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPath);
        }

        /// <summary>
        /// Binding of the main-layer controllers is guarded by m_guildFlagShipHangarUIController
        /// being null, so it happens once. The current sub mode's lazy controller is bound on every
        /// pipeline run in that mode.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            #region GuildFlagShipHangar
            if (m_guildFlagShipHangarUIController == null)
            {
                #region ShipDetailPanel
                m_guildFlagShipDetailPanelUIController = m_uiCtrlArray[0] as GuildFlagShipDetailPanelUIController;
                if (m_guildFlagShipDetailPanelUIController != null)
                {
                    m_guildFlagShipDetailPanelUIController.SetButtonClickListener(
                        "UnregisterOtherButton", OnUnregisterOtherButtonClick);
                    m_guildFlagShipDetailPanelUIController.SetButtonClickListener(
                        "UnresgisterSelfButton", OnUnresgisterSelfButtonClick);
                    m_guildFlagShipDetailPanelUIController.SetButtonClickListener(
                        "RegisterButton", OnRegisterButtonClick);
                    // LocationButton opens the star map at the ship's solar system, and
                    // StarMapButton starts a strike toward the hangar.
                    m_guildFlagShipDetailPanelUIController.SetButtonClickListener(
                        "LocationButton", OnGoToStarMapButtonClick);
                    m_guildFlagShipDetailPanelUIController.SetButtonClickListener(
                        "StarMapButton", OnStikeToGuildFlagShipHangar);
                }
                #endregion ShipDetailPanel

                #region ShipHangarUIController
                m_guildFlagShipHangarUIController = m_uiCtrlArray[1] as GuildFlagShipHangarUIController;
                if (m_guildFlagShipHangarUIController != null)
                {
                    m_guildFlagShipHangarUIController.SetButtonClickListener(
                        "BackGroundButton", OnBackGroundButtonClick);
                    m_guildFlagShipHangarUIController.SetButtonClickListener(
                        "BackButton", OnBackButtonClick);
                    m_guildFlagShipHangarUIController.SetButtonClickListener(
                        "PackCancelButton", OnPackCancelButtonClick);
                    m_guildFlagShipHangarUIController.SetButtonClickListener(
                        "PackConfirmButton", OnPackConfirmButtonClick);
                    m_guildFlagShipHangarUIController.SetButtonClickListener(
                        "FlagShipEnergyButton", OnFlagShipEnergyButtonClick);
                    m_guildFlagShipHangarUIController.SetButtonClickListener(
                        "FlagShipPackButton", OnFlagShipPackButtonClick);
                    m_guildFlagShipHangarUIController.SetButtonClickListener(
                        "LockButton", OnLockButtonClick);
                    m_guildFlagShipHangarUIController.SetButtonClickListener(
                        "HangarListButton", OnHangarListButtonClick);
                    m_guildFlagShipHangarUIController.SetButtonClickListener(
                        "ShipRenameConfirmButton", OnShipRenameConfirmClick);
                    m_guildFlagShipHangarUIController.SetButtonClickListener(
                        "ShipRenameCancelButton", OnShipRenameCancelClick);
                }
                #endregion ShipHangarUIController

                #region ShipInstallListUIController
                m_guildFlagShipHangarShipListUIController = m_uiCtrlArray[2] as GuildFlagShipHangarShipListUIController;
                if (m_guildFlagShipHangarShipListUIController != null)
                {
                    // The list controller reports both slot clicks and the end of a ship's unpack
                    // animation.
                    m_guildFlagShipHangarShipListUIController.EventOnGuildFlagShipListItemClick +=
                        OnGuildFlagShipHangarShipItemClick;
                    m_guildFlagShipHangarShipListUIController.EventOnGuildFlagShipListItemUnpackComplete +=
                        OnGuildFlagShipUnpackEnd;
                }
                #endregion ShipInstallListUIController

                #region ShipWeaponEquipSlotPanelUIController
                m_weaponEquipSlotPanelUICtrl = m_uiCtrlArray[7] as HangarShipWeaponEquipSlotPanelUIController;
                if (m_weaponEquipSlotPanelUICtrl != null)
                {
                    // A low slot group click toggles the low slot panel, while high and middle
                    // slot clicks open the popup for that slot directly.
                    m_weaponEquipSlotPanelUICtrl.EventOnLowSlotButtonClick += OnLowSlotGroupButtonClick;
                    m_weaponEquipSlotPanelUICtrl.EventOnHighSlotButtonClick += OnHighSlotItemClick;
                    m_weaponEquipSlotPanelUICtrl.EventOnMiddleSlotButtonClick += OnMiddleSlotItemClick;
                }
                #endregion ShipWeaponEquipSlotPanelUIController

                #region ShipInfoPanelUIController
                m_shipInfoPanelUICtrl = m_uiCtrlArray[8] as HangarShipInfoPanelUIController;
                if (m_shipInfoPanelUICtrl != null)
                {
                    m_shipInfoPanelUICtrl.SetButtonClickListener("SuperWeaponButton", OnShipSuperWeaponButtonClick);
                    m_shipInfoPanelUICtrl.SetButtonClickListener("ShipRenameButton", OnShipRenameButtonClick);
                    m_shipInfoPanelUICtrl.SetButtonClickListener("TacticalEquipButton", OnShipTacticalEquipButtonClick);
                }
                #endregion ShipInfoPanelUIController

                #region ShipLowGroupAssemblyUIController
                m_lowSlotGroupAssemblyUICtrl = m_uiCtrlArray[9] as HangarShipLowSlotGroupAssemblyUIController;
                if (m_lowSlotGroupAssemblyUICtrl != null)
                {
                    m_lowSlotGroupAssemblyUICtrl.EventOnLowSlotAssemblyItemButtonClick +=
                        OnLowSlotItemClick;

                    // The low slot panel's background button shares OnBackGroundButtonClick, so
                    // tapping outside closes tip windows the same way as the main background.
                    m_lowSlotGroupAssemblyUICtrl.SetButtonClickListener(
                        "BackGroundButton", OnBackGroundButtonClick);
                }
                #endregion ShipLowGroupAssemblyUIController
            }
            #endregion GuildFlagShipHangar

            #region BridgeEquipShipHangarUIController
            // Sub mode controllers live on lazy layers, so they can only be bound after the
            // pipeline has loaded that mode's layer.
            switch (m_currMode)
            {
                case WeaponEquipDetailInfoMode:
                    InitWeaponEquipDetailUIController();
                    break;
                case HangarListMode:
                    InitGuildFlagShipHangarListCtrl();
                    break;
                case SupplementFuelMode:
                    InitSupplementFuelUICtrl();
                    break;
            }
            #endregion BridgeEquipShipHangarUIController
        }

        protected override bool IsLoadAllResCompleted()
        {
            // Loading is complete only when the base resources and the background task's resources
            // are both ready.
            return base.IsLoadAllResCompleted() && m_isGuildFlagShipHangarBGUITaskResourceLoadComplete;
        }

        // 加载完成之后，应该做的事情
        protected override void PostOnLoadAllResCompleted()
        {
            // Only on the first overview run of a running task does the background task end its
            // redirect pipeline and the main layer move to the top, above the scene.
            if (State == Task.TaskState.Running &&
                m_currMode == ShipListOverviewMode &&
                m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_bgTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
            base.PostOnLoadAllResCompleted();
        }

        /// <summary>
        /// Any layer that dropped out of the stack is pushed back, so after a pause every layer
        /// loaded before it is visible again.
        /// </summary>
        private void InitLayerStateOnResume()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            if (m_weaponEquipDetailInfoLayer != null &&
                m_weaponEquipDetailInfoLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_weaponEquipDetailInfoLayer);
            }
            if (m_supplementFuelLayer != null &&
                m_supplementFuelLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_supplementFuelLayer);
            }
            if (m_shipHangarListLayer != null &&
                m_shipHangarListLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_shipHangarListLayer);
            }
        }

        /// <summary>
        /// Pushes only the current mode's layer. A sub mode layer is cached from m_layerArray at
        /// the index that matches its LayerDesc position.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (m_currMode == ShipListOverviewMode)
            {
                if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(MainLayer);
                }
            }
            else if (m_currMode == WeaponEquipDetailInfoMode)
            {
                m_weaponEquipDetailInfoLayer = m_layerArray[3];
                if (m_weaponEquipDetailInfoLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(m_weaponEquipDetailInfoLayer);
                }
            }
            else if (m_currMode == SupplementFuelMode)
            {
                m_supplementFuelLayer = m_layerArray[2];
                if (m_supplementFuelLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(m_supplementFuelLayer);
                }
            }
            else if (m_currMode == HangarListMode)
            {
                m_shipHangarListLayer = m_layerArray[1];
                if (m_shipHangarListLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(m_shipHangarListLayer);
                }
            }
        }

        /// <summary>
        /// On the first run or a resume, the main panels open fully when a ship is selected and are
        /// hidden otherwise. The background is updated when the selection or the hangar changed,
        /// and then the work branches by mode.
        /// </summary>
        protected override void UpdateView()
        {
            ILBStaticFlagShip currShip = null;
            if (m_currSelectFlagShipListIndex >= 0)
            {
                currShip = m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex];
            }

            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UIProcess showPanelProcess = m_guildFlagShipHangarUIController.SetUIMode(
                    currShip == null ?
                    GuildFlagShipHangarUIController.UIMode.HideAll :
                    GuildFlagShipHangarUIController.UIMode.OpenAll, false, false);
                PlayUIProcess(showPanelProcess, true);
            }

            #region UpdateHangarSceneBG
            // The background is updated only when the selection was revalidated or the hangar list
            // refreshed, since those are the runs where the shown ship can change.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsResetSelectHangarShipIndex) ||
            IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshShipHangar))
            {
                UpdateHangarBGToCurrShip();
            }
            #endregion UpdateHangarSceneBG

            // Overview and detail modes return from the switch, but hangar list and fuel modes
            // fall through to UpdateViewShipListOverviewModeImp so the ship list behind them also
            // follows the mask bits.
            switch (m_currMode)
            {
                #region GuildFlagShipHangarMode
                case ShipListOverviewMode:
                    {
                        if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsOnlyShowTipWnd))
                        {
                            UpdateTipWndState(currShip);
                        }
                        else
                        {
                            UpdateViewShipListOverviewMode(currShip);
                        }
                    }
                    return;
                #endregion GuildFlagShipHangarMode

                #region GuildFlagShipHangarList
                case HangarListMode:
                    {
                        UpdateViewHangarList();
                    }
                    break;
                #endregion GuildFlagShipHangarList

                #region ShipWeaponEquipDetailInfo
                case WeaponEquipDetailInfoMode:
                    {
                        UpdateViewWeaponEquipDetailInfoMode();
                    }
                    return;
                #endregion ShipWeaponEquipDetailInfo

                case SupplementFuelMode:
                    {
                        UpdateViewSupplementFuel();
                    }
                    break;
            }

            UpdateViewShipListOverviewModeImp(currShip);
        }

        /// <summary>
        /// Shows or hides only the popup chosen by m_currTipWndType, leaving the main panels alone.
        /// The null check covers the case where no ship was ever selected.
        /// </summary>
        private void UpdateTipWndState(ILBStaticFlagShip currShip)
        {
            if (currShip == null)
            {
                // 有可能是开始的时候就是 null
                return;
            }

            CommonUIStateEffectProcess showWndProcess = UIProcessFactory.CreateCommonUIStateEffectProcess();
            switch (m_currTipWndType)
            {
                case TipWndType.NoTipWnd:
                    {
                        // Closing all tips also hides the low slot panel and the unique equip tip,
                        // closes the popup and disables the background button.
                        AddHideLowSlotProcessToMainProcess(showWndProcess);
                        showWndProcess.AddChild(
                            m_guildFlagShipHangarUIController.HideUniqueEquipWeaponTip());
                        HideWeaponEquipInfoPanel();
                        m_guildFlagShipHangarUIController.EnableBackGroundButton(false);
                    }
                    break;
                case TipWndType.SuperWeaponTipWnd:
                    {
                        HideWeaponEquipInfoPanel();
                        AddHideLowSlotProcessToMainProcess(showWndProcess);
                        showWndProcess.AddChild(
                            m_guildFlagShipHangarUIController.ShowOrHideUniqueEquipWeaponTip(
                                HangarShipUniqueWeaponEquipTipWndUIController.UniqueWeaponEquipTipState.SuperWeapon,
                                currShip, m_dynamicResCacheDict));
                    }
                    break;
                case TipWndType.TacticalEquipTipWnd:
                    {
                        HideWeaponEquipInfoPanel();
                        AddHideLowSlotProcessToMainProcess(showWndProcess);
                        showWndProcess.AddChild(
                            m_guildFlagShipHangarUIController.ShowOrHideUniqueEquipWeaponTip(
                                HangarShipUniqueWeaponEquipTipWndUIController.UniqueWeaponEquipTipState.TacticalEquip,
                                currShip, m_dynamicResCacheDict));
                    }
                    break;
                case TipWndType.WeaponEquipInfoTipWnd:
                    {
                        showWndProcess.AddChild(
                            m_guildFlagShipHangarUIController.HideUniqueEquipWeaponTip());
                        // A repeated click on the same slot toggles the popup. If no popup task is
                        // held or it is paused, the popup is shown; if one is running, it is
                        // hidden. Click, click, click on one slot therefore shows, hides and shows
                        // it again.
                        if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsEditTheSameSlot))
                        {
                            if (m_weaponEquipSimpleInfoTask == null ||
                                m_weaponEquipSimpleInfoTask.State == Task.TaskState.Paused)
                            {
                                showWndProcess.AddChild(CreateShowWeaponEquipInfoPanelProcess());
                            }
                            else
                            {
                                HideWeaponEquipInfoPanel();
                            }
                        }
                        else
                        {
                            showWndProcess.AddChild(CreateShowWeaponEquipInfoPanelProcess());
                        }
                    }
                    break;
            }

            PlayUIProcess(showWndProcess, true);
        }

        /// <summary>
        /// Handles panels in priority order: the pack panel, then the rename panel, then the low
        /// slot panel, then a plain refresh. Each branch plays its process and returns. Outside the
        /// first run or a resume, the main mode change is added to the same process.
        /// </summary>
        private void UpdateViewShipListOverviewMode(ILBStaticFlagShip currShip)
        {
            CommonUIStateEffectProcess showWndProcess = UIProcessFactory.CreateCommonUIStateEffectProcess();
            bool isShowAllPanel = m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume;
            bool isShowEmptyPanel = currShip == null;
            if (!isShowAllPanel)
            {
                showWndProcess.AddChild(m_guildFlagShipHangarUIController.SetUIMode(
                    isShowEmptyPanel ?
                        GuildFlagShipHangarUIController.UIMode.HideAll :
                        GuildFlagShipHangarUIController.UIMode.OpenAll,
                    true, false));
            }

            // A detail panel left active from detail mode is animated out and then deactivated, so
            // it does not remain over the overview.
            if (m_weaponEquipDetailInfoUICtrl != null &&
                m_weaponEquipDetailInfoUICtrl.gameObject.activeInHierarchy)
            {
                PlayUIProcess(m_weaponEquipDetailInfoUICtrl.ShowWeaponEquipDetailInfo(false, true, true),
                    true,
                    (p, r) =>
                    {
                        m_weaponEquipDetailInfoUICtrl.gameObject.SetActive(false);
                    });
            }

            // When the pack bit is set and a ship is selected, the pack panel is shown and nothing
            // else is refreshed. On any run without that bit an open pack panel is closed, which
            // is how the pack cancel button works.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowShipPackPanel) &&
                !isShowEmptyPanel)
            {
                m_guildFlagShipHangarUIController.EnableBackGroundButton(false);
                HideWeaponEquipInfoPanel();
                AddHideLowSlotProcessToMainProcess(showWndProcess);
                showWndProcess.AddChild(m_guildFlagShipHangarUIController.ShowOrHideShipPackPanel(true));
                PlayUIProcess(showWndProcess, true);
                return;
            }
            else if (m_guildFlagShipHangarUIController.IsShipPackPanelShow())
            {
                showWndProcess.AddChild(m_guildFlagShipHangarUIController.ShowOrHideShipPackPanel(false));
                PlayUIProcess(showWndProcess, true);
                UpdateViewShipListOverviewModeImp(currShip);
                return;
            }

            // The rename panel follows the same rule: shown when its bit is set and a ship is
            // selected, closed on any later run without the bit.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShowShipRenamePanel) &&
                !isShowEmptyPanel)
            {
                m_guildFlagShipHangarUIController.EnableBackGroundButton(false);
                HideWeaponEquipInfoPanel();
                AddHideLowSlotProcessToMainProcess(showWndProcess);
                showWndProcess.AddChild(m_guildFlagShipHangarUIController.ShowShipRenamePanel(true));
                PlayUIProcess(showWndProcess, true);
                return;
            }
            else if (m_guildFlagShipHangarUIController.IsRenamePanelShow())
            {
                showWndProcess.AddChild(m_guildFlagShipHangarUIController.ShowShipRenamePanel(false));
                PlayUIProcess(showWndProcess, true);
                UpdateViewShipListOverviewModeImp(currShip);
                return;
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ChangeLowSlotAssemblyPanelState))
            {
                // The toggle bit inverts the panel's actual state. For example, when the panel is
                // open, the wanted state becomes closed.
                m_isShowLowSlotGroupPanel = !m_lowSlotGroupAssemblyUICtrl.IsLowSlotAssemblyPanelShow;
            }

            // A process is played only when the wanted state differs from the actual state; the
            // list refresh below runs in either case.
            if (m_isShowLowSlotGroupPanel != m_lowSlotGroupAssemblyUICtrl.IsLowSlotAssemblyPanelShow)
            {
                if (!m_isShowLowSlotGroupPanel)
                {
                    AddHideLowSlotProcessToMainProcess(showWndProcess);
                    PlayUIProcess(showWndProcess, true);
                    UpdateViewShipListOverviewModeImp(currShip);
                }
                else
                {
                    showWndProcess.AddChild(ShowLowSlotAssemblyPanel(false));
                    PlayUIProcess(showWndProcess, true);
                    UpdateViewShipListOverviewModeImp(currShip);
                }
            }
            else
            {
                // A change of the selected ship hides the popup and the low slot panel, since both
                // belong to the previous ship.
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateShipListItemSelected))
                {
                    // 切换选取船， 把武器槽的窗口隐藏掉
                    HideWeaponEquipInfoPanel();
                    AddHideLowSlotProcessToMainProcess(showWndProcess);
                    PlayUIProcess(showWndProcess, true);
                }
                else
                {
                    PlayUIProcess(showWndProcess, true);
                }
                UpdateViewShipListOverviewModeImp(currShip);
            }

        }

        /// <summary>
        /// Full list refresh on IsRefreshShipHangar, single-slot refresh on IsRefreshSingleShip.
        /// The lock state is always refreshed. The ship panels are refreshed only when a ship is
        /// selected and their own bits are set.
        /// </summary>
        private void UpdateViewShipListOverviewModeImp(ILBStaticFlagShip currShip)
        {
            #region HangarList
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshShipHangar))
            {
                m_guildFlagShipHangarShipListUIController.UpdateGuildFlagShipHangarShipListUI(
                    m_currFlagShipDestoryedShipListIncludeDetroyed,
                    LbGuild.GetHangarUnlockSlotCount(m_currFlagShipHangar),
                    m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingLevel,
                    m_dynamicResCacheDict, m_currSelectFlagShipListIndex);
                // The hangar name is updated only on a full list refresh, which also covers
                // switching hangars.
                m_guildFlagShipHangarUIController.UpdateGuildFlagShipHangarName(m_currFlagShipHangar);
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshSingleShip))
            {
                m_guildFlagShipHangarShipListUIController.UpdateSingleShipHangar(
                    m_currFlagShipDestoryedShipListIncludeDetroyed,
                    LbGuild.GetHangarUnlockSlotCount(m_currFlagShipHangar),
                    m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingLevel,
                    m_currSelectFlagShipListIndex,
                    m_dynamicResCacheDict);
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateShipListItemSelected))
            {
                m_guildFlagShipHangarUIController.EnableBackGroundButton(false);
                m_guildFlagShipHangarShipListUIController.UpdateSingleShipHangerSelected(m_currSelectFlagShipListIndex);
            }
            #endregion HangarList

            #region LockState
            UpdateHangarLockState();
            #endregion LockState

            #region ShipPackAndRenamePanel
            if (currShip != null)
            {
                #region ShipInfoPanel
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateShipInfoPanel))
                {
                    m_shipInfoPanelUICtrl.UpdateShipInfo(currShip, m_dynamicResCacheDict);
                }
                #endregion ShipInfoPanel

                #region WeaponEquipSlot
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel))
                {
                    HideWeaponEquipInfoPanel();
                    m_weaponEquipSlotPanelUICtrl.UpdateShipWeaponEquipSlotPanel(currShip, m_dynamicResCacheDict, false);
                    // Slot icons are shown grayed out when the player lacks flagship manage
                    // permission, matching the permission checks in the slot handlers.
                    m_weaponEquipSlotPanelUICtrl.SetGrayImage(!LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage));
                    // An open low slot panel is refreshed for the current ship; otherwise the
                    // background button is disabled, since nothing is open for it to close.
                    if (m_isShowLowSlotGroupPanel)
                    {
                        m_lowSlotGroupAssemblyUICtrl.UpdateLowSlotGroup(currShip, m_dynamicResCacheDict, false);
                    }
                    else
                    {
                        m_guildFlagShipHangarUIController.EnableBackGroundButton(false);
                    }
                }
                #endregion WeaponEquipSlot

                #region ShipInfoPanel
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel))
                {
                    m_guildFlagShipDetailPanelUIController.UpdateFlagShipDetailInfo(
                        currShip, m_dynamicResCacheDict);
                }
                #endregion ShipInfoPanel
            }
            #endregion ShipPackAndRenamePanel
        }

        protected override void PostUpdateViewBeforeClearContext()
        {
            // The user guide trigger fires only on the first run or a resume, not on every
            // refresh.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.
                    UserGuideTriggerPoint_EnterGuildFlagShipHangarUI);
            }
        }

        protected override void PostUpdateView()
        {
        }

        #region GuildFlagShipHnagar
        /// <summary>
        /// Both unregister buttons send the same request for the selected slot.
        /// </summary>
        private void OnUnregisterOtherButtonClick(UIControllerBase controllerBase)
        {
            UnregistGuildFlagShipHangarShipCaptain();
        }

        private void OnUnresgisterSelfButtonClick(UIControllerBase controllerBase)
        {
            UnregistGuildFlagShipHangarShipCaptain();
        }

        /// <summary>
        /// On success, only the detail panel and the selected ship's list item are refreshed.
        /// Server errors go through OnGuildFlagShipOperateErrorWithAck.
        /// </summary>
        private void UnregistGuildFlagShipHangarShipCaptain()
        {
            SendGuildFlagShipHangarShipCaptainUnregisterReq(
                m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId,
                m_currSelectFlagShipListIndex, (res) =>
            {
                if (res)
                {
                    EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshSingleShip);
                    StartUpdatePipeLine(null, true, false, true);
                }
            }, OnGuildFlagShipOperateErrorWithAck);
        }

        /// <summary>
        /// Registration is refused while the detail panel reports that the ship is unpacking.
        /// </summary>
        private void OnRegisterButtonClick(UIControllerBase controllerBase)
        {
            if (m_guildFlagShipDetailPanelUIController.IsCurrShipUnpacking())
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(
                    StringTableId.StringTableId_CannotRegisterCaptainWhenGuildFlagShipIsUnpacking);
                return;
            }

            var drivingLicenseIdList = new List<int>();
            // Only licenses whose config type is Flagship are passed to the local check.
            foreach (LBDrivingLicense dl in PlayerCtx.GetLBDrivingLicense().GetDrivingLicenseList())
            {
                if (dl.GetDrivingLicenseConf().Type == ShipType.ShipType_Flagship)
                {
                    drivingLicenseIdList.Add(dl.GetId());
                }
            }

            SendGuildFlagShipHangarShipCaptainRegisterReq(
                m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId,
                m_currSelectFlagShipListIndex,
                drivingLicenseIdList,
                (res) =>
                {
                    if (res)
                    {
                        EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
                        EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshSingleShip);
                        // The dynamic reload is needed because the selected ship's resources
                        // include its captain's player resources, which change on registration.
                        EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
                        StartUpdatePipeLine(null, false, false, true);
                    }
                }, OnGuildFlagShipOperateErrorWithAck);
        }

        /// <summary>
        /// Pauses this task and the background task and opens the star map at the selected ship's
        /// solar system. A ship must be selected, since its data container is read without a null
        /// check.
        /// </summary>
        private void OnGoToStarMapButtonClick(UIControllerBase controllerBase)
        {
            Pause();
            if (m_bgTask != null)
            {
                m_bgTask.Pause();
            }

            var ship = m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex];
            int inSolarSystemId = ((IStaticFlagShipDataContainer)ship.GetShipDataContainer()).GetSolarSystemId();
            StarMapManagerUITask.StartStarMapForStarfieldUITask(
                CurrentIntent, inSolarSystemId, PlayerCtx.CurrSolarSystemId, inSolarSystemId);
        }

        private void OnStikeToGuildFlagShipHangar(UIControllerBase controllerBase)
        {
            // When the hangar is in the player's current solar system, the strike targets a global
            // scene instance; otherwise it targets the hangar's solar system.
            if (m_currFlagShipHangar.GetReadOnlyBasicInfo().m_solarSystemId == PlayerCtx.CurrSolarSystemId)
            {
                var guildBuildingConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildBuildingInfo(9);
                uint spaceLocationConfId = 0;
                var globalSceneInfoList = PlayerCtx.GetLBSolarSystemInfo().GetGlobalSceneListInOrder();
                // Finds the instance whose scene id equals the first scene id of guild building
                // config 9. The loop does not break, so the last match in the ordered list is
                // used.
                foreach (var globalSceneInfo in globalSceneInfoList)
                {
                    if (globalSceneInfo.m_sceneId == guildBuildingConf.SceneIdList[0])
                    {
                        spaceLocationConfId = globalSceneInfo.m_sceneInstanceId;
                    }
                }
                if (spaceLocationConfId != 0)
                {
                    // The background manager lets the strike flow keep the hangar background,
                    // built from the background task's current intent.
                    CommonStrikeUtil.StrikeForCelestial(this,
                        NavigationNodeType.GlobalScene, 0, 0,
                        spaceLocationConfId, CreateGuildFlagShipHangarBGUIBackgroundManager());
                }
                else
                {
                    Debug.LogError("OnBuildingItemJumptoButtonClick error, can't find global scene for GuildFlagShipHangar ");
                }
            }
            else
            {
                CommonStrikeUtil.StrikeForCelestial(this,
                    NavigationNodeType.SolarSystem, 0,
                    m_currFlagShipHangar.GetReadOnlyBasicInfo().m_solarSystemId,
                    0, CreateGuildFlagShipHangarBGUIBackgroundManager());
            }
        }

        /// <summary>
        /// Rerunning the pipeline without the pack bit closes the pack panel.
        /// </summary>
        private void OnPackCancelButtonClick(UIControllerBase controllerBase)
        {
            StartUpdatePipeLine(null, true, false, true);
        }

        private void OnPackConfirmButtonClick(UIControllerBase controllerBase)
        {
            SendGuildFlagShipHangarPackShipReq(
                m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId,
                m_currSelectFlagShipListIndex,
                (res) =>
                {
                    if (res)
                    {
                        // The full refresh resets the selection to -1, so UpdateDataCache selects
                        // the first available ship after the packed one leaves its slot.
                        SetPipeLineStateToRefreshAll();
                        StartUpdatePipeLine(null, false, false, true);
                    }
                }, OnGuildFlagShipOperateErrorWithAck);
        }

        /// <summary>
        /// After the permission gate it syncs the store, so the fuel panel shows a current fuel
        /// count, and then switches to SupplementFuelMode.
        /// </summary>
        private void OnFlagShipEnergyButtonClick(UIControllerBase controllerBase)
        {
            if (!LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(
                    (int)ErrorCodes.GuildFlagShipHangarLockingPermissionDeniedBecauseOfNoPermission);
                UpdateHangarLockState();
                return;
            }

            SendGuildFlagShipHangarDataSyncReq(false, true, 0, true, (res) =>
            {
                if (res)
                {
                    CurrentIntent.TargetMode = SupplementFuelMode;
                    StartUpdatePipeLine(CurrentIntent, false, false, true);
                }
            });
        }

        /// <summary>
        /// Only sets the pack bit; the actual pack request is sent by OnPackConfirmButtonClick.
        /// </summary>
        private void OnFlagShipPackButtonClick(UIControllerBase controllerBase)
        {
            if (!LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.GuildFlagShipHangarLockingPermissionDeniedBecauseOfNoPermission);
                UpdateHangarLockState();
                return;
            }
            EnablePipelineStateMask(PipeLineStateMaskType.IsShowShipPackPanel);
            StartUpdatePipeLine(null, true, false, true);
        }

        private void OnLockButtonClick(UIControllerBase controllerBase)
        {
            if (!LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.GuildFlagShipHangarLockingPermissionDeniedBecauseOfNoPermission);
                UpdateHangarLockState();
                return;
            }
            // Having no lock master means the click locks the hangar; otherwise it unlocks it. The
            // confirmation text matches that choice.
            bool tryLock = string.IsNullOrEmpty(LbGuild.GetShipHangarLockMaster());
            string tips = tryLock ?
                StringFormatUtil.
                GetStringInStringTableWithId(
                    StringTableId.StringTableId_GuildFlagShipHangarLockConfirm) :
                StringFormatUtil.
                GetStringInStringTableWithId(
                    StringTableId.StringTableId_GuildFlagShipHangarUnLockConfirm);
            MsgBoxUITask.ShowMsgBox(
                tips, null,
                StringFormatUtil.
                GetStringInStringTableWithId(
                    StringTableId.StringTableId_MsgBoxTipsTitle),
                () =>
                {
                    // The request is sent only if the player confirms the message box.
                    SendGuildFlagShipLockReq(tryLock);
                });
        }

        /// <summary>
        /// Opens the hangar list only if at least one other hangar, with a different solar system,
        /// would appear in it. The filter matches UpdateDataCache_GuildFlagShipHangar: recycled
        /// hangars are skipped, and so are destroyed ones whose lost report was read.
        /// </summary>
        private void OnHangarListButtonClick(UIControllerBase controllerBase)
        {
            foreach (var shipHangar in LbGuild.GetAllFlagShipHangarList())
            {
                if (shipHangar == null ||
                    // 处于回收状态，不显示
                    shipHangar.GetReadOnlyBasicInfo().m_isRecycled)
                {
                    continue;
                }
                if (shipHangar.GetReadOnlyBasicInfo().m_isDestroyed &&
                    PlayerCtx.GetLBClientCustomData().IsBuildingLostReportRead(
                        shipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId))
                {
                    continue;
                }

                if (shipHangar.GetReadOnlyBasicInfo().m_solarSystemId !=
                    m_currFlagShipHangar.GetReadOnlyBasicInfo().m_solarSystemId)
                {
                    CurrentIntent.TargetMode = HangarListMode;
                    // The full refresh bit rebuilds m_flagShipHangarList in UpdateDataCache, and
                    // the dynamic resource bit loads the other hangars' ship icons.
                    EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshAllShipHangar);
                    EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
                    StartUpdatePipeLine(CurrentIntent, false, false, true);
                    return;
                }
            }
            // 没有其他的机库数据， 弹出提示
            TipWindowUITask.ShowTipWindowWithStringTableId(
                StringTableId.StringTableId_OnlyHasOneFlagShipHangarInGuild);
        }

        /// <summary>
        /// A locked slot shows a tip. An empty slot opens the assign task for players with
        /// permission. A destroyed ship opens its lost report. A live ship becomes the selection.
        /// </summary>
        private void OnGuildFlagShipHangarShipItemClick(int index)
        {
            if (!LbGuild.IsHangarSlotUnlock(m_currFlagShipHangar, index))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.GuildFlagShipHangarIsLocked);
                return;
            }

            var staticDestoryFlagShip = m_currFlagShipDestoryedShipListIncludeDetroyed[index];
            if (staticDestoryFlagShip == null)
            {
                // 没有权限时，不允许进入机库分配界面
                if (!LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage))
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.GuildFlagShipHangarLockingPermissionDeniedBecauseOfNoPermission);
                }
                else
                {
                    // The store is synced before the assign task opens. This task pauses and the
                    // background shows no ship while the assign task is up.
                    SendGuildFlagShipHangarDataSyncReq(false, true, 0, true, (res) =>
                    {
                        if (res)
                        {
                            Pause();
                            m_bgTask.SetCurrSelectHangarShip(null,
                                m_currFlagShipHangar.GetReadOnlyBasicInfo().m_solarSystemId, false);
                            // The slot's rank type is passed so the assign task can offer ships
                            // for that slot.
                            var rankType = LbGuild.GetHangarSlotRankType(m_currFlagShipHangar, index);
                            var insId = m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId;
                            ShipHangarAssignUITask.StartShipHangarAssignGuildUITask(
                                m_currIntent, insId, index, false, rankType, CreateGuildFlagShipHangarBGUIBackgroundManager());
                        }
                    });
                }
            }
            else if (staticDestoryFlagShip.IsFlagShipDestroyed())
            {
                var destroyReportTask = GuildLostReportUITask.
                    StartFlagShipLostReportUITask(m_currIntent, staticDestoryFlagShip);
                // 摧毁时， 不允许点击机库界面
                if (destroyReportTask != null)
                {
                    Pause();
                    // The local slot entry is cleared and the background emptied while the report
                    // is up. The parallel list keeps its destroyed entry.
                    m_currFlagShipHangarShipList[index] = null;
                    m_bgTask.SetCurrSelectHangarShip(null,
                        m_currFlagShipHangar.GetReadOnlyBasicInfo().m_solarSystemId, false);
                    destroyReportTask.EventOnBeforeReturnPreTask +=
                        OnBackFromFlagShipDestroyedPanel;
                }
            }
            else
            {
                // SetPipeLineStateToSelectOtherShip turns on the selection check, so an index that
                // became unavailable is still corrected in UpdateDataCache.
                m_currSelectFlagShipListIndex = index;
                SetPipeLineStateToSelectOtherShip();
                StartUpdatePipeLine(null, false, false, true);
            }
        }

        /// <summary>
        /// Unsubscribes itself and flags a hangar refresh for the pipeline that runs when this task
        /// resumes.
        /// </summary>
        private void OnBackFromFlagShipDestroyedPanel(GuildLostReportUITask task)
        {
            task.EventOnBeforeReturnPreTask -= OnBackFromFlagShipDestroyedPanel;
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshShipHangar);
        }

        /// <summary>
        /// Refreshes the detail panel when an unpack animation ends, but only if that slot is still
        /// selected and within the list.
        /// </summary>
        private void OnGuildFlagShipUnpackEnd(int index)
        {
            if (index == m_currSelectFlagShipListIndex &&
                index < m_currFlagShipHangarShipList.Count)
            {
                var ship = m_currFlagShipHangarShipList[index];
                if (ship != null)
                {
                    m_guildFlagShipDetailPanelUIController.
                        UpdateFlagShipDetailInfo(ship, m_dynamicResCacheDict);
                }
            }
        }

        /// <summary>
        /// Switches to detail mode for the slot group being edited, with a dynamic reload for its
        /// icons.
        /// </summary>
        private void OnWeaponEquipSimpleInfoPanelDetailButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);

            m_currIntent.TargetMode = WeaponEquipDetailInfoMode;
            StartUpdatePipeLine(m_currIntent, false, false, true);
        }

        /// <summary>
        /// Reuses the detail panel's remove handler, including its permission gate; the controller
        /// argument is not used.
        /// </summary>
        private void OnWeaponEquipSimpleInfoPanelRemoveButtonClick()
        {
            OnWeaponEquipDetailInfoPanelRemoveButtonClick(null);
        }

        /// <summary>
        /// Reuses the detail panel's replace handler, including its permission gate.
        /// </summary>
        private void OnWeaponEquipSimpleInfoPanelReplaceButtonClick()
        {
            OnWeaponEquipDetailInfoPanelReplaceButtonClick(null);
        }

        /// <summary>
        /// Shows the super weapon tip only in the overview, through a tip-only pipeline run.
        /// </summary>
        private void OnShipSuperWeaponButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_currMode == ShipListOverviewMode)
            {
                m_currTipWndType = TipWndType.SuperWeaponTipWnd;
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                StartUpdatePipeLine(m_currIntent, true, false, true);
            }
        }

        /// <summary>
        /// Shows the tactical equip tip only in the overview, through a tip-only pipeline run.
        /// </summary>
        private void OnShipTacticalEquipButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_currMode == ShipListOverviewMode)
            {
                m_currTipWndType = TipWndType.TacticalEquipTipWnd;
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                StartUpdatePipeLine(m_currIntent, true, false, true);
            }
        }

        /// <summary>
        /// After the permission gate it only sets the rename bit; the name is sent from
        /// OnShipRenameConfirmClick.
        /// </summary>
        private void OnShipRenameButtonClick(UIControllerBase controllerBase)
        {
            if (!LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(
                    (int)ErrorCodes.GuildFlagShipHangarLockingPermissionDeniedBecauseOfNoPermission);
                UpdateHangarLockState();
                return;
            }

            EnablePipelineStateMask(PipeLineStateMaskType.IsShowShipRenamePanel);
            StartUpdatePipeLine(null, true, false, true);
        }

        private void OnShipRenameConfirmClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // The name is validated locally first, so an invalid name shows its tip and sends
            // nothing.
            string shipName = m_guildFlagShipHangarUIController.GetShipRenameStr();
            if (!CheckFlagShipName(shipName))
            {
                return;
            }

            SendGuildFlagShipRenameReq(m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId,
                m_currSelectFlagShipListIndex, shipName, (res) =>
            {
                if (res)
                {
                    // A successful rename refreshes the selected ship with a data change, which
                    // also reloads dynamic resources and all ship panels.
                    SetPipeLineStateToRefreshSingle(true);
                    StartUpdatePipeLine(null, true, false, true);
                }
            }, OnGuildFlagShipOperateErrorWithAck);
        }

        /// <summary>
        /// Rerunning the pipeline without the rename bit closes the rename panel.
        /// </summary>
        private void OnShipRenameCancelClick(UIControllerBase controllerBase)
        {
            StartUpdatePipeLine(null, true, false, true);
        }

        /// <summary>
        /// Clicks on a missing or empty high slot group are ignored. The same-slot check is made
        /// before the slot type and index are overwritten.
        /// </summary>
        private void OnHighSlotItemClick(int index)
        {
            ILBStaticFlagShip ship = m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex];
            if (ship == null)
            {
                return;
            }
            LBStaticWeaponEquipSlotGroup slotGroup = ship.GetLBWeaponEquip().GetHighSlotGroup(index);
            if (slotGroup == null || slotGroup.IsGroupEmpty())
            {
                return;
            }

            bool isTheSameSlot = m_currSlotEditType == ShipEquipSlotType.ShipEquipSlotType_High && m_currSelectSlotIndex == index;
            m_currSlotEditType = ShipEquipSlotType.ShipEquipSlotType_High;
            m_currSelectSlotIndex = index;

            OnEditSlotGroup(isTheSameSlot);
        }

        /// <summary>
        /// Same rule as high slots: empty or missing groups are ignored, and a repeated click on
        /// the same slot toggles the popup.
        /// </summary>
        private void OnMiddleSlotItemClick(int index)
        {
            ILBStaticFlagShip ship = m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex];
            if (ship == null)
            {
                return;
            }

            LBStaticWeaponEquipSlotGroup slotGroup = ship.GetLBWeaponEquip().GetMiddleSlotGroup(index);
            if (slotGroup == null || slotGroup.IsGroupEmpty())
            {
                return;
            }
            bool isTheSameSlot = m_currSlotEditType == ShipEquipSlotType.ShipEquipSlotType_Middle && m_currSelectSlotIndex == index;
            m_currSlotEditType = ShipEquipSlotType.ShipEquipSlotType_Middle;
            m_currSelectSlotIndex = index;

            OnEditSlotGroup(isTheSameSlot);
        }

        /// <summary>
        /// Toggles the low slot panel and refreshes the slot panel, so the panel's contents follow
        /// the current ship.
        /// </summary>
        private void OnLowSlotGroupButtonClick()
        {
            EnablePipelineStateMask(PipeLineStateMaskType.ChangeLowSlotAssemblyPanelState);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
            StartUpdatePipeLine(null, false, false, true);
        }

        /// <summary>
        /// Unlike high and middle slots, an empty low slot group opens the equip set task directly,
        /// while a filled one opens the popup.
        /// </summary>
        private void OnLowSlotItemClick(int index)
        {
            ILBStaticFlagShip ship = m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex];
            if (ship == null)
            {
                return;
            }
            LBStaticWeaponEquipSlotGroup slotGroup = ship.GetLBWeaponEquip().GetLowSlotGroup(index);
            if (slotGroup == null)
            {
                return;
            }

            bool isTheSameSlot = m_currSlotEditType == ShipEquipSlotType.ShipEquipSlotType_Low && m_currSelectSlotIndex == index;
            m_currSlotEditType = ShipEquipSlotType.ShipEquipSlotType_Low;
            m_currSelectSlotIndex = index;

            if (slotGroup.IsGroupEmpty())
            {
                StartWeaponEquipSetUITask(slotGroup, null);
            }
            else
            {
                OnEditSlotGroup(isTheSameSlot);
            }
        }

        /// <summary>
        /// Opens the slot popup through a tip-only pipeline run. The extra bit tells
        /// UpdateTipWndState to toggle the popup when the same slot was clicked again.
        /// </summary>
        private void OnEditSlotGroup(bool isTheSameSlot)
        {
            m_currTipWndType = TipWndType.WeaponEquipInfoTipWnd;
            EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
            if (isTheSameSlot)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsEditTheSameSlot);
            }
            StartUpdatePipeLine(m_currIntent, false, false, true);
        }

        /// <summary>
        /// Clears the wanted low slot state and releases the hangar lock under the same condition
        /// as OnStop. After the closing animation it pauses this task and the background task and
        /// returns to the previous task. CloseEmpty is used when no ship is selected.
        /// </summary>
        private void OnBackButtonClick(UIControllerBase controllerBase)
        {
            m_isShowLowSlotGroupPanel = false;

            // 解锁
            int time;
            // 没有加锁成功，或没有解锁成功（可能这解锁了，也可能被他人解锁了）
            if (LbGuild.CheckForGuildFlagShipHangarUnlocking(out time) ||
                time == (int)ErrorCodes.GuildFlagShipHangarIsBeUnlocking)
            {
                PlayerCtx.SendGuildFlagShipHangarLockingReq(false);
            }

            HideWeaponEquipInfoPanel();
            UIProcess showUIProcess = m_guildFlagShipHangarUIController.
                SetUIMode(
                m_currSelectFlagShipListIndex < 0 ?
                GuildFlagShipHangarUIController.UIMode.CloseEmpty :
                GuildFlagShipHangarUIController.UIMode.CloseAll,
                false, true);
            AddHideLowSlotProcessToMainProcess(showUIProcess);
            PlayUIProcess(showUIProcess, true, (p, r) =>
            {
                Pause();
                if (m_bgTask != null)
                {
                    m_bgTask.Pause();
                }

                // The return happens only when the current intent is returnable; otherwise the
                // task just stays paused.
                UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                if (intent != null)
                {
                    UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                }
            });
        }

        /// <summary>
        /// In the overview, clears every tip window through a tip-only pipeline run; other modes
        /// ignore it.
        /// </summary>
        private void OnBackGroundButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_currMode == ShipListOverviewMode)
            {
                m_currTipWndType = TipWndType.NoTipWnd;
                EnablePipelineStateMask(PipeLineStateMaskType.IsOnlyShowTipWnd);
                StartUpdatePipeLine(m_currIntent, true, false, true);
            }
        }

        /// <summary>
        /// While the scene is long-pressed, hides the main panels so the ship can be viewed. This
        /// applies only when the task is running, input is enabled, the overview is shown and a
        /// live ship is selected.
        /// </summary>
        protected void OnLongPressed()
        {
            if (State!= Task.TaskState.Running)
            {
                return;
            }

            if (!IsUIInputEnable)
                return;

            Debug.Log("ShipHangarUITask OnLongPressed");
            m_isLongPressReleased = false;
            if (m_currMode != ShipListOverviewMode)
                return;

            // The range check uses the selected ship index.
            if (m_currSelectFlagShipListIndex >= m_currFlagShipHangarShipList.Count || m_currSelectFlagShipListIndex<0)
            {
                return;
            }

            var ship = m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex];
            if (ship == null)
            {
                return;
            }

            PlayUIProcess(m_guildFlagShipHangarUIController.SetUIMode(GuildFlagShipHangarUIController.UIMode.HideAll, false, false), true);
        }

        private bool m_isLongPressReleased = false;

        /// <summary>
        /// Records the release even while input is disabled, but reopens the panels only when input
        /// is enabled.
        /// </summary>
        protected void OnLongPressReleased()
        {
            if (State!= Task.TaskState.Running)
            {
                return;
            }

            Debug.Log("ShipHangarUITask OnLongPressReleased");
            m_isLongPressReleased = true;
         
            if (!IsUIInputEnable)
                return;
            
            OnLongPressReleasedImpl();
        }


        /// <summary>
        /// The panels are reopened only when the main UI is not already fully open.
        /// </summary>
        private void OnLongPressReleasedImpl()
        {
            // 只有处于Overview状态，且UI是隐藏时才处理
            if(m_currMode == ShipListOverviewMode && m_guildFlagShipHangarUIController.GetUIMode()!=GuildFlagShipHangarUIController.UIMode.OpenAll)
            {
                PlayUIProcess(m_guildFlagShipHangarUIController.SetUIMode(GuildFlagShipHangarUIController.UIMode.OpenAll, false, false), true,
                    (p, r) =>
                    {
                        m_isLongPressReleased = false;
                    });
            }
        }



        /// <summary>
        /// Passes the enum's integer value as the mask id of the current pipeline context.
        /// </summary>
        private bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        private void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Resets the selection to -1 by default so UpdateDataCache picks the first available ship.
        /// It turns on the hangar refresh and every ship panel bit.
        /// </summary>
        private void SetPipeLineStateToRefreshAll(bool resetSelectIndex = true)
        {
            if (resetSelectIndex)
            {
                m_currSelectFlagShipListIndex = -1;
            }
            EnablePipelineStateMask(PipeLineStateMaskType.IsResetSelectHangarShipIndex);
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshShipHangar);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipListItemSelected);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipInfoPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
        }

        /// <summary>
        /// Always refreshes the selected slot's list item. When data changed it also reloads
        /// dynamic resources and every ship panel.
        /// </summary>
        private void SetPipeLineStateToRefreshSingle(bool dataChanged)
        {
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshSingleShip);
            if (dataChanged)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipListItemSelected);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipInfoPanel);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
                EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
            }
        }

        /// <summary>
        /// Refreshes all panels for a newly chosen ship and marks the low slot panel to be closed,
        /// since it belonged to the previous ship.
        /// </summary>
        private void SetPipeLineStateToSelectOtherShip()
        {
            EnablePipelineStateMask(PipeLineStateMaskType.IsResetSelectHangarShipIndex);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipListItemSelected);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipInfoPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateShipDetailInfoPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsUpdateWeaponEquipSlotPanel);
            EnablePipelineStateMask(PipeLineStateMaskType.IsNeedLoadDynamicRes);
            m_isShowLowSlotGroupPanel = false;
        }

        /// <summary>
        /// The base resources may finish before the background scene. In that case
        /// IsLoadAllResCompleted now returns true, and this call completes the load.
        /// </summary>
        private void OnGuildFlagShipHangarBGUITaskAllResourceLoadComplete()
        {
            m_isGuildFlagShipHangarBGUITaskResourceLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// Reads the refresh mode only when the intent targets the overview. It then resets the
        /// three parameters so a later resume with the same intent does not repeat the refresh or
        /// the selection.
        /// </summary>
        private void InitPipeLineCtxStateFromUIIntent(UIIntent intent)
        {
            UIIntentCustom customIntent = (UIIntentCustom)intent;
            if (customIntent.TargetMode == ShipListOverviewMode)
            {
                string refreshMode = customIntent.GetClassParam<string>(ParamKeyShipListRefreshMode);
                if (refreshMode == ShipListRefreshModeRefreshAll)
                {
                    SetPipeLineStateToRefreshAll();
                    int selectShipIndex = customIntent.GetStructParam<int>(ParamKeySelectHangarShipIndex);
                    // A preselected index overrides the -1 set by SetPipeLineStateToRefreshAll.
                    // For example, an index of 2 selects slot 2, and the selection check in
                    // UpdateDataCache then replaces it if that ship is unavailable.
                    if (selectShipIndex != -1)
                    {
                        m_currSelectFlagShipListIndex = selectShipIndex;
                        SetPipeLineStateToSelectOtherShip();
                    }
                }
                else if (refreshMode == ShipListRefreshModeRefreshSingle)
                {
                    bool isDataChanged = customIntent.GetStructParam<bool>(ParamKeyIsShipDataChanged);
                    SetPipeLineStateToRefreshSingle(isDataChanged);
                }
            }

            // 清空掉首次进入标志
            customIntent.SetParam(ParamKeyIsShipDataChanged, false);
            customIntent.SetParam(ParamKeyShipListRefreshMode, string.Empty);
            customIntent.SetParam(ParamKeySelectHangarShipIndex, -1);
        }

        /// <summary>
        /// 向UIProcess添加隐藏底部槽位界面
        /// </summary>
        private void AddHideLowSlotProcessToMainProcess(
            UIProcess mainProcess, bool immediateComplete = false,
            bool allowToRefreshSameState = false,
            bool isCustomProcess = false,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            // Adds nothing when the panel is already hidden. Otherwise it clears the wanted state
            // and adds either the custom or the window hide process to mainProcess, so the panel
            // hides together with the caller's other panels.
            if (!m_lowSlotGroupAssemblyUICtrl.IsLowSlotAssemblyPanelShow)
            {
                return;
            }
            m_isShowLowSlotGroupPanel = false;
            mainProcess.AddChild(isCustomProcess ?
                m_lowSlotGroupAssemblyUICtrl.CreatePopupWndCustomProcess(false, immediateComplete,
                    allowToRefreshSameState, mode: mode) :
                m_lowSlotGroupAssemblyUICtrl.CreatePopupWndWindowProcess(false, immediateComplete,
                    allowToRefreshSameState, mode));
        }

        /// <summary>
        /// Returns an empty process when the panel is already shown. Otherwise it closes the popup,
        /// enables the background button so a tap outside closes the panel, and adds the show
        /// process.
        /// </summary>
        private UIProcess ShowLowSlotAssemblyPanel(bool immediateComplete,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess();
            if (m_lowSlotGroupAssemblyUICtrl.IsLowSlotAssemblyPanelShow)
            {
                return process;
            }
            HideWeaponEquipInfoPanel();
            m_guildFlagShipHangarUIController.EnableBackGroundButton(true);
            process.
             AddChild(m_lowSlotGroupAssemblyUICtrl.
                 CreatePopupWndWindowProcess(
                 true, immediateComplete,
                 false, mode));
            return process;
        }

        /// <summary>
        /// 立即隐藏武器界面
        /// </summary>
        private void HideWeaponEquipInfoPanel(bool isImmediateHide = false)
        {
            // The reference is dropped after closing, so a second call does nothing and
            // UpdateTipWndState treats the popup as closed.
            if (m_weaponEquipSimpleInfoTask != null)
            {
                m_weaponEquipSimpleInfoTask.CloseSimpleInfoWindow(null, isImmediateHide);
                m_weaponEquipSimpleInfoTask = null;
            }
        }

        /// <summary>
        /// Wraps ShowWeaponEquipInfoPanel as an executor, so the popup starts only when the process
        /// runs and the process ends when the popup's animation calls onEnd.
        /// </summary>
        private UIProcess CreateShowWeaponEquipInfoPanelProcess()
        {
            var process = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel,
                new CustomUIProcess.UIProcessExecutor(ShowWeaponEquipInfoPanel));
            return process;
        }

        private void ShowWeaponEquipInfoPanel(Action<bool> onEnd)
        {
            m_guildFlagShipHangarUIController.EnableBackGroundButton(true);

            // High and middle slot popups show no button group and close the low slot panel. Low
            // slot popups keep that panel open and show the buttons.
            bool withButtonGroup = true;
            if (m_currSlotEditType != ShipEquipSlotType.ShipEquipSlotType_Low)
            {
                withButtonGroup = false;
                CommonUIStateEffectProcess hideLowSlotProcess =
                    UIProcessFactory.CreateCommonUIStateEffectProcess();
                AddHideLowSlotProcessToMainProcess(hideLowSlotProcess);
                PlayUIProcess(hideLowSlotProcess, true);
            }

            LBStaticWeaponEquipSlotGroup weaponEquipGrp = GetEditSlotGroup(m_currSlotEditType, m_currSelectSlotIndex);
            UIIntentCustom intent = new UIIntentCustom(CommonWeaponEquipSimpleInfoUITask.TaskName,
                "CommonWeaponEquipSimpleInfoUIMode_Normal");
            intent.SetParam(CommonWeaponEquipSimpleInfoUITask.UIIntentParam_IsFlagShip, true);
            intent.SetParam(CommonWeaponEquipSimpleInfoUITask.UIIntentParam_WeaponEquipGroupInfo, weaponEquipGrp);
            // The selected slot's ship must not be null here, since its config info is read
            // directly.
            intent.SetParam(CommonWeaponEquipSimpleInfoUITask.UIIntentParam_ShipConfInfo, m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex].GetShipConfInfo());
            intent.SetParam(CommonWeaponEquipSimpleInfoUITask.UIIntentParam_WithButtonGroup, withButtonGroup);
            intent.SetParam(CommonWeaponEquipSimpleInfoUITask.UIIntentParam_WindowWorldPos, m_guildFlagShipHangarUIController.GetWeaponEquipInfoPanelDummyLocation());

            // onEnd is passed as the animation callback, which is how the executor process learns
            // that the popup has finished opening.
            m_weaponEquipSimpleInfoTask = UIManager.Instance.StartUITask(intent, isContinuePreTaskState: false, prepareEndCallback: null, onUIAnimEnd: onEnd)
                as CommonWeaponEquipSimpleInfoUITask;
            if (m_weaponEquipSimpleInfoTask != null)
            {
                m_weaponEquipSimpleInfoTask.EventOnDetailButtonClick +=
                    OnWeaponEquipSimpleInfoPanelDetailButtonClick;
                m_weaponEquipSimpleInfoTask.EventOnReplaceButtonClick +=
                    OnWeaponEquipSimpleInfoPanelReplaceButtonClick;
                m_weaponEquipSimpleInfoTask.EventOnUnloadButtonClick +=
                    OnWeaponEquipSimpleInfoPanelRemoveButtonClick;
            }
        }

        /// <summary>
        /// Requires a valid selected index. It returns null for an empty selected slot or an
        /// unknown slot type.
        /// </summary>
        private LBStaticWeaponEquipSlotGroup GetEditSlotGroup(ShipEquipSlotType editType, int index)
        {
            ILBStaticFlagShip ship = m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex];
            if (ship == null)
            {
                return null;
            }
            switch (editType)
            {
                case ShipEquipSlotType.ShipEquipSlotType_High:
                    return ship.GetLBWeaponEquip().GetHighSlotGroup(index);
                case ShipEquipSlotType.ShipEquipSlotType_Middle:
                    return ship.GetLBWeaponEquip().GetMiddleSlotGroup(index);
                case ShipEquipSlotType.ShipEquipSlotType_Low:
                    return ship.GetLBWeaponEquip().GetLowSlotGroup(index);
            }
            return null;
        }

        /// <summary>
        /// An index of -1 sends no ship, which empties the background scene for this hangar's solar
        /// system.
        /// </summary>
        private void UpdateHangarBGToCurrShip()
        {
            ILBStaticFlagShip targetShip = m_currSelectFlagShipListIndex < 0 ? null :
                m_currFlagShipHangarShipList[m_currSelectFlagShipListIndex];
            m_bgTask.SetCurrSelectHangarShip(targetShip,
                m_currFlagShipHangar.GetReadOnlyBasicInfo().m_solarSystemId, true);
        }

        /// <summary>
        /// The lock button state depends on the flagship manage permission and on whether any lock
        /// master is set.
        /// </summary>
        private void UpdateHangarLockState()
        {
            m_guildFlagShipHangarUIController.UpdateLockState(
                LbGuild.CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage),
                !string.IsNullOrEmpty(LbGuild.GetShipHangarLockMaster()));
        }

        /// <summary>
        /// A ship counts as available only when its data container exists and is neither destroyed
        /// nor deleted.
        /// </summary>
        private bool IsGuildFlagShipHangarShipAvaliable(ILBStaticFlagShip ship)
        {
            if (ship == null)
            {
                return false;
            }
            var shipContainer = ship.GetShipDataContainer() as IStaticFlagShipDataContainer;
            return shipContainer != null &&
                !shipContainer.IsFlagShipDestroyed() &&
                !shipContainer.IsDeleted();
        }

        /// <summary>
        /// A hangar counts as available only when it exists and is neither destroyed nor recycled.
        /// </summary>
        private bool IsGuildFlagShipHangarAvaliable(IGuildFlagShipHangarDataContainer flagShipHangar)
        {
            return flagShipHangar != null &&
                !flagShipHangar.GetReadOnlyBasicInfo().m_isDestroyed &&
                !flagShipHangar.GetReadOnlyBasicInfo().m_isRecycled;
        }

        private bool CheckFlagShipName(string flagShipName)
        {
            // The maximum length comes from configuration. Empty, too long and illegal-character
            // results map to the player-name error codes; any other result is accepted.
            int maxNameLenth = ConfigDataHelper.
                ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ShipNameMaxLength).Value;
            InputStringCheckFlag flag = InputStringCheckFlag.CheckAll;
            string outputStr;
            switch (InputStringValidCheckHelper.CheckInputStringValid(
                flagShipName, maxNameLenth, flag, out outputStr, InputType.InputType_ShipName))
            {
                case InputStringCheckResult.Empty:
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.PlayerNameCanNotBeEmpty);
                    return false;

                case InputStringCheckResult.LengthError:
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.PlayerNameLengthIllegal);
                    return false;

                case InputStringCheckResult.CharacterIllegal:
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.PlayerNameCharacterIllegal);
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Hands the background task's current intent to the strike and assign flows that take this
        /// manager.
        /// </summary>
        private GuildFlagShipHangarBGUIBackgroundManager CreateGuildFlagShipHangarBGUIBackgroundManager()
        {
            var bgManager = new GuildFlagShipHangarBGUIBackgroundManager();
            bgManager.SetManagerIntent(m_bgTask.CurrentIntent);
            return bgManager;
        }
        #endregion GuildFlagShipHnagar

        #region TaskProperty

        /// <summary>
        /// Can be null, which OnStop checks before releasing the lock.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        private LogicBlockGuildClient LbGuild
        {
            get
            {
                return PlayerCtx.GetLBGuild();
            }
        }

        /// <summary>
        /// The base class reads the layer and controller descriptors through these two properties.
        /// </summary>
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
        #endregion TaskProperty


        #region GuildFlagShipHangarList

        private GuildFlagShipHangarListUIController m_guildFlagShipHangarListUIController;

        /// <summary>
        /// Filtered hangars shown in the hangar list. Item clicks index into it, so it must keep
        /// the order given to the list controller.
        /// </summary>
        List<IGuildFlagShipHangarDataContainer> m_flagShipHangarList = new List<IGuildFlagShipHangarDataContainer>();

        /// <summary>
        /// Skips null and recycled hangars, and destroyed ones whose lost report the player has
        /// already read.
        /// </summary>
        private void UpdateDataCache_GuildFlagShipHangar()
        {
            // 每次都重新构建， 减少不必要的重绘，由于数据量不大，应该不会有性能问题
            m_flagShipHangarList.Clear();
            foreach (var hangar in LbGuild.GetAllFlagShipHangarList())
            {
                if (hangar == null || hangar.GetReadOnlyBasicInfo().m_isRecycled)
                {
                    continue;
                }

                if (hangar.GetReadOnlyBasicInfo().m_isDestroyed)
                {
                    if (PlayerCtx.GetLBClientCustomData().IsBuildingLostReportRead(hangar.GetReadOnlyBasicInfo().m_buildingInstanceId))
                    {
                        continue;
                    }
                }
                m_flagShipHangarList.Add(hangar);
            }
        }

        /// <summary>
        /// On a full refresh, loads large icons for the ships of every listed hangar other than the
        /// current one, whose ships are already collected from the ship list.
        /// </summary>
        private void CollectDynamicResForGuildFlagShipHangarList(List<string> resList)
        {
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshAllShipHangar))
            {
                foreach (var hangar in m_flagShipHangarList)
                {
                    // 如果不是本次选取的目标机库 ，则需要加载缩略图
                    if (hangar.GetReadOnlyBasicInfo().m_buildingInstanceId != m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId)
                    {
                        var ships = LbGuild.GetStaticFlagShipList(hangar.GetReadOnlyBasicInfo().m_buildingInstanceId);
                        foreach (var ship in ships)
                        {
                            if (ship != null)
                                ((LBStaticFlagShipClient)ship).GetLBResouce().CollectShipLargeIconResourcePath(resList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds the list controller at index 3 and routes its close button and item clicks.
        /// </summary>
        private void InitGuildFlagShipHangarListCtrl()
        {
            m_guildFlagShipHangarListUIController = m_uiCtrlArray[3] as GuildFlagShipHangarListUIController;
            if (m_guildFlagShipHangarListUIController != null)
            {
                m_guildFlagShipHangarListUIController.SetButtonClickListener("m_closeButton", OnGuildFlagShipHangarListCloseButtonClick);
                m_guildFlagShipHangarListUIController.EventOnGuildFlagHangarShipListItemClick += OnGuildFlagShipHangarItemClick;
            }
        }

        private void UpdateViewHangarList()
        {
            // The list is rebuilt only on a full refresh, with the current hangar's building id
            // passed so it can be marked. The show process is played on every run in this mode.
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshAllShipHangar))
            {
                m_guildFlagShipHangarListUIController.UpdateViewGuildFlagShipHangarListUI(
                    m_flagShipHangarList,
                    m_dynamicResCacheDict,
                    m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId, 0
                    );
            }

            PlayUIProcess(m_guildFlagShipHangarListUIController.ShowOrHideShipHangrListPanel(true, false, false), true);
        }

        private void OnGuildFlagShipHangarListCloseButtonClick(UIControllerBase controllerBase)
        {
            PlayUIProcess(m_guildFlagShipHangarListUIController.ShowOrHideShipHangrListPanel(false, false, true), true,
                 (p, r) =>
                 {
                     CurrentIntent.TargetMode = ShipListOverviewMode;
                     StartUpdatePipeLine(CurrentIntent, false, false, true);
                 });
        }

        /// <summary>
        /// Uses the item's index into m_flagShipHangarList. The current hangar just closes the
        /// list. A destroyed hangar opens its lost report. Any other hangar closes the list and
        /// switches to that hangar.
        /// </summary>
        private void OnGuildFlagShipHangarItemClick(GuildFlagShipHangarListItemUIController ctrl)
        {
            int index = ctrl.GetItemIndex();
            IGuildFlagShipHangarDataContainer shipHangar = m_flagShipHangarList[index];
            if (m_currFlagShipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId == shipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId)
            {
                // 如果是打开当前的机库
                PlayUIProcess(m_guildFlagShipHangarListUIController.ShowOrHideShipHangrListPanel(false, false, true), true,
                    (p, r) =>
                    {
                        CurrentIntent.TargetMode = ShipListOverviewMode;
                        StartUpdatePipeLine(CurrentIntent, false, false, true);
                    });
            }
            else
            {
                // 如果是已摧毁的机库界面
                if (shipHangar.GetReadOnlyBasicInfo().m_isDestroyed)
                {
                    GuildLostReportUITask.StartBuildingLostReportUITask(m_currIntent,
                        shipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId,
                        shipHangar.GetReadOnlyBasicInfo().m_buildingLevel,
                        (res) =>
                    {
                        // Only on a true result does this task pause, empty the background and
                        // find the report task so it can be told when the report closes.
                        if (res)
                        {
                            Pause();
                            m_bgTask.SetCurrSelectHangarShip(null,
                                shipHangar.GetReadOnlyBasicInfo().m_solarSystemId, false);
                            var task = UIManager.Instance.FindUITaskWithName(
                                GuildLostReportUITask.TaskName, true) as GuildLostReportUITask;
                            if (task != null)
                            {
                                task.EventOnBeforeReturnPreTask +=
                                    OnBackFromFlagShipHangarDestroyedPanel;
                            }
                        }
                    });
                }
                else
                {
                    // 如果是其他正常的机库状态
                    PlayUIProcess(m_guildFlagShipHangarListUIController.ShowOrHideShipHangrListPanel(false, false, true), true,
                                (p, r) =>
                                {
                                    ((UIIntentCustom)CurrentIntent).SetParam(ParamKeySolarSystemId, shipHangar.GetReadOnlyBasicInfo().m_solarSystemId);
                                    // The solar system parameter is written before the pipeline
                                    // runs, so UpdateDataCache resolves the new hangar, and the
                                    // full refresh resets the selection.
                                    SetPipeLineStateToRefreshAll();
                                    CurrentIntent.TargetMode = ShipListOverviewMode;
                                    StartUpdatePipeLine(CurrentIntent, false, false, true);
                                });
                }
            }
        }

        private void OnBackFromFlagShipHangarDestroyedPanel(GuildLostReportUITask task)
        {
            // Unsubscribes itself and flags a full refresh for the next pipeline run.
            task.EventOnBeforeReturnPreTask -= OnBackFromFlagShipHangarDestroyedPanel;
            // 从报告界面返回没有resume，所以这里需要重置BGTask
            UpdateHangarBGToCurrShip();
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshAllShipHangar);
        }
        #endregion GuildFlagShipHangarList

        /// <summary>
        /// Mask ids set by handlers before StartUpdatePipeLine and read by the data cache, resource
        /// and view overrides during that run.
        /// </summary>
        private enum PipeLineStateMaskType
        {
            IsNeedLoadDynamicRes,// 数据改变了，是否需要重新加载资源

            IsOnlyShowTipWnd,// 只刷新提示窗口
            IsEditTheSameSlot,// 是否为用户重复打开同一界面

            IsRefreshShipHangar,// 是否需要刷新机库窗口
            IsRefreshAllShipHangar,// 是否需要刷新机库窗口中的所有数据，比如机库列表
            IsRefreshSingleShip,// 是否需要刷新机库窗口中的单个船只，比如安装武器、安装插件等操作， 不包括安装军旗

            IsUpdateShipListItemSelected,// 是否需要刷新当前选择的机库中的船只列表中被选择的Item
            IsResetSelectHangarShipIndex,// 是否需要重置选择的机库中船只列表中被选择的Item
            IsUpdateShipInfoPanel,// 是否需要刷新机库窗口中部的船只信息面板（图片取决于缓存）
            IsUpdateShipDetailInfoPanel,// 是否需要刷新机库窗口中部的详细信息面板（包括船只成长等级：军旗、船员、攻击难度系数等数据，为实时数据）
            IsUpdateWeaponEquipSlotPanel,// 是否需要刷新机库窗口中武器槽界面
            ChangeLowSlotAssemblyPanelState,// 是否需要改变底部槽位窗口的显示与隐藏状态
            IsShowShipRenamePanel,// 是否显示船只重命名界面
            IsShowShipPackPanel,// 是否显示船只打包界面
        }

        /// <summary>
        /// Chosen popup for UpdateTipWndState; WeaponEquipInfoTipWnd is the slot popup opened by
        /// OnEditSlotGroup.
        /// </summary>
        private enum TipWndType
        {
            NoTipWnd,// 不显示提示窗口
            SuperWeaponTipWnd,// 显示超级武器使用界面提示窗口
            TacticalEquipTipWnd,// 显示战术装备提示窗口
            WeaponEquipInfoTipWnd,
        }

        /// <summary>
        /// After a successful strike this task pauses; after a failed one it resumes.
        /// </summary>
        public void OnStrikeEnd(bool success)
        {
            if (success)
            {
                Pause();
            }
            else
            {
                Resume();
            }
        }

        /// <summary>
        /// Nothing needs to happen here before the space station task starts.
        /// </summary>
        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
        }

        /// <summary>
        /// Pauses before the strike ship choice and passes the current intent back with false.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
            Pause();
            if (onEnd != null)
            {
                onEnd.Invoke(CurrentIntent, false);
            }
        }

    }
}
