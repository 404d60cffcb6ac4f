/*
 * Shows up to eight price-and-count rows of auction orders for one item, plus a total, or switches
 * the panel to an empty state. OnBindFiledsCompleted must run first. It finds the eight row
 * children under the group and fills two parallel lists of Text components, one for prices and one
 * for counts. SetProductInformationList then indexes both lists by row position and hides any row
 * that has no matching order.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 物品拍卖市场信息
    /// </summary>
    public class AuctionItemMarketInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Number of row children looked up at bind time and the bound of the fill loop, so both
        /// Text lists hold this many entries once binding has run.
        /// </summary>
        private const int k_marketInfoSize = 8;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        private CommonUIStateController m_mainStateCtrl;

        [AutoBind("./BazaarGroup", AutoBindAttribute.InitState.NotInit)]
        private Transform m_BazaarGroupParent;
       
        [AutoBind("./SumGroup/SumNumberText", AutoBindAttribute.InitState.NotInit)]        
        private Text m_TotalNumberOfProductsText;
      
        /// <summary>
        /// 价格列表
        /// </summary>
        private List<Text> m_priceList = new List<Text>();

        /// <summary>
        /// 数量列表
        /// </summary>
        private List<Text> m_countList = new List<Text>();

        public void SetSelectEmptyState(bool isEmpty)
        {           
            m_mainStateCtrl.SetToUIStateExtra(isEmpty == true ? "Empty" : "Normal", false, true);
        }

        public void SetProductInformationList(List<ProAuctionOrderBriefInfo> proAuctionOrderBriefInfoList, bool isEmpty, int totalCount)
        {
            // The empty state is chosen when the caller flags it or the list has no entries. In
            // that case the early return leaves the rows and total with their previous text.
            SetSelectEmptyState(isEmpty || proAuctionOrderBriefInfoList.Count == 0);
            if (isEmpty || proAuctionOrderBriefInfoList.Count == 0)
            {
                return;
            }

            for (int i = 0; i < k_marketInfoSize; i++)
            {
                // Orders past the eighth are never shown. For example, with 3 orders, rows 0 to 2
                // get their text and are shown, and rows 3 to 7 are hidden.
                if (i < proAuctionOrderBriefInfoList.Count)
                {
                    m_priceList[i].text = proAuctionOrderBriefInfoList[i].Price.ToString();
                    m_countList[i].text = proAuctionOrderBriefInfoList[i].Count.ToString();
                    m_priceList[i].gameObject.SetActive(true);
                    m_countList[i].gameObject.SetActive(true);
                }
                else
                {
                    m_priceList[i].gameObject.SetActive(false);
                    m_countList[i].gameObject.SetActive(false);
                }
            }
            // The total comes from the caller, not from the list, so it can exceed the eight rows
            // shown.
            SetTotalNumberOfProducts(totalCount);
        }

        private void SetTotalNumberOfProducts(int count)
        {
            m_TotalNumberOfProductsText.text = count.ToString();
        }


        protected override void OnBindFiledsCompleted()
        {
            for (int i = 1; i <= k_marketInfoSize; i++)
            {
                // Child names are built from the prefix plus 1 to 8, so i = 3 finds
                // "UnitPriceAndShellNumberGroup03", and that row lands at list index i - 1.
                var parentTransform = m_BazaarGroupParent.Find("UnitPriceAndShellNumberGroup0" + i);

                m_priceList.Add(parentTransform.Find("UnitPriceNumberText").GetComponent<Text>());
                m_countList.Add(parentTransform.Find("ShellNumberText").GetComponent<Text>());
            }
        }
    }
}
