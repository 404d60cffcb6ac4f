/*
 * Shows the player's balance of one currency with its icon and an add button. UpdateView reads the
 * amount from the player context and loads the icon sprite from a resource cache the caller
 * supplies. It also stores the currency type, so the add button raises EventOnAddCurrencyBtnClick
 * for whichever currency the last UpdateView call set.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine.UI;
using Object = UnityEngine.Object;



namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 首页货币组UIController
    /// </summary>
    public sealed class TitleMoneyGroupUIController : UIControllerBase
    {
        [AutoBind("./MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrencyNumberText;

        [AutoBind("./AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AddButton;

        [AutoBind("./MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CurrencyIconImage;
        
        /// <summary>
        /// Holds the enum's default value until UpdateView runs.
        /// </summary>
        private CurrencyType m_currencyType;
        public event Action<CurrencyType> EventOnAddCurrencyBtnClick;
        
        public void UpdateView(CurrencyType currencyType, Dictionary<string, UnityEngine.Object> dict)
        {
            m_currencyType = currencyType;
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ulong currencyNum = playerContext.GetLBCharacter().GetCurrencyByType(currencyType);
            // "N0" adds group separators and drops decimals; 1234567 becomes "1,234,567" in a
            // culture that uses commas.
            CurrencyNumberText.text = string.Format("{0:N0}", currencyNum);
            // The icon path is resolved by treating the currency type as a currency store item id.
            String path = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, (int)currencyType);
            CurrencyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(dict, path, true);
            
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The button is looked up by the name "AddButton", which matches the bound field's
            // path.
            SetButtonClickListener("AddButton", OnAddButtonClick);
        }

        /// <summary>
        /// The clicked controller argument is ignored; only the stored currency type is reported.
        /// </summary>
        private void OnAddButtonClick(UIControllerBase ctrl)
        {
            if (EventOnAddCurrencyBtnClick != null)
            {
                EventOnAddCurrencyBtnClick(m_currencyType);
            }
        }
    }
}
