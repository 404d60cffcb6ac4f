/*
 * Builds the drop-box item view. Once the auto-bound fields are filled, it instantiates the item
 * list prefab and the simple-info prefab from its asset container and places each under its dummy
 * anchor. It keeps both controllers in public fields for the owning task to use. The task then
 * sets the title text and asks ShowOrHideUI for a process that plays the panel's open or close
 * state.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DropBoxItemStoreUIController : UIControllerBase
    {
        #region 动画状态相关定义
        /// <summary>
        /// ShowOrHideUI passes one of these names to ItemStorePanelStateCtrl: true selects
        /// OpenPanel and false selects ClosePanel.
        /// </summary>
        private const string OpenPanel = "PanelOpen";
        private const string ClosePanel = "PanelClose";
        #endregion

        /// <summary>
        /// These are filled in OnBindFiledsCompleted from the instantiated prefabs, not by
        /// AutoBind, and the task reads them directly.
        /// </summary>
        public ItemStoreListUIController m_itemStoreListUICtrl;
        public ItemSimpleInfoUIController m_itemSimpleInfoUICtrl;

        [AutoBind("./ItemStorePanel/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemStoreNameText;

        [AutoBind("./ItemStorePanel/ItemStoreListUIPrefabDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemStoreListPanelDummy;
        [AutoBind("./ItemSimpleInfoUIPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoUIPanelDummy;

        [AutoBind("./ItemStorePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemStorePanelStateCtrl;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackGroundButton;


        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // SetParent with worldPositionStays false makes the panel take the dummy's local
            // layout. GetComponent only runs after CreateAllControllers has been called on the new
            // object.
            var itemStoreResPrefabGo = GetAssetInContainer<GameObject>("ItemStoreListUIPrefab");
            var itemStorePanelGo = GameObject.Instantiate<GameObject>(itemStoreResPrefabGo);
            itemStorePanelGo.transform.SetParent(ItemStoreListPanelDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(itemStorePanelGo);
            m_itemStoreListUICtrl = itemStorePanelGo.GetComponent<ItemStoreListUIController>();
            // The list pool is created with a size of 24.
            m_itemStoreListUICtrl.CreateItemListPool(24);
            // The size description is optional. If the dummy has no ItemStoreListSizeDesc,
            // InitItemListSize is skipped.
            var itemStoreListSizeDesc = ItemStoreListPanelDummy.GetComponent<ItemStoreListSizeDesc>();
            if (itemStoreListSizeDesc != null)
            {
                m_itemStoreListUICtrl.InitItemListSize(itemStoreListSizeDesc);
            }
            var itemSimpleInfoResPrefabGo = GetAssetInContainer<GameObject>("ItemSimpleInfoUIPrefab");
            var itemSimpleInfoPanelGo = GameObject.Instantiate<GameObject>(itemSimpleInfoResPrefabGo);
            itemSimpleInfoPanelGo.transform.SetParent(ItemSimpleInfoUIPanelDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(itemSimpleInfoPanelGo);
            m_itemSimpleInfoUICtrl = itemSimpleInfoPanelGo.GetComponent<ItemSimpleInfoUIController>();
        }

        public void SetDropBoxItemStoreTitleName(string name)
        {
            ItemStoreNameText.text = name;
        }

        /// <summary>
        /// The process is returned without being played, and the caller runs it through
        /// PlayUIProcess. It holds a single effect in Serial mode.
        /// </summary>
        public CommonUIStateEffectProcess ShowOrHideUI(bool isShow)
        {
            var uiState = new UIPlayingEffectInfo(ItemStorePanelStateCtrl, isShow ? OpenPanel : ClosePanel, false, false);

            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, uiState);
        }
    }
}
