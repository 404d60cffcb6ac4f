/*
 * Displays one ship type as a selectable menu entry. When the menu fills it, the data object is
 * cast to ShipType, which gives a localized name and an icon sprite looked up in the supplied
 * asset dictionary. Clicks on the button go to the base menu-item click handling. The base expand
 * flag decides which visual state the button shows.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipTemplateShipTypeMenuItemUIController : CommonMenuItemUIController
    { 
        [AutoBind("./ShipTypeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipTypeButton;

        [AutoBind("./ShipTypeButton/ShipTypeIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShipTypeImage;

        [AutoBind("./ShipTypeButton/TypeName", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipTypeNameText;

        [AutoBind("./ShipTypeButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ButtonStateCtrl;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Registered once after field binding, and filling does not add listeners, so
            // refilling a reused item does not stack handlers.
            ShipTypeButton.onClick.AddListener(OnButtonClick);
        }

        protected void OnButtonClick()
        {
            OnMenuItemClick();
        }

        protected override void OnMenuItemFill(object data, Dictionary<string, UnityEngine.Object> assetDict)
        {
            base.OnMenuItemFill(data, assetDict);
            // The data must be a ShipType; any other object makes this cast throw.
            ShipType shipTye = (ShipType)data;
            ShipTypeNameText.text = StoreItemUIHelper.GetShipTypeName(shipTye);
            string iconRes = ClientStoreItemBaseHelper.GetShipTypeIconByShipType(shipTye);
            Sprite sprite = CommonUIUtil.GetSpriteFromCache(assetDict, iconRes);
            ShipTypeImage.sprite = sprite;
        }

        protected override void SwitchMenuItemExpandImp()
        {
            // Expanded maps to the Select state and collapsed to UnSelect; both strings name
            // states on the button's state controller.
            if (m_isExpand)
            {
                ButtonStateCtrl.SetToUIStateExtra("Select");
            }
            else
            {
                ButtonStateCtrl.SetToUIStateExtra("UnSelect");
            }
        }

        protected override void OnFreeToUnusedPool()
        {
            base.OnFreeToUnusedPool();
        }
    }
}
