/*
 * Handles a salvage request by charging the one payment the arguments select, then salvaging the
 * hangar ship.
 */
using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 玩家战舰打捞的逻辑模块
    /// </summary>
    [Serializable]
    public class LogicBlockShipSalvageClient : LogicBlockShipSalvageBase
    {
        /// <summary>
        /// Payment is chosen by priority: the daily count first, else one salvage item by id, else
        /// real money. If none applies, salvage still runs unpaid. Always returns true.
        /// </summary>
        public bool SalvageHangarShip(int hangarIndex, bool isSalvageShip, bool useSalvageDailyCount,
            int useSalvageItemId, int useRealMoneyCount)
        {
            if (useSalvageDailyCount)
            {
                m_dc.AddUsedDailyShipSalvageCount();

            }
            else if (useSalvageItemId != 0)
            {
                m_lbItemStore.RemoveMSStoreItemById(
                    EllaLio.ConfigData.StoreItemType.StoreItemType_Normal,
                    useSalvageItemId, 1);

            }
            else if (useRealMoneyCount > 0)
            {
                // The count is negated so ModifyRealMoney deducts it.
                m_playerCtx.GetLBCharacter().ModifyRealMoney(-1 * useRealMoneyCount, OperatieLogMoneyChangeType.HangarShipSalvage, null);
            }
            SalvageShipImpl(hangarIndex, isSalvageShip);
            return true;
        }

        protected LogicBlockItemStoreClient m_lbItemStore
        {
            get
            {
                return m_playerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
            }
        }
    }
}
