/*
 * Drives one category button in the resource shop. It remembers the category it stands for, takes
 * its label from that category's config entry, and raises EventOnButtonClick with the category
 * when pressed. Visual states go through CategoryStateCtrl, and the flag stored by SetEnable
 * decides whether SetSelect may change them.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using System;
    using UnityEngine.UI;

    public sealed class ResourceShopCategoryButtonUIController : UIControllerBase
    {
        private ResourceShopItemCategory m_category;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CategoryButton;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CategoryStateCtrl;
        [AutoBind("./Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text ButtonText;
        /// <summary>
        /// Starts true; once it is false, SetSelect leaves the current visual state alone.
        /// </summary>
        private bool m_isEnable = true;

        public event Action<ResourceShopItemCategory> EventOnButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The listener is registered only after binding completes, because CategoryButton is
            // filled in by AutoBind.
            base.SetButtonClickListener("CategoryButton", new Action<UIControllerBase>(this.OnButtonClick));
        }

        private void OnButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnButtonClick != null)
            {
                // Sends the stored category, so SetButtonCategory must run before clicks are
                // meaningful; until then the enum's default value is sent.
                this.EventOnButtonClick(this.m_category);
            }
        }

        public void SetButtonCategory(ResourceShopItemCategory category)
        {
            this.m_category = category;
            ConfigDataResourceShopItemCategoryInfo configDataResourceShopItemCategoryInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataResourceShopItemCategoryInfo((int) category);
            // A missing config entry leaves the label text as it was.
            if (configDataResourceShopItemCategoryInfo != null)
            {
                this.ButtonText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataResourceShopItemCategoryInfo.DescStrKey);
            }
        }

        public void SetSelect(bool select)
        {
            if (this.m_isEnable)
            {
                this.CategoryStateCtrl.SetToUIStateExtra(!select ? "Valid" : "Selected", false, true, null);
            }
        }

        public void SetEnable(bool enable)
        {
            this.m_isEnable = enable;
            // The state chosen here does not depend on the argument; enable only changes
            // m_isEnable, which gates later SetSelect calls.
            this.CategoryStateCtrl.SetToUIStateExtra("NotValid", false, true, null);
        }
    }
}
