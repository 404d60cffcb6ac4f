/*
 * A grid cell that clones an item icon from a template, shows it through named UI states and
 * reports clicks on itself to listeners. Init must run before UpdateViewOnItem, since Init creates
 * the icon controller that the update fills in. UpdateViewOnItem sets both the cell state and the
 * selection state. UpdateChooseState changes only the selection highlight, so a selection change
 * does not redraw the icon. A click raises EventOnItemClick with this controller, and the listener
 * reads ItemIndex to tell which cell was clicked.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using UnityEngine;
    using UnityEngine.Events;
    
    public sealed class DevelopmentSingleItemUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_itemStateCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_itemClickButton;
        [AutoBind("./ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_chooseStateCtrl;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemDummyTf;
        private const string ChooseStateShow = "Show";
        private const string ChooseStateClose = "Close";
        /// <summary>
        /// Stays null until Init runs, so calling UpdateViewOnItem with a non-null item before Init
        /// would fail here.
        /// </summary>
        private CommonItemIconUIController m_itemCtrl;
        
        public void Init(GameObject templateGo, Vector2Int itemIndex)
        {
            // The clone is parented under the dummy with worldPositionStays false, so it takes the
            // dummy's local position and scale.
            GameObject itemObj = UnityEngine.Object.Instantiate<GameObject>(templateGo, this.m_itemDummyTf, false);
            this.m_itemCtrl = itemObj.GetComponent<CommonItemIconUIController>();
            this.m_itemCtrl.Init(false);
            // The index is kept on the cell because the click event passes only the controller.
            this.ItemIndex = itemIndex;
        }
        
        public void UpdateViewOnItem(string stateName, string chooseStateName, FakeLBStoreItem fakeItem, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.m_itemStateCtrl.SetToUIStateExtra(stateName, true, true, null);
            this.m_chooseStateCtrl.SetToUIStateExtra(chooseStateName, true, true, null);
            // With a null item only the two states change, and the icon keeps whatever data it
            // showed before.
            if (fakeItem != null)
            {
                this.m_itemCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, fakeItem);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(fakeItem.GetItemType(), fakeItem.GetConfigInfo<object>(), false, false, this.m_itemCtrl, resDict, -1, false);
            }
        }
        
        public void UpdateChooseState(string chooseStateName)
        {
            this.m_chooseStateCtrl.SetToUIStateExtra(chooseStateName, true, true, null);
        }
        
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The listener is added only after field binding, because the button reference is
            // filled in by that binding.
            this.m_itemClickButton.onClick.AddListener(new UnityAction(this.OnItemClick));
        }
        
        private void OnItemClick()
        {
            // With no subscribers a click does nothing.
            if (this.EventOnItemClick != null)
            {
                this.EventOnItemClick(this);
            }
        }
        
        public Vector2Int ItemIndex { get; private set; }
        public event Action<UIControllerBase> EventOnItemClick;
    }
}
