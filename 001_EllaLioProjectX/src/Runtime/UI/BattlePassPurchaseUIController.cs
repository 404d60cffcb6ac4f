/*
 * Binds the purchase prefab's price labels, buttons and button-state groups by path. UpdateView
 * writes both configured prices and sets each button group to the "Normal" or "Black" state
 * depending on whether the real-money balance covers that price. The owning task attaches click
 * handlers to the three ButtonEx fields by name.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class BattlePassPurchaseUIController : UIControllerBase
    {
        /// <summary>
        /// AutoBind paths are relative to the controller root. The GiftGroup fields belong to the
        /// standard upgrade, and the BindingGiftGroup fields to the package upgrade.
        /// </summary>
        [AutoBind("./GiftGroup/ConfirmButtonGroup")]
        public CommonUIStateController GitButtonState;
        [AutoBind("./GiftGroup/ConfirmButtonGroup/ConfirmButton")]
        public ButtonEx ConfirmButton;
        [AutoBind("./GiftGroup/ConfirmButtonGroup/ConfirmButton/CostText")]
        public Text CostText;

        [AutoBind("./BindingGiftGroup/ConfirmButtonGroup/ConfirmButton")]
        public ButtonEx BindConfirmButton;
        [AutoBind("./BindingGiftGroup/ConfirmButtonGroup/ConfirmButton/CostText")]
        public Text BindCostText;
        [AutoBind("./BindingGiftGroup/ConfirmButtonGroup")]
        public CommonUIStateController BindGitButtonState;

        [AutoBind("./BlackButton")]
        public ButtonEx BlackButton;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

        }

        public void UpdateView()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var haveRMB = playerCtx.GetLBCharacter().GetCurrencyByType(CurrencyType.CurrencyType_RealMoney);
            var cost = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_BattlePassUpgradePrice).Value;
            CostText.text = cost.ToString();
            // For example, with a balance of 100 and a cost of 120, the button group switches to
            // "Black"; with a balance of 120 it switches to "Normal".
            GitButtonState.SetToUIStateExtra(haveRMB >= (ulong)cost ? "Normal" : "Black");

            // The cost variable is reused for the package price, and the same balance is compared
            // against it.
            cost = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_BattlePassUpgradePackagePrice).Value;
            BindCostText.text = cost.ToString();
            BindGitButtonState.SetToUIStateExtra(haveRMB >= (ulong)cost ? "Normal" : "Black");

        }

    }
}
