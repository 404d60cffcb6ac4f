/*
 * Drives the panel that confirms cancelling a production line, for either a personal line or a
 * guild line. Each UpdateViewInfo method stores the line and fills a pooled row of
 * ProduceCancelItemUIController children with the item costs, scaled by a configured return
 * percent. It also shows the scaled currency refund. While the line is producing, Update refreshes
 * the remaining time about five times a second. Confirm, cancel and item clicks are only forwarded
 * through public events for the owner to handle.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using UnityEngine;
using System.Collections.Generic;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceCancelUIController : UIControllerBase
    {
        /// <summary>
        /// MinValue makes the first Update after production starts refresh the time at once.
        /// </summary>
        protected DateTime m_nextUpdateTime = DateTime.MinValue;
        protected LBProductionLine m_currProduceLine4Self;
        protected GuildProductionLineInfo m_currProduceLine4Guild;
        /// <summary>
        /// UpdateTimeInfo sets this flag, and Update polls only while it is true, so a finished or
        /// idle line stops the timer text refresh.
        /// </summary>
        protected bool m_isProducing = false;
        protected bool m_isInitComplete = false;
        [AutoBind(".")] public CommonUIStateController m_commonUIStateCtrl;
        [AutoBind("./DetailPanel")]
        public CommonUIStateController m_tipTextStateCtrl;
        [AutoBind("./DetailPanel/MoneyGroup")]
        public CommonUIStateController MoneyIconStateCtrl;
        [AutoBind("./DetailPanel/TimeVauleText")]
        public Text TimeText;
        [AutoBind("./DetailPanel/MoneyVauleText")]
        public Text BindCurrencyText;
        [AutoBind("./DetailPanel/CancelButton")]
        public ButtonEx CancelButton;
        [AutoBind("./DetailPanel/ConfirmButton")]
        public ButtonEx ConfirmButton;


        [AutoBind("./DetailPanel/ItemGroup")]
        public GameObject ItemGroup;

        /// <summary>
        /// The template lives inside ItemGroup, so it is itself child 0 and is reused as the first
        /// row.
        /// </summary>
        [AutoBind("./DetailPanel/ItemGroup/ResourceItem")]        
        public GameObject ItemPrefab;

        public event Action<UIControllerBase> EventOnItemClick = null;
        public event Action EventOnConfirmButtonClick = null;
        public event Action EventOnCancelButtonClick = null;

        protected override void OnBindFiledsCompleted()
        {

            SetButtonClickListener("ConfirmButton", OnConfirmButtonClick);
            SetButtonClickListener("CancelButton", OnCancelButtonClick);

            if (ItemPrefab != null)
            {
                // Controllers are created on the template here, before any row is cloned from it.
                PrefabControllerCreater.CreateAllControllers(ItemPrefab);
            }
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // This is set after base binding, and Update checks it, so the timer does not touch
            // the text fields before they are bound.
            m_isInitComplete = true;
        }

        public void Update()
        {
            if(m_isInitComplete && m_isProducing)
            {
                // Throttling uses the local Timer clock, while the remaining time is measured
                // against server time.
                if (m_nextUpdateTime < Timer.m_currTime)
                {
                    UpdateTimeInfo(PlayerCtx.GetCurrServerTime());
                    m_nextUpdateTime = Timer.m_currTime.AddSeconds(0.2);
                }
            }
        }

        public void UpdateViewInfo4SelfProduceMode(LBProductionLine produceLine, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_currProduceLine4Self = produceLine;
            // The tip text state tells the personal and guild layouts apart.
            m_tipTextStateCtrl.SetToUIStateExtra("Normal", false);
            // Item costs become rows, currency costs are summed from P2 into one refund figure,
            // and other cost types are dropped.
            List<CostInfo> itemCostInfoList = new List<CostInfo>();
            ulong bindCurrnecyCount = 0;
            List<CostInfo> costInfoList = produceLine.GetCostInfoList();
            for(int i = 0; i < costInfoList.Count; i++)
            {
                if(costInfoList[i].CostType == CostType.CostType_Item)
                {
                    itemCostInfoList.Add(costInfoList[i]);
                }
                else if(costInfoList[i].CostType == CostType.CostType_Currency)
                {
                    bindCurrnecyCount += (ulong)costInfoList[i].P2;
                }
            }
            // The configured percent becomes a factor: a value of 30 gives 0.3, so a currency cost
            // of 1000 refunds 300.
            float returnFactor = (float)ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ProductionLineCancelCostReturnPercent).Value / 100;
            int childCount = ItemGroup.transform.childCount;
            // Rows are only ever added here, never destroyed; with 3 children and 5 item costs, 2
            // clones are made.
            if(childCount < itemCostInfoList.Count)
            {
                int needCreateItemCount = itemCostInfoList.Count - childCount;
                for(int i = 0; i < needCreateItemCount; i++)
                {
                    GameObject g = GameObject.Instantiate(ItemPrefab);
                    g.transform.SetParent(ItemGroup.transform, false);
                }
            }
            // Rows past the number of item costs are hidden rather than removed, so a later call
            // can reuse them.
            for(int i = 0; i < ItemGroup.transform.childCount;i++)
            {
                Transform t = ItemGroup.transform.GetChild(i);
                if(i < itemCostInfoList.Count)
                {
                    ProduceCancelItemUIController itemCtrl = t.GetComponent<ProduceCancelItemUIController>();
                    if(itemCtrl != null)
                    {
                        itemCtrl.UpdateItemInfo(itemCostInfoList[i], returnFactor, false, resDict);
                        // Registering again on every refresh only replaces the row's handler, so
                        // clicks are not delivered twice.
                        itemCtrl.RegItemClickEvent(OnItemClick);
                        t.gameObject.SetActive(true);
                    }
                }
                else
                {
                    t.gameObject.SetActive(false);
                }
            }
            UpdateTimeInfo(PlayerCtx.GetCurrServerTime());
            // The float product is truncated when cast back: 999 times 0.3 is 299.7, which shows
            // as 299.
            UpdateReturnBindCurreyInfo((ulong)(bindCurrnecyCount * returnFactor), false);
        }

        /// <summary>
        /// The guild variant uses the guild tip state and the guild return percent. Currency
        /// entries in m_costList are skipped, and the refund comes from the line's trade money cost
        /// alone.
        /// </summary>
        public void UpdateViewInfo4GuildProduceMode(GuildProductionLineInfo produceLine, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_currProduceLine4Guild = produceLine;
            m_tipTextStateCtrl.SetToUIStateExtra("Guild", false);
            List<CostInfo> itemCostInfoList = new List<CostInfo>();            
            List<CostInfo> costInfoList = produceLine.m_costList;
            foreach(CostInfo currInfo in costInfoList)
            {
                if(currInfo.CostType == CostType.CostType_Item)
                {
                    itemCostInfoList.Add(currInfo);
                }
            }
            float returnFactor = (float)ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildProductionCancelCostReturnPercent).Value / 100;
            int childCount = ItemGroup.transform.childCount;
            if (childCount < itemCostInfoList.Count)
            {
                int needCreateItemCount = itemCostInfoList.Count - childCount;
                for (int i = 0; i < needCreateItemCount; i++)
                {
                    GameObject g = GameObject.Instantiate(ItemPrefab);
                    g.transform.SetParent(ItemGroup.transform, false);
                }
            }
            for (int i = 0; i < ItemGroup.transform.childCount; i++)
            {
                Transform t = ItemGroup.transform.GetChild(i);
                if (i < itemCostInfoList.Count)
                {
                    ProduceCancelItemUIController itemCtrl = t.GetComponent<ProduceCancelItemUIController>();
                    if (itemCtrl != null && itemCostInfoList[i].CostType== CostType.CostType_Item)
                    {
                        // Passing true makes the row scale only guild mineral items, so other
                        // guild items keep their full count.
                        itemCtrl.UpdateItemInfo(itemCostInfoList[i], returnFactor, true, resDict);
                        itemCtrl.RegItemClickEvent(OnItemClick);
                        t.gameObject.SetActive(true);
                    }
                }
                else
                {
                    t.gameObject.SetActive(false);
                }
            }
            UpdateTimeInfo(PlayerCtx.GetCurrServerTime());
            UpdateReturnBindCurreyInfo((ulong)(produceLine.m_tradeMoneyCost * returnFactor), true);
        }

        /// <summary>
        /// The personal line is checked first, so it is used whenever it has been set. While
        /// producing, the text shows the time left until the end. A completed line shows zero. An
        /// idle line leaves the text as it was but stops polling.
        /// </summary>
        protected void UpdateTimeInfo(DateTime currTime)
        {
            if(m_currProduceLine4Self != null)
            {
                if (m_currProduceLine4Self.IsProducting(currTime))
                {
                    m_isProducing = true;
                    TimeSpan restTime = m_currProduceLine4Self.GetEndTime() - currTime;
                    TimeText.text = StringFormatUtil.ConvertTimpSpanToString(restTime);
                }
                else if (m_currProduceLine4Self.IsProductionComplete(currTime))
                {
                    m_isProducing = false;
                    TimeText.text = "00:00:00";
                }
                else if(m_currProduceLine4Self.IsIdle())
                {
                    m_isProducing = false;
                }
            }
            else if(m_currProduceLine4Guild != null)
            {
                if (m_currProduceLine4Guild.IsInProduce(currTime))
                {
                    m_isProducing = true;
                    TimeSpan restTime = m_currProduceLine4Guild.GetProductionRestTime(currTime);
                    TimeText.text = StringFormatUtil.ConvertTimpSpanToString(restTime);
                }
                else if(m_currProduceLine4Guild.IsProduceCompleted(currTime))
                {
                    m_isProducing = false;
                    TimeText.text = "00:00:00";
                }
                else if (m_currProduceLine4Guild.IsIdle())
                {
                    m_isProducing = false;
                }
            }
        }

        protected void UpdateReturnBindCurreyInfo(ulong returnCurrency, bool is4Guild)
        {
            // The state names select the guild or the personal currency icon.
            MoneyIconStateCtrl.SetToUIStateExtra(is4Guild ? "Guild" : "personage", false);
            BindCurrencyText.text = StringFormatUtil.ConvertCountToUnitString(returnCurrency, DigitFormatUtil.DigitFormatType.Abbreviation); 
        }

        public EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // The as cast yields null if the context is of another type.
                return GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext;
            }
        }

        private void OnConfirmButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnConfirmButtonClick != null)
            {
                EventOnConfirmButtonClick();
            }
        }

        private void OnCancelButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnCancelButtonClick != null)
            {
                EventOnCancelButtonClick();
            }
        }

        private void OnItemClick(UIControllerBase uCtrl)
        {
            if (EventOnItemClick != null)
            {
                // Forwards the row's own controller, which ProduceCancelItemUIController passes as
                // itself.
                EventOnItemClick(uCtrl);
            }
        }
    }
}
