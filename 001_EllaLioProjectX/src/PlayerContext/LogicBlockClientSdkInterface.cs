/*
 * Loads the recharge goods list from the PDSDK singleton, turns each JSON entry into a
 * RechargeGoodsInfo, and caches the result for lookups by type and config id or by a predicate.
 * RequestSdkRechargeGoodsInfoList first checks SDK state and answers from the cache when it is
 * non-empty. Otherwise it installs a one-shot handler on the SDK's products-list event before
 * calling GetProductsList. That handler parses the entries, derives each item's type and config id
 * from its goods id, and reports the outcome through onEnd.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.SDK;
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
    public class RechargeGoodsInfo
    {
        public string m_id;
        public string m_registerId;
        public string m_name;
        public double m_price;
        public RechargeGoodsType m_type;
        public int m_sdkType;
        public string m_desc;
        public double m_displayPrice;
        public string m_displayCurrency;
        public int m_configId;
        
        public RechargeGoodsInfo()
        {
           
        }
    }
    
    public class LogicBlockClientSdkInterface
    {
        /// <summary>
        /// Only the products-list handler fills this list. GetSdkRechargeGoodsInfoList hands out
        /// this same list, so callers see later refills and clears.
        /// </summary>
        private readonly List<RechargeGoodsInfo> m_rechargeGoodsInfoList;
        public LogicBlockClientSdkInterface()
        {
            m_rechargeGoodsInfoList = new List<RechargeGoodsInfo>();
        }

        public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
           return true;
        }
        
        public void RequestSdkRechargeGoodsInfoList(Action<bool> onEnd)
        {
            if (!CheckPdSdkState())
            {
                if (onEnd != null)
                    onEnd(false);
                return;
            }

            // After a failed or empty fetch the cache is still empty, so the next request asks the
            // SDK again.
            if (m_rechargeGoodsInfoList.Count>0)
            {
                if (onEnd != null)
                     onEnd(true);
                return;
            }

            // Keeping the earlier subscriber lets it still receive this response. The new handler
            // calls it first, with the SDK's raw success flag and before any parsing.
            var previousHandler = PDSDK.Instance.m_eventOnGetProductsList;
            PDSDK.Instance.m_eventOnGetProductsList = (isSuccess) =>
            {
                 // Resetting the field makes this handler fire once, so a later products-list
                 // response is not parsed by this closure again.
                 PDSDK.Instance.m_eventOnGetProductsList = null;
                 if (previousHandler != null)
                     previousHandler(isSuccess);
                 
                 m_rechargeGoodsInfoList.Clear();
                 try
                 {
                 if (PDSDK.goodlistjson != null)
                 {
                     for (int i = 0; i < PDSDK.goodlistjson.Count; i++)
                     {
                         RechargeGoodsInfo info = new RechargeGoodsInfo();
                          info.m_id = PDSDK.goodlistjson[i]["goods_id"].ToString();
                          info.m_price = double.Parse(PDSDK.goodlistjson[i]["goods_price"].ToString());
                          info.m_sdkType = int.Parse(PDSDK.goodlistjson[i]["type"].ToString());
                          info.m_registerId = PDSDK.goodlistjson[i]["goods_register_id"].ToString();
                          info.m_name = PDSDK.goodlistjson[i]["goods_name"].ToString();
                          info.m_desc = PDSDK.goodlistjson[i]["goods_describe"].ToString();
                         
                          info.m_displayPrice = double.Parse(PDSDK.goodlistjson[i]["goods_dis_price"].ToString());
                          bool isFindCurrency = false;
                          info.m_displayCurrency = SDKHelper.GetCurrencySymbol(PDSDK.goodlistjson[i]["goods_dis_currency"].ToString(), out isFindCurrency);
                          // When the currency symbol is recognised, the display price is replaced
                          // by the base goods_price.
                          if (isFindCurrency)
                              info.m_displayPrice = info.m_price; 
                         
                          // For example, goods id "3_1001" gives type (RechargeGoodsType)3 and
                          // config id 1001.
                          GetGoodsTypeByGoodsId(info.m_id, out info.m_type, out info.m_configId);
                          m_rechargeGoodsInfoList.Add(info);
                          
                          Debug.Log($"RechargeGoodsInfo[{i}]: {PDSDK.goodlistjson[i].ToJson()} ");
                     }
                 }
                 }
                 catch (Exception exception)
                 {
                     // One bad entry, such as a missing key or a non-numeric price, discards every
                     // item parsed so far and reports failure even though the SDK succeeded.
                     UnityEngine.Debug.LogError("RequestSdkRechargeGoodsInfoList execept:" + exception.Message);
                     m_rechargeGoodsInfoList.Clear();
                     isSuccess = false;
                 }
                 
                 if(onEnd!=null)
                     onEnd(isSuccess);
            };
            PDSDK.Instance.GetProductsList();
        }

       
        public List<RechargeGoodsInfo> GetSdkRechargeGoodsInfoList()
        {
            return m_rechargeGoodsInfoList;
        }
        
        /// <summary>
        /// Returns the first item matching both values, or null when none matches or the list has
        /// not been loaded.
        /// </summary>
        public RechargeGoodsInfo GetRechargeGoodsInfo(RechargeGoodsType goodsType,int configId)
        { 
            return m_rechargeGoodsInfoList.Find((item) => (item.m_configId == configId && item.m_type == goodsType));
        }
        
         public RechargeGoodsInfo GetRechargeGoodsInfo(Predicate<RechargeGoodsInfo> filter)
        { 
            return m_rechargeGoodsInfoList.Find(filter);
        }
        
        /// <summary>
        /// The outputs start as Max and 0 and stay that way when the id is null or does not split
        /// into exactly two parts. A failing parse keeps whatever was set before it, so "3_x"
        /// yields type 3 with id 0.
        /// </summary>
        public void GetGoodsTypeByGoodsId(string goodsIdStr, out RechargeGoodsType goodsType, out int goodId)
        {
            goodsType = RechargeGoodsType.Max;
            goodId = 0;
            try
            {
                string[] strs = goodsIdStr.Split('_');
                if (strs.Length != 2)
                {
                    return;
                }

                int typeInt = int.Parse(strs[0]);
                goodsType = (RechargeGoodsType)typeInt;
                goodId = int.Parse(strs[1]);
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.LogError("GetGoodsTypeByGoodsId execept:" + exception.Message);
            }
        }

        private bool CheckPdSdkState()
        {
           return SDKHelper.CheckSdkState();
        }
    }
}
