/*
 * Drives the month-card subscription popup. A static starter packs the card into a returnable
 * intent, and the task reads it back on start or resume, wires the buttons of its single
 * controller and shows the panel with its Show state. The buy button hands the stored card to
 * whoever subscribed to EventOnBuyBtnClick; the task does no purchase itself. The close and
 * background buttons play the Close state immediately and, once that succeeds, pause the task and
 * return to the intent it was opened from.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class MonthCardSubscriptionTask : UITaskBase
    {
        public MonthCardSubscriptionTask(string name) : base(name)
        {
        }

        /// <summary>
        /// The custom accessors update the handler with a compare-exchange retry loop. Each pass
        /// builds a new delegate from a snapshot and stores it only if the field still equals that
        /// snapshot; otherwise it retries with the value another thread wrote, so no concurrent
        /// subscription is lost.
        /// </summary>
        public event Action<LBRechargeMonthlyCard> EventOnBuyBtnClick
        {
            add
            {
                Action<LBRechargeMonthlyCard> action = this.m_eventOnBuyBtnClick;
                Action<LBRechargeMonthlyCard> action2;
                do
                {
                    action2 = action;
                    Action<LBRechargeMonthlyCard> value2 = (Action<LBRechargeMonthlyCard>) Delegate.Combine(action2, value);
                    action = Interlocked.CompareExchange<Action<LBRechargeMonthlyCard>>(ref this.m_eventOnBuyBtnClick, value2, action2);
                } while (action != action2);
            }
            remove
            {
                Action<LBRechargeMonthlyCard> action = this.m_eventOnBuyBtnClick;
                Action<LBRechargeMonthlyCard> action2;
                do
                {
                    action2 = action;
                    Action<LBRechargeMonthlyCard> value2 = (Action<LBRechargeMonthlyCard>) Delegate.Remove(action2, value);
                    action = Interlocked.CompareExchange<Action<LBRechargeMonthlyCard>>(ref this.m_eventOnBuyBtnClick, value2, action2);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Drops every subscriber at once by clearing the backing field directly, without the
        /// compare-exchange loop the accessors use.
        /// </summary>
        public void UnRegistAllEvent()
        {
            this.m_eventOnBuyBtnClick = null;
        }

        /// <summary>
        /// The returnable intent keeps preIntent so that OnCloseBtnClick can go back to it. The
        /// task is named by its class name, and the card travels under ParamKeyMonthCardItem for
        /// InitDataFromIntent to read.
        /// </summary>
        public static UITaskBase StartMonthCardSubscriptionTask(UIIntent preIntent,
            LBRechargeMonthlyCard monthCard)
        {
            UIIntentReturnable uiintentReturnable = new UIIntentReturnable(preIntent,
                typeof(MonthCardSubscriptionTask).Name, null);
            uiintentReturnable.SetParam(MonthCardSubscriptionTask.ParamKeyMonthCardItem, monthCard);
            return UIManager.Instance.StartUITask(uiintentReturnable, false, false, null, null);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return this.m_layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return this.m_uiCtrlDescArray; }
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitDataFromIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // If the main layer of a resumed task has left the layer stack, it is pushed back
            // before the data is reloaded from the new intent.
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }

            this.InitDataFromIntent(intent);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // m_uiCtrlDescArray describes only one controller, so index 0 is the
            // MonthCardSubscriptionUIController, and the button names below match its ButtonEx
            // field names. CloseBtn and BGBtn share the close handler. The iOS and Google Play
            // link buttons share one pair of handlers, because the controller picks the URL for
            // the running platform itself.
            if (this.m_uiCtrlArray != null && this.m_uiCtrlArray.Length > 0)
            {
                this.m_monthCardSubscriptionUICtrl = (this.m_uiCtrlArray[0] as MonthCardSubscriptionUIController);
                this.m_monthCardSubscriptionUICtrl.SetButtonClickListener("BuyBtn", new Action<UIControllerBase>(this.OnBuyBtnClick));
                this.m_monthCardSubscriptionUICtrl.SetButtonClickListener("CloseBtn", new Action<UIControllerBase>(this.OnCloseBtnClick));
                this.m_monthCardSubscriptionUICtrl.SetButtonClickListener("BGBtn", new Action<UIControllerBase>(this.OnCloseBtnClick));
                this.m_monthCardSubscriptionUICtrl.SetButtonClickListener("UserAgreementLinkButtonIOS", new Action<UIControllerBase>(this.OnAgreementUrlBtnClick));
                this.m_monthCardSubscriptionUICtrl.SetButtonClickListener("UserPrivacyLinkButtonIOS", new Action<UIControllerBase>(this.OnPrivicyUrlBtnClick));
                this.m_monthCardSubscriptionUICtrl.SetButtonClickListener("UserAgreementLinkButtonGP", new Action<UIControllerBase>(this.OnAgreementUrlBtnClick));
                this.m_monthCardSubscriptionUICtrl.SetButtonClickListener("UserPrivacyLinkButtonGP", new Action<UIControllerBase>(this.OnPrivicyUrlBtnClick));
            }
        }

        protected override void UpdateView()
        {
            // Plays the Show state animated (not immediate), then fills price and description from
            // the card read at start or resume.
            this.PlayUIProcess(this.GetSubscriptionPanelUIProcess(true, false), true, null, false);
            this.m_monthCardSubscriptionUICtrl.UpdateContent(this.m_monthCardItem);
        }

        public void OnBuyBtnClick(UIControllerBase ctrl)
        {
            if (this.m_monthCardItem == null)
            {
                return;
            }

            // The delegate is null when nobody subscribed or after UnRegistAllEvent.
            if (this.m_eventOnBuyBtnClick != null)
            {
                this.m_eventOnBuyBtnClick(this.m_monthCardItem);
            }
        }

        public void OnAgreementUrlBtnClick(UIControllerBase ctrl)
        {
            // ctrl is the subscription controller that raised the click. It returns the Android or
            // iOS URL text for the running platform.
            string agreementUrl =
                (ctrl as MonthCardSubscriptionUIController).GetAgreementUrl();
            this.OpenUrl(agreementUrl);
        }

        public void OnPrivicyUrlBtnClick(UIControllerBase ctrl)
        {
            string privicyUrl =
                (ctrl as MonthCardSubscriptionUIController).GetPrivicyUrl();
            this.OpenUrl(privicyUrl);
        }

        public void OnCloseBtnClick(UIControllerBase ctrl)
        {
            // The close runs immediately (isShow false, isImmediate true). Only when the process
            // reports success does the task pause and return to the previous intent stored in its
            // UIIntentReturnable; otherwise the task stays as it is.
            this.PlayUIProcess(this.GetSubscriptionPanelUIProcess(false, true), true,
                (process, ret) =>
                {
                    if (ret)
                    {
                        base.Pause();
                        var uiIntentReturnable = CurrentIntent as UIIntentReturnable;
                        UIManager.Instance.ReturnUITask(uiIntentReturnable.PrevTaskIntent, null);
                    }
                }, false);
        }

        /// <summary>
        /// Exceptions from Application.OpenURL are logged by message and swallowed, so a bad link
        /// does not escape the click handler.
        /// </summary>
        private void OpenUrl(string url)
        {
            try
            {
                Application.OpenURL(url);
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }

        /// <summary>
        /// After a successful read, the parameter on the intent is set to null, so only
        /// m_monthCardItem holds the card. A missing card is logged and leaves m_monthCardItem
        /// null, which makes OnBuyBtnClick do nothing.
        /// </summary>
        private void InitDataFromIntent(UIIntent intent)
        {
            UIIntentCustom uiintentCustom = intent as UIIntentCustom;
            this.m_monthCardItem =
                uiintentCustom.GetClassParam<LBRechargeMonthlyCard>(MonthCardSubscriptionTask.ParamKeyMonthCardItem);
            if (this.m_monthCardItem == null)
            {
                Debug.LogError("MonthCardSubscriptionTask Error : Cant Get MonthCardItem!");
            }
            else
            {
                uiintentCustom.SetParam(MonthCardSubscriptionTask.ParamKeyMonthCardItem, null);
            }
        }

        /// <summary>
        /// Wraps the controller's state-effect process as the only child of a parallel container
        /// that has no executors, so the task can play it through PlayUIProcess.
        /// </summary>
        private UIProcess GetSubscriptionPanelUIProcess(bool isShow, bool isImmediate)
        {
            CustomUIProcess customUIProcess = UIProcessFactory.CreateExecutorProcess(
                UIProcess.ProcessExecMode.Parallel, new CustomUIProcess.UIProcessExecutor[0]);
            customUIProcess.AddChild(
                this.m_monthCardSubscriptionUICtrl.GetSubscriptionUIProcess(isShow, isImmediate));
            return customUIProcess;
        }

        /// <summary>
        /// The layer name here is the key that m_attachLayerName in m_uiCtrlDescArray refers to,
        /// and the prefab path is what that layer loads.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "MonthCardSubscriptionUIPrefab",
                m_layerResPath =
                    "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BlackMarket/MonthCard/MonthCardSubscriptionUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                // Attaches the controller to the root ("./") of that layer. The type name string
                // gives the assembly and the full type name, separated by "@".
                m_attachLayerName = "MonthCardSubscriptionUIPrefab",
                m_attachPath = "./",
                m_ctrlTypeDNName =
                    new TypeDNName(
                        "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MonthCardSubscriptionUIController"),
                m_ctrlName = "MonthCardSubscriptionUIController"
            }
        };

        private MonthCardSubscriptionUIController m_monthCardSubscriptionUICtrl;

        private Action<LBRechargeMonthlyCard> m_eventOnBuyBtnClick;

        private LBRechargeMonthlyCard m_monthCardItem;

        /// <summary>
        /// The key is shared by the SetParam in StartMonthCardSubscriptionTask and the
        /// read-and-clear in InitDataFromIntent.
        /// </summary>
        private const string ParamKeyMonthCardItem = "MonthCardItem";
    }
}
