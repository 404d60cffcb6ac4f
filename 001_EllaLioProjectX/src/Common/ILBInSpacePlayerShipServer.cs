/*
 * Adds server-side getters to the player ship contract: AI, formation maker, script interface and
 * guild fleet. It also adds a callback for when the ship is removed from its solar system.
 */
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    public interface ILBInSpacePlayerShipServer : ILBInSpacePlayerShip, ILBInSpaceShip, ILBSpaceShipBasic, ILBShipItemStoreContainer, ILBSpaceTarget, ILBBufSource, ILBSpaceObject
    {
        #region LogicBlock
        ILogicBlockShipCompAI GetLBAI();
        LogicBlockShipCompFormationMaker GetLBFormationMaker();
        ILBInSpaceShipScriptInterface GetLBScriptInterface();
        ILogicBlockShipCompSolarSystemGuildFleet GetLBGuildFleet();
        #endregion

        void OnShipRemove4SolarSystem();
    }
}
