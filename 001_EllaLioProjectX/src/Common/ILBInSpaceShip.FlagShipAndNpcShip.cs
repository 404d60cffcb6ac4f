/*
 * Declares two in-space logic interfaces. The flagship extends the player ship contract with
 * flagship basic info and teleport components. The NPC ship exposes its ship, monster, template,
 * AI and level drop config entries and a wing ship control stub.
 */
using EllaLio.ConfigData;
using UnityEngine;

namespace EllaLio.ProjectX.Common
{
    // 逻辑模块-旗舰
    public interface ILBInSpaceFlagShip :ILBInSpacePlayerShip, ILBInSpaceShip, ILBSpaceShipBasic, ILBShipItemStoreContainer, ILBSpaceTarget, ILBBufSource, ILBSpaceObject
    {
        LogicBlockFlagShipCompInSpaceBasicInfoBase GetLBFlagShipBasicInfo();
        LogicBlockFlagShipCompTeleportBase GetLBFlagShipTeleport();
    }


    //  逻辑模块-NPC星船
    public interface ILBInSpaceNpcShip : ILBInSpaceShip, ILBSpaceShipBasic, ILBShipItemStoreContainer, ILBSpaceTarget, ILBBufSource, ILBSpaceObject
    {
        ConfigDataNpcShipInfo GetNpcShipConfInfo();
        ConfigDataNpcMonsterInfo GetNpcMonsterConfInfo();
        ConfigDataNpcShipTemplateInfo GetNpcShipTemplateConfInfo();
        ConfigDataNpcShipAIInfo GetNpcShipAIConfInfo();
        ConfigDataNpcMonsterLevelDropInfo GetNpcShipTypeLevelDropInfo();
        LogicBlockShipCompWingShipCtrlStubBase GetLBWingShipCtrlStub();
    }
}
