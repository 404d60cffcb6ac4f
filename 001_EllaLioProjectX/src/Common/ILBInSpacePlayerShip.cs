/*
 * Declares what a player ship in space and its captain expose. The ship adds player-specific
 * logic-block getters on top of the shared in-space ship contracts. The captain adds read access
 * to the player's PVP info, faction credit, activity and currency maps.
 */
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ILBInSpacePlayerShip : ILBInSpaceShip, ILBSpaceShipBasic, ILBShipItemStoreContainer, ILBSpaceTarget, ILBBufSource, ILBSpaceObject
    {
        #region LogicBlock

        ILogicBlockShipCompPlayerInfo GetLBPlayerInfo();
        LogicBlockShipCompPickDropBoxBase GetLBPickDropBox();
        LogicBlockShipCompWingShipCtrlBase GetLBWingShipCtrl();
        LogicBlockShipCompInteractionMakerBase GetLBInteractionMaker();
        LogicBlockShipCompGuildAllianceTeleportBase GetLBGuildAllianceTeleport();

        #endregion
    }

    /// <summary>
    /// ILBInSpaceShipCaptain already inherits ILBShipCaptain and IPropertiesProvider. Listing them
    /// again is allowed in C#, and an implementer still satisfies each only once.
    /// </summary>
    public interface ILBInSpacePlayerShipCaptain : ILBInSpaceShipCaptain, ILBShipCaptain, IPropertiesProvider
    {
        PlayerPVPInfo GetPlayerPVPInfo();
        Dictionary<int, float> GetPlayerFactionCreditMap();
        int GetWormholeGateSolarSystemId();
        int GetPlayerActivityPoint();
        Dictionary<ActivityType, int> GetPlayerActivityCompleteInfo();
        Dictionary<CurrencyType, ulong> GetPlayerCurrencyInfo();
    }
}
