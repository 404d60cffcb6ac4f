/*
 * Client-side mothership logic that mirrors redeploy steps: starting, speeding up with items or
 * real money, confirming and cancelling all end by writing redeploy info. Confirming also moves
 * the mothership to the stored destination solar system and station, and both confirm and cancel
 * clear the info by passing null.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockMotherShipClient : LogicBlockMotherShipBase
    {
        public LogicBlockMotherShipClient()
            : base()
        {
        }

        public void RedployStart(MSRedeployInfo info)
        {
            m_dc.UpdateRedeployInfo(info);
        }

        public bool RedeploySpeedUp(int itemId, int count, MSRedeployInfo info)
        {
            // Fails without touching redeploy info when count items of itemId cannot be removed
            // from the normal store.
            if (!(m_lbItemStore as LogicBlockItemStoreClient).RemoveMSStoreItemById(ConfigData.StoreItemType.StoreItemType_Normal, itemId, count))
            {
                return false;
            }

            UpdateRedeployInfo(info);

            return true;
        }

        public bool RedeploySpeedUpByRealMoney(int realMoneyCost)
        {
            // Charges realMoneyCost and sets the charging end to the current server time, ending
            // the charge at once; always returns true.
            m_playerCtx.GetLBCharacter().ModifyRealMoney(-1 * realMoneyCost, OperatieLogMoneyChangeType.None, null);

            var redeployInfo = m_dc.GetRedeployInfo();
            redeployInfo.m_redeployChargingEndTime = m_playerCtx.GetCurrServerTime();
            UpdateRedeployInfo(redeployInfo);

            return true;
        }

        public bool RedeployConfirm()
        {
            // The destination is read before the info is cleared below, which would lose it.
            int solarSystemId = GetRedeployInfo().m_redeployDestSolarsystemId;
            int stationId = GetRedeployInfo().m_redeployDestStationId;
                     
            UpdateSolarSystemId(solarSystemId);
            UpdateSpaceStationId(stationId);
            UpdateRedeployInfo(null);

            return true;
        }

        public bool RedeployCancle()
        {
            UpdateRedeployInfo(null);

            return true;
        }
    }
}
