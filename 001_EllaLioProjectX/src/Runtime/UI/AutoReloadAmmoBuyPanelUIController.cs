/*
 * Builds and drives a three-slot ammo purchase panel. Once fields are bound, each slot's root,
 * icon anchor and name label are gathered into an AmmoSlotInfo entry, an item icon prefab is
 * created under every anchor, and the panel is put into its closed state. CreateBuyWindowProcess
 * records the requested visibility and returns a state-effect process that opens or closes the
 * panel. UpdateAmmoBuyPanel fills the slots from ammo data, shows the price and greys or enables
 * the confirm button. Icon clicks are turned back into a slot index and raised through
 * EventOnBuyPanelAmmoIconClick, so the slot list must be built before updates or clicks arrive.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AutoReloadAmmoBuyPanelUIController : UIControllerBase
    {
        /// <summary>
        /// State controller on the panel root, switched between the "PanelOpen" and "PanelClose"
        /// states.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buyPanelStateCtrl;

        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BuyPanelConfirmButton;

        [AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BuyPanelCancelButton;

        [AutoBind("./DetailPanel/ItemGroup/Slot1", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AmmoSlot1Root;

        [AutoBind("./DetailPanel/ItemGroup/Slot1/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform AmmoSlot1ItemDummy;

        [AutoBind("./DetailPanel/ItemGroup/Slot1/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoSlot1ItemNameText;

        [AutoBind("./DetailPanel/ItemGroup/Slot2", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AmmoSlot2Root;

        [AutoBind("./DetailPanel/ItemGroup/Slot2/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform AmmoSlot2ItemDummy;

        [AutoBind("./DetailPanel/ItemGroup/Slot2/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoSlot2ItemNameText;

        [AutoBind("./DetailPanel/ItemGroup/Slot3", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AmmoSlot3Root;

        [AutoBind("./DetailPanel/ItemGroup/Slot3/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform AmmoSlot3ItemDummy;

        [AutoBind("./DetailPanel/ItemGroup/Slot3/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoSlot3ItemNameText;

        /// <summary>
        /// The price label is the confirm button's own text child, so the price is shown on the
        /// button itself.
        /// </summary>
        [AutoBind("./DetailPanel/ConfirmButton/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuyPriceText;

        /// <summary>
        /// Same node as BuyPanelConfirmButton, bound a second time for its visual states ("Gray" /
        /// "Normal").
        /// </summary>
        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_confirmButtonStateCtrl;

        /// <summary>
        /// Per-slot UI references; m_itemCtrl stays null until the icon prefab is instantiated in
        /// OnBindFiledsCompleted.
        /// </summary>
        public class AmmoSlotInfo
        {
            public GameObject m_slotRoot;
            public Transform m_itemDummy;
            public CommonItemIconUIController m_itemCtrl;
            public Text m_itemName;
        }

        /// <summary>
        /// Kept in Slot1..Slot3 order; a position in this list is both the index of the matching
        /// ammoInfoList entry and the index reported by the click event.
        /// </summary>
        protected List<AmmoSlotInfo> m_ammoSlotInfoList = new List<AmmoSlotInfo>();

        /// <summary>
        /// Set when a show or hide process is created, not when its animation ends, so IsShow
        /// reports the requested state.
        /// </summary>
        private bool m_isShow;
        protected static string PanelState_Open = "PanelOpen";
        protected static string PanelState_Close = "PanelClose";
        private const string AmmoItemAssetName = "CommonItemUIPrefab";
        private const int AmmoSlotMaxCount = 3;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // One prefab from the controller's asset container serves as the template for every
            // slot's icon.
            var ammoItemAsset = GetAssetInContainer(AmmoItemAssetName) as GameObject;

            AmmoSlotInfo ammoSlotInfo;

            ammoSlotInfo = new AmmoSlotInfo();
            ammoSlotInfo.m_slotRoot = AmmoSlot1Root;
            ammoSlotInfo.m_itemDummy = AmmoSlot1ItemDummy;
            ammoSlotInfo.m_itemName = AmmoSlot1ItemNameText;
            m_ammoSlotInfoList.Add(ammoSlotInfo);

            ammoSlotInfo = new AmmoSlotInfo();
            ammoSlotInfo.m_slotRoot = AmmoSlot2Root;
            ammoSlotInfo.m_itemDummy = AmmoSlot2ItemDummy;
            ammoSlotInfo.m_itemName = AmmoSlot2ItemNameText;
            m_ammoSlotInfoList.Add(ammoSlotInfo);

            ammoSlotInfo = new AmmoSlotInfo();
            ammoSlotInfo.m_slotRoot = AmmoSlot3Root;
            ammoSlotInfo.m_itemDummy = AmmoSlot3ItemDummy;
            ammoSlotInfo.m_itemName = AmmoSlot3ItemNameText;
            m_ammoSlotInfoList.Add(ammoSlotInfo);

            foreach (var ammoSlot in m_ammoSlotInfoList)
            {
                // Each slot gets its own instance, and its controllers are created before the icon
                // controller is looked up on it.
                var itemInst = GameObject.Instantiate(ammoItemAsset);
                PrefabControllerCreater.CreateAllControllers(itemInst);
                // worldPositionStays false keeps the prefab's local layout relative to the anchor
                // instead of its world placement.
                itemInst.transform.SetParent(ammoSlot.m_itemDummy, false);

                ammoSlot.m_itemCtrl = itemInst.GetComponent<CommonItemIconUIController>();
                ammoSlot.m_itemCtrl.Init(true);
                // All three icons share one handler, which finds the slot by comparing controller
                // references.
                ammoSlot.m_itemCtrl.RegisterItemClickEvent(OnBuyPanelAmmoIconClick);
            }

            // The panel starts closed, matching m_isShow's default of false.
            m_buyPanelStateCtrl.SetToUIStateExtra("PanelClose", true, true);
        }

        public bool IsShow()
        {
            return m_isShow;
        }

        public UIProcess CreateBuyWindowProcess(
            bool isShow, bool immediateComplete = false, bool allowToRefreshSameState = true,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            m_isShow = isShow;
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo[]
                {
                    new UIPlayingEffectInfo(m_buyPanelStateCtrl, isShow ? "PanelOpen" : "PanelClose",
                        immediateComplete, allowToRefreshSameState),
                });
        }

        /// <summary>
        /// ammoInfoList holds an entry per high slot of the ship; a slot past its end (a ship with
        /// fewer high slots), a null entry or config id 0 hides that slot.
        /// </summary>
        public void UpdateAmmoBuyPanel(ILBStaticPlayerShip staticShip,
            List<AmmoInfo> ammoInfoList, long buyPrice, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // Loops over the slots rather than the ammo list, so entries beyond the third are
            // ignored. Example: two entries fill slots 0 and 1, and slot 2 is hidden because index
            // 2 is past the list's end.
            for (var i = 0; i < m_ammoSlotInfoList.Count; i++)
            {
                var ammoSlot = m_ammoSlotInfoList[i];
                var ammoInfo = i < ammoInfoList.Count ? ammoInfoList[i] : null;
                if (ammoInfo == null || ammoInfo.m_ammoConfigId == 0)
                {
                    ammoSlot.m_slotRoot.SetActive(false);
                }
                else
                {
                    ammoSlot.m_slotRoot.SetActive(true);

                    var ammoConfigId = ammoInfo.m_ammoConfigId;
                    var ammoType = ammoInfo.m_ammoType;
                    // The config is looked up by type and id and feeds both the localized name and
                    // the icon.
                    var ammoConfig = ClientStoreItemBaseHelper.GetItemConfigData(ammoType, ammoConfigId);

                    ammoSlot.m_itemName.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                        ClientStoreItemBaseHelper.GetItemNameStringKey(ammoType, ammoConfig));

                    // The ammo count is passed through to the icon controller together with the
                    // shared dynamic resource cache.
                    CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(ammoType, ammoConfig
                        , false
                        , false
                        , ammoSlot.m_itemCtrl, dynamicResCacheDict
                        , ammoInfo.m_ammoCount
                        , false);
                }
            }

            BuyPriceText.text = buyPrice.ToString();
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Without a ProjectXPlayerContext the confirm button keeps whatever state it had
            // before.
            if (pc != null)
            {
                // The button turns "Gray" when the character is not staying with the mother ship
                // or when bind money is below the price. Example: bind money 100 and price 150
                // give 100 < 150, so it is "Gray" even while staying with the ship.
                var isEnoughtBindMoney = !pc.GetLBCharacter().IsStayWithMotherShip();
                var hasEnoughBindMoney = (pc.GetLBCharacter().GetBindMoney() < (ulong)buyPrice);
                m_confirmButtonStateCtrl.SetToUIStateExtra( isEnoughtBindMoney || hasEnoughBindMoney ? "Gray" : "Normal", false, true);
            }
        }

        /// <summary>
        /// Recovers which slot raised the click. idx counts slots until the matching controller;
        /// with no match it ends at the list count, 3.
        /// </summary>
        private void OnBuyPanelAmmoIconClick(UIControllerBase itemCtrl)
        {
            var idx = 0;
            foreach (var slot in m_ammoSlotInfoList)
            {
                if (itemCtrl == slot.m_itemCtrl)
                {
                    break;
                }

                ++idx;
            }

            // Raised only when a listener is subscribed.
            if (EventOnBuyPanelAmmoIconClick != null)
            {
                EventOnBuyPanelAmmoIconClick(idx);
            }
        }

        public event Action<int> EventOnBuyPanelAmmoIconClick;
    }
}
