/*
 * Runs a buy-or-sell confirmation window. After its fields are bound, OnBindFiledsCompleted hooks
 * the cancel and confirm buttons and hides the object. The owner then fills in the price with
 * SetMoneyInfo, chooses the mode with SetWindowState, and shows or hides the window through the
 * UIProcess returned by GreatNpcShopBuyItemConfirmWindowUIProcess. Button presses become the
 * parameterless EventOnCancelButtonClick and EventOnConfirmButtonClick, which carry no item or
 * amount, so a subscriber must keep its own context. Clear drops all subscribers of both events,
 * and each member first defers to its static DelegateBridge field when that is set.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common.Client;
    using IL;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using UnityEngine;
    using UnityEngine.UI;

    public class NpcShopBuyItemConfirmWndUIController : UIControllerBase
    {
        /// <summary>
        /// Bound to the window object itself; its Show and Close states are the ones
        /// GreatNpcShopBuyItemConfirmWindowUIProcess moves between.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        /// <summary>
        /// Bound to DetailPanel; holds the Buy and Sell states chosen by SetWindowState.
        /// </summary>
        [AutoBind("./DetailPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowStateCtrl;
        [AutoBind("./DetailPanel/PriceGroup/MoneyImage", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Image m_moneyIconImage;
        [AutoBind("./DetailPanel/PriceGroup/MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_moneyNumberText;
        [AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;
        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;
        /// <summary>
        /// Handler lists for the two button events; Clear sets both to null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action m_eventOnCancelButtonClick;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action m_eventOnConfirmButtonClick;
        private static DelegateBridge __Hotfix_OnBindFiledsCompleted;
        private static DelegateBridge __Hotfix_SetWindowState;
        private static DelegateBridge __Hotfix_SetMoneyInfo;
        private static DelegateBridge __Hotfix_GreatNpcShopBuyItemConfirmWindowUIProcess;
        private static DelegateBridge __Hotfix_Clear;
        private static DelegateBridge __Hotfix_OnCancelButtonClick;
        private static DelegateBridge __Hotfix_OnConfirmButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnCancelButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnCancelButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnConfirmButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnConfirmButtonClick;

        /// <summary>
        /// Subscribers are dropped before the base clear, so handlers from an earlier use of the
        /// window cannot fire during a later one.
        /// </summary>
        public override void Clear()
        {
            DelegateBridge bridge = __Hotfix_Clear;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
                return;
            }
            this.m_eventOnConfirmButtonClick = null;
            this.m_eventOnCancelButtonClick = null;
            base.Clear();
        }

        /// <summary>
        /// Builds a parallel-mode process with one effect, which moves m_stateCtrl to Show when
        /// isShow is true and to Close otherwise, and returns it to the caller. The other two flags
        /// pass through unchanged into the effect info.
        /// </summary>
        public UIProcess GreatNpcShopBuyItemConfirmWindowUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = true)
        {
            DelegateBridge bridge = __Hotfix_GreatNpcShopBuyItemConfirmWindowUIProcess;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp4209(this, isShow, isImmediateComplete, allowToRefreshSameState);
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.m_stateCtrl, isShow ? "Show" : "Close", isImmediateComplete, allowToRefreshSameState) });
        }

        /// <summary>
        /// Invokes EventOnCancelButtonClick when it has subscribers; with none, the press has no
        /// effect.
        /// </summary>
        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            DelegateBridge bridge = __Hotfix_OnCancelButtonClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            if (this.m_eventOnCancelButtonClick != null)
            {
                this.m_eventOnCancelButtonClick();
            }
        }

        /// <summary>
        /// Invokes EventOnConfirmButtonClick when it has subscribers; with none, the press has no
        /// effect.
        /// </summary>
        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            DelegateBridge bridge = __Hotfix_OnConfirmButtonClick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            if (this.m_eventOnConfirmButtonClick != null)
            {
                this.m_eventOnConfirmButtonClick();
            }
        }

        /// <summary>
        /// AutoInitLocalizedString is set before the base call so it is already in place while the
        /// base method runs. The buttons are wired through strings that match the field names
        /// above, so renaming those fields means changing the strings as well. The window ends up
        /// hidden until the owner shows it.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            DelegateBridge bridge = __Hotfix_OnBindFiledsCompleted;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
                return;
            }
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            this.SetButtonClickListener("m_cancelButton", new Action<UIControllerBase>(this.OnCancelButtonClick));
            this.SetButtonClickListener("m_confirmButton", new Action<UIControllerBase>(this.OnConfirmButtonClick));
            base.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the price. The icon path comes from the currency type cast to its int value and
        /// looked up as a currency store item. The sprite comes from the caller's cache, and the
        /// amount is written as plain digits, so 1500 shows as 1500 with no grouping.
        /// </summary>
        public void SetMoneyInfo(CurrencyType moneyType, ulong moneyNum, Dictionary<string, UnityEngine.Object> resDict)
        {
            DelegateBridge bridge = __Hotfix_SetMoneyInfo;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp4892(this, moneyType, moneyNum, resDict);
                return;
            }
            string iconPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, (int) moneyType);
            this.m_moneyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconPath, true);
            this.m_moneyNumberText.text = moneyNum.ToString();
        }

        /// <summary>
        /// True selects the Buy state on DetailPanel and false selects Sell, so the same window
        /// serves both buying and selling.
        /// </summary>
        public void SetWindowState(bool isBuyMode)
        {
            DelegateBridge bridge = __Hotfix_SetWindowState;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp18(this, isBuyMode);
                return;
            }
            this.m_windowStateCtrl.SetToUIStateExtra(isBuyMode ? "Buy" : "Sell", false, false, null);
        }

        /// <summary>
        /// Add and remove use a compare-and-swap retry loop, so concurrent subscriptions and
        /// removals do not overwrite each other.
        /// </summary>
        public event Action EventOnCancelButtonClick
        {
            add
            {
                DelegateBridge bridge = __Hotfix_add_EventOnCancelButtonClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action action2;
                    Action handler = this.m_eventOnCancelButtonClick;
                    do
                    {
                        action2 = handler;
                        Action action3 = (Action) Delegate.Combine(action2, value);
                        handler = Interlocked.CompareExchange<Action>(ref this.m_eventOnCancelButtonClick, action3, action2);
                    }
                    while (handler != action2);
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnCancelButtonClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action action2;
                    Action handler = this.m_eventOnCancelButtonClick;
                    do
                    {
                        action2 = handler;
                        Action action3 = (Action) Delegate.Remove(action2, value);
                        handler = Interlocked.CompareExchange<Action>(ref this.m_eventOnCancelButtonClick, action3, action2);
                    }
                    while (handler != action2);
                }
            }
        }

        /// <summary>
        /// Same retry loop as EventOnCancelButtonClick, applied to the confirm button's handler
        /// list.
        /// </summary>
        public event Action EventOnConfirmButtonClick
        {
            add
            {
                DelegateBridge bridge = __Hotfix_add_EventOnConfirmButtonClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action action2;
                    Action handler = this.m_eventOnConfirmButtonClick;
                    do
                    {
                        action2 = handler;
                        Action action3 = (Action) Delegate.Combine(action2, value);
                        handler = Interlocked.CompareExchange<Action>(ref this.m_eventOnConfirmButtonClick, action3, action2);
                    }
                    while (handler != action2);
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnConfirmButtonClick;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action action2;
                    Action handler = this.m_eventOnConfirmButtonClick;
                    do
                    {
                        action2 = handler;
                        Action action3 = (Action) Delegate.Remove(action2, value);
                        handler = Interlocked.CompareExchange<Action>(ref this.m_eventOnConfirmButtonClick, action3, action2);
                    }
                    while (handler != action2);
                }
            }
        }
    }
}
