/*
 * Caches trade data on the client in three sets, each with its own version and next refresh time:
 * legal trade lists keyed by trade item id, one illegal trade list, and the item list of the NPC
 * shop currently being traded with. The update methods compare the incoming version with the
 * stored one to decide whether to replace, append or ignore. The getters hand back the cached
 * lists and values. SetupTradeContext resets only the shop set when a new NPC trade context is set
 * up.
 */
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using System;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockTradeClient : LogicBlockTradeBase
    {

        /// <summary>
        /// Lists per trade item id; all of them belong to the single version held in
        /// m_legalVersion.
        /// </summary>
        private readonly Dictionary<int, List<TradeListItemInfo>> m_tradeLegalListItemInfosDict;
        private uint m_legalVersion;
        private DateTime m_legalNextRefreshTime;


        private readonly List<TradeListItemInfo> m_tradeIllegalListItemInfos;
        private uint m_illegalVersion;
        private DateTime m_illegalNextRefreshTime;


        private readonly List<TradeNpcShopItemInfo> m_currTradeNpcShopItemInfos;
        private uint m_shopVersion;
        private DateTime m_shopNextRefreshTime;

        public LogicBlockTradeClient()
        {
            m_tradeLegalListItemInfosDict = new Dictionary<int, List<TradeListItemInfo>>();
            // Refresh times start at DateTime.MinValue, which is earlier than any real time.
            m_legalNextRefreshTime = DateTime.MinValue;

            m_tradeIllegalListItemInfos = new List<TradeListItemInfo>();
            m_illegalNextRefreshTime = DateTime.MinValue;

            m_currTradeNpcShopItemInfos = new List<TradeNpcShopItemInfo>();
            m_shopNextRefreshTime = DateTime.MinValue;
        }

        public override bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            if (!base.Initialize(lbPlayerCtx))
                return false;

            return true;
        }

        public override void SetupTradeContext(NpcDNId npcId)
        {
            base.SetupTradeContext(npcId);

            // Shop data is per NPC, so it is cleared and its version set to zero, while the legal
            // and illegal caches are kept.
            m_currTradeNpcShopItemInfos.Clear();
            m_shopVersion = 0;
            m_shopNextRefreshTime = DateTime.MinValue;
        }

        public void TradeLegalListItemInfosDictUpdate(uint version, int tradeItemId, List<TradeListItemInfo> tradeLegaListItemInfos, DateTime nextRefreshTime)
        {
            // A new version clears every item's list and records the new refresh time. With the
            // same version, data is appended, so one version can be filled over several calls.
            // Example: version 5 for item 101, then version 5 for item 102, keeps both; a
            // following version 6 for item 101 drops both first.
            if(m_legalVersion != version)
            {
                m_tradeLegalListItemInfosDict.Clear();
                m_legalVersion = version;
                m_legalNextRefreshTime = nextRefreshTime;
            }
            List<TradeListItemInfo> temList;
            if(!m_tradeLegalListItemInfosDict.TryGetValue(tradeItemId,out temList))
            {
                temList = new List<TradeListItemInfo>();
                m_tradeLegalListItemInfosDict.Add(tradeItemId, temList);
            }
            temList.AddRange(tradeLegaListItemInfos);

        }

        public void TradeIllegalListItemInfosUpdate(uint version, List<TradeListItemInfo> tradeIllegalListItemInfos, DateTime nextRefreshTime)
        {
            // An unchanged version ignores the call entirely, including its refresh time.
            if (m_illegalVersion == version)
                return;

            m_tradeIllegalListItemInfos.Clear();
            m_tradeIllegalListItemInfos.AddRange(tradeIllegalListItemInfos);
            m_illegalVersion = version;
            m_illegalNextRefreshTime = nextRefreshTime;
        }

        public void TradeNpcShopItemInfosUpdate(uint version, List<TradeNpcShopItemInfo> tradeNpcShopItemInfos, DateTime nextRefreshTime)
        {
            if (m_shopVersion == version)
                return;

            m_currTradeNpcShopItemInfos.Clear();
            m_currTradeNpcShopItemInfos.AddRange(tradeNpcShopItemInfos);
            m_shopVersion = version;
            m_shopNextRefreshTime = nextRefreshTime;
        }

        /// <summary>
        /// Returns null when no list is cached for the id; otherwise it returns the live cached
        /// list.
        /// </summary>
        public List<TradeListItemInfo> GetTradeLegalListItemInfosByItemId(int id)
        {
            List<TradeListItemInfo> temList;
            m_tradeLegalListItemInfosDict.TryGetValue(id, out temList);
            return temList;
        }

        public List<TradeListItemInfo> GetAllTradeIllegalListItemInfos()
        {
            return m_tradeIllegalListItemInfos;
        }

        public List<TradeNpcShopItemInfo> GetCurrTradeNpcShopItemInfos()
        {
            return m_currTradeNpcShopItemInfos;
        }

        public uint GetTradeLegalListVersion()
        {
            return m_legalVersion;
        }

        public uint GetTradeIllegalListVersion()
        {
            return m_illegalVersion;
        }

        public uint GetCurrTradeNpcShopVersion()
        {
            return m_shopVersion;
        }

        public DateTime GetTradeLegalListNextRefreshTime()
        {
            return m_legalNextRefreshTime;
        }

        public DateTime GetTradeIlegalListNextRefreshTime()
        {
            return m_illegalNextRefreshTime;
        }

        public DateTime GetCurrTradeNpcShopNextRefreshTime()
        {
            return m_shopNextRefreshTime;
        }
    }
}
