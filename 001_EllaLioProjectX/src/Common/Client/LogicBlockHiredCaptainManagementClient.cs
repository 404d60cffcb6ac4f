/*
 * Manages hired captains on the client, building on the shared base that holds the captain list,
 * the wingman slots and references to the character and item store. A captain's feats can change
 * through a server sync, an init-plus-addition update or learning a feats book. Each time, every
 * new or upgraded feat of ship type gets a freshly built static ship attached under its ship id.
 * Actions that use up items remove them from the client item store before changing captain state,
 * and stop when a removal fails. Wingman slot edits are written straight to the data container.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockHiredCaptainManagementClient : LogicBlockHiredCaptainManagementBase
    {
        /// <summary>
        /// Builds a default data container from the ship id and repair flag, then wraps it in a
        /// client ship tied to the captain and the player context.
        /// </summary>
        protected override LBStaticHiredCaptainShipBase TryCreateStaticShip4Feats(int npcCaptainShipId,
            bool needRepire, LBStaticHiredCaptain captain)
        {
            StaticHiredCaptainShipDataContainerDefault dc =
                new StaticHiredCaptainShipDataContainerDefault(npcCaptainShipId, needRepire);
            return new LBStaticHiredCaptainShipClient(dc, captain, m_playerContext);
        }

        public int AddExp2Captain(LBStaticHiredCaptain captain, int exp)
        {
            // The player's current level is passed along with the experience, and the return value
            // is whatever the captain's AddExp reports.
            int playerLevel = m_lbCharacter.GetLevel();
            return captain.AddExp(exp, playerLevel);
        }

        public void OnSyncCaptainFeats(ulong captainInstanceId, List<IdLevelInfo> additionFeats,
            out List<LBNpcCaptainFeats> newFeatsList, out List<LBNpcCaptainFeats> upgradeFeatsList)
        {
            newFeatsList = null;
            upgradeFeatsList = null;
            // An unknown captain leaves both out lists null.
            LBStaticHiredCaptain targetCaptain = GetCaptainByInstanceId(captainInstanceId);
            if (targetCaptain == null)
            {
                return;
            }

            targetCaptain.UpdateFeatsInfo(additionFeats, out newFeatsList, out upgradeFeatsList);
            // New and upgraded feats are merged into one list, so an upgraded ship feat also gets
            // a new ship attached. Feats of other types are skipped, and each ship is created
            // without a repair need.
            List<LBNpcCaptainFeats> newShipNpcCaptainFeatsList = new List<LBNpcCaptainFeats>(newFeatsList);
            newShipNpcCaptainFeatsList.AddRange(upgradeFeatsList);
            foreach (LBNpcCaptainFeats feats in newShipNpcCaptainFeatsList)
            {
                if (feats.GetFeatsType() != NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
                {
                    continue;
                }

                LBStaticHiredCaptainShipBase ship = TryCreateStaticShip4Feats(feats.GetNpcCaptainShipId(), false
                    , targetCaptain);
                targetCaptain.AttachShip(feats.GetNpcCaptainShipId(), ship);
            }
        }

        public void CaptainInitAndAdditionFeatsUpdate(ulong captainInstanceId, List<IdLevelInfo> additionFeats,
            List<IdLevelInfo> initFeats)
        {
            List<LBNpcCaptainFeats> newFeatsList = new List<LBNpcCaptainFeats>();
            List<LBNpcCaptainFeats> upgradeFeatsList = new List<LBNpcCaptainFeats>();
            LBStaticHiredCaptain dstCaptain = GetCaptainByInstanceId(captainInstanceId);
            if (dstCaptain == null)
            {
                return;
            }

            // Works like OnSyncCaptainFeats, but applies the initial feats along with the
            // additions; the preallocated lists are replaced by the out results.
            dstCaptain.UpdateAllFeatsInfo(additionFeats, initFeats, out newFeatsList, out upgradeFeatsList);
            List<LBNpcCaptainFeats> newShipNpcCaptainFeatsList = new List<LBNpcCaptainFeats>(newFeatsList);
            newShipNpcCaptainFeatsList.AddRange(upgradeFeatsList);
            foreach (LBNpcCaptainFeats feats in newShipNpcCaptainFeatsList)
            {
                if (feats.GetFeatsType() != NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
                {
                    continue;
                }

                LBStaticHiredCaptainShipBase ship = TryCreateStaticShip4Feats(feats.GetNpcCaptainShipId(), false
                    , dstCaptain);
                dstCaptain.AttachShip(feats.GetNpcCaptainShipId(), ship);
            }
        }

        public int AddExp2CaptainByItem(LBStaticHiredCaptain captain, int itemId, int itemCount)
        {
            var normalItemConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
            if (normalItemConfig == null)
            {
                return 0;
            }

            // Total experience is Param times the count: Param 100 with 3 items gives 300. The
            // items are removed before the experience is granted, and a failed removal returns 0
            // with the captain unchanged.
            var addedExp = normalItemConfig.Param * itemCount;
            if (!(m_lbItemStore as LogicBlockItemStoreClient).RemoveMSStoreItemById(
            EllaLio.ConfigData.StoreItemType.StoreItemType_Normal, itemId, itemCount))
            {
                return 0;
            }

            return AddExp2Captain(captain, addedExp);
        }

        public LBStaticHiredCaptain GetOneCaptainForTraining()
        {
            // Picks the first captain in list order that is neither on a delegate mission nor set
            // as a wingman; returns null when none qualifies.
            for (int i = 0; i < m_captainList.Count; i++)
            {
                var cap = m_captainList[i];
                if (!cap.IsInDelegateMission() && !IsCaptainWingMan(cap))
                {
                    return cap;
                }
            }

            return null;
        }

        public bool LearnFeatsBook(LBStaticHiredCaptain captain, int featsBookItemIndex,
            List<IdLevelInfo> additionFeats, out List<LBNpcCaptainFeats> newFeatsList,
            out List<LBNpcCaptainFeats> upgradeFeatsList)
        {
            newFeatsList = null;
            upgradeFeatsList = null;
            int newStoreItemCount = 0;
            // One item at the given store index is used up first. If that fails, the method
            // returns false with both out lists null and the feats unchanged.
            if (!(m_lbItemStore as LogicBlockItemStoreClient).RemoveMSStoreItemByIndex(
            featsBookItemIndex, 1, out newStoreItemCount))
            {
                return false;
            }

            captain.UpdateFeatsInfo(additionFeats, out newFeatsList, out upgradeFeatsList);
            List<LBNpcCaptainFeats> newShipNpcCaptainFeatsList = new List<LBNpcCaptainFeats>(newFeatsList);
            newShipNpcCaptainFeatsList.AddRange(upgradeFeatsList);
            foreach (LBNpcCaptainFeats feats in newShipNpcCaptainFeatsList)
            {
                if (feats.GetFeatsType() != NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
                {
                    continue;
                }

                LBStaticHiredCaptainShipBase ship = TryCreateStaticShip4Feats(feats.GetNpcCaptainShipId(), false,
                    captain);
                captain.AttachShip(feats.GetNpcCaptainShipId(), ship);
            }

            return true;
        }

        public void CaptainRetire(LBStaticHiredCaptain captain)
        {
            RemoveCaptain(captain);
        }

        public void SetCurrShip(ulong captainInstanceId, int npcCaptainShipId)
        {
            LBStaticHiredCaptain targetCaptain = GetCaptainByInstanceId(captainInstanceId);
            // The captain is used without a null check, so the id must belong to a listed captain.
            targetCaptain.SetCurrShip(npcCaptainShipId);
        }

        public void UnlockShip(ulong captainInstanceId, int npcCaptainShipId)
        {
            int bindMoneyCost = 0;
            List<ShipCompListConfInfo> needShipCompListConfInfoList = null;
            float needReputation = 0;

            // The check supplies the reputation amount and the component list; a failed check
            // returns before anything is taken.
            if (!CheckUnlockShip(captainInstanceId, npcCaptainShipId, out bindMoneyCost,
            out needShipCompListConfInfoList, out needReputation))
            {
                return;
            }

            if (needReputation > 0)
            {
                // The reputation value is truncated to a long and subtracted from bind money.
                m_lbCharacter.ModifyBindMoney(-1 * (long)needReputation, OperatieLogMoneyChangeType.NpcShop);
            }

            foreach (var item in needShipCompListConfInfoList)
            {
                var compStoreCount = m_lbItemStore.GetMSStoreItemCountById(
                    StoreItemType.StoreItemType_Normal, item.shipCompId);
                var needShipCompCount = item.Num;
                // Each component removes at most what is stored: needing 5 with 3 stored removes
                // 3. With none stored, that component is skipped, so a shortfall does not stop the
                // unlock at this step.
                if (compStoreCount < needShipCompCount)
                {
                    needShipCompCount = compStoreCount;
                    if (needShipCompCount == 0)
                    {
                        continue;
                    }
                }

                // A failed removal returns before the ship is marked available; the money and
                // components already taken stay removed.
                if (!(m_lbItemStore as LogicBlockItemStoreClient).RemoveMSStoreItemById(
                StoreItemType.StoreItemType_Normal, item.shipCompId, needShipCompCount))
                {
                    return;
                }
            }

            LBStaticHiredCaptain targetCaptain = GetCaptainByInstanceId(captainInstanceId);
            targetCaptain.SetShipAvialable(npcCaptainShipId);
        }

        public void RepairShip(ulong captainInstanceId, int npcCaptainShipId)
        {
            int bindMoneyCost = 0;
            List<ShipCompListConfInfo> needShipCompListConfInfoList = null;
            float needReputation = 0;

            // Takes the same money and component steps as UnlockShip, but ends by clearing the
            // ship's repair state.
            if (!CheckRepairShip(captainInstanceId, npcCaptainShipId, out bindMoneyCost,
                out needShipCompListConfInfoList, out needReputation))
            {
                return;
            }

            if (needReputation > 0)
            {
                m_lbCharacter.ModifyBindMoney(-1 * (long)needReputation, OperatieLogMoneyChangeType.NpcShop);
            }

            foreach (var item in needShipCompListConfInfoList)
            {
                var compStoreCount = m_lbItemStore.GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal,
                    item.shipCompId);
                var needShipCompCount = item.Num;
                if (compStoreCount < needShipCompCount)
                {
                    needShipCompCount = compStoreCount;
                    if (needShipCompCount == 0)
                    {
                        continue;
                    }
                }

                if (!(m_lbItemStore as LogicBlockItemStoreClient).RemoveMSStoreItemById(
                StoreItemType.StoreItemType_Normal, item.shipCompId, needShipCompCount))
                {
                    return;
                }
            }

            LBStaticHiredCaptain targetCaptain = GetCaptainByInstanceId(captainInstanceId);
            targetCaptain.SetShipRepairState(npcCaptainShipId, false);
        }

        public bool CaptainWingManSet(int srcIndex, int destIndex, ulong captainInstanceId)
        {
            // Moves the captain into slot destIndex and puts that slot's former occupant into slot
            // srcIndex; a negative index skips that side. With slots [A, B], captain B, src 1 and
            // dest 0, the result is [B, A]. If destIndex is negative, slot srcIndex is set to 0.
            // If srcIndex is negative, the former occupant of destIndex is dropped.
            ulong[] wingManList = GetWingManList();
            ulong wingManInstanceId = 0;
            if (destIndex >= 0)
            {
                // The occupant is read before either slot is written, so slot srcIndex receives
                // the old value.
                wingManInstanceId = wingManList[destIndex];
            }

            if (srcIndex >= 0)
            {
                m_dc.UpdateWingMan(srcIndex, wingManInstanceId);
            }

            if (destIndex >= 0)
            {
                m_dc.UpdateWingMan(destIndex, captainInstanceId);
            }


            return true;
        }

        public bool CaptainWingShipReturn(ulong captainInstanceId, bool isDestroyed)
        {
            LBStaticHiredCaptain recallCaptain = GetCaptainByInstanceId(captainInstanceId);
            // A destroyed wing ship puts the captain's current ship into repair, and the captain
            // is cleared from the first wingman slot that holds its id. A ship that returns intact
            // changes nothing, and the method always returns true.
            if (recallCaptain != null && isDestroyed)
            {
                recallCaptain.SetCurrShipRepairState(true);
            }

            if (isDestroyed)
            {
                ulong[] wingManList = m_dc.GetWingManList();
                for (int i = 0; i < wingManList.Length; i++)
                {
                    ulong manInstanceId = wingManList[i];
                    if (manInstanceId != captainInstanceId)
                    {
                        continue;
                    }

                    m_dc.UpdateWingMan(i, 0);
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates the captain from the protocol info through the base class and adds it to the
        /// managed captains.
        /// </summary>
        public void HiredCaptinAdd(NpcCaptainInfo captainInfo)
        {
            LBStaticHiredCaptain newCaptain = CreateCaptain(captainInfo);
            AddCaptain(newCaptain);
        }
    }
}
