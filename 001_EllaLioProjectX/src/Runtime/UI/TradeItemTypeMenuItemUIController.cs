/*
 * Controls one category header in the trade menu. It shows the type name and an optional icon from
 * TradeItemTypeMenuItemData and switches its look through a UI state controller. Its button
 * forwards clicks to the base menu item click, except for the Estimate and Mould types, whose
 * clicks are dropped here.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TradeItemTypeMenuItemUIController : CommonMenuItemUIController
    {
        [AutoBind("./CategoryTitle/Text")] private Text TypeNameText;
        /// <summary>
        /// The button and the state controller are both bound to the CategoryTitle object.
        /// </summary>
        [AutoBind("./CategoryTitle")] private Button NormalItemTypeButton;
        [AutoBind("./CategoryTitle")] public CommonUIStateController ButtonStateCtrl;
        [AutoBind("./CategoryTitle/IconImage")] private Image IconImage;

        public TradeItemTypeMenuItemData GetItemData()
        {
            return this.MenuItemData as TradeItemTypeMenuItemData;
        }

        /// <summary>
        /// The root controller passes state names such as "Normal" or "Choose" here.
        /// </summary>
        public void SetTypeItemState(string state)
        {
            this.ButtonStateCtrl.SetToUIStateExtra(state, false, true);
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Hooked once binding is complete, so NormalItemTypeButton is already set.
            this.NormalItemTypeButton.onClick.AddListener(this.OnButtonClick);
        }
        protected void OnButtonClick()
        {
            // A null MenuItemData casts to null, which skips the type checks so the click is still
            // forwarded.
            var itemdata = (TradeItemTypeMenuItemData)this.MenuItemData;

            if (itemdata != null)
            {
                // Estimate and Mould headers return early and never call base.OnMenuItemClick.
                if (itemdata.m_typeId == (int)TradeItemTagType.Estimate)
                {
                    return;
                }

                if (itemdata.m_typeId == (int)TradeItemTagType.Mould)
                {
                    return;
                }
            }

            base.OnMenuItemClick();
        }

        protected override void OnMenuItemFill(object data, Dictionary<string, UnityEngine.Object> assetDict)
        {
            base.OnMenuItemFill(data, assetDict);
            var itemdata =  (TradeItemTypeMenuItemData)data;

            this.TypeNameText.text = itemdata.m_str;



            // The icon is only replaced when a path is set. Otherwise the image is cleared and
            // hidden.
            if (!string.IsNullOrEmpty(itemdata.m_iconResPath))
            {
                // The data's relative icon path is joined with the fixed Common folder, and the
                // sprite is looked up in the asset dictionary passed in with the fill.
                string fullPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", itemdata.m_iconResPath);
                this.IconImage.sprite = CommonUIUtil.GetSpriteFromCache(assetDict, fullPath, true);
                this.IconImage.enabled = true;
            }
            else
            {
                this.IconImage.sprite = null;
                this.IconImage.enabled = false;
            }
        }
        protected override void OnFreeToUnusedPool()
        {
            base.OnFreeToUnusedPool();
        }
    }
}
