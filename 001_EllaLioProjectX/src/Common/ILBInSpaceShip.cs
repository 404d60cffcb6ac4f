/*
 * Sets the contract shared by every ship present in a space scene. The ship hands out its space
 * context and a fixed set of logic-block components, such as targeting, weapons, fire control,
 * buffs, AOI, scene and interaction, through getters. Callers therefore reach each subsystem
 * through the ship. ILBInSpaceShipCaptain describes the captain, with checks for player or hired
 * captains, their identifiers and name ids.
 */
using Dest.Math;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    public interface ILBInSpaceShip : ILBSpaceShipBasic, ILBShipItemStoreContainer, ILBSpaceTarget, ILBBufSource, ILBSpaceObject
    {
        #region LogicBlock

        /// <summary>
        /// The space context is scene-wide, not per ship. It provides time, random numbers, config,
        /// and lookup of other targets and drop boxes by object id, so ship logic that needs other
        /// objects goes through it.
        /// </summary>
        ILBSpaceContext GetSpaceCtx();

        LogicBlockShipCompDelayExec GetLBDelayExec();

        LogicBlockShipCompInSpaceBasicCtxBase GetLBBasicCtx();

        LogicBlockShipCompGuildInfo GetLBGuildInfo();

        LogicBlockShipCompInSpaceCaptain GetLBCaptain();

        LogicBlockShipCompSpaceTargetBase GetLBSpaceTarget();

        LogicBlockShipCompInSpaceWeaponEquipBase GetLBInSpaceWeaponEquip();

        /// <summary>
        /// ILBStaticShip declares the same getter with the same LogicBlockCompPropertiesCalc type,
        /// so property code can serve both ship kinds.
        /// </summary>
        LogicBlockCompPropertiesCalc GetLBPropertiesCalc();

        LogicBlockShipCompFireControllBase GetLBFireControll();

        LogicBlockShipCompIFFBase GetLBIFF();

        LogicBlockShipCompTargetSelectBase GetLBTargetSelect();
        
        LogicBlockShipCompDroneFireControllBase GetLBDroneFireControll();

        LogicBlockShipCompProcessContainer GetLBProcessContainer();

        LogicBlockShipCompSyncEventBase GetLBSyncEvent();

        LogicBlockShipCompBufContainerBase GetLBBufContainer();

        ILogicBlockShipCompAOI GetLBAOI();

        ILogicBlockShipCompSpaceObject GetLBSpaceObject();

        LogicBlockShipCompSceneBase GetLBScene();

        LogicBlockShipCompKillRecordBase GetLBKillRecord(); 

        LogicBlockShipCompInteractionBase GetLBInteraction();

        #endregion
    }

    public interface ILBInSpaceShipCaptain : ILBShipCaptain, IPropertiesProvider
    {
        bool IsPlayerCaptain();
        bool IsHiredCaptain();
        /// <summary>
        /// A player captain is identified by a string game user id, while a hired captain is
        /// identified by a ulong instance id.
        /// </summary>
        string GetPlayerGameUserId();
        ulong GetHiredCaptainInstanceId();
        string GetCaptainName();
        int GetCaptainFirstNameId();
        int GetCaptainLastNameId();
    }
}
