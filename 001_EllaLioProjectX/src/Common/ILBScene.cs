/*
 * Lists the per-scene rules logic can query: ownership by game user id, wing ship setting, PVP and
 * accurate-AOI switches, allowed ship types, jump permission and an enter-scene protect buff id.
 */
using EllaLio.ConfigData;
using System.Collections.Generic;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    public interface ILBScene
    {
        bool IsSceneOwner(string playerGameUserId);
        SceneWingShipSetting GetWingShipSetting();
        bool IsPVPEnable();
        bool IsNeedAccurateAOI4Player();
        List<ShipType> GetShipTypeLimit();
        bool IsJumpEnable4Ship(ILBInSpacePlayerShip ship, Vector3D? jumpLocation);

        int GetEnterSceneProtectBuf();
    }
}
