/*
 * Rebuilds the player ship's friendly, enemy and neutral id lists from the targets its area of
 * interest currently holds whenever team information changes, then stamps all three lists with the
 * current space time.
 */
namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockShipCompIFF4PlayerClient : LogicBlockShipCompIFF4Player
    {
        #region Hotfix

        public LogicBlockShipCompIFF4PlayerClient()
        {
        }

        #endregion

        #region Method

        public void OnTeamInfoUpdate()
        {
            m_friendlyObjIdList.Clear();
            m_enemyObjIdList.Clear();
            m_neutralObjIdList.Clear();
            // Only targets currently of interest get reclassified, so anything else stays out of
            // the three cleared lists.
            var aliveTargetList = m_ownerShip.GetLBAOI().GetCurrInterestTargetList();
            foreach (var target in aliveTargetList)
            {
                RemoveTarget4IFF(target);
                AddTarget2IFF(target);
            }

            m_friendlyListLastUpdateTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            m_neutralListLastUpdateTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
            m_enemyListLastUpdateTime = m_ownerShip.GetSpaceCtx().GetCurrTime();
        }
        #endregion
    }
}
