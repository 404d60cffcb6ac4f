/*
 * Builds the guild storage window's open and close, and its empty hint, as UIProcess values rather
 * than switching state at once. GetMainUIProcess and GetEmptyUIProcess each wrap one Show or Close
 * change of a single state controller in a parallel state-effect process.
 * SetWalletMenuItemButtonSelect changes the wallet entry's look directly.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The guild storage window's frame: its open and close, the empty-storage hint, the back
    /// button and the wallet entry of the category list (selected while the wallet shows).
    /// </summary>
    public class GuildStoreUIController : UIControllerBase
    {
        /// <summary>
        /// These names must match states defined on the bound state controllers. The selected state
        /// here is "Select", not the "Choose" used by the category menu items.
        /// </summary>
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        private const string StateSelected = "Select";
        private const string StateNormal = "Normal";

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BackButton;
        [AutoBind("./GuildWarehouseItemCategoryToggleGroup/ShipWalletMenuItemButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ShipWalletMenuItemButton;
        /// <summary>
        /// The wallet entry's button and its state controller are bound from the same node, so its
        /// click and its selected look belong to one object.
        /// </summary>
        [AutoBind("./GuildWarehouseItemCategoryToggleGroup/ShipWalletMenuItemButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_walletMenuItemStateCtrl;
        [AutoBind("./EmptyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_emptyStateCtrl;

        public UIProcess GetMainUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            // The process is only built here. immediateComplete and allowToRefreshSameState pass
            // unchanged into the effect info.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_mainStateCtrl, isShow ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// The hint that the storage shows nothing, on while isEmpty.
        /// </summary>
        public UIProcess GetEmptyUIProcess(bool isEmpty, bool immediateComplete, bool allowToRefreshSameState)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_emptyStateCtrl, isEmpty ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        public void SetWalletMenuItemButtonSelect(bool isSelected)
        {
            m_walletMenuItemStateCtrl.SetToUIStateExtra(isSelected ? StateSelected : StateNormal, false, true);
        }
    }
}
