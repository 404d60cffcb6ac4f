/*
 * Drives an ammo reload panel with three ammo slot views and one item info popup. When its fields
 * are bound, it builds the slot views and the popup and wires their buttons. Its host then fills
 * the slots from a ship's high slot groups, shows or hides the panel and popup through UI
 * processes, and reads back the wanted ammo counts. Button clicks become events that carry a slot
 * index or the selected item. `UpdateItemSimpleInfo` sets the selected index and item, the change
 * and share handlers read them, and hiding the popup clears the item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The slot list is empty until OnBindFiledsCompleted runs, so every update or query that
    /// indexes a slot needs binding to have finished first.
    /// </summary>
    public class HangarShipAmmoReloadUIController : UIControllerBase
    {
        /// <summary>
        /// Carries the ItemIndex of the clicked slot, which is 0, 1 or 2.
        /// </summary>
        public event Action<int> EventOnAmmoReloadSlotItemClick;

        public event Action<int> EventOnAmmoReloadSingleSlotRefillButtonClick;

        public event Action<int> EventOnAmmoChangeButtonClick;

        /// <summary>
        /// Forwards the item controller's change event, passing the current count first and the
        /// slot index second.
        /// </summary>
        public event Action<int, int> EventOnAmmoCountChanged;

        public event Action EventOnAmmoDetailButtonClick;

        /// <summary>
        /// Passes m_currSelectItem, which is null once the info popup has been hidden through
        /// CreateItemSimpleInfoWndWindowProcess.
        /// </summary>
        public event Action<ILBStoreItemClient> EventOnAmmoShareButtonClick;

        private const string AddAmmoAssetName = "AmmoReloadItemUIPrefab";
        private const string ItemSimpleInfoAssetName = "ItemSimpleInfoUIPrefab";

        private bool m_isShow;

        protected static string PanelState_Open = "PanelOpen";
        protected static string PanelState_Close = "PanelClose";

        /// <summary>
        /// Fixes how many slot views are built, so every slot index passed to the public methods
        /// must be below this count.
        /// </summary>
        private const int AddAmmoMaxCount = 3;

        /// <summary>
        /// A view's position in this list equals its ItemIndex, so a slot index selects its view
        /// directly.
        /// </summary>
        List<HangarShipAmmoReloadItemUIController> m_ammoReloadItemCtrls = new List<HangarShipAmmoReloadItemUIController>();

        private ItemSimpleInfoUIController m_itemSimpleInfoUICtrl;
        private ILBStoreItemClient m_currSelectItem;
        /// <summary>
        /// Set only by UpdateItemSimpleInfo and reported by the change button; it stays 0 until the
        /// first selection.
        /// </summary>
        private int m_currSelectIndex;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./AmmoReloadPanel/AmmoReloadItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform AmmoReloadGroup;
        [AutoBind("./AmmoReloadPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;
        [AutoBind("./AmmoReloadPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        [AutoBind("./AmmoReloadPanel/ConfirmButton/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuyPriceText;

        [AutoBind("./AmmoReloadPanel/ItemSimpleInfoUIDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ItemSimpleInfoUIDummy;
        [AutoBind("./AmmoReloadPanel/BGImages", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemSimpleInfoBackGroundButton;
        [AutoBind("./AmmoReloadPanel/AutoRefillAllButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AutoRefillAllButton;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            var ammoItemAsset = GetAssetInContainer(AddAmmoAssetName) as GameObject;
            // Each view is parented with worldPositionStays false, so it keeps the prefab's local
            // layout inside the group. Controllers are created on the instance before GetComponent
            // looks one up.
            for (int i = 0; i < AddAmmoMaxCount; i++)
            {
                var go = GameObject.Instantiate(ammoItemAsset);
                go.transform.SetParent(AmmoReloadGroup, false);
                PrefabControllerCreater.CreateAllControllers(go);

                var ctrl = go.GetComponent<HangarShipAmmoReloadItemUIController>();
                m_ammoReloadItemCtrls.Add(ctrl);

                // The slot body and its ammo icon share one click handler, while AddButton goes to
                // the single-slot refill handler.
                ctrl.SetButtonClickListener("AmmoReloadItemButton", OnAmmoReloadSlotItemClick);
                ctrl.SetButtonClickListener("AmmoItemButton", OnAmmoReloadSlotItemClick);
                ctrl.SetButtonClickListener("AddButton", OnAmmoReloadSingleSlotRefillButtonClick);
                ctrl.ItemIndex = i;
                ctrl.EventOnAmmoCountChange += OnAmmoCountChange;
            }

            var itemSimpleInfoAsset = GetAssetInContainer(ItemSimpleInfoAssetName) as GameObject;
            GameObject itemSimpleInfoGo = GameObject.Instantiate(itemSimpleInfoAsset);
            itemSimpleInfoGo.transform.SetParent(ItemSimpleInfoUIDummy, false);
            PrefabControllerCreater.CreateAllControllers(itemSimpleInfoGo);

            m_itemSimpleInfoUICtrl = itemSimpleInfoGo.GetComponent<ItemSimpleInfoUIController>();
            m_itemSimpleInfoUICtrl.SetBtnMode4UIMode(ItemSimpleInfoUIController.ItemInfoUIMode.DetailAndChange);
            m_itemSimpleInfoUICtrl.SetButtonClickListener("ChangeButton", OnAmmoChangeButtonClick);
            m_itemSimpleInfoUICtrl.SetButtonClickListener("DetailButton", OnAmmoDetailButtonClick);
            m_itemSimpleInfoUICtrl.SetButtonClickListener("ShareButton", OnAmmoShareButtonClick);
            // The popup starts inactive, and CreateItemSimpleInfoWndWindowProcess checks that
            // state to decide whether a close is needed.
            itemSimpleInfoGo.SetActive(false);

            gameObject.SetActive(false);
        }

        /// <summary>
        /// Loops over the equip's high slot group count, not over the view count. Slots past that
        /// count keep their old content. Missing or short lists give 0, e.g. reload list {5} with
        /// two groups gives slot 0 the value 5 and slot 1 the value 0.
        /// </summary>
        public void UpdateAmmoReload(ILBStaticPlayerShip staticShip, List<int> ammoReloadNumberList, List<int> ammoTotalNumberList, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            var equip = staticShip.GetLBWeaponEquip();
            for (int i = 0; i < equip.GetHighSlotGroupCount(); i++)
            {
                m_ammoReloadItemCtrls[i].UpdateAmmoReloadItem(equip.GetHighSlotGroup(i), staticShip, GetAmmoReloadNumber(ammoReloadNumberList, i), GetAmmoTotalNumber(ammoTotalNumberList, i), dynamicResCacheDict);
            }
        }

        /// <summary>
        /// Takes one slot's counts directly, with no fallback, so slotIndex must be valid for both
        /// the view list and the equip.
        /// </summary>
        public void UpdateSingleleAmmoReload(ILBStaticPlayerShip staticShip, int slotIndex, int ammoReloadNumber, int ammoTotalNumber, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            var equip = staticShip.GetLBWeaponEquip();
            m_ammoReloadItemCtrls[slotIndex].UpdateAmmoReloadItem(equip.GetHighSlotGroup(slotIndex), staticShip, ammoReloadNumber, ammoTotalNumber, dynamicResCacheDict);
        }

        /// <summary>
        /// Stores the group index for the change button and builds a FakeLBStoreItem from the
        /// group's ammo type and config id. That item is shown in the popup and later passed to
        /// share.
        /// </summary>
        public void UpdateItemSimpleInfo(LBStaticWeaponEquipSlotGroup slotGroup, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_currSelectIndex = slotGroup.GetGroupIndex();
            m_currSelectItem = new FakeLBStoreItem(slotGroup.GetAmmoType(), slotGroup.GetAmmoConfId());
            m_itemSimpleInfoUICtrl.UpdateItemInfo(m_currSelectItem, dynamicResCacheDict);
        }


        /// <summary>
        /// m_isShow records the requested state as soon as the process is created, before any
        /// transition plays, so IsShow reflects the last request.
        /// </summary>
        public UIProcess CreateAmmoRelodeWndWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            m_isShow = isShow;

            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                    new UIPlayingEffectInfo(m_stateCtrl, isShow ? PanelState_Open : PanelState_Close, immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// Inside the executor, onStart runs before the state change. onEnd runs before end(res),
        /// so the caller's callback finishes before the process reports completion.
        /// </summary>
        public UIProcess CreateAmmoRelodeCustomUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, Action onStart, Action onEnd, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            m_isShow = isShow;

            return UIProcessFactory.CreateExecutorProcess(mode,
                    new CustomUIProcess.UIProcessExecutor((end) =>
                    {
                        if (onStart != null)
                        {
                            onStart();
                        }

                        m_stateCtrl.SetToUIStateExtra(isShow ? PanelState_Open : PanelState_Close, immediateComplete, allowToRefreshSameState, (res) =>
                        {
                            if (onEnd != null)
                            {
                                onEnd();
                            }
                            if (end != null)
                            {
                                end(res);
                            }
                        });
                    })
                );
        }

        /// <summary>
        /// When hiding, the selection is cleared and a close child is added only if the popup is
        /// active, so an already hidden popup yields an empty process. Showing always adds an open
        /// child.
        /// </summary>
        public UIProcess CreateItemSimpleInfoWndWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(mode);

            if (!isShow)
            {
                m_currSelectItem = null;
                if (m_itemSimpleInfoUICtrl.gameObject.activeSelf)
                {
                    process.AddChild(m_itemSimpleInfoUICtrl.CreateSimpleInfoWindowProcess(false, immediateComplete, allowToRefreshSameState, UIProcess.ProcessExecMode.Parallel));
                }
            }
            else
            {
                process.AddChild(m_itemSimpleInfoUICtrl.CreateSimpleInfoWindowProcess(true, immediateComplete, allowToRefreshSameState, UIProcess.ProcessExecMode.Parallel));
            }

            return process;
        }

        public bool IsShow()
        {
            return m_isShow;
        }

        /// <summary>
        /// An index at or beyond the slot count is ignored rather than played.
        /// </summary>
        public void ShowAmmoEquipedEffect(int index)
        {
            if (index >= m_ammoReloadItemCtrls.Count)
            {
                return;
            }
            m_ammoReloadItemCtrls[index].ShowEquipedEffect();
        }

        /// <summary>
        /// Returns 0 for a null list or an index past its end, so callers may pass shorter lists
        /// than there are slots.
        /// </summary>
        private int GetAmmoReloadNumber(List<int> ammoReloadNumberList, int index)
        {
            if (ammoReloadNumberList == null || index >= ammoReloadNumberList.Count)
            {
                return 0;
            }
            return ammoReloadNumberList[index];
        }

        private int GetAmmoTotalNumber(List<int> ammoTotalNumberList, int index)
        {
            if (ammoTotalNumberList == null || index >= ammoTotalNumberList.Count)
            {
                return 0;
            }
            return ammoTotalNumberList[index];
        }

        /// <summary>
        /// Uses an `as` cast, so the result is null if the slot's AmmoItemDummy transform is not a
        /// RectTransform.
        /// </summary>
        public RectTransform GetAmmoIconRectBySlotIndex(int index)
        {
            return m_ammoReloadItemCtrls[index].AmmoItemDummy.transform as RectTransform;
        }

        /// <summary>
        /// Reads the slot number from the sender controller, because all three views share this
        /// handler.
        /// </summary>
        private void OnAmmoReloadSlotItemClick(UIControllerBase itemCtrl)
        {
            if (EventOnAmmoReloadSlotItemClick != null)
            {
                EventOnAmmoReloadSlotItemClick((itemCtrl as HangarShipAmmoReloadItemUIController).ItemIndex);
            }
        }

        private void OnAmmoReloadSingleSlotRefillButtonClick(UIControllerBase itemCtrl)
        {
            if (EventOnAmmoReloadSingleSlotRefillButtonClick != null)
            {
                EventOnAmmoReloadSingleSlotRefillButtonClick((itemCtrl as HangarShipAmmoReloadItemUIController).ItemIndex);
            }
        }

        /// <summary>
        /// Reports the index stored by UpdateItemSimpleInfo, since the popup button belongs to no
        /// slot.
        /// </summary>
        private void OnAmmoChangeButtonClick(UIControllerBase itemCtrl)
        {
            if (EventOnAmmoChangeButtonClick != null)
            {
                EventOnAmmoChangeButtonClick(m_currSelectIndex);
            }
        }

        private void OnAmmoDetailButtonClick(UIControllerBase itemCtrl)
        {
            if (EventOnAmmoDetailButtonClick != null)
            {
                EventOnAmmoDetailButtonClick();
            }
        }

        private void OnAmmoShareButtonClick(UIControllerBase itemCtrl)
        {
            if (EventOnAmmoShareButtonClick != null)
            {
                EventOnAmmoShareButtonClick(m_currSelectItem);
            }
        }

        /// <summary>
        /// Gives one entry per slot view in slot order: WantedAmmoNumber where ChangeValue is
        /// nonzero, otherwise -1. For example, if only slot 1 changes to 40, the result is {-1, 40,
        /// -1} and ammoCountChanged is true.
        /// </summary>
        public List<int> GetAmmoCountChangeList(out bool ammoCountChanged)
        {
            List<int> ammoCountChangeList = new List<int>();

            ammoCountChanged = false;
            foreach (var ctrl in m_ammoReloadItemCtrls)
            {
                if (ctrl.ChangeValue() != 0)
                {
                    ammoCountChanged = true;
                    ammoCountChangeList.Add(ctrl.WantedAmmoNumber);
                }
                else
                {
                    ammoCountChangeList.Add(-1);
                }
            }
            return ammoCountChangeList;
        }
            
        public RectTransform GetAmmoChangeButtonRect()
        {
            return m_itemSimpleInfoUICtrl.ChangeButton.transform as RectTransform;
        }

        private void OnAmmoCountChange(int currAmmoCount, int ammoIndex)
        {
            if (EventOnAmmoCountChanged != null)
            {
                EventOnAmmoCountChanged(currAmmoCount, ammoIndex);
            }
        }

        /// <summary>
        /// Entries map to slots by position, and negative entries leave that slot's depot count
        /// unchanged. The list must therefore not be longer than the slot count.
        /// </summary>
        public void SetDepotCount(List<int> depotCount)
        {
            for (int i = 0; i < depotCount.Count; i++)
            {
                if (depotCount[i] >= 0)
                {
                    m_ammoReloadItemCtrls[i].SetDepotCount(depotCount[i]);
                }
            }
        }

        /// <summary>
        /// Exposes the same field that UpdateItemSimpleInfo fills and closing the popup clears.
        /// </summary>
        public ILBStoreItemClient CurrSelectItem
        {
            get
            {
                return m_currSelectItem;
            }
            set
            {
                m_currSelectItem = value;
            }
        }
    }
}
