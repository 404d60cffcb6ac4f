using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The requests of the auction, the player's infos and rankings, the star field pools and
    /// infection, and the items in the item store. True means only that the request went out;
    /// the result comes with the matching ack.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        private bool SendRequest(object req, string senderName)
        {
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendMessage {0} fail", senderName));
                return false;
            }
            return true;
        }

        public bool SendAuctionItemTypeListReq(int itemType)
        {
            return SendRequest(new AuctionItemTypeListReq { ItemType = itemType }, "SendAuctionItemTypeListReq");
        }

        /// <summary>
        /// The orders on sale for one auction item.
        /// </summary>
        public bool SendAuctionItemInfoReq(int auctionItemId)
        {
            return SendRequest(new AuctionItemInfoReq { AuctionItemId = auctionItemId }, "SendAuctionItemInfoReq");
        }

        /// <summary>
        /// Buys itemCount of the item for cost in all; the server takes the cheapest orders.
        /// </summary>
        public bool SendAuctionItemBuyReq(int auctionItemId, int itemCount, long cost)
        {
            var req = new AuctionItemBuyReq { AuctionItemId = auctionItemId, ItemCount = itemCount, Cost = cost };
            return SendRequest(req, "SendAuctionItemBuyReq");
        }

        /// <summary>
        /// Puts itemCount of the stored item on sale at price each for period.
        /// </summary>
        public bool SendAuctionItemOnShelveReq(ulong auctionItemInsId, int auctionItemId, int itemCount, long price, int period)
        {
            var req = new AuctionItemOnShelveReq
            {
                AuctionItemInsId = auctionItemInsId,
                AuctionItemId = auctionItemId,
                ItemCount = itemCount,
                Price = price,
                Period = period
            };
            return SendRequest(req, "SendAuctionItemOnShelveReq");
        }

        /// <summary>
        /// Takes the player's order off sale; the unsold items come back.
        /// </summary>
        public bool SendAuctionItemCallBackReq(ulong auctionItemInsId)
        {
            return SendRequest(new AuctionItemCallBackReq { AuctionItemInsId = auctionItemInsId }, "SendAuctionItemCallBackReq");
        }

        /// <summary>
        /// Takes the player's order off the shelf before it has sold out.
        /// </summary>
        public bool SendAuctionItemUnShelveReq(ulong auctionItemInsId)
        {
            return SendRequest(new AuctionItemUnShelveReq { AuctionItemInsId = auctionItemInsId }, "SendAuctionItemUnShelveReq");
        }

        /// <summary>
        /// The player's own orders.
        /// </summary>
        public bool SendPlayerAuctionItemReq()
        {
            return SendRequest(new PlayerAuctionItemReq(), "SendPlayerAuctionItemReq");
        }

        /// <summary>
        /// Other players' simple infos; versionList gives, index by index, the version of each
        /// one the client holds already.
        /// </summary>
        public bool SendPlayerSimpleInfoGetReq(System.Collections.Generic.List<string> gameUserIdList, System.Collections.Generic.List<int> versionList)
        {
            var req = new PlayerSimpleInfoGetReq();
            req.GameUserIdList.AddRange(gameUserIdList);
            req.VersionList.AddRange(versionList);
            return SendRequest(req, "SendPlayerSimpleInfoGetReq");
        }

        /// <summary>
        /// The first topNum entries of the ranking list.
        /// </summary>
        public bool SendRankingListInfoQueryReq(RankingListType rankingListType, int topNum)
        {
            var req = new RankingListInfoQueryReq { RankingListType = (int)rankingListType, QueryTopNum = topNum };
            return SendRequest(req, "SendRankingListInfoQueryReq");
        }

        /// <summary>
        /// The quest and mission pool counts of the star field's solar systems, unless the client's
        /// dataVersion is current.
        /// </summary>
        public bool SendStarFieldPoolCountInfoReq(int starFieldId, uint dataVersion)
        {
            var req = new StarFieldPoolCountInfoReq { StarFieldId = starFieldId, DataVersion = dataVersion };
            return SendRequest(req, "SendStarFieldPoolCountInfoReq");
        }

        public bool SendStarFieldSolarSystemPoolCountInfoReq(int solarSystemId)
        {
            var req = new StarFieldSolarSystemPoolCountInfoReq { SolarSystemId = solarSystemId };
            return SendRequest(req, "SendStarFieldSolarSystemPoolCountInfoReq");
        }

        /// <summary>
        /// The infection of the star field's solar systems, unless the client's dataVersion is
        /// current.
        /// </summary>
        public bool SendStarfieldInfectInfoReq(int starFieldId, uint dataVersion)
        {
            var req = new StarFieldInfectInfoReq { StarFieldId = starFieldId, DataVersion = dataVersion };
            return SendRequest(req, "SendStarfieldInfectInfoReq");
        }

        /// <summary>
        /// The infection of one solar system.
        /// </summary>
        public bool SendSolarSystemInfectInfoReq(int solarSystemId)
        {
            var req = new StarFieldSolarSystemInfectInfoReq { SolarSystemId = solarSystemId };
            return SendRequest(req, "SendSolarSystemInfectInfoReq");
        }

        /// <summary>
        /// The star field's wormhole gates (the common ones, the rare ones, or both), unless the
        /// client's dataVersion is current.
        /// </summary>
        public bool SendStarfieldWormholeGateInfoReq(bool needWormholeInfo, bool needRareWormholeInfo, int starFieldId, uint dataVersion)
        {
            var req = new StarFieldWormholeGateInfoReq
            {
                NeedWormholeInfo = needWormholeInfo,
                NeedRareWormholeInfo = needRareWormholeInfo,
                StarFieldId = starFieldId,
                DataVersion = dataVersion
            };
            return SendRequest(req, "SendStarfieldWormholeGateInfoReq");
        }

        /// <summary>
        /// The guild battles going on in the star field, unless the client's dataVersion is
        /// current.
        /// </summary>
        public bool SendGuildCurrStarfieldGuildBattleInfoReq(int starFieldId, uint dataVersion)
        {
            var req = new GuildCurrStarfieldGuildBattleInfoReq { StarFieldId = starFieldId, DataVersion = dataVersion };
            return SendRequest(req, "SendGuildCurrStarfieldGuildBattleInfoReq");
        }

        /// <summary>
        /// Scans for delegate mission signals.
        /// </summary>
        public bool SendSignalDelegateScanReq()
        {
            return SendRequest(new SignalDelegateScanReq(), "SendSignalDelegateScanReq");
        }

        /// <summary>
        /// Scans for manual quest signals.
        /// </summary>
        public bool SendMannualSignalScanReq()
        {
            return SendRequest(new SignalManualScanReq(), "SendMannualSignalScanReq");
        }

        /// <summary>
        /// Scans for PVP signals.
        /// </summary>
        public bool SendPvpSignalScanReq()
        {
            return SendRequest(new SignalPVPScanReq(), "SendPvpSignalScanReq");
        }

        /// <summary>
        /// Uses the guild's sentry probe in the solar system.
        /// </summary>
        public bool SendGuildSentryProbeUseReq(int solarSystemId)
        {
            return SendRequest(new GuildSentryProbeUseReq { SolarSystemId = solarSystemId }, "SendGuildSentryProbeUseReq");
        }

        /// <summary>
        /// Uses count of the item in the item store slot.
        /// </summary>
        public bool SendStoreItemUseReq(int storeItemIndex, int count)
        {
            var req = new StoreItemUseReq { StoreItemIndex = storeItemIndex, StoreItemCount = count };
            return SendRequest(req, "SendStoreItemUseReq");
        }

        /// <summary>
        /// The cracked box's opening animation has started: the crack block shows the box as
        /// cracked from now on. Nothing goes to the server.
        /// </summary>
        public void SendBoxCracedAnimationStart(int boxItemIndex)
        {
            m_lbCrack.CrackedAnimationPlay(boxItemIndex);
        }
    }
}
