/*
 * Builds and drives a chip selection panel. Once fields are bound, it instantiates one store-list
 * prefab and two copies of a chip info prefab under their bound roots, and keeps their
 * controllers. Callers then use the setters to toggle the arrow, empty tip and background button
 * and to set the title, and get show or close animations for the store panel as UIProcess objects.
 * Both close buttons route to one handler that raises EventOnCloseButtonClick. Clear uses the
 * store list controller created during binding, so it assumes binding has completed.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterChipSetUIController : UIControllerBase
    {
        [AutoBind("./Margin", AutoBindAttribute.InitState.NotInit, false)]
        RectTransform m_marginTransform;
        [AutoBind("./Margin/ChipComparisonInfo/SelectedChipItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_selectedChipInfoRoot;
        [AutoBind("./Margin/ChipComparisonInfo/CurrChipItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_currChipInfoRoot;
        [AutoBind("./Margin/ChipStorePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_chipStorePanelStateController;
        [AutoBind("./Margin/ChipStorePanel/ItemStoreListUIPrefabDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemStoreListRoot;
        [AutoBind("./Margin/ChipStorePanel/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_titleText;
        [AutoBind("./Margin/ArrowLeft", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_arrowLeftObj;
        [AutoBind("./Margin/EmptyText", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_emptyText;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_backGroundButton;
        /// <summary>
        /// These three controllers are not AutoBind fields because they sit on prefab instances
        /// that only exist after OnBindFiledsCompleted creates them.
        /// </summary>
        public ItemStoreListUIController m_itemStoreListUICtrl;
        public CharacterChipInfoItemUIController m_selectedChipInfoCtrl;
        public CharacterChipInfoItemUIController m_currChipInfoCtrl;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            GameObject original = this.GetAssetInContainer<GameObject>("ItemStoreListUIPrefab");
            GameObject itemStoreListObj = UnityEngine.Object.Instantiate<GameObject>(original);
            // Passing false keeps the prefab's local layout relative to the dummy root instead of
            // preserving its world position.
            itemStoreListObj.transform.SetParent(this.m_itemStoreListRoot.transform, false);
            PrefabControllerCreater.CreateAllControllers(itemStoreListObj);
            this.m_itemStoreListUICtrl = itemStoreListObj.GetComponent<ItemStoreListUIController>();
            // 0x18 is 24 pooled list items.
            this.m_itemStoreListUICtrl.CreateItemListPool(0x18);
            // Hides the storage space, dropdown region and type toggles so the list shows only the
            // items.
            this.m_itemStoreListUICtrl.ShowStoreSpaceAndDropdownRegion(false, false, false, string.Empty);
            this.m_itemStoreListUICtrl.ShowItemTypeToggleGroup(false, false);
            // The size descriptor is optional; without it on the root, the list keeps whatever
            // sizing it had.
            ItemStoreListSizeDesc sizeDesc = this.m_itemStoreListRoot.GetComponent<ItemStoreListSizeDesc>();
            if (sizeDesc != null)
            {
                this.m_itemStoreListUICtrl.InitItemListSize(sizeDesc);
            }
            // The same prefab is instantiated twice, once for the selected chip and once for the
            // current chip, so they can be shown side by side.
            GameObject go = this.GetAssetInContainer<GameObject>("CharacterChipInfoItemUIPrefab");
            GameObject selectedChipInfoObj = UnityEngine.Object.Instantiate<GameObject>(go);
            selectedChipInfoObj.transform.SetParent(this.m_selectedChipInfoRoot.transform, false);
            GameObject currChipInfoObj = UnityEngine.Object.Instantiate<GameObject>(go);
            currChipInfoObj.transform.SetParent(this.m_currChipInfoRoot.transform, false);
            PrefabControllerCreater.CreateAllControllers(selectedChipInfoObj);
            PrefabControllerCreater.CreateAllControllers(currChipInfoObj);
            this.m_selectedChipInfoCtrl = selectedChipInfoObj.GetComponent<CharacterChipInfoItemUIController>();
            this.m_currChipInfoCtrl = currChipInfoObj.GetComponent<CharacterChipInfoItemUIController>();
            // Only the selected chip's info panel keeps a confirm button; the current chip is
            // shown for comparison only.
            this.m_currChipInfoCtrl.m_confirmButton.gameObject.SetActive(false);
            base.SetButtonClickListener("m_closeButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
            // Clicking the background behaves exactly like the close button.
            base.SetButtonClickListener("m_backGroundButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
            GraphicSettingHelper.MarginAdjustHorizontal(this.m_marginTransform);
        }

        public void SetArrowActive(bool isActive)
        {
            this.m_arrowLeftObj.SetActive(isActive);
        }

        public void SetEmptyChipTipState(bool isShow)
        {
            this.m_emptyText.SetActive(isShow);
        }

        public void SetBackGroundButtonActive(bool isActive)
        {
            this.m_backGroundButton.gameObject.SetActive(isActive);
        }

        public void SetChipItemStoreTitle(string titleStr)
        {
            this.m_titleText.text = titleStr;
        }

        /// <summary>
        /// isShow true plays the "Show" state, false plays "Close"; the single effect is wrapped in
        /// a process run in the given mode, Parallel by default.
        /// </summary>
        public UIProcess CreatStorePanelAnimtionProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            UIPlayingEffectInfo item = new UIPlayingEffectInfo(this.m_chipStorePanelStateController, !isShow ? "Close" : "Show", immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, new UIPlayingEffectInfo[] { item });
        }

        public override void Clear()
        {
            // Drops all subscribers before clearing so a reused controller does not call stale
            // handlers.
            this.EventOnCloseButtonClick = null;
            this.m_itemStoreListUICtrl.Clear();
            base.Clear();
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            // The event is null when nobody has subscribed, so clicks are ignored in that case.
            if (this.EventOnCloseButtonClick != null)
            {
                this.EventOnCloseButtonClick();
            }
        }

        public event Action EventOnCloseButtonClick;
    }
}
