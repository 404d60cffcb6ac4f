/*
 * Central access point for a guild: returns its data container and one component per concern, from
 * actions and battles to currency, fleets, members, trade, flag ships and teleport features.
 */
namespace EllaLio.ProjectX.Common
{
    public interface IGuildCompOwnerBase
    {
        /// <summary>
        /// Returns the data container interface, kept apart from the component getters that follow.
        /// </summary>
        IGuildDataContainerBase GetGuildDataContainer();

        IGuildCompActionBase GetCompAction();
        IGuildCompDynamicBase GetCompDynamic();
        IGuildCompBasicLogicBase GetCompBasic();
        IGuildCompBattleBase GetCompBattle();
        /// <summary>
        /// GetCompBenefis returns IGuildBenefitsBase rather than a Comp-prefixed interface like its
        /// neighbours.
        /// </summary>
        IGuildBenefitsBase GetCompBenefis();
        IGuildCompCompensationBase GetCompCompensation();
        /// <summary>
        /// Returns IGuildCompCurrencyBase, whose modify calls take signed amounts.
        /// </summary>
        IGuildCompCurrencyBase GetCompCurrency();
        IGuildCompCurrencyLogBase GetCompCurrencyLog();
        IGuildCompDiplomacyBase GetCompDiplomacy();
        IGuildCompFleetBase GetCompFleet();
        IGuildCompItemStoreBase GetCompItemStore();
        IGuildCompJoinApplyBase GetCompJoinApply();
        IGuildCompMemberListBase GetCompMemberList();
        IGuildCompMessageBoardBase GetCompMessageBoard();
        IGuildCompMiningBase GetCompMining();
        IGuildCompProductionBase GetCompProduction();
        IGuildCompPropertiesCalculaterBase GetCompPropertiesCalculater();
        IGuildCompPurchaseOrderBase GetCompPurchaseOrder();
        IGuildCompSimpleRuntimeBase GetCompSimpleRuntime();
        IGuildCompSolarSystemCtxBase GetCompSolarSystemCtx();
        IGuildCompStaffingLogBase GetCompStaffingLog();
        IGuildCompAllianceBase GetCompAlliance();
        IGuildCompMomentsBase GetCompMoments();
        IGuildCompTradeBase GetCompTrade();
        IGuildCompLostReportBase GetCompLostReport();
        IGuildCompFlagShipBase GetCompFlagShip();
        IGuildCompAntiTeleportBase GetCompAntiTeleport();
        IGuildCompTeleportTunnelBase GetCompTeleportTunnel();
    }
}
