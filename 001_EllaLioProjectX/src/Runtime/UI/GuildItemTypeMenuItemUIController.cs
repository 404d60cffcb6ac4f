/*
 * Represents one item-type entry in the guild menu tree: it shows the type name from a
 * GuildItemTypeMenuItemData and keeps its toggle in step with the selection flag. Turning the
 * toggle on reports a menu click; turning it off does nothing. Going back to the unused pool
 * clears both the toggle and the flag, so a reused item starts unselected.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildItemTypeMenuItemUIController : CommonMenuItemUIController
    {
        #region AutoBind Fields

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx GuildItemTypeMenuItemToggleEx;
        
        #endregion

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            GuildItemTypeMenuItemToggleEx.onValueChanged.AddListener(OnToggleClick);
        }

        private void OnToggleClick(bool isOn)
        {
            if (isOn)
            {
                OnMenuItemClick();
            }
        }

        protected override void OnSelectImp()
        {
            GuildItemTypeMenuItemToggleEx.isOn = m_isSelect;
        }

        /// <summary>
        /// The data must be a GuildItemTypeMenuItemData, otherwise the cast throws.
        /// </summary>
        protected override void OnMenuItemFill(object data, Dictionary<string, UnityEngine.Object> assetDict)
        {
            base.OnMenuItemFill(data, assetDict);
            NameText.text = ((GuildItemTypeMenuItemData)data).m_itemTypeName;
        }

        protected override void OnFreeToUnusedPool()
        {
            base.OnFreeToUnusedPool();
            // OnToggleClick ignores false, so clearing the toggle here never reports a menu click.
            GuildItemTypeMenuItemToggleEx.isOn = false;
            m_isSelect = false;
        }
    }
}
