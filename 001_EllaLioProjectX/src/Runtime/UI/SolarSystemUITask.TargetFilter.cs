using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// The groups the target list can be filtered by. A scene's TargetListFilter holds one bit
        /// per group, bit n for the member of value n; None is never filtered.
        /// </summary>
        public enum TargetFilterType
        {
            None = 0,
            PlayerShip,
            NpcShip,
            HiredCaptainShip,
            DropBox,
            Building,
            Celestial,
            Scene,
        }

        /// <summary>
        /// The filter group of a target. An NPC ship whose hull is a building counts as a
        /// building.
        /// </summary>
        private TargetFilterType GetTargetFilterType(SpaceObjectType objType, ClientSpaceShip ship)
        {
            switch (objType)
            {
                case SpaceObjectType.SpaceObjectType_PlayerShip:
                    return TargetFilterType.PlayerShip;
                case SpaceObjectType.SpaceObjectType_NpcShip:
                    if (ship != null && ship.GetShipConfInfo() != null && ship.GetShipConfInfo().Type == ShipType.ShipType_Building)
                    {
                        return TargetFilterType.Building;
                    }
                    return TargetFilterType.NpcShip;
                case SpaceObjectType.SpaceObjectType_HiredCaptainShip:
                    return TargetFilterType.HiredCaptainShip;
                case SpaceObjectType.SpaceObjectType_DropBox:
                    return TargetFilterType.DropBox;
                case SpaceObjectType.SpaceObjectType_SpaceStation:
                case SpaceObjectType.SpaceObjectType_StarGate:
                case SpaceObjectType.SpaceObjectType_PlanetLikeBuilding:
                    return TargetFilterType.Building;
                case SpaceObjectType.SpaceObjectType_Planet:
                case SpaceObjectType.SpaceObjectType_Moon:
                case SpaceObjectType.SpaceObjectType_Star:
                    return TargetFilterType.Celestial;
                case SpaceObjectType.SpaceObjectType_Scene:
                case SpaceObjectType.SpaceObjectType_SceneObject:
                    return TargetFilterType.Scene;
            }
            return TargetFilterType.None;
        }

        /// <summary>
        /// Whether the current scene's filter flags hide targets of this type. A fake building
        /// NPC is filtered as a building. For example, flags 0b100 (bit 2) hide NPC ships.
        /// </summary>
        private bool IsTargetItemHideBySceneFilterFlag(SpaceObjectType objType, bool isFakeBuildingNpc, int targetListFilter)
        {
            TargetFilterType filterType = isFakeBuildingNpc ? TargetFilterType.Building : GetTargetFilterType(objType, null);
            if (filterType == TargetFilterType.None)
            {
                return false;
            }
            return (targetListFilter & (1 << (int)filterType)) != 0;
        }
    }
}
