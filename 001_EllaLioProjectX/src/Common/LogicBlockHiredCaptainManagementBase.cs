/*
 * Holds a player's hired captains in memory next to a data container that stores their records and
 * the wing man slot ids, and checks the actions a player may take on them. Initialize pulls the
 * data container, character and item store from the player context, and PostInitialize must run
 * after it. PostInitialize first builds one captain object per stored record through the
 * overridable CreateCaptain, then asks the abstract TryCreateStaticShip4Feats for each captain's
 * ships and attaches every ship that gets built. AddCaptain and RemoveCaptain update the container
 * and the in-memory list together. The Check methods test a requested action against captain,
 * ship, item store and bind money state, and report failure through an error-code out parameter.
 * CalcRetireExp and CalcRetireFeatsReserveRate work out retirement results from sub rank
 * configuration.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public abstract partial class LogicBlockHiredCaptainManagementBase
    {
        /// <summary>
        /// Set by Initialize and null until then; supplies the player level for experience checks,
        /// the bind money balance, and the stay-with-mother-ship and in-space state.
        /// </summary>
        protected LogicBlockCharacterBase m_lbCharacter;
        /// <summary>
        /// Set by Initialize; used to count mother ship store items by id and to fetch feats books
        /// by index.
        /// </summary>
        protected LogicBlockItemStoreBase m_lbItemStore;
        protected ILBPlayerContext m_playerContext;
        /// <summary>
        /// Data container for the persisted captain records and the wing man slot ids. Methods that
        /// count captains or read wing man slots go to it directly, not to m_captainList.
        /// </summary>
        protected IHiredCaptainManagementDataContainer m_dc;
        /// <summary>
        /// Runtime captain objects built from m_dc's records. InitCaptains, AddCaptain and
        /// RemoveCaptain keep it matching the container; lookups by instance id scan it in order.
        /// </summary>
        protected List<LBStaticHiredCaptain> m_captainList;

        protected LBStaticHiredCaptain m_currActiveWingMan;

        /// <summary>
        /// Raised by AddCaptain with the new captain's instance id, after that captain's ships are
        /// attached.
        /// </summary>
        public event Action<ulong> EventAddCaptain;

        public LogicBlockHiredCaptainManagementBase()
        {
            // Created here rather than in Initialize, so GetCaptainList returns an empty list
            // instead of null before initialization.
            m_captainList = new List<LBStaticHiredCaptain>();
        }

        public virtual bool Initialize(ILBPlayerContext playerCtx)
        {
            m_playerContext = playerCtx;
            // All four references come from the same context and are cached. Every later method
            // assumes Initialize has run.
            m_dc = playerCtx.GetHiredCaptainManagementDC();
            m_lbCharacter = playerCtx.GetLBCharacter();
            m_lbItemStore = playerCtx.GetLBItemStore();

            return true;
        }

        public virtual bool PostInitialize()
        {
            // Captains must exist before ships can be attached, because InitCaptainShips walks
            // m_captainList. If InitCaptains fails, ships are never built.
            if (!InitCaptains())
            {
                return false;
            }

            if (!InitCaptainShips())
            {
                return false;
            }

            return true;
        }

        public List<LBStaticHiredCaptain> GetCaptainList()
        {
            // Returns the live list itself, so a caller that changes it also changes this object's
            // state.
            return m_captainList;
        }

        public int GetCaptainCountBySubRankType(SubRankType rank)
        {
            int result = 0;
            // Counts over the container's records, not the runtime objects, matching on the sub
            // rank in each record's static info. The result is 0 when no record matches.
            foreach (var c in m_dc.GetCaptainList())
            {
                if (c.m_staticInfo.m_subRank == rank)
                {
                    result++;
                }
            }

            return result;
        }

        public LBStaticHiredCaptain GetCaptainByInstanceId(ulong captainInstanceId)
        {
            // Linear scan that returns the first match in list order, or null when no captain has
            // that id. The Check methods rely on the null result to detect unknown captains.
            foreach (var captain in m_captainList)
            {
                if (captain.GetInstanceId() == captainInstanceId)
                {
                    return captain;
                }
            }

            return null;
        }

        protected bool AddCaptain(LBStaticHiredCaptain captain)
        {
            if (captain == null)
            {
                return false;
            }

            // The record goes into the data container before the runtime object joins the list, so
            // both stores hold the captain when the ships are attached.
            m_dc.AddCaptain(captain.GetNpcCaptainInfo());
            m_captainList.Add(captain);

            var shipList = captain.GetShipList();
            foreach (var shipInfo in shipList)
            {
                // Ships the factory cannot build come back null and are skipped. The captain is
                // still added and true is still returned.
                var ship = TryCreateStaticShip4Feats(shipInfo.m_npcCaptainShipId, shipInfo.m_needRepair, captain);
                if (ship == null)
                {
                    continue;
                }

                captain.AttachShip(shipInfo.m_npcCaptainShipId, ship);
            }

            // Fired last, so a handler sees the captain already in both stores and carrying every
            // ship that could be built.
            if (EventAddCaptain != null)
            {
                EventAddCaptain(captain.GetInstanceId());
            }

            return true;
        }

        protected bool RemoveCaptain(LBStaticHiredCaptain captain)
        {
            if (captain == null)
            {
                return false;
            }

            // The container is told to remove the id whether or not the object is in the list. The
            // return value reports only the list removal, so it is false when this exact object
            // was not held.
            m_dc.RemoveCaptain(captain.GetInstanceId());
            return m_captainList.Remove(captain);
        }

        public bool IsCaptainWingMan(LBStaticHiredCaptain captain)
        {
            if (captain == null)
            {
                return false;
            }

            foreach (var capId in m_dc.GetWingManList())
            {
                // A zero id counts as an unoccupied slot and is skipped. HasAvailableWingMan and
                // GetAvailableWingMan follow the same rule.
                if (capId == 0)
                {
                    continue;
                }

                if (capId == captain.GetInstanceId())
                {
                    return true;
                }
            }

            return false;
        }

        public int CheckAddExp2Captain(LBStaticHiredCaptain captain, int addExp, out int wasteExp)
        {
            // Passes the player's current level along with the experience, so the captain's own
            // check can weigh the gain against that level. Both the return value and wasteExp come
            // straight from LBStaticHiredCaptain.CheckAddExp.
            return captain.CheckAddExp(addExp, m_lbCharacter.GetLevel(), out wasteExp);
        }

        public bool CheckLearnFeatsBook(LBStaticHiredCaptain captain, int featsBookItemIndex, out int errCode)
        {
            errCode = 0;
            // A captain on a delegate mission or working at a station fails before the item is
            // looked at. The same check opens CheckCaptainRetire.
            if (captain.IsInDelegateMission() || captain.IsInStationWorking())
            {
                errCode = -1327;
                return false;
            }

            var itemFeatsBook = m_lbItemStore.GetItemByIndex(featsBookItemIndex);
            // The index must point to an existing feats book that is in the base store. Any of
            // these three failures gives the same error code.
            if (itemFeatsBook == null || itemFeatsBook.GetItemType() != StoreItemType.StoreItemType_FeatsBook
                || !itemFeatsBook.IsInBaseStore())
            {
                errCode = -1324;
                return false;
            }

            var bookConf = itemFeatsBook.GetConfigInfo<ConfigDataNpcCaptainFeatsBookInfo>();
            var featsConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(bookConf.FeatsId);
            // A book whose feat has no config, or whose feat is a ship-type feat, is rejected.
            if (featsConf == null || featsConf.FeatsType == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                errCode = -1326;
                return false;
            }

            var capFeat = captain.GetAdditionFeatsById(bookConf.FeatsId);
            // A book only passes if it raises the feat. For example, if the captain has this feat
            // at level 3, a level 3 book fails and a level 4 book passes. If the captain lacks the
            // feat entirely, a book of any level passes.
            if (capFeat != null && bookConf.FeatsLevel <= capFeat.GetLevel())
            {
                errCode = -1325;
                return false;
            }

            return true;
        }

        public bool CheckCaptainRetire(LBStaticHiredCaptain captain, int useExtraItemCount, int selectedFeatsId, out int errCode)
        {
            errCode = 0;
            if (captain.IsInDelegateMission() || captain.IsInStationWorking())
            {
                errCode = -1327;
                return false;
            }

            // A negative count is rejected. Zero skips the store lookup, and a positive count must
            // be covered by the mother ship's stock of the retire item named by a configurable
            // constant. For example, 2 in stock with 3 requested fails.
            if (useExtraItemCount < 0)
            {
                errCode = -1328;
                return false;
            }
            else if (useExtraItemCount > 0)
            {
                var itemIdRetiringCharm = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.COMMON_INFO_STAR_NPCSHIP_RETIREITEMID).Value;
                var countMs = m_lbItemStore.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, itemIdRetiringCharm);
                if (countMs < useExtraItemCount)
                {
                    errCode = -1328;
                    return false;
                }
            }

            // Zero means no feat was chosen to keep. Otherwise the id must be one of the captain's
            // additional feats, and that feat must not be a static one.
            if (selectedFeatsId != 0)
            {
                var capFeat = captain.GetAdditionFeatsById(selectedFeatsId);
                if (capFeat == null)
                {
                    errCode = -1329;
                    return false;
                }

                if (capFeat.IsStatic())
                {
                    errCode = -1330;
                    return false;
                }
            }

            return true;
        }

        protected long CalcRetireExp(LBStaticHiredCaptain captain)
        {
            // With no config for the captain's sub rank the result is 0, and the captain's total
            // experience is not added either.
            var subRankConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataHiredCaptainSubRankInfo((int)captain.GetSubRank());
            if (subRankConf == null)
            {
                return 0;
            }

            var retireExp = subRankConf.RetireExp;
            double expDoubleProb = subRankConf.RetireExpDoubleProbability;
            // Draws one value in [0, 1) from the player context's random source on every call, and
            // doubles the base experience when the configured probability is at least that draw.
            if (expDoubleProb >= m_playerContext.GetRandom().NextDouble())
            {
                retireExp *= 2;
            }

            var totalExp = captain.GetTotalExp();
            // Example: RetireExp 100, doubled to 200, plus a total experience of 500 gives 700.
            var result = retireExp + totalExp;
            return result;
        }

        public double CalcRetireFeatsReserveRate(LBStaticHiredCaptain captain, int selectedFeatsId, int useExtraItemCount)
        {
            // The configured constant is read as a percentage, so 10 becomes 0.1 per extra item.
            var extraItemRate = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.COMMON_INFO_STAR_RETIREEXPRITEM_RATE_PERITEM).Value / 100.0;

            var selectedFeatsRate = 0.0;
            if (selectedFeatsId != 0)
            {
                var selectedFeats = captain.GetAdditionFeatsById(selectedFeatsId);
                // Assumes selectedFeatsId names one of the captain's additional feats, which is
                // what CheckCaptainRetire verifies.
                selectedFeatsRate = selectedFeats.GetLevelConf().RetireReserveFeatRate;
            }

            var subRankConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataHiredCaptainSubRankInfo((int)captain.GetSubRank());
            var subRankProb = 0.0;
            if (subRankConf != null)
            {
                subRankProb = subRankConf.RetireReserveFeatProbability;
            }

            // Worked example: selectedFeatsRate 0.5, extraItemRate 0.1, subRankProb 0.2 and 2
            // extra items give 0.5 * (0.1 * 2 + 0.2) = 0.2. useExtraItemCount is multiplied by
            // extraItemRate. The result is not clamped, so it can exceed
            // 1. It is 0 whenever no feat is selected.
            var fullRate = selectedFeatsRate * (extraItemRate * useExtraItemCount + subRankProb);
            return fullRate;
        }

        public bool CheckSetCurrShip(ulong captainInstanceId, int npcCaptainShipId, out int errcode)
        {
            errcode = 0;
            var captain = GetCaptainByInstanceId(captainInstanceId);
            if (captain == null)
            {
                // An unknown captain and an unknown ship id give the same error code.
                errcode = -1300;
                return false;
            }

            var ship = captain.GetShipInfoByNpcCaptainShipId(npcCaptainShipId);
            if (ship == null)
            {
                errcode = -1300;
                return false;
            }

            if (captain.IsInDelegateMission())
            {
                errcode = -1301;
                return false;
            }

            // Choosing the ship that is already current is rejected. A captain with no current
            // ship skips this check.
            if (captain.GetCurrShip() != null && captain.GetCurrShip().m_npcCaptainShipId == npcCaptainShipId)
            {
                errcode = -1302;
                return false;
            }

            // The ship must be unlocked and must not need repair before it can become current.
            if (!ship.m_isAvailable)
            {
                errcode = -1303;
                return false;
            }

            if (ship.m_needRepair)
            {
                errcode = -1304;
                return false;
            }

            return true;
        }

        public bool CheckUnlockShip(ulong captainInstanceId, int npcCaptainShipId, out int errcode, out List<ShipCompListConfInfo> unlockShipCompList, out float needBindMoney)
        {
            errcode = 0;
            unlockShipCompList = null;
            needBindMoney = 0;
            // Unlocking requires the player to be with the mother ship. The checks then run in
            // order, and the first failure sets the code.
            if (!m_lbCharacter.IsStayWithMotherShip())
            {
                errcode = -1305;
                return false;
            }

            var captain = GetCaptainByInstanceId(captainInstanceId);
            if (captain == null)
            {
                errcode = -1306;
                return false;
            }

            var ship = captain.GetShipInfoByNpcCaptainShipId(npcCaptainShipId);
            if (ship == null || ship.m_npcCaptainShipConf == null)
            {
                errcode = -1306;
                return false;
            }

            // The captain's level must reach the ship's AvailableLevel. For example, a captain at
            // level 9 cannot unlock a ship with AvailableLevel 10.
            if (captain.GetLevel() < ship.m_npcCaptainShipConf.AvailableLevel)
            {
                errcode = -1307;
                return false;
            }

            if (ship.m_isAvailable)
            {
                errcode = -1308;
                return false;
            }

            // When the ship depends on another ship, that other ship must already be unlocked. A
            // ship with no dependency skips this check.
            if (ship.m_dependShipInfo != null && !ship.m_dependShipInfo.m_isAvailable)
            {
                errcode = -1309;
                return false;
            }

            // Whatever code the component check set is replaced with -1310. The component list and
            // bind money total it produced stay in the out parameters.
            if (!CheckUnlockShipCompList(ship, out errcode, out unlockShipCompList, out needBindMoney))
            {
                errcode = -1310;
                return false;
            }

            return true;
        }

        public bool CheckUnlockShipCompList(LBStaticHiredCaptain.ShipInfo shipInfo, out int errcode, out List<ShipCompListConfInfo> unlockShipCompList, out float needBindMoney)
        {
            errcode = 0;
            needBindMoney = 0;

            var shipCompInfoConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipCompInfo(shipInfo.m_npcCaptainShipConf.ShipCompInfoId);
            // The returned list is the configured unlock list itself. On success the caller gets
            // both this list and the bind money total.
            unlockShipCompList = shipCompInfoConf.ShipCompList4Unlock;
            foreach (var unlockShipCompListConfInfo in unlockShipCompList)
            {
                // Each entry is compared with the mother ship's stock. Any shortfall is priced in
                // bind money; for example, 5 needed with 2 in stock prices 3 items.
                var shipCompItemCount = m_lbItemStore.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, unlockShipCompListConfInfo.shipCompId);
                if (shipCompItemCount < unlockShipCompListConfInfo.Num)
                {
                    var itemNeedBindMoney = LBStoreItem.CalcBindMoneyBuyPrice(unlockShipCompListConfInfo.shipCompId, StoreItemType.StoreItemType_Normal,
                        unlockShipCompListConfInfo.Num - shipCompItemCount);
                    // A price of 0 means the shortfall cannot be covered with bind money, so the
                    // whole check fails.
                    if (itemNeedBindMoney == 0)
                    {
                        errcode = -1310;
                        return false;
                    }

                    needBindMoney += itemNeedBindMoney;
                }
            }

            // The balance is compared only when something has to be bought. When every component
            // is in stock, the check passes with a total of 0.
            if (needBindMoney > 0 && m_lbCharacter.GetBindMoney() < needBindMoney)
            {
                errcode = -1310;
                return false;
            }

            return true;
        }

        public bool CheckRepairShip(ulong captainInstanceId, int npcCaptainShipId, out int errcode, out List<ShipCompListConfInfo> repairShipCompList, out float needBindMoney)
        {
            errcode = 0;
            repairShipCompList = null;
            needBindMoney = 0;
            if (!m_lbCharacter.IsStayWithMotherShip())
            {
                errcode = -1311;
                return false;
            }

            var captain = GetCaptainByInstanceId(captainInstanceId);
            if (captain == null)
            {
                errcode = -1312;
                return false;
            }

            var ship = captain.GetShipInfoByNpcCaptainShipId(npcCaptainShipId);
            if (ship == null || ship.m_npcCaptainShipConf == null)
            {
                errcode = -1312;
                return false;
            }

            // Repair is only allowed on an unlocked ship that is flagged as needing repair.
            if (!ship.m_isAvailable)
            {
                errcode = -1313;
                return false;
            }

            if (!ship.m_needRepair)
            {
                errcode = -1314;
                return false;
            }

            // Unlike CheckUnlockShip, the code from the component check is passed on unchanged.
            if (!CheckRepairShipCompList(ship, out errcode, out repairShipCompList, out needBindMoney))
            {
                return false;
            }

            return true;
        }

        public bool CheckRepairShipCompList(LBStaticHiredCaptain.ShipInfo shipInfo, out int errcode, out List<ShipCompListConfInfo> repairShipCompList, out float needBindMoney)
        {
            errcode = 0;
            needBindMoney = 0;

            var shipCompInfoConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainShipCompInfo(shipInfo.m_npcCaptainShipConf.ShipCompInfoId);
            // Same costing as CheckUnlockShipCompList, but over the configured repair list and
            // with its own error code.
            repairShipCompList = shipCompInfoConf.ShipCompList4Repaire;
            foreach (var repairShipCompListConfInfo in repairShipCompList)
            {
                var shipCompItemCount = m_lbItemStore.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, repairShipCompListConfInfo.shipCompId);
                if (shipCompItemCount < repairShipCompListConfInfo.Num)
                {
                    var itemNeedBindMoney = LBStoreItem.CalcBindMoneyBuyPrice(repairShipCompListConfInfo.shipCompId, StoreItemType.StoreItemType_Normal,
                        repairShipCompListConfInfo.Num - shipCompItemCount);
                    if (itemNeedBindMoney == 0)
                    {
                        errcode = -1315;
                        return false;
                    }

                    needBindMoney += itemNeedBindMoney;
                }
            }

            if (needBindMoney > 0 && m_lbCharacter.GetBindMoney() < needBindMoney)
            {
                errcode = -1315;
                return false;
            }

            return true;
        }

        public bool CheckCaptainWingManSet(int srcIndex, int destIndex, ulong srcCaptainInstanceId, out ulong destCaptainInstanceId, out int errCode)
        {
            errCode = 0;
            destCaptainInstanceId = 0;
            // Slot indices must be below 3. A negative index stands for no slot: a negative source
            // means a captain from outside the slots, and a negative destination means no target
            // slot. Both negative, or both the same, is rejected.
            if (srcIndex >= 3 || destIndex >= 3)
            {
                errCode = -1331;
                return false;
            }

            if (srcIndex < 0 && destIndex < 0)
            {
                errCode = -1331;
                return false;
            }

            if (srcIndex == destIndex)
            {
                errCode = -1331;
                return false;
            }

            var srcCaptain = GetCaptainByInstanceId(srcCaptainInstanceId);
            if (srcCaptain == null)
            {
                errCode = -1332;
                return false;
            }

            if (srcCaptain.IsInDelegateMission())
            {
                errCode = -1333;
                return false;
            }

            // Assumes the captain has a current ship. That ship must be unlocked and must not need
            // repair.
            if (!srcCaptain.GetCurrShip().m_isAvailable || srcCaptain.GetCurrShip().m_needRepair)
            {
                errCode = -1334;
                return false;
            }

            var wingManList = m_dc.GetWingManList();
            if (destIndex >= 0)
            {
                // Reports the id in the destination slot to the caller, or 0 when the slot is
                // empty; it stays 0 when destIndex is negative.
                destCaptainInstanceId = wingManList[destIndex];
            }

            if (srcIndex >= 0)
            {
                // When a source slot is given, it must hold this captain. For example, srcIndex 1
                // passes only if slot 1 holds srcCaptainInstanceId.
                if (wingManList[srcIndex] != srcCaptainInstanceId)
                {
                    errCode = -1332;
                    return false;
                }
            }
            else
            {
                // A captain coming from outside the slots must not already sit in any slot.
                if (IsCaptainWingMan(srcCaptain))
                {
                    errCode = -1332;
                    return false;
                }
            }

            return true;
        }

        public bool CheckCaptainWingManSummon(List<ShipType> sceneShipTypeLimit, out LBStaticHiredCaptain captain, out int errCode)
        {
            captain = null;
            errCode = 0;
            if (!m_playerContext.GetLBCharacter().IsInSpace())
            {
                errCode = -724;
                return false;
            }

            // Gives -725 at once when every slot is zero, before any captain is looked up.
            var ua = GetAvailableWingMan();
            if (ua == 0)
            {
                errCode = -725;
                return false;
            }

            // Walks the slots in order and returns the first captain that exists, is not on a
            // delegate mission, and whose current ship type fits the scene's limit. Ids with no
            // known captain are skipped.
            foreach(var instanceId in m_dc.GetWingManList())
            {
                captain = GetCaptainByInstanceId(instanceId);
                if (captain == null || captain.IsInDelegateMission())
                {
                    continue;
                }

                if (!CommonLogicUtil.IsMatchShipTypeLimitForWingManShip(sceneShipTypeLimit, captain.GetCurrShipType()))
                {
                    continue;
                }

                return true;
            }

            // Reached only when no slot passes every check.
            errCode = -727;
            return false;
        }

        public ulong[] GetWingManList()
        {
            // Returns the container's array directly, in slot order and including zero entries.
            return m_dc.GetWingManList();
        }

        public bool HasAvailableWingMan()
        {
            // True when any slot holds a non-zero id. Mission state and ship state are not checked
            // here.
            foreach (var wingManId in m_dc.GetWingManList())
            {
                if (wingManId == 0)
                {
                    continue;
                }

                return true;
            }

            return false;
        }

        public ulong GetAvailableWingMan()
        {
            // Returns the first non-zero id in slot order, or 0 when every slot is empty.
            foreach (var wingManId in m_dc.GetWingManList())
            {
                if (wingManId == 0)
                {
                    continue;
                }

                return wingManId;
            }

            return 0;
        }

        public bool CheckWingShipEnable()
        {
            // Only tests whether some slot is occupied, the same as HasAvailableWingMan.
            return HasAvailableWingMan();
        }

        protected bool InitCaptains()
        {
            var captainInfoList = m_dc.GetCaptainList();
            // Builds one object per stored record without calling AddCaptain, so the container is
            // not written to again and EventAddCaptain is not raised. Ships are attached later by
            // InitCaptainShips.
            foreach (var captainInfo in captainInfoList)
            {
                var hc = CreateCaptain(captainInfo);
                m_captainList.Add(hc);
            }

            return true;
        }

        /// <summary>
        /// Subclasses override this to build a specialised captain type. Both InitCaptains and any
        /// caller adding captains rely on it.
        /// </summary>
        /// <summary>
        /// Builds the ship object of a ship a captain's feat grants; each side (client, server)
        /// builds its own kind of ship. needRepire marks a ship that starts out needing repair.
        /// </summary>
        protected abstract LBStaticHiredCaptainShipBase TryCreateStaticShip4Feats(int npcCaptainShipId, bool needRepire, LBStaticHiredCaptain captain);

        /// <summary>
        /// Subclasses override this to return their own captain type. The captain is given the data
        /// container and the player's buff factory.
        /// </summary>
        protected virtual LBStaticHiredCaptain CreateCaptain(NpcCaptainInfo captainInfo)
        {
            var result = new LBStaticHiredCaptain(captainInfo, m_dc, m_playerContext.GetBufFactory());
            return result;
        }

        protected bool InitCaptainShips()
        {
            foreach (var c in m_captainList)
            {
                var shipList = c.GetShipList();
                // Same attach rule as AddCaptain: ships that cannot be built are skipped, and the
                // method still returns true.
                foreach (var npcShipInfo in shipList)
                {
                    var ship = TryCreateStaticShip4Feats(npcShipInfo.m_npcCaptainShipId, npcShipInfo.m_needRepair,c);
                    if (ship == null)
                    {
                        continue;
                    }

                    c.AttachShip(npcShipInfo.m_npcCaptainShipId, ship);
                }
            }

            return true;
        }

        protected void AddAddtionFeats2Captain(LBStaticHiredCaptain captain, int festsId, int level)
        {
            // Adds the feat at the given level. Only a ship-type feat also gets a ship, built as
            // not needing repair and attached under the ship id taken from that feat; a null build
            // is ignored.
            var feats = captain.AddAdditionFeats(festsId, level);
            if (feats.GetFeatsType() == NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                var s = TryCreateStaticShip4Feats(feats.GetNpcCaptainShipId(), false, captain);
                if (s != null)
                {
                    captain.AttachShip(feats.GetNpcCaptainShipId(), s);
                }
            }
        }

    }
}
