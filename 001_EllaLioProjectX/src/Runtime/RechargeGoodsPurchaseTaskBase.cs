/*
 * Runs a recharge-goods purchase as a task whose work is a coroutine advanced once per task tick.
 * The coroutine checks the SDK state, requests the goods list and picks one item through the
 * derived class's filter. It then runs the state and purchase checks, waits for the derived
 * class's purchase request, and finally hands payment to the SDK. Each early failure and each SDK
 * pay or cancel callback goes to OnPurchaseEnd. That method restores UI input, detaches the SDK
 * handlers, raises EventOnPurchaseEnd and stops the task.
 */
using System;
using System.Collections;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.Utils;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime
{
    public abstract class RechargeGoodsPurchaseTaskBase : Task
    {
        /// <summary>
        /// Holds the purchase coroutine; it only moves forward when OnTick calls Tick, so the
        /// purchase stalls if the task is not ticked.
        /// </summary>
        protected TinyCorutineHelper m_corutineHelper = new TinyCorutineHelper();
        protected RechargeGoodsInfo m_goodsInfo;
        protected int m_count;
        protected bool m_isPromoting;
        protected UInt64 m_orderInstanceId;

        /// <summary>
        /// The count defaults to 1 and is passed unchanged as the quantity in the SDK pay call.
        /// </summary>
        public RechargeGoodsPurchaseTaskBase(int count = 1) : base(string.Empty)
        {
            m_count = count;
        }

        /// <summary>
        /// Only starts the coroutine; the purchase result is reported through EventOnPurchaseEnd
        /// rather than through onPipelineEnd.
        /// </summary>
        protected override bool OnStart(object param, Action<bool> onPipelineEnd)
        {
            m_corutineHelper.StartCorutine(PurchaseRechargeGood());
            return true;
        }

        protected override void OnStop()
        {
        }

        protected override void OnTick()
        {
            m_corutineHelper.Tick();
        }

        public IEnumerator PurchaseRechargeGood()
        {
            // Input is disabled only when the SDK is used, but OnPurchaseEnd re-enables it under
            // the same key on every path.
            if (SDKHelper.IsUseSdk())
            {
                //SDK买充值时，SDK会导入登录界面或者悬浮窗界面，覆盖当前游戏界面，所以禁止游戏交互操作
                UIManager.Instance.GlobalUIInputEnable("RechargeGoodsPurchaseTaskBase", false);
            }

            Debug.Log("RechargeGoodsPurchaseTask::PurchaseRechargeGood start");
            if (CheckPaymentState() == false)
            {
                Debug.Log("RechargeGoodsPurchaseTask::CheckPaymentState fail");
                OnPurchaseEnd(PurchaseRechargeGoodsResult.PaymentNotReady);
                yield break;
            }

            // Reset before the derived checks and request run, so a derived class can set it in
            // those steps to choose DoPromotingPay over DoPay.
            m_isPromoting = false;
            Debug.Log(string.Format("RechargeGoodsPurchaseTask::m_isPromoting = {0}", m_isPromoting));

            // Null means the callback has not fired yet; true or false is its result.
            bool? lret = null;

            // Value is read right after this nested routine, so it relies on the callback having
            // fired by then.
            yield return GetRechargeGoodsInfo(ret => lret = ret);
            Debug.Log("RechargeGoodsPurchaseTask::GetRechargeGoodsInfo end");
            if (lret.Value == false)
            {
                Debug.Log("RechargeGoodsPurchaseTask::CheckRechargeGoodsState fail");
                OnPurchaseEnd(PurchaseRechargeGoodsResult.CantGetRechargeGoodsInfo);
                yield break;
            }

            lret = null;
            yield return CheckRechargeGoodsState(m_goodsInfo, ret => lret = ret);
            if (lret.Value == false)
            {
                Debug.Log("RechargeGoodsPurchaseTask::CheckRechargeGoodsState fail");
                OnPurchaseEnd(PurchaseRechargeGoodsResult.CantPurchase);
                yield break;
            }

            if (CheckCanDoPurchase() == false)
            {
                Debug.Log("RechargeGoodsPurchaseTask::CheckCanDoPurchase fail");
                OnPurchaseEnd(PurchaseRechargeGoodsResult.CantPurchase);
                yield break;
            }

            Debug.Log("RechargeGoodsPurchaseTask::SendPurchaseReq");

            lret = null;
            // The callback may fire later, so the loop below waits one tick at a time; if it never
            // fires, the task never ends.
            SendPurchaseReq(ret => lret = ret);
            while (lret.HasValue == false)
            {
                yield return null;
            }

            Debug.Log(string.Format("RechargeGoodsPurchaseTask::SendPurchaseReq ret = {0}", lret));

            if (lret.Value == false)
            {
                OnPurchaseEnd(PurchaseRechargeGoodsResult.CantPurchase);
            }
            else
            {
                // Handlers are attached only after the request succeeds, and from here only the
                // SDK pay or cancel callbacks end the task.
                RegisterPaymentCallback();
                if (m_isPromoting)
                {
                    Debug.Log(string.Format("RechargeGoodsPurchaseTask::DoPromotingPay goods name:{0}, count:{1}, id:{2}, regId:{3}, pirce:{4}, desc:{5}"
                    , m_goodsInfo.m_name, m_count, m_goodsInfo.m_id, m_goodsInfo.m_registerId, m_goodsInfo.m_price, m_goodsInfo.m_desc));
                    // m_orderInstanceId is sent as a decimal string and stays 0 unless a derived
                    // class assigns it before this point.
                    PDSDK.Instance.DoPromotingPay(m_goodsInfo.m_name, m_count, m_goodsInfo.m_id, m_goodsInfo.m_registerId, m_goodsInfo.m_price, m_orderInstanceId.ToString(), m_goodsInfo.m_desc);
                }
                else
                {
                    Debug.Log(string.Format("RechargeGoodsPurchaseTask::DoPay goods name:{0}, count:{1}, id:{2}, regId:{3}, pirce:{4}, desc:{5}"
                    , m_goodsInfo.m_name, m_count, m_goodsInfo.m_id, m_goodsInfo.m_registerId, m_goodsInfo.m_price, m_goodsInfo.m_desc));
                    PDSDK.Instance.DoPay(m_goodsInfo.m_name, m_count, m_goodsInfo.m_id, m_goodsInfo.m_registerId, m_goodsInfo.m_price, m_orderInstanceId.ToString(), m_goodsInfo.m_desc);
                }
            }
        }
        
        private bool CheckPaymentState()
        {
            return SDKHelper.CheckSdkState();
        }

        /// <summary>
        /// Default check: a null item reports false at once, otherwise true followed by one extra
        /// frame of waiting.
        /// </summary>
        protected virtual IEnumerator CheckRechargeGoodsState(RechargeGoodsInfo goodsInfo, Action<bool> onEnd)
        {
            if (goodsInfo == null)
            {
                if (onEnd != null)
                    onEnd(false);
                yield break;
            }
            else
            {
                if (onEnd != null)
                    onEnd(true);
            }

            yield return null;
        }

        private void RegisterPaymentCallback()
        {
            PDSDK.Instance.m_eventOnPayCallback += OnPayCallback;
            PDSDK.Instance.m_eventOnPayCancel += OnPayCancel;
        }

        private void UnregisterPaymentCallback()
        {
            // With no SDK instance there is nothing to detach, so cleanup is skipped.
            if(PDSDK.Instance != null)
            {
                PDSDK.Instance.m_eventOnPayCallback -= OnPayCallback;
                PDSDK.Instance.m_eventOnPayCancel -= OnPayCancel;
            }
        }
        protected LogicBlockClientSdkInterface SdkInterface
        {
            get
            {
                // Uses an "as" cast, so a player context of another type makes this throw a
                // NullReferenceException.
                return ((GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSdkInterface());
            }
        }

        protected IEnumerator GetRechargeGoodsInfo(Action<bool> onEnd)
        {
            bool? lret = null;
            //因为调用这个方法会触发SDK切换账号回调，所以需要注意一下值为_null_时的情况
            this.SdkInterface.RequestSdkRechargeGoodsInfoList(ret => lret = ret);
            // Polls each tick until the SDK request calls back; the callback stays pending while
            // the SDK switches accounts.
            while (lret == null)
            {
                yield return null;
            }

            if(lret.Value == false)
            {
                if (onEnd != null)
                    onEnd(false);
            }
            else
            {
                // May yield null if no item passes the filter; CheckRechargeGoodsState then
                // reports failure.
                m_goodsInfo = this.SdkInterface.GetRechargeGoodsInfo(GetGoodsFilter);
                if (onEnd != null)
                    onEnd(true);
            }
        }

        protected abstract bool CheckCanDoPurchase();

        protected abstract bool IsIosPromoting();

        protected abstract void SendPurchaseReq(Action<bool> onEnd);

        protected abstract bool GetGoodsFilter(RechargeGoodsInfo goods);
        /// <summary>
        /// Success ends the task at once; failure first runs the derived class's end request and
        /// reports Fail only when that request completes.
        /// </summary>
        private void OnPayCallback(bool isSuccess)
        {
            if (isSuccess)
            {
                OnPurchaseEnd(PurchaseRechargeGoodsResult.Success);
            }
            else
            {
                //发送充值结束协议,可能余额已经读出来了，刷新一下余额
                SendPayCancelOrFailedReq(() => {
                    OnPurchaseEnd(PurchaseRechargeGoodsResult.Fail);
                });
            }
        }

        private void OnPayCancel()
        {
            //发送充值结束协议,可能余额已经读出来了，刷新一下余额
            SendPayCancelOrFailedReq(() => {
                Debug.Log("RechargeGoodsPurchaseTask::SendPayCancelOrFailedReq complete");
                OnPurchaseEnd(PurchaseRechargeGoodsResult.Cancel);
            });
        }

        public event Action<PurchaseRechargeGoodsResult> EventOnPurchaseEnd = null;
        /// <summary>
        /// Order matters: handlers are removed before listeners run, so later SDK events cannot end
        /// the task a second time, and Stop comes last.
        /// </summary>
        protected void OnPurchaseEnd(PurchaseRechargeGoodsResult result)
        {
            UIManager.Instance.GlobalUIInputEnable("RechargeGoodsPurchaseTaskBase", true);
            UnregisterPaymentCallback();
            if (EventOnPurchaseEnd != null)
            {
                EventOnPurchaseEnd(result);
            }
            Stop();
        }

        /// <summary>
        /// Implementations must call onEnd, or the cancel and failure paths never reach
        /// OnPurchaseEnd.
        /// </summary>
        protected abstract void SendPayCancelOrFailedReq(Action onEnd);

    }
}
