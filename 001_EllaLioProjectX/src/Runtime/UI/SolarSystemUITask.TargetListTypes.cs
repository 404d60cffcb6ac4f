using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask : UITaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        /// <summary>
        /// The tabs of the target list.
        /// </summary>
        public enum TargetListTableState
        {
            NoFriendly,
            Friendly,
            BuildingAndDropBox,
        }

        /// <summary>
        /// The order of the target list's rows.
        /// </summary>
        public enum TargetListSortState
        {
            NameUp,
        }

        /// <summary>
        /// What happened in space that may turn the target list to another tab, one bit each, so
        /// the events of a frame are gathered in one mask. A lower value is a stronger event: it
        /// switches the tab at once over a weaker one. Max (no event) is the bit above them all.
        /// </summary>
        public enum TargetListTabInfluenceEvent : uint
        {
            EnterWormHole = 1u << 0,
            NoFriendlyTargetWithTargetNotice = 1u << 1,
            FriendlyTargetWithTargetNotice = 1u << 2,
            GuildFleetFocusTargetNotice = 1u << 3,
            GuildFleetProtectedTargetNotice = 1u << 4,
            HostileTarget = 1u << 5,
            EnemyPlayerTarget = 1u << 6,
            UserManualSetting = 1u << 7,
            NoFriendlyTarget = 1u << 8,
            FriendlyTarget = 1u << 9,
            BuildingsOrOthers = 1u << 10,
            OnlyFriendlyTarget = 1u << 11,
            OnlyBuildingOrOthers = 1u << 12,
            Max = 1u << 13,
        }
    }
}
