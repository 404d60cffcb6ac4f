/*
 * Builds a hangar item-transfer screen from two copies of one item-list prefab and one item-info
 * prefab, each placed under a dummy anchor found through an AutoBind path. All construction
 * happens in OnBindFiledsCompleted: the prefabs are instantiated, parented and given their
 * controllers, and then each list is configured. The other methods show or hide the error banners,
 * the unload-all button and a direction arrow. They also build a show or close effect process that
 * plays a named state on the root state controller.
 */
#region Using Directives

using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UIProcess = EllaLio.ZendaNex.Runtime.UI.UIProcess;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityObject = UnityEngine.Object;

#endregion

namespace EllaLio.ProjectX.Runtime.UI {
    public class ShipHangarItemStoreUIController : UIControllerBase {
        /// <summary>
        /// Looked up by name in the asset container during binding, so these strings must match
        /// container entries.
        /// </summary>
        string m_itemStoreListUIPrefabAssetName = "ItemStoreListUIPrefab";
        string m_itemSimpleInfoUIPrefabAssetName = "ItemSingleInfoUIPrefab";

        [AutoBind("./ItemStoreListPanel/ItemStoreListUIPrefabDummy")]
        public GameObject MotherShipItemStoreUIDummy;

        [AutoBind("./ShipItemStoreListPanel/ItemStoreListUIPrefabDummy")]
        public GameObject HangarShipItemStoreUIDummy;

        [AutoBind("./ItemSimpleInfoUIPrefabDummy")]
        public GameObject ItemSimpleInfoUIPrefabDummy;

        [AutoBind("./CloseButton")]
        public ButtonEx CloseButton;

        [AutoBind("./UnloadAllButton")]
        public ButtonEx UnloadAllButton;

        [AutoBind("./ItemStoreListPanel/ItemStoreListUIPrefabDummy/ErrorImage")]
        public GameObject MotherShipItemStoreErrorRoot;

        [AutoBind("./ItemStoreListPanel/ItemStoreListUIPrefabDummy/ErrorImage/ErrorText")]
        public Text MotherShipItemStoreErrorText;

        [AutoBind("./ShipItemStoreListPanel/ItemStoreListUIPrefabDummy/ErrorImage")]
        public GameObject ShipItemStoreErrorRoot;

        [AutoBind("./ShipItemStoreListPanel/ItemStoreListUIPrefabDummy/ErrorImage/ErrorText")]
        public Text ShipItemStoreErrorText;

        [AutoBind("./ArrowRight")]
        public GameObject ArrowRight;

        [AutoBind("./ArrowLeft")]
        public GameObject ArrowLeft;

        [AutoBind("./")]
        public CommonUIStateController m_stateCtrl;

        /// <summary>
        /// Assigned only in OnBindFiledsCompleted and null before it runs.
        /// </summary>
        public ItemStoreListUIController m_motherShipItemStoreUICtrl;
        public ItemStoreListUIController m_hangarShipItemStoreUICtrl;
        public ItemSimpleInfoUIController m_itemSimpleInfoUICtrl;

        protected override void OnBindFiledsCompleted() {
            // Set before calling the base so the value is already in place during the base binding
            // step.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            var itemStoreListUIPrefab = GetAssetInContainer(m_itemStoreListUIPrefabAssetName);
            var itemSimpleInfoUIPrefab = GetAssetInContainer(m_itemSimpleInfoUIPrefabAssetName);

            // If an asset is not a GameObject, the cast yields null and Instantiate fails, so both
            // assets must be GameObject prefabs.
            GameObject itemStoreListUIGo1 = UnityObject.Instantiate(itemStoreListUIPrefab as GameObject);
            GameObject itemStoreListUIGo2 = UnityObject.Instantiate(itemStoreListUIPrefab as GameObject);
            GameObject itemSimpleInfoUIGo = UnityObject.Instantiate(itemSimpleInfoUIPrefab as GameObject);

            // Passing false keeps each prefab's local layout relative to its dummy instead of
            // preserving its world position.
            itemStoreListUIGo1.transform.SetParent(MotherShipItemStoreUIDummy.transform, false);
            itemStoreListUIGo2.transform.SetParent(HangarShipItemStoreUIDummy.transform, false);
            itemSimpleInfoUIGo.transform.SetParent(ItemSimpleInfoUIPrefabDummy.transform, false);
            // The info panel starts hidden.
            itemSimpleInfoUIGo.SetActive(false);

            // Controllers are created before the GetComponent calls below, which read the
            // controllers off these same objects.
            PrefabControllerCreater.CreateAllControllers(itemStoreListUIGo1);
            PrefabControllerCreater.CreateAllControllers(itemStoreListUIGo2);
            PrefabControllerCreater.CreateAllControllers(itemSimpleInfoUIGo);

            m_motherShipItemStoreUICtrl = itemStoreListUIGo1.GetComponent<ItemStoreListUIController>();
            // Each list gets a pool of 24 entries, and its size comes from the
            // ItemStoreListSizeDesc on its own dummy, so the two panels can be sized differently.
            m_motherShipItemStoreUICtrl.CreateItemListPool(24);
            m_motherShipItemStoreUICtrl.InitItemListSize(
                MotherShipItemStoreUIDummy.GetComponent<ItemStoreListSizeDesc>());
            m_motherShipItemStoreUICtrl.ShowStoreSpaceAndDropdownRegion(
                true, true, false, string.Empty);
            m_motherShipItemStoreUICtrl.ShowItemTypeToggleGroup(true, false);

            m_hangarShipItemStoreUICtrl = itemStoreListUIGo2.GetComponent<ItemStoreListUIController>();
            m_hangarShipItemStoreUICtrl.CreateItemListPool(24);
            m_hangarShipItemStoreUICtrl.InitItemListSize(
                HangarShipItemStoreUIDummy.GetComponent<ItemStoreListSizeDesc>());
            m_hangarShipItemStoreUICtrl.ShowStoreSpaceAndDropdownRegion(
                true, true, false, string.Empty);
            // The hangar list differs from the mother-ship list only here: the first argument is
            // false rather than true.
            m_hangarShipItemStoreUICtrl.ShowItemTypeToggleGroup(false, false);

            m_itemSimpleInfoUICtrl = itemSimpleInfoUIGo.GetComponent<ItemSimpleInfoUIController>();
        }

        /// <summary>
        /// msg defaults to empty, so hiding with one argument also clears any earlier text.
        /// </summary>
        public void ShowMotherShipItemStoreErrorText(bool isshow, string msg = "") {
            MotherShipItemStoreErrorRoot.gameObject.SetActive(isshow);
            MotherShipItemStoreErrorText.text = msg;
        }

        public void ShowShipItemStoreErrorText(bool isshow, string msg = "") {
            ShipItemStoreErrorRoot.gameObject.SetActive(isshow);
            ShipItemStoreErrorText.text = msg;
        }

        public void ShowUnloadAllButton(bool isshow) {
            UnloadAllButton.gameObject.SetActive(isshow);
        }

        /// <summary>
        /// At most one arrow is active, and isleft is ignored when isshow is false. For example,
        /// (true, false) turns on the right arrow and turns off the left one.
        /// </summary>
        public void ShowMoveItemArrow(bool isshow, bool isleft) {
            if (isshow) {
                if (isleft) {
                    ArrowRight.SetActive(false);
                    ArrowLeft.SetActive(true);
                } else {
                    ArrowRight.SetActive(true);
                    ArrowLeft.SetActive(false);
                }
            } else {
                ArrowRight.SetActive(false);
                ArrowLeft.SetActive(false);
            }
        }

        /// <summary>
        /// Maps isShow to the state name "Show" or "Close" on m_stateCtrl and forwards the two
        /// flags unchanged, with Parallel as the default execution mode.
        /// </summary>
        public UIProcess CreateMainWindowProcess(
            bool isShow,
            bool immediateComplete,
            bool allowToRefreshSameState,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel) {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                mode,
                new UIPlayingEffectInfo(
                    m_stateCtrl,
                    isShow ? "Show" : "Close",
                    immediateComplete,
                    allowToRefreshSameState));
        }
    }
}
